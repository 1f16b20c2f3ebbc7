using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace DalteLix.Classes
{
    public class ZalvoviaClientTable
    {
        /// <summary>
        /// HasZalvoviaDB is stored as an integer, where 0 is false and any other number true.
        /// </summary>
        private ZalvoviaClient GetInstanceFromRow(DataRow row)
        {
            //Create the Instance
            var zalvoviaClientInstance = new ZalvoviaClient
            {
                ZalvoviaClientID = (EnumZalvoviaClient)Convert.ToInt32(row["ZalvoviaClientID"].ToString()),
                Description = row["Description"].ToString(),
                AuthID = row["AuthID"].ToString(),
                AuthSecret = row["AuthSecret"].ToString(),
                HasZalvoviaDB = Convert.ToBoolean(Convert.ToInt32(row["HasZalvoviaDB"].ToString()))
            };

            //Return the Instance
            return zalvoviaClientInstance;
        }

        public List<ZalvoviaClient> GetAllZalvoviaClients()
        {
            var zalvoviaClients = new List<ZalvoviaClient>();

            //Get the DBManager
            var DBManager = new SettingsDBManager();

            //Only look for stuff if the database exists
            if (DBManager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(DBManager.GenerateConnectionString()))
                {
                    //Open the connection
                    conn.Open();

                    //Create the command 
                    var query = conn.CreateCommand();
                    query.CommandText = "SELECT * FROM ZalvoviaClients";

                    var adapter = new SQLiteDataAdapter(query);
                    var dataTable = new DataTable();

                    //Fill the datatable
                    adapter.Fill(dataTable);

                    //If we have records, move them to the instance and add to the list
                    if (dataTable.Rows.Count > 0)
                    {
                        foreach (DataRow dataTableRow in dataTable.Rows)
                        {
                            zalvoviaClients.Add(GetInstanceFromRow(dataTableRow));
                        }
                    }

                    //Close the connection.
                    conn.Close();
                }
            }

            //Return the list
            return zalvoviaClients;
        }

        /// <summary>
        /// Returns null when the database is missing or the ID does not match exactly one row.
        /// </summary>
        public ZalvoviaClient GetZalvoviaClientByID(EnumZalvoviaClient zalvoviaClientID)
        {
            //Get the DBManager
            var DBManager = new SettingsDBManager();
            ZalvoviaClient zalvoviaClientInstance = null;

            //Only look for stuff if the database exists
            if (DBManager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(DBManager.GenerateConnectionString()))
                {
                    //Open the connection
                    conn.Open();

                    //Create the command 
                    var query = conn.CreateCommand();
                    query.CommandText = "SELECT * FROM ZalvoviaClients WHERE ZalvoviaClientID = @zalvoviaClientID";
                    query.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", (int)zalvoviaClientID));

                    var adapter = new SQLiteDataAdapter(query);
                    var dataTable = new DataTable();

                    //Fill the datatable
                    adapter.Fill(dataTable);

                    //If we have one record, move it to the instance
                    if (dataTable.Rows.Count == 1)
                    {
                        zalvoviaClientInstance = GetInstanceFromRow(dataTable.Rows[0]);
                    }

                    //Close the connection.
                    conn.Close();
                }
            }

            //Return the Instance
            return zalvoviaClientInstance;
        }

        /// <summary>
        /// Both values arrive raw and are hashed before the query, so the table must hold hashes
        /// made by the same HashGenerator.
        /// </summary>
        public bool ValidateClient(string clientID, string clientSecret)
        {
            //Get the DBManager
            var DBManager = new SettingsDBManager();
            var validClient = false;

            //Only look for stuff if the database exists
            if (DBManager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(DBManager.GenerateConnectionString()))
                {
                    //Open the connection
                    conn.Open();

                    //Create the command 
                    var query = conn.CreateCommand();
                    query.CommandText = "SELECT ZalvoviaClientID FROM ZalvoviaClients WHERE AuthID = @authID AND AuthSecret = @authSecret";
                    query.Parameters.Add(new SQLiteParameter("@authID", HashGenerator.ComputeHash(clientID)));
                    query.Parameters.Add(new SQLiteParameter("@authSecret", HashGenerator.ComputeHash(clientSecret)));

                    var adapter = new SQLiteDataAdapter(query);
                    var dataTable = new DataTable();

                    //Fill the datatable
                    adapter.Fill(dataTable);

                    //If we have one record, then this is a valid client
                    validClient = dataTable.Rows.Count == 1;

                    //Close the connection.
                    conn.Close();
                }
            }

            //Return the validity
            return validClient;
        }
    }
}
