/*
 * Loads a JSON configuration from beside the executable, optionally lets a second file replace its
 * operations or parameters, then picks one named operation and runs its commands in order over a
 * single SSH session. Each command gets parameter values put into its placeholders, and the first
 * error text stops the run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using EsxBiosTools.Config;
using EsxBiosTools.Ssh;

namespace EsxBiosTools
{
    /// <summary>
    /// Runs a configured remote operation on an esxi host
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the named operation of the configuration
        /// </summary>
        /// <param name="args">ip address, username, password, operation name and an optional configuration file</param>
        /// <returns>0 when every command ran, 1 otherwise</returns>
        public static int Main(string[] args)
        {
            // The base file is read on every run, so a missing file makes File.ReadAllText throw
            // before any argument is checked.
            var configuration = Load(Path.Combine(AppContext.BaseDirectory, "Configuration.json"));
            if (args.Length > 4)
            {
                // Each section replaces the base section as a whole, and only when its flag is
                // exactly true. A missing ConfigurationOverrides block or flag leaves the base
                // untouched.
                var userConfiguration = Load(args[4]);
                if (userConfiguration.ConfigurationOverrides?.OverrideRemoteOperations == true)
                    configuration.RemoteOperations = userConfiguration.RemoteOperations;
                if (userConfiguration.ConfigurationOverrides?.OverrideParameters == true)
                    configuration.Parameters = userConfiguration.Parameters;
            }

            // Fewer than four arguments, or a name with no exact, case-sensitive match, gives null
            // and the usage text. With duplicate names the first one wins.
            var operation = args.Length < 4 ? null : configuration.RemoteOperations.FirstOrDefault(o => o.Name == args[3]);
            if (operation == null)
            {
                Console.WriteLine("Usage: EsxBiosTools <ip address> <username> <password> <operation name> [configuration file]");
                // The names come from the merged configuration, so operations defined in a user
                // file are listed too.
                Console.WriteLine("Operations: " + string.Join(", ", configuration.RemoteOperations.Select(o => o.Name)));
                return 1;
            }

            IConnectionInfo connectionInfo = new ConnectionInfo { IpAddress = args[0], UserName = args[1], Password = args[2] };
            using (ISshClient sshClient = new RenciSshClient(connectionInfo.IpAddress, connectionInfo.UserName, connectionInfo.Password))
            {
                foreach (var commandInfo in operation.CommandInfos)
                {
                    var command = commandInfo.Command;
                    // Every public property of Parameters swaps its "{Name}" token for its value,
                    // for example "echo {VmxFileName}" with VmxFileName "mine.vmx" becomes "echo
                    // mine.vmx". Tokens with no matching property stay as written.
                    foreach (var parameter in typeof(Parameters).GetProperties())
                        command = command.Replace("{" + parameter.Name + "}", (string)parameter.GetValue(configuration.Parameters));

                    Console.WriteLine(commandInfo.Explanation);
                    var result = sshClient.ExecuteCommand(command);
                    if (commandInfo.ShowOutput)
                        Console.Write(result.Output);
                    // Any non-empty error text ends the operation with 1, so later commands never
                    // run. Output shown above it has already been written.
                    if (!string.IsNullOrEmpty(result.ErrorOutput))
                    {
                        Console.Error.WriteLine(result.ErrorOutput);
                        return 1;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Reads a configuration file
        /// </summary>
        /// <param name="path">path of the json file</param>
        /// <returns>the configuration</returns>
        static Configuration Load(string path)
        {
            return JsonSerializer.Deserialize<Configuration>(File.ReadAllText(path));
        }
    }
}
