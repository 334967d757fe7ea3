using System.Collections.Generic;

namespace EsxBiosTools.Config
{
    /// <summary>
    /// Esxi remote operations configuration
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Which configuration parts can be overridden
        /// </summary>
        public ConfigurationOverrides ConfigurationOverrides { get; set; }

        /// <summary>
        /// A list of ssh operations to run
        /// </summary>
        public List<RemoteOperation> RemoteOperations { get; set; }

        /// <summary>
        /// Different parameters
        /// </summary>
        public Parameters Parameters { get; set; }
    }
}
