namespace EsxBiosTools.Ssh
{
    /// <summary>
    /// Command result
    /// </summary>
    public class CommandResult
    {
        /// <summary>
        /// Command output
        /// </summary>
        public string Output { get; set; }

        /// <summary>
        /// Error command output
        /// </summary>
        public string ErrorOutput { get; set; }
    }
}
