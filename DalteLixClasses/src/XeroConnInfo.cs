/*
 * Moves a data set's connection details between XeroConnInfo objects and the
 * ZalvoviaDataSetsXeroConnInfo table. XeroConnInfoTable encrypts every text field on save and
 * decrypts every text column on read through one EncryptionProvider per instance, so the stored
 * text columns hold provider output rather than plain values. Each method builds a new
 * SettingsDBManager, which reads the database path from the registry. When the database file is
 * missing, each method does nothing or returns null. A row can be found, or deleted, either by its
 * own ID or by its data set ID.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace DalteLix.Classes
{
    public class XeroConnInfo
    {
        /// <summary>
        /// Starts every string property as an empty string rather than null, so a new object can be
        /// saved at once and each field reaches EncryptString with a value. An ID of 0 marks the
        /// object as not yet stored.
        /// </summary>
        public XeroConnInfo()
        {
            XeroConnInfoID = 0;
            ZalvoviaDataSetID = 0;
            ServerName = "";
            ServerUser = "";
            ServerPass = "";
            DatabaseName = "";
            XeroAPIClientID = "";
            XeroTenantID = "";
            XeroTenantName = "";
        }

        public int XeroConnInfoID { get; set; }
        public int ZalvoviaDataSetID { get; set; }
        public string ServerName { get; set; }
        public string ServerUser { get; set; }
        public string ServerPass { get; set; }
        public string DatabaseName { get; set; }
        public string XeroAPIClientID { get; set; }
        public string XeroTenantID { get; set; }
        public string XeroTenantName { get; set; }
    }

    public class XeroConnInfoTable
    {
        /// <summary>
        /// One provider per table instance serves both directions: GetInstanceFromRow decrypts with
        /// it and SaveXeroConnInfo encrypts with it.
        /// </summary>
        private readonly EncryptionProvider _encryptionProvider;

        public XeroConnInfoTable()
        {
            _encryptionProvider = new EncryptionProvider();
        }

        /// <summary>
        /// Unlike ZalvoviaDataSetsTable, this decrypts every text column, so an empty column is
        /// passed to DecryptString as well. The two ID columns go through Convert.ToInt32 on their
        /// string form, which throws a FormatException if either is empty or not a number.
        /// </summary>
        private XeroConnInfo GetInstanceFromRow(DataRow row)
        {
            return new XeroConnInfo()
            {
                XeroConnInfoID = Convert.ToInt32(row["XeroConnInfoID"].ToString()),
                ZalvoviaDataSetID = Convert.ToInt32(row["ZalvoviaDataSetID"].ToString()),
                ServerName = _encryptionProvider.DecryptString(row["ServerName"].ToString()),
                ServerUser = _encryptionProvider.DecryptString(row["ServerUser"].ToString()),
                ServerPass = _encryptionProvider.DecryptString(row["ServerPass"].ToString()),
                DatabaseName = _encryptionProvider.DecryptString(row["DatabaseName"].ToString()),
                XeroAPIClientID = _encryptionProvider.DecryptString(row["XeroAPIClientID"].ToString()),
                XeroTenantID = _encryptionProvider.DecryptString(row["XeroTenantID"].ToString()),
                XeroTenantName = _encryptionProvider.DecryptString(row["XeroTenantName"].ToString()),
            };
        }

        /// <summary>
        /// Returns the row with this primary key, or null when there is no such row or the settings
        /// database file is missing.
        /// </summary>
        public XeroConnInfo GetByXeroConnInfoID(int xeroConnInfoID)
        {
            var dbmanager = new SettingsDBManager();
            XeroConnInfo xeroConnInfoItem = null;
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT * FROM ZalvoviaDataSetsXeroConnInfo WHERE XeroConnInfoID = @xeroConnInfoID";
                    cmd.Parameters.Add(new SQLiteParameter("@xeroConnInfoID", xeroConnInfoID));

                    var da = new SQLiteDataAdapter(cmd);
                    var dt = new DataTable();
                    da.Fill(dt);

                    if (dt.Rows.Count == 1)
                    {
                        xeroConnInfoItem = GetInstanceFromRow(dt.Rows[0]);
                    }

                    conn.Close();
                }
            }
            return xeroConnInfoItem;
        }

        /// <summary>
        /// Looks the row up by its data set. Null comes back when no row matches and also when more
        /// than one does, since the count check below accepts exactly one.
        /// </summary>
        public XeroConnInfo GetByZalvoviaDataSetID(int zalvoviaDataSetID)
        {
            var dbmanager = new SettingsDBManager();
            XeroConnInfo xeroConnInfoItem = null;
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT * FROM ZalvoviaDataSetsXeroConnInfo WHERE ZalvoviaDataSetID = @zalvoviaDataSetID";
                    cmd.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", zalvoviaDataSetID));

                    var da = new SQLiteDataAdapter(cmd);
                    var dt = new DataTable();
                    da.Fill(dt);

                    if (dt.Rows.Count == 1)
                    {
                        xeroConnInfoItem = GetInstanceFromRow(dt.Rows[0]);
                    }

                    conn.Close();
                }
            }
            return xeroConnInfoItem;
        }

        /// <summary>
        /// An ID of 0 inserts and then takes the new rowid. Any other ID updates the row.
        /// ZalvoviaDataSetID is written only on insert, so an update cannot move a row to another
        /// data set.
        /// </summary>
        public void SaveXeroConnInfo(XeroConnInfo xeroConnInfo)
        {
            // A fresh SettingsDBManager re-reads the registry path. If no database file is found,
            // the method returns without saving and the object's ID is left unchanged.
            var dbmanager = new SettingsDBManager();
            bool insert = false;
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    // An ID of 0 selects the insert. A nonzero ID is not checked against the
                    // table, so an ID with no matching row makes the update change nothing.
                    if (xeroConnInfo.XeroConnInfoID == 0)
                    {
                        cmd.CommandText = "INSERT INTO ZalvoviaDataSetsXeroConnInfo (ZalvoviaDataSetID, ServerName, ServerUser, ServerPass, DatabaseName, XeroAPIClientID, XeroTenantID, XeroTenantName) VALUES (@zalvoviaDataSetID, @serverName, @serverUser, @serverPass, @databaseName, @xeroAPIClientID, @xeroTenantID, @xeroTenantName); SELECT last_insert_rowid();";
                        insert = true;
                    }
                    else
                    {
                        cmd.CommandText = "UPDATE ZalvoviaDataSetsXeroConnInfo SET ServerName = @serverName, ServerUser = @serverUser, ServerPass = @serverPass, DatabaseName = @databaseName, XeroAPIClientID = @xeroAPIClientID, XeroTenantID = @xeroTenantID, XeroTenantName = @xeroTenantName WHERE XeroConnInfoID = @xeroConnInfoID";
                    }

                    // The two ID parameters are added on opposite branches because each command
                    // text names only one of them: @zalvoviaDataSetID appears only in the insert,
                    // and @xeroConnInfoID only in the update's WHERE clause.
                    if (insert) cmd.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", xeroConnInfo.ZalvoviaDataSetID));
                    // Every text field is encrypted before binding, empty ones included, which
                    // matches GetInstanceFromRow decrypting every column on the way back.
                    cmd.Parameters.Add(new SQLiteParameter("@serverName", _encryptionProvider.EncryptString(xeroConnInfo.ServerName)));
                    cmd.Parameters.Add(new SQLiteParameter("@serverUser", _encryptionProvider.EncryptString(xeroConnInfo.ServerUser)));
                    cmd.Parameters.Add(new SQLiteParameter("@serverPass", _encryptionProvider.EncryptString(xeroConnInfo.ServerPass)));
                    cmd.Parameters.Add(new SQLiteParameter("@databaseName", _encryptionProvider.EncryptString(xeroConnInfo.DatabaseName)));
                    cmd.Parameters.Add(new SQLiteParameter("@xeroAPIClientID", _encryptionProvider.EncryptString(xeroConnInfo.XeroAPIClientID)));
                    cmd.Parameters.Add(new SQLiteParameter("@xeroTenantID", _encryptionProvider.EncryptString(xeroConnInfo.XeroTenantID)));
                    cmd.Parameters.Add(new SQLiteParameter("@xeroTenantName", _encryptionProvider.EncryptString(xeroConnInfo.XeroTenantName)));
                    if (!insert) cmd.Parameters.Add(new SQLiteParameter("@xeroConnInfoID", xeroConnInfo.XeroConnInfoID));

                    if (insert)
                    {
                        // The insert is followed by SELECT last_insert_rowid() in the same
                        // command, so ExecuteScalar returns the new key. Writing it back means a
                        // second save of this object updates the row rather than inserting it
                        // again.
                        xeroConnInfo.XeroConnInfoID = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                    else
                    {
                        // The affected-row count is discarded, so updating an ID that no longer
                        // exists raises nothing.
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Removes every connection row for the data set, however many match; a data set with none
        /// is left as it was.
        /// </summary>
        public void DeleteByZalvoviaDataSetID(int zalvoviaDataSetID)
        {
            var dbmanager = new SettingsDBManager();
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "DELETE FROM ZalvoviaDataSetsXeroConnInfo WHERE ZalvoviaDataSetID = @zalvoviaDataSetID";
                    cmd.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", zalvoviaDataSetID));
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Removes at most the one row with this primary key; a missing ID or a missing database
        /// file does nothing.
        /// </summary>
        public void DeleteByXeroConnInfoID(int xeroConnInfoID)
        {
            var dbmanager = new SettingsDBManager();
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "DELETE FROM ZalvoviaDataSetsXeroConnInfo WHERE XeroConnInfoID = @xeroConnInfoID";
                    cmd.Parameters.Add(new SQLiteParameter("@xeroConnInfoID", xeroConnInfoID));
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
    }
}
