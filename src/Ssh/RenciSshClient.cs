using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Renci.SshNet;

namespace EsxBiosTools.Ssh
{
    /// <summary>
    /// Ssh client using renci ssh client
    /// </summary>
    internal class RenciSshClient : ISshClient
    {
        readonly SshClient _sshExec;

        /// <summary>
        ///  Creates a new instance of the RenciSsh client
        /// </summary>
        /// <param name="ipAddress">Ip address of device</param>
        /// <param name="username">username to authenticate as</param>
        /// <param name="password">password to use for authentication</param>
        public RenciSshClient(string ipAddress, string username, string password)
        {
            // Port 22 is fixed; authentication is keyboard-interactive only.
            var kcInfo = new KeyboardInteractiveConnectionInfo(ipAddress, 22, username);
            kcInfo.AuthenticationPrompt += (sender, e) => {
                foreach (var prompt in e.Prompts)
                {
                    // Only a prompt reading exactly "Password: " (case ignored) gets the password;
                    // any other prompt is left unanswered.
                    if (prompt.Request.Equals("Password: ", StringComparison.InvariantCultureIgnoreCase))
                        prompt.Response = password;
                }
            };

            _sshExec = new SshClient(kcInfo);
            // Only a host whose key stands in ~/.ssh/known_hosts is trusted.
            _sshExec.HostKeyReceived += (sender, e) => e.CanTrust = IsKnownHost(ipAddress, e.HostKey);
        }

        /// <summary>
        /// Checks the host key against the plain and hashed entries of ~/.ssh/known_hosts
        /// </summary>
        /// <param name="host">host name or ip address</param>
        /// <param name="hostKey">key the host sent</param>
        /// <returns>true when an entry for the host holds that key</returns>
        static bool IsKnownHost(string host, byte[] hostKey)
        {
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ssh", "known_hosts");
            return File.Exists(file) && File.ReadLines(file).Select(l => l.Split(' ')).Any(f => f.Length > 2
                && f[2] == Convert.ToBase64String(hostKey)
                && (f[0].Split(',').Contains(host) || f[0].Split('|') is [ "", "1", var salt, var hash ]
                    && Convert.ToBase64String(HMACSHA1.HashData(Convert.FromBase64String(salt), Encoding.ASCII.GetBytes(host))) == hash));
        }

        /// <summary>
        ///  Disposes the current ssh client instance
        /// </summary>
        public void Dispose()
        {
            _sshExec.Dispose();
        }

        /// <summary>
        /// Executes the specified command
        /// </summary>
        /// <param name="command">command to execute</param>
        /// <returns>command result</returns>
        public CommandResult ExecuteCommand(string command)
        {
            var error = string.Empty;
            var output = string.Empty;
            try
            {
                // Each call connects, runs one command and disconnects, so a client instance can
                // be reused for several commands in sequence.
                _sshExec.Connect();
                var sshCommand = _sshExec.RunCommand(command);
                output = sshCommand.Result;
                error = sshCommand.Error;
            }
            catch (Exception e)
            {
                // Any failure, including connection or authentication failure, is returned as
                // error text rather than thrown; output stays empty in that case.
                error = e.Message;
            }
            finally
            {
                _sshExec.Disconnect();
            }

            return new CommandResult { ErrorOutput = error, Output = output };
        }
    }
}
