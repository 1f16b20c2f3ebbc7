using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace DalteLix.Classes
{
    /// <summary>
    /// Reads and writes API users; DeviceID is stored only as a hash, so every lookup hashes the
    /// raw id before comparing.
    /// </summary>
    public class ZalvoviaAPIUsersTable
    {
        /// <summary>
        /// ZalvoviaClientID is cast from the stored integer without a range check, so an unknown
        /// number yields an undefined enum value.
        /// </summary>
        private ZalvoviaAPIUser GetInstanceFromRow(DataRow row)
        {
            //Create the Instance
            var zalvoviaAPIUserInstance = new ZalvoviaAPIUser
            {
                UserID = Convert.ToInt32(row["UserID"].ToString()),
                Name = row["Name"].ToString(),
                Surname = row["Surname"].ToString(),
                DeviceID = row["DeviceID"].ToString(),
                ZalvoviaClientID = (EnumZalvoviaClient)Convert.ToInt32(row["ZalvoviaClientID"].ToString())
            };

            //Return the Instance
            return zalvoviaAPIUserInstance;
        }

        public List<ZalvoviaAPIUser> GetAllZalvoviaAPIUsers()
        {
            var zalvoviaAPIUsers = new List<ZalvoviaAPIUser>();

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
                    query.CommandText = "SELECT * FROM ZalvoviaAPIUsers";

                    var adapter = new SQLiteDataAdapter(query);
                    var dataTable = new DataTable();

                    //Fill the datatable
                    adapter.Fill(dataTable);

                    //If we have records, move them to the instance and add to the list
                    if (dataTable.Rows.Count > 0)
                    {
                        foreach (DataRow dataTableRow in dataTable.Rows)
                        {
                            zalvoviaAPIUsers.Add(GetInstanceFromRow(dataTableRow));
                        }
                    }

                    //Close the connection.
                    conn.Close();
                }
            }

            //Return the list
            return zalvoviaAPIUsers;
        }

        /// <summary>
        /// Returns null when the database is missing or no single row matches.
        /// </summary>
        public ZalvoviaAPIUser GetZalvoviaAPIUserByID(int userID)
        {
            //Get the DBManager
            var DBManager = new SettingsDBManager();
            ZalvoviaAPIUser zalvoviaAPIUserInstance = null;

            //Only look for stuff if the database exists
            if (DBManager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(DBManager.GenerateConnectionString()))
                {
                    //Open the connection
                    conn.Open();

                    //Create the command 
                    var query = conn.CreateCommand();
                    query.CommandText = "SELECT * FROM ZalvoviaAPIUsers WHERE UserID = @userID";
                    query.Parameters.Add(new SQLiteParameter("@userID", userID));

                    var adapter = new SQLiteDataAdapter(query);
                    var dataTable = new DataTable();

                    //Fill the datatable
                    adapter.Fill(dataTable);

                    //If we have one record, move it to the instance
                    if (dataTable.Rows.Count == 1)
                    {
                        zalvoviaAPIUserInstance = GetInstanceFromRow(dataTable.Rows[0]);
                    }

                    //Close the connection.
                    conn.Close();
                }
            }

            //Return the Instance
            return zalvoviaAPIUserInstance;
        }

        /// <summary>
        /// Takes the caller's DBManager instead of creating one; deviceID must be the raw id, since
        /// it is hashed here.
        /// </summary>
        public ZalvoviaAPIUser GetZalvoviaAPIUserByDeviceID(SettingsDBManager DBManager, string deviceID)
        {
            ZalvoviaAPIUser zalvoviaAPIUserInstance = null;

            if (DBManager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(DBManager.GenerateConnectionString()))
                {
                    //Open the connection
                    conn.Open();

                    //Create the command 
                    var query = conn.CreateCommand();
                    query.CommandText = "SELECT * FROM ZalvoviaAPIUsers WHERE DeviceID = @deviceID";
                    //We need to encode the deviceId
                    query.Parameters.Add(new SQLiteParameter("@deviceID", HashGenerator.ComputeHash(deviceID)));

                    var adapter = new SQLiteDataAdapter(query);
                    var dataTable = new DataTable();

                    //Fill the datatable
                    adapter.Fill(dataTable);

                    //If we have one record, move it to the instance
                    if (dataTable.Rows.Count == 1)
                    {
                        zalvoviaAPIUserInstance = GetInstanceFromRow(dataTable.Rows[0]);
                    }

                    //Close the connection.
                    conn.Close();
                }
            }

            //Return the Instance
            return zalvoviaAPIUserInstance;
        }

        /// <summary>
        /// True when another user already holds this device; excluding userID lets a user be saved
        /// again with their own device.
        /// </summary>
        public bool DeviceIDExists(string deviceID, int userID)
        {
            var DBManager = new SettingsDBManager();
            var recordExists = false;

            if (DBManager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(DBManager.GenerateConnectionString()))
                {
                    //Open the connection
                    conn.Open();

                    //Create the command 
                    var query = conn.CreateCommand();
                    query.CommandText = "SELECT COUNT(UserID) FROM ZalvoviaAPIUsers WHERE DeviceID = @deviceID AND UserID <> @userID";
                    //We need to encode the deviceId
                    deviceID = HashGenerator.ComputeHash(deviceID);

                    query.Parameters.Add(new SQLiteParameter("@deviceID", deviceID));
                    query.Parameters.Add(new SQLiteParameter("@userID", userID));

                    // COUNT always returns a row, so ExecuteScalar gives a number here even when
                    // nothing matches.
                    recordExists = (Convert.ToInt32(query.ExecuteScalar().ToString()) > 0);

                    //Close the connection.
                    conn.Close();
                }
            }

            return recordExists;
        }

        /// <summary>
        /// Inserts when UserID is 0 and then sets UserID from last_insert_rowid; otherwise updates
        /// the row with that UserID.
        /// </summary>
        public void SaveZalvoviaAPIUser(ZalvoviaAPIUser zalvoviaAPIUser)
        {
            //Get the DBManager
            var DBManager = new SettingsDBManager();

            //This is true when we are running an insert
            var isInsert = false;

            //Only look for stuff if the database exists
            if (DBManager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(DBManager.GenerateConnectionString()))
                {
                    //Open the connection
                    conn.Open();

                    //Create the command 
                    var query = conn.CreateCommand();

                    if (zalvoviaAPIUser.UserID == 0)
                    {
                        //Insert
                        query.CommandText = "INSERT INTO ZalvoviaAPIUsers(Name, Surname, DeviceID, ZalvoviaClientID) VALUES (@name, @surname, @deviceID, @zalvoviaClientID); SELECT last_insert_rowid();";
                        isInsert = true;
                    }
                    else
                    {
                        //update
                        query.CommandText = "UPDATE ZalvoviaAPIUsers SET Name = @name, Surname = @surname, DeviceID = @deviceID, ZalvoviaClientID = @zalvoviaClientID WHERE UserID = @userID";
                    }

                    query.Parameters.Add(new SQLiteParameter("@name", zalvoviaAPIUser.Name));
                    query.Parameters.Add(new SQLiteParameter("@surname", zalvoviaAPIUser.Surname));
                    //We need to encode the device so we can match them later; a DeviceID that is
                    //already the user's stored hash (a user read back and saved again) stays as it is
                    if (isInsert || zalvoviaAPIUser.DeviceID != GetZalvoviaAPIUserByID(zalvoviaAPIUser.UserID)?.DeviceID)
                        zalvoviaAPIUser.DeviceID = HashGenerator.ComputeHash(zalvoviaAPIUser.DeviceID);
                    query.Parameters.Add(new SQLiteParameter("@deviceID", zalvoviaAPIUser.DeviceID));
                    query.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", Convert.ToInt32(zalvoviaAPIUser.ZalvoviaClientID)));

                    if (isInsert)
                    {
                        // The insert text ends with SELECT last_insert_rowid(), so ExecuteScalar
                        // returns the new key from the same connection.
                        zalvoviaAPIUser.UserID = Convert.ToInt32(query.ExecuteScalar());
                    }
                    else
                    {
                        query.Parameters.Add(new SQLiteParameter("@userID", zalvoviaAPIUser.UserID));

                        query.ExecuteNonQuery();
                    }

                    //Close the connection.
                    conn.Close();
                }
            }
        }

        public void DeleteZalvoviaAPIUser(int userID)
        {
            //Get the DB Manager
            var DBManager = new SettingsDBManager();

            if (DBManager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(DBManager.GenerateConnectionString()))
                {
                    //Open the connection
                    conn.Open();

                    //Create the Query
                    var query = conn.CreateCommand();
                    query.CommandText = "DELETE FROM ZalvoviaAPIUsers WHERE UserID = @userID";
                    query.Parameters.Add(new SQLiteParameter("@userID", userID));

                    query.ExecuteNonQuery();

                    //Close the connection.
                    conn.Close();
                }
            }
        }
    }
}
