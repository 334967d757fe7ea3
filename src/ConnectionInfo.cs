namespace EsxBiosTools
{
    /// <summary>
    /// The connection information given on the command line
    /// </summary>
    public class ConnectionInfo : IConnectionInfo
    {
        /// <summary>
        /// The ip address of the esxi host
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// The username
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The password
        /// </summary>
        public string Password { get; set; }
    }
}
