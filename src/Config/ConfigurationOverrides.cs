namespace EsxBiosTools.Config
{
    /// <summary>
    /// Configuration parameters which can be overidden
    /// </summary>
    public class ConfigurationOverrides
    {
        /// <summary>
        /// Whether or not to override the remote operations
        /// </summary>
        public bool OverrideRemoteOperations { get; set; }

        /// <summary>
        /// Whether to override the paramaters
        /// </summary>
        public bool OverrideParameters { get; set; }
    }
}
