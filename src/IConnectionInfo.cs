namespace EsxBiosTools
{
    /// <summary>
    /// The current connection information
    /// </summary>
    public interface IConnectionInfo
    {
        /// <summary>
        /// The ip address of the esxi host
        /// </summary>
        string IpAddress { get; set; }

        /// <summary>
        /// The username
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// The password
        /// </summary>
        string Password { get; set; }
    }
}
