namespace CaldeZo.Classes
{
    /// <summary>
    /// SQL Server login and database of a Xero cache database. All strings start empty rather than
    /// null, so the connection string can be built from a new instance.
    /// </summary>
    public class XeroDBCredentials
    {
        public XeroDBCredentials()
        {
            ServerName = "";
            UserName = "";
            Password = "";
            DatabaseName = "";
        }

        public string ServerName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DatabaseName { get; set; }
    }
}
