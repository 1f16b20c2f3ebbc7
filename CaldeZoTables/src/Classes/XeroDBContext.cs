using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace CaldeZo.Classes
{
    /// <summary>
    /// Base of every Xero cache table. Each call opens Connection when it finds it closed and closes
    /// it again afterwards, unless KeepConnectionOpen is set, in which case it stays open for the next
    /// call.
    /// </summary>
    public class XeroDBContext
    {
        public XeroDBCredentials DBCredentials { get; set; }
        public bool KeepConnectionOpen { get; set; }
        /// <summary>
        /// Null until the table's Initialize has run; the tables do nothing while it is null.
        /// </summary>
        public SqlConnection Connection { get; set; }

        /// <summary>
        /// Built like frmXeroConnInfo's: without includeDatabase, or with an empty database name, no
        /// InitialCatalog is set and the login's default database is used.
        /// </summary>
        protected string GenerateConnectionString(bool includeDatabase)
        {
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();
            sqlBuilder.DataSource = DBCredentials.ServerName;
            sqlBuilder.PersistSecurityInfo = true;
            sqlBuilder.UserID = DBCredentials.UserName;
            sqlBuilder.Password = DBCredentials.Password;
            if (includeDatabase && DBCredentials.DatabaseName.Length > 0)
            {
                sqlBuilder.InitialCatalog = DBCredentials.DatabaseName;
            }
            return sqlBuilder.ConnectionString;
        }

        protected DataTable ExecuteQueryDT(string query, List<Parameter> parameters)
        {
            DataTable result = new DataTable();
            try
            {
                new SqlDataAdapter(PrepareCommand(query, parameters)).Fill(result);
            }
            finally
            {
                ReleaseConnection();
            }
            return result;
        }

        /// <summary>
        /// Returns the number of rows the statement changed.
        /// </summary>
        protected int ExecuteNonQuery(string query, List<Parameter> parameters)
        {
            try
            {
                return PrepareCommand(query, parameters).ExecuteNonQuery();
            }
            finally
            {
                ReleaseConnection();
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there is no row.
        /// </summary>
        protected object ExecuteScalar(string query, List<Parameter> parameters)
        {
            try
            {
                return PrepareCommand(query, parameters).ExecuteScalar();
            }
            finally
            {
                ReleaseConnection();
            }
        }

        /// <summary>
        /// Each Parameter becomes a SqlParameter of its SqlDbType; a null value is sent as NULL. A null
        /// list gives a command without parameters.
        /// </summary>
        private SqlCommand PrepareCommand(string query, List<Parameter> parameters)
        {
            if (Connection.State == ConnectionState.Closed)
            {
                Connection.Open();
            }
            SqlCommand sqlCmd = Connection.CreateCommand();
            sqlCmd.CommandText = query;
            if (parameters != null)
            {
                foreach (Parameter param in parameters)
                {
                    SqlParameter sqlParam = sqlCmd.CreateParameter();
                    sqlParam.ParameterName = param.Name;
                    sqlParam.SqlDbType = param.Type;
                    sqlParam.Value = param.Value ?? DBNull.Value;
                    sqlCmd.Parameters.Add(sqlParam);
                }
            }
            return sqlCmd;
        }

        /// <summary>
        /// Closes Connection after a call, unless KeepConnectionOpen is set.
        /// </summary>
        protected void ReleaseConnection()
        {
            if (!KeepConnectionOpen && Connection.State != ConnectionState.Closed)
            {
                Connection.Close();
            }
        }
    }
}
