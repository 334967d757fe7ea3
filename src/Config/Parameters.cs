namespace EsxBiosTools.Config
{
    /// <summary>
    /// Configuration parameters
    /// </summary>
    public class Parameters
    {
        /// <summary>
        /// The local datastore folder
        /// </summary>
        public string DataStoreFolder { get; set; }

        /// <summary>
        /// The bootbank remote folder
        /// </summary>
        public string BootbankFolder { get; set; }

        /// <summary>
        /// The esxi system archive name
        /// </summary>
        public string EsxiSysArchiveName { get; set; }

        /// <summary>
        /// Remote vmx folder
        /// </summary>
        public string RemoteVmxFolder { get; set; }

        /// <summary>
        /// Name of the vmx file to use for the operation
        /// </summary>
        public string VmxFileName { get; set; }
    }
}
