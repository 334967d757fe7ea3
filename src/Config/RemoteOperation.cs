using System.Collections.Generic;

namespace EsxBiosTools.Config
{
    /// <summary>
    /// Ssh operations
    /// </summary>
    public class RemoteOperation
    {
        /// <summary>
        /// Name of the operation
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Commands to execute during the operation
        /// </summary>
        public List<CommandInfo> CommandInfos { get; set; }
    }
}
