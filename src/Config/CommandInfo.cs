namespace EsxBiosTools.Config
{
    /// <summary>
    /// Ssh command info
    /// </summary>
    public class CommandInfo
    {
        /// <summary>
        /// The command to execute
        /// </summary>
        public string Command { get; set; }

        /// <summary>
        /// Explanation of what the command does
        /// </summary>
        public string Explanation { get; set; }
        
        /// <summary>
        /// Flag to decide wheter or not to show the command output
        /// </summary>
        public bool ShowOutput { get; set; }
    }
}
