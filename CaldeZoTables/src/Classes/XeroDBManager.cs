using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace CaldeZo.Classes
{
    /// <summary>
    /// Checks a Xero cache database's credentials before the tables use them. Its connection names no
    /// database, so it works for a database that does not exist yet.
    /// </summary>
    public class XeroDBManager : XeroDBContext
    {
        public void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false)
        {
            DBCredentials = dbCredentials;
            KeepConnectionOpen = keepConnectionsOpen;
            Connection = new SqlConnection(GenerateConnectionString(false));
        }

        /// <summary>
        /// True when the server accepts the login; a refused login or an unreachable server gives
        /// false.
        /// </summary>
        public bool TestConnection()
        {
            bool result = false;
            try
            {
                if (Connection.State == ConnectionState.Closed)
                {
                    Connection.Open();
                }
                result = true;
            }
            catch (SqlException)
            {
                result = false;
            }
            finally
            {
                ReleaseConnection();
            }
            return result;
        }

        /// <summary>
        /// True when the credentials' database is in the server's database list.
        /// </summary>
        public bool DatabaseExists()
        {
            string query = "SELECT name FROM master..sysdatabases WHERE name = @databaseName";
            List<Parameter> parameters = new List<Parameter>();
            parameters.Add(new Parameter("databaseName", DBCredentials.DatabaseName, SqlDbType.NVarChar));
            return ExecuteQueryDT(query, parameters).Rows.Count == 1;
        }
    }
}
