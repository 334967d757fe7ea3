using System;

namespace EsxBiosTools.Ssh
{
    /// <summary>
    /// Disposing releases the underlying connection; commands cannot run afterwards.
    /// </summary>
    public interface ISshClient : IDisposable
    {
        /// <summary>
        /// Executes the specified command
        /// </summary>
        /// <param name="command">command to execute</param>
        /// <returns>command result</returns>
        CommandResult ExecuteCommand(string command);
    }
}
