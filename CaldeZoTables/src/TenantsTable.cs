using System.Collections;
using System.Collections.Generic;
using System.Data;
using CaldeZo.Classes;
using CaldeZo.Models;

namespace CaldeZo.Tables
{
    /// <summary>
    /// The Xero organisations that the cache database holds, each for the Xero API client ID that
    /// reaches it.
    /// </summary>
    public class TenantsTable : XeroDBContext
    {
        /// <summary>
        /// Must run before GetAllTenants; until then Connection is null and the list is empty.
        /// </summary>
        public void Initialize(XeroDBCredentials dbCredentials, bool keepConnectionsOpen = false)
        {
            DBCredentials = dbCredentials;
            KeepConnectionOpen = keepConnectionsOpen;
            Connection = new System.Data.SqlClient.SqlConnection(GenerateConnectionString(true));
        }

        /// <summary>
        /// The tenants of one Xero API client ID, as XeroTenantModel items ordered by name; empty,
        /// never null.
        /// </summary>
        public ArrayList GetAllTenants(string xeroAPIClientID)
        {
            ArrayList tenants = new ArrayList();
            if (Connection != null)
            {
                string query = "SELECT XeroTenantID, TenantName FROM Tenants WHERE XeroAPIClientID = @xeroAPIClientID ORDER BY TenantName";
                List<Parameter> parameters = new List<Parameter>();
                parameters.Add(new Parameter("xeroAPIClientID", xeroAPIClientID, SqlDbType.VarChar));
                foreach (DataRow row in ExecuteQueryDT(query, parameters).Rows)
                {
                    tenants.Add(new XeroTenantModel
                    {
                        XeroTenantID = TryParseHelper.TryParseString(row["XeroTenantID"]),
                        TenantName = TryParseHelper.TryParseString(row["TenantName"])
                    });
                }
            }
            return tenants;
        }
    }
}
