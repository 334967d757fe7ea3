/*
 * Tests drive Program.Main end to end. Each run writes a temporary configuration file that
 * replaces the operations with one named Test, and optionally the parameters. It sends console
 * output and error into string writers and returns the exit code with both captured texts.
 */
using System;
using System.IO;
using Xunit;

namespace EsxBiosTools.Tests
{
    /// <summary>
    /// Runs the program against the ssh host stand-in (stubs/esxi-host.sh)
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// PARAMETERS becomes true or false, so the Parameters section here only takes effect when
        /// overrideParameters is set.
        /// </summary>
        const string Overrides = "\"ConfigurationOverrides\": { \"OverrideRemoteOperations\": true, \"OverrideParameters\": PARAMETERS }, \"Parameters\": { \"VmxFileName\": \"mine.vmx\" }";

        static (int Code, string Output, string Error) Run(string password, string operation, string commands, bool overrideParameters = false)
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "{ " + Overrides.Replace("PARAMETERS", overrideParameters ? "true" : "false")
                + ", \"RemoteOperations\": [ { \"Name\": \"Test\", \"CommandInfos\": [ " + commands + " ] } ] }");
            var output = new StringWriter();
            var error = new StringWriter();
            Console.SetOut(output);
            Console.SetError(error);
            var code = Program.Main(new[] { "127.0.0.1", "esx", password, operation, file });
            return (code, output.ToString(), error.ToString());
        }

        /// <summary>
        /// Without the parameter override, the expected placeholder value is vm.vmx from the base
        /// file; with it, the value is mine.vmx from this file. The hidden command's explanation
        /// still prints, but its output does not.
        /// </summary>
        [Theory]
        [InlineData(false, "vm.vmx")]
        [InlineData(true, "mine.vmx")]
        public void RunsOperationFromFileWithParameters(bool overrideParameters, string vmxFileName)
        {
            var result = Run("esx-secret", "Test",
                "{ \"Command\": \"echo shown {VmxFileName}\", \"Explanation\": \"Showing\", \"ShowOutput\": true },"
                + "{ \"Command\": \"echo hidden\", \"Explanation\": \"Hiding\", \"ShowOutput\": false }", overrideParameters);

            Assert.Equal(0, result.Code);
            Assert.Equal($"Showing\nshown {vmxFileName}\nHiding\n", result.Output);
        }

        [Theory]
        [InlineData("esx-secret", "failed", true)]
        [InlineData("wrong", "Permission denied", true)]
        [InlineData("esx-secret", "Host key could not be verified", false)]
        public void ErrorOutputEndsOperation(string password, string error, bool knownHost)
        {
            // For the unknown-host case, HOME points at a new empty directory during the run and
            // is restored afterward, and the expected message is the host-key failure.
            var home = Environment.GetEnvironmentVariable("HOME");
            if (!knownHost)
                Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory().FullName);
            var result = Run(password, "Test",
                "{ \"Command\": \"echo failed >&2\", \"Explanation\": \"Failing\", \"ShowOutput\": true },"
                + "{ \"Command\": \"echo after\", \"Explanation\": \"After\", \"ShowOutput\": true }");
            Environment.SetEnvironmentVariable("HOME", home);

            Assert.Equal(1, result.Code);
            // Only the first explanation appears, because the first command's error text stops the
            // run before After.
            Assert.Equal("Failing\n", result.Output);
            Assert.Contains(error, result.Error);
        }

        [Fact]
        public void UnknownOperationListsOperations()
        {
            // An empty command list still defines Test, so the usage text lists it among the
            // operations.
            var result = Run("esx-secret", "Unknown", "");

            Assert.Equal(1, result.Code);
            Assert.Contains("Operations: Test", result.Output);
        }
    }
}
