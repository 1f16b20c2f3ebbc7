/*
 * Maps rows of ZalvoviaDataSetsEvoConnInfo to EvoConnInfo objects, decrypting the text columns
 * with EncryptionProvider on read and encrypting them on save. Each public method creates its own
 * SettingsDBManager and opens a fresh connection. When the database does not exist, a method
 * returns null or does nothing, without an error. Saving inserts or updates depending on whether
 * EvoConnInfoID is 0. The Common* columns are encrypted only when UseDefaultEvoCommon is false;
 * otherwise empty strings are stored and are never decrypted.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace DalteLix.Classes
{
    public class EvoConnInfoTable
    {
        /// <summary>
        /// Values written through this table can be read back only through
        /// EncryptionProvider.DecryptString, which expects the base64 text with its leading 16-byte
        /// IV that EncryptString produces.
        /// </summary>
        private readonly EncryptionProvider _encryptionProvider;

        public EvoConnInfoTable()
        {
            _encryptionProvider = new EncryptionProvider();
        }

        /// <summary>
        /// A column that fails to decrypt with a CryptographicException comes back as the text
        /// "fail" instead of throwing, since DecryptString catches that exception. The integer
        /// columns are parsed from their text form.
        /// </summary>
        private EvoConnInfo GetInstanceFromRow(DataRow row)
        {
            // UseDefaultEvoCommon is stored as 1 or 0, so "1" parses to 1 and then to true.
            EvoConnInfo result = new EvoConnInfo()
            {
                EvoConnInfoID = Convert.ToInt32(row["EvoConnInfoID"].ToString()),
                ZalvoviaDataSetID = Convert.ToInt32(row["ZalvoviaDataSetID"].ToString()),
                ServerName = _encryptionProvider.DecryptString(row["ServerName"].ToString()),
                ServerUser = _encryptionProvider.DecryptString(row["ServerUser"].ToString()),
                ServerPass = _encryptionProvider.DecryptString(row["ServerPass"].ToString()),
                CompanyDBName = _encryptionProvider.DecryptString(row["CompanyDBName"].ToString()),
                UseDefaultEvoCommon = Convert.ToBoolean(Convert.ToInt32(row["UseDefaultEvoCommon"].ToString())),
                EvoBranchID = Convert.ToInt32(row["EvoBranchID"].ToString())
            };
            // Skipping this step is required and not only a shortcut. With the default common
            // database, these columns hold "", which decodes to zero bytes, and DecryptString's
            // 16-byte IV copy would then throw an ArgumentException that it does not catch.
            if (!result.UseDefaultEvoCommon)
            {
                result.CommonServerName = _encryptionProvider.DecryptString(row["CommonServerName"].ToString());
                result.CommonServerUser = _encryptionProvider.DecryptString(row["CommonServerUser"].ToString());
                result.CommonServerPass = _encryptionProvider.DecryptString(row["CommonServerPass"].ToString());
                result.CommonDBName = _encryptionProvider.DecryptString(row["CommonDBName"].ToString());
            }
            return result;
        }

        /// <summary>
        /// Returns null when the database is missing or no row has that ID. The ID is the primary
        /// key, so at most one row can match.
        /// </summary>
        public EvoConnInfo GetByEvoConnInfoID(int evoConnInfoID)
        {
            SettingsDBManager dbManager = new SettingsDBManager();
            EvoConnInfo result = null;

            if (dbManager.DatabaseExists)
            {
                using (SQLiteConnection conn = new SQLiteConnection(dbManager.GenerateConnectionString()))
                {
                    conn.Open();

                    SQLiteCommand getCmd = conn.CreateCommand();
                    getCmd.CommandText = "SELECT * FROM ZalvoviaDataSetsEvoConnInfo WHERE EvoConnInfoID = @evoConnInfoID";
                    getCmd.Parameters.Add(new SQLiteParameter("@evoConnInfoID", evoConnInfoID));

                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(getCmd);

                    DataTable resultsTable = new DataTable();
                    adapter.Fill(resultsTable);

                    if (resultsTable.Rows.Count == 1)
                    {
                        result = GetInstanceFromRow(resultsTable.Rows[0]);
                    }
                    conn.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// ZalvoviaDataSetID is not unique, so a data set with two stored rows also gives null: the
        /// count check below accepts exactly one row.
        /// </summary>
        public EvoConnInfo GetByZalvoviaDataSetID(int zalvoviaDataSetID)
        {
            SettingsDBManager dbManager = new SettingsDBManager();
            EvoConnInfo result = null;

            if (dbManager.DatabaseExists)
            {
                using (SQLiteConnection conn = new SQLiteConnection(dbManager.GenerateConnectionString()))
                {
                    conn.Open();

                    SQLiteCommand getCmd = conn.CreateCommand();
                    getCmd.CommandText = "SELECT * FROM ZalvoviaDataSetsEvoConnInfo WHERE ZalvoviaDataSetID = @zalvoviaDataSetID";
                    getCmd.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", zalvoviaDataSetID));

                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(getCmd);

                    DataTable resultsTable = new DataTable();
                    adapter.Fill(resultsTable);

                    if (resultsTable.Rows.Count == 1)
                    {
                        result = GetInstanceFromRow(resultsTable.Rows[0]);
                    }
                    conn.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Nothing happens, and no error is raised, when the database does not exist. A new row's
        /// ID is written back into the object that was passed in.
        /// </summary>
        public void SaveEvoConnInfo(EvoConnInfo evoConnInfo)
        {
            SettingsDBManager dbManager = new SettingsDBManager();
            bool insert = false; 

            if (dbManager.DatabaseExists)
            {
                using (SQLiteConnection conn = new SQLiteConnection(dbManager.GenerateConnectionString()))
                {
                    conn.Open();

                    SQLiteCommand dbCmd = conn.CreateCommand();

                    // An ID of 0 inserts and any other value updates. An ID that matches no row
                    // updates nothing and raises no error.
                    if (evoConnInfo.EvoConnInfoID == 0)
                    {
                        //insert new instance
                        dbCmd.CommandText = "INSERT INTO ZalvoviaDataSetsEvoConnInfo (ZalvoviaDataSetID, ServerName, ServerUser, ServerPass, CompanyDBName, UseDefaultEvoCommon, CommonServerName, CommonServerUser, CommonServerPass, CommonDBName, EvoBranchID) VALUES (@zalvoviaDataSetID, @serverName, @serverUser, @serverPass, @companyDBName, @useDefaultEvoCommon, @commonServerName, @commonServerUser, @commonServerPass, @commonDBName, @evoBranchID); SELECT last_insert_rowid();";
                        insert = true;
                    }
                    else
                    {
                        //update existing instance
                        dbCmd.CommandText = "UPDATE ZalvoviaDataSetsEvoConnInfo SET ServerName = @serverName, ServerUser = @serverUser, ServerPass = @serverPass, CompanyDBName = @companyDBName, UseDefaultEvoCommon = @useDefaultEvoCommon, CommonServerName = @commonServerName, CommonServerUser = @commonServerUser, CommonServerPass = @commonServerPass, CommonDBName = @commonDBName, EvoBranchID = @evoBranchID WHERE EvoConnInfoID = @evoConnInfoID";                    
                    }

                    // ZalvoviaDataSetID is set only when inserting; an update never moves the row to
                    // another data set.
                    if (insert)
                    {
                        dbCmd.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", evoConnInfo.ZalvoviaDataSetID));
                    }
                    dbCmd.Parameters.Add(new SQLiteParameter("@serverName", _encryptionProvider.EncryptString(evoConnInfo.ServerName)));
                    dbCmd.Parameters.Add(new SQLiteParameter("@serverUser", _encryptionProvider.EncryptString(evoConnInfo.ServerUser)));
                    dbCmd.Parameters.Add(new SQLiteParameter("@serverPass", _encryptionProvider.EncryptString(evoConnInfo.ServerPass)));
                    dbCmd.Parameters.Add(new SQLiteParameter("@companyDBName", _encryptionProvider.EncryptString(evoConnInfo.CompanyDBName)));
                    dbCmd.Parameters.Add(new SQLiteParameter("@useDefaultEvoCommon", Convert.ToInt32(evoConnInfo.UseDefaultEvoCommon)));
                    // When the default common database is used, the object's Common* values are
                    // discarded and plain empty strings are stored unencrypted, matching the
                    // decryption skip in GetInstanceFromRow.
                    if (!evoConnInfo.UseDefaultEvoCommon)
                    {
                        dbCmd.Parameters.Add(new SQLiteParameter("@commonServerName", _encryptionProvider.EncryptString(evoConnInfo.CommonServerName)));
                        dbCmd.Parameters.Add(new SQLiteParameter("@commonServerUser", _encryptionProvider.EncryptString(evoConnInfo.CommonServerUser)));
                        dbCmd.Parameters.Add(new SQLiteParameter("@commonServerPass", _encryptionProvider.EncryptString(evoConnInfo.CommonServerPass)));
                        dbCmd.Parameters.Add(new SQLiteParameter("@commonDBName", _encryptionProvider.EncryptString(evoConnInfo.CommonDBName)));
                    }
                    else
                    {
                        dbCmd.Parameters.Add(new SQLiteParameter("@commonServerName", ""));
                        dbCmd.Parameters.Add(new SQLiteParameter("@commonServerUser", ""));
                        dbCmd.Parameters.Add(new SQLiteParameter("@commonServerPass", ""));
                        dbCmd.Parameters.Add(new SQLiteParameter("@commonDBName", ""));
                    }
                    dbCmd.Parameters.Add(new SQLiteParameter("@evoBranchID", evoConnInfo.EvoBranchID));
                    if (!insert)
                    {
                        dbCmd.Parameters.Add(new SQLiteParameter("@evoConnInfoID", evoConnInfo.EvoConnInfoID));
                    }

                    if (insert)
                    {
                        // The insert text ends with SELECT last_insert_rowid(), so ExecuteScalar
                        // returns the new AUTOINCREMENT key from this connection. Storing it makes
                        // a second save of the same object update that row instead of inserting
                        // another one.
                        evoConnInfo.EvoConnInfoID = Convert.ToInt32(dbCmd.ExecuteScalar());
                    }
                    else
                    {
                        dbCmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Removes every row for the data set, which can be more than one since ZalvoviaDataSetID
        /// is not unique. Matching no row is not an error.
        /// </summary>
        public void DeleteByZalvoviaDataSetID(int zalvoviaDataSetID)
        {
            SettingsDBManager dbManager = new SettingsDBManager();

            if (dbManager.DatabaseExists)
            {
                using (SQLiteConnection conn = new SQLiteConnection(dbManager.GenerateConnectionString()))
                {
                    conn.Open();

                    SQLiteCommand dbCmd = conn.CreateCommand();
                    dbCmd.CommandText = "DELETE FROM ZalvoviaDataSetsEvoConnInfo WHERE ZalvoviaDataSetID = @zalvoviaDataSetID";
                    dbCmd.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", zalvoviaDataSetID));

                    dbCmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Removes at most one row, because EvoConnInfoID is the primary key. An unknown ID changes
        /// nothing.
        /// </summary>
        public void DeleteByEvoConnInfoID(int evoConnInfoID)
        {
            SettingsDBManager dbManager = new SettingsDBManager();

            if (dbManager.DatabaseExists)
            {
                using (SQLiteConnection conn = new SQLiteConnection(dbManager.GenerateConnectionString()))
                {
                    conn.Open();

                    SQLiteCommand dbCmd = conn.CreateCommand();
                    dbCmd.CommandText = "DELETE FROM ZalvoviaDataSetsEvoConnInfo WHERE EvoConnInfoID = @evoConnInfoID";
                    dbCmd.Parameters.Add(new SQLiteParameter("@evoConnInfoID", evoConnInfoID));

                    dbCmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
    }
}
