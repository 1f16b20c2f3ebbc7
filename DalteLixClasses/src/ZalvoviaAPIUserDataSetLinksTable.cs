using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace DalteLix.Classes
{
    /// <summary>
    /// Reads and writes user to data set links in the settings database; each call opens its own
    /// connection and does nothing when the database file is missing.
    /// </summary>
    public class ZalvoviaAPIUserDataSetLinksTable
    {
        /// <summary>
        /// Values go through ToString before Convert.ToInt32, so a null or non-numeric column
        /// throws a FormatException rather than returning 0.
        /// </summary>
        private ZalvoviaAPIUserDataSetLink GetInstanceFromRow(DataRow row)
        {
            //Create the Instance
            var ZalvoviaAPIUserDataSetLinkInstance = new ZalvoviaAPIUserDataSetLink
            {
                UserDataSetLinkID = Convert.ToInt32(row["UserDataSetLinkID"].ToString()),
                UserID = Convert.ToInt32(row["UserID"].ToString()),
                ZalvoviaDataSetID = Convert.ToInt32(row["ZalvoviaDataSetID"].ToString())
            };

            //Return the Instance
            return ZalvoviaAPIUserDataSetLinkInstance;
        }

        /// <summary>
        /// Returns an empty list, not null, when the database is missing or the user has no links.
        /// </summary>
        public List<ZalvoviaAPIUserDataSetLink> GetAllUserDataSetLinks(int userID)
        {
            var zalvoviaAPIUserDataSetLinks = new List<ZalvoviaAPIUserDataSetLink>();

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
                    query.CommandText = "SELECT * FROM ZalvoviaAPIUserDataSetLinks WHERE UserId = @userID";
                    query.Parameters.Add(new SQLiteParameter("@userID", userID));

                    var adapter = new SQLiteDataAdapter(query);
                    var dataTable = new DataTable();

                    //Fill the datatable
                    adapter.Fill(dataTable);

                    //If we have records, move them to the instance and add to the list
                    if (dataTable.Rows.Count > 0)
                    {
                        foreach (DataRow dataTableRow in dataTable.Rows)
                        {
                            zalvoviaAPIUserDataSetLinks.Add(GetInstanceFromRow(dataTableRow));
                        }
                    }

                    //Close the connection.
                    conn.Close();
                }
            }

            //Return the list
            return zalvoviaAPIUserDataSetLinks;
        }

        /// <summary>
        /// Inserts when UserDataSetLinkID is 0, otherwise updates; the new row id is not read back,
        /// so the instance keeps ID 0 after an insert and saving it again inserts a duplicate.
        /// </summary>
        public void SaveUserDataSetLink(ZalvoviaAPIUserDataSetLink userDataSetLink)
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

                    // Zero is the unsaved marker set by the constructor, so a caller must not give
                    // a real row the ID 0.
                    if (userDataSetLink.UserDataSetLinkID == 0)
                    {
                        //Insert
                        query.CommandText = "INSERT INTO ZalvoviaAPIUserDataSetLinks (UserID, ZalvoviaDataSetID) VALUES (@userID, @zalvoviaDataSetID);";
                        isInsert = true;
                    }
                    else
                    {
                        //update
                        query.CommandText = "UPDATE ZalvoviaAPIUserDataSetLinks SET UserID = @userID, ZalvoviaDataSetID = @zalvoviaDataSetID WHERE UserDataSetLinkID = @userDataSetLinkID";
                    }

                    query.Parameters.Add(new SQLiteParameter("@userID", userDataSetLink.UserID));
                    query.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", userDataSetLink.ZalvoviaDataSetID));

                    // The insert text has no @userDataSetLinkID placeholder, so the parameter is
                    // added only for updates.
                    if (!isInsert)
                    {
                        query.Parameters.Add(new SQLiteParameter("@userDataSetLinkID", userDataSetLink.UserDataSetLinkID));
                    }

                    query.ExecuteNonQuery();

                    //Close the connection.
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Removes every link for one user; call this alongside DeleteZalvoviaAPIUser so no links
        /// point at a removed user.
        /// </summary>
        public void DeleteUserDataSetLinks(int userID)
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
                    query.CommandText = "DELETE FROM ZalvoviaAPIUserDataSetLinks WHERE UserID = @userID";
                    query.Parameters.Add(new SQLiteParameter("@userID", userID));

                    query.ExecuteNonQuery();

                    //Close the connection.
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Removes every link to one data set, for use when that data set is deleted.
        /// </summary>
        public void DeleteDataSetLinks(int zalvoviaDataSetID)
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
                    query.CommandText = "DELETE FROM ZalvoviaAPIUserDataSetLinks WHERE ZalvoviaDataSetID = @zalvoviaDataSetID";
                    query.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", zalvoviaDataSetID));

                    query.ExecuteNonQuery();

                    //Close the connection.
                    conn.Close();
                }
            }
        }
    }
}
