/*
 * Maps ZalvoviaDataSets rows to ZalvoviaDataSet objects and back. Non-empty connection fields are
 * encrypted on write and decrypted on read through one EncryptionProvider held per instance. Every
 * read goes through GetInstanceFromRow. Single-row lookups return null unless exactly one row
 * matches, and list lookups return empty lists when nothing matches. GetAllUserZalvoviaDataSets
 * first resolves a device ID to a user through ZalvoviaAPIUsersTable and then joins through the
 * link table. When the settings database file is missing, every method returns its empty default
 * and writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace DalteLix.Classes
{
    /// <summary>
    /// Reads and writes rows of the ZalvoviaDataSets table in the settings database. Every call
    /// opens its own connection from a fresh SettingsDBManager, so a database path changed in the
    /// registry is picked up on the next call.
    /// </summary>
    public class ZalvoviaDataSetsTable
    {
        /// <summary>
        /// Shared by GetInstanceFromRow, which decrypts, and SaveZalvoviaDataSet, which encrypts
        /// ServerName, UserName, Password and DatabaseName.
        /// </summary>
        private readonly EncryptionProvider _encryptionProvider;

        public ZalvoviaDataSetsTable()
        {
            _encryptionProvider = new EncryptionProvider();
        }

        /// <summary>
        /// Builds one ZalvoviaDataSet from a row. Every integer column must hold a number, because
        /// Convert.ToInt32 on an empty or non-numeric string throws a FormatException.
        /// </summary>
        private ZalvoviaDataSet GetInstanceFromRow(DataRow row)
        {
            // UsesZalvovia is stored as an integer and becomes true for any nonzero value, so 1
            // gives true and 0 gives false. ZalvoviaClientID is cast straight to the enum, so a
            // number such as 7 that names no member still converts without error.
            // ThirdPartyInterface stays a plain int and is compared with EnumThirdPartyInterface
            // values below.
            var zalvoviaDataSet = new ZalvoviaDataSet
            {
                ZalvoviaDataSetID = Convert.ToInt32(row["ZalvoviaDataSetID"].ToString()),
                DataSetCode = row["DataSetCode"].ToString(),
                DataSetName = row["DataSetName"].ToString(),
                ThirdPartyInterface = Convert.ToInt32(row["ThirdPartyInterface"].ToString()),
                UsesZalvovia = Convert.ToBoolean(Convert.ToInt32(row["UsesZalvovia"].ToString())),
                ZalvoviaClientID = (EnumZalvoviaClient)Convert.ToInt32(row["ZalvoviaClientID"].ToString()),
                CorrespondencePath = row["CorrespondencePath"].ToString()
            };

            // An empty column means the value was saved blank and never encrypted, so only
            // non-empty values are decrypted. Decrypting an empty string would go through the
            // provider for nothing, and the property keeps whatever the ZalvoviaDataSet constructor
            // set.
            if (row["ServerName"].ToString().Length > 0) zalvoviaDataSet.ServerName = _encryptionProvider.DecryptString(row["ServerName"].ToString());
            if (row["UserName"].ToString().Length > 0) zalvoviaDataSet.UserName = _encryptionProvider.DecryptString(row["UserName"].ToString());
            if (row["Password"].ToString().Length > 0) zalvoviaDataSet.Password = _encryptionProvider.DecryptString(row["Password"].ToString());
            if (row["DatabaseName"].ToString().Length > 0) zalvoviaDataSet.DatabaseName = _encryptionProvider.DecryptString(row["DatabaseName"].ToString());

            // PastelPath is read only when ThirdPartyInterface is 0 (Pastel); for any other
            // interface value the property keeps its constructor value. A database NULL comes back
            // as DBNull.Value, which passes the null test and converts to an empty string.
            if (zalvoviaDataSet.ThirdPartyInterface == (int)EnumThirdPartyInterface.Pastel && row["PastelPath"] != null) zalvoviaDataSet.PastelPath = row["PastelPath"].ToString();

            // The page sizes are read last and, like the IDs, must be numeric. The column
            // ProspectsPageSize feeds the property ProspectPageSize, so the names differ by one
            // letter here and in SaveZalvoviaDataSet.
            zalvoviaDataSet.CustomersPageSize = Convert.ToInt32(row["CustomersPageSize"].ToString());
            zalvoviaDataSet.SuppliersPageSize = Convert.ToInt32(row["SuppliersPageSize"].ToString());
            zalvoviaDataSet.ProspectPageSize = Convert.ToInt32(row["ProspectsPageSize"].ToString());

            return zalvoviaDataSet;
        }

        /// <summary>
        /// Returns every data set, or only those for one client when zalvoviaClientID is not None.
        /// Returns an empty list when the database file is missing.
        /// </summary>
        public List<ZalvoviaDataSet> GetAllZalvoviaDataSets(EnumZalvoviaClient zalvoviaClientID = EnumZalvoviaClient.None)
        {
            // A single row that fails conversion in GetInstanceFromRow throws out of the loop, so
            // the caller gets an exception rather than a partial list.
            var datasets = new List<ZalvoviaDataSet>();
            var dbmanager = new SettingsDBManager();
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    if (zalvoviaClientID != EnumZalvoviaClient.None)
                    {
                        cmd.CommandText = "SELECT * FROM ZalvoviaDataSets WHERE ZalvoviaClientID = @zalvoviaClientID";
                        // The enum is cast to int, so the bound value is the stored number, for
                        // example 2 for InvoicingApp.
                        cmd.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", (int)zalvoviaClientID));
                    }
                    else
                    {
                        cmd.CommandText = "SELECT * FROM ZalvoviaDataSets";
                    }

                    var da = new SQLiteDataAdapter(cmd);
                    var dt = new DataTable();
                    da.Fill(dt);

                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            datasets.Add(GetInstanceFromRow(row));
                        }
                    }

                    conn.Close();
                }
            }
            return datasets;
        }

        /// <summary>
        /// Returns the data sets of one client that the user registered to deviceID may use. The
        /// list is empty when the client is None, deviceID is empty, the device matches no user or
        /// the database file is missing. deviceID must not be null, because its Length is read.
        /// </summary>
        public List<ZalvoviaDataSet> GetAllUserZalvoviaDataSets(EnumZalvoviaClient zalvoviaClientID, string deviceID)
        {
            var datasets = new List<ZalvoviaDataSet>();
            var dbmanager = new SettingsDBManager();
            if (dbmanager.DatabaseExists && zalvoviaClientID != EnumZalvoviaClient.None && deviceID.Length > 0)
            {
                var userTable = new ZalvoviaAPIUsersTable();
                // The same dbmanager is passed on, so the user lookup reads the database path
                // already found here.
                var nUser = userTable.GetZalvoviaAPIUserByDeviceID(dbmanager, deviceID);
                if (nUser != null)
                {
                    using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                    {
                        conn.Open();
                        var cmd = conn.CreateCommand();
                        // The join through ZalvoviaAPIUserDataSetLinks limits results to data sets this
                        // user was granted. A data set with no link row is never returned.
                        cmd.CommandText = @"SELECT ND.* FROM ZalvoviaDataSets ND INNER JOIN ZalvoviaAPIUserDataSetLinks DSLinks ON ND.ZalvoviaDataSetID = DSLinks.ZalvoviaDataSetID WHERE ND.ZalvoviaClientID = @zalvoviaClientID AND DSLinks.UserID = @userID";
                        cmd.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", (int)zalvoviaClientID));
                        cmd.Parameters.Add(new SQLiteParameter("@userID", nUser.UserID));

                        var da = new SQLiteDataAdapter(cmd);
                        var dt = new DataTable();
                        da.Fill(dt);

                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                datasets.Add(GetInstanceFromRow(row));
                            }
                        }

                        conn.Close();
                    }
                }
            }
            return datasets;
        }

        /// <summary>
        /// Returns null when no row has this ID or when the database file is missing.
        /// </summary>
        public ZalvoviaDataSet GetZalvoviaDataSetByID(int zalvoviaDataSetID)
        {
            var dbmanager = new SettingsDBManager();
            ZalvoviaDataSet dataSet = null;
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT * FROM ZalvoviaDataSets WHERE ZalvoviaDataSetID = @zalvoviaDataSetID";
                    cmd.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", zalvoviaDataSetID));

                    var da = new SQLiteDataAdapter(cmd);
                    var dt = new DataTable();
                    da.Fill(dt);

                    if (dt.Rows.Count == 1)
                    {
                        dataSet = GetInstanceFromRow(dt.Rows[0]);
                    }

                    conn.Close();
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Returns null both when no row has the code and when several do, since only a count of
        /// exactly one is mapped. DataSetCodeExists lets a caller keep codes unique before saving.
        /// </summary>
        public ZalvoviaDataSet GetZalvoviaDataSetByCode(string dataSetCode)
        {
            var dbmanager = new SettingsDBManager();
            ZalvoviaDataSet dataSet = null;
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT * FROM ZalvoviaDataSets WHERE DataSetCode = @dataSetCode";
                    cmd.Parameters.Add(new SQLiteParameter("@dataSetCode", dataSetCode));

                    var da = new SQLiteDataAdapter(cmd);
                    var dt = new DataTable();
                    da.Fill(dt);

                    if (dt.Rows.Count == 1)
                    {
                        dataSet = GetInstanceFromRow(dt.Rows[0]);
                    }

                    conn.Close();
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Counts other rows with the same code, leaving out zalvoviaDataSetID itself, so an edited
        /// record does not clash with its own code. Pass 0 for a new record; no saved row has ID 0.
        /// </summary>
        public bool DataSetCodeExists(string dataSetCode, int zalvoviaDataSetID)
        {
            var dbmanager = new SettingsDBManager();
            var exists = false;
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    // SQLite matches column names without regard to case, so ZalvoviaDataSetId
                    // here is the ZalvoviaDataSetID column. For example, if row 5 alone holds code
                    // ABC, checking (ABC, 5) counts 0 and gives false, while (ABC, 0) counts 1 and
                    // gives true.
                    cmd.CommandText = "SELECT COUNT(ZalvoviaDataSetID) FROM ZalvoviaDataSets WHERE DataSetCode = @dataSetCode AND ZalvoviaDataSetId <> @zalvoviaDataSetID";
                    cmd.Parameters.Add(new SQLiteParameter("@dataSetCode", dataSetCode));
                    cmd.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", zalvoviaDataSetID));

                    // COUNT always yields one row, so ExecuteScalar returns a number even when
                    // nothing matches.
                    exists = Convert.ToInt32(cmd.ExecuteScalar().ToString()) > 0;

                    conn.Close();
                }
            }
            return exists;
        }

        /// <summary>
        /// An ID of 0 inserts and any other ID updates. Unlike SaveXeroConnInfo, the update
        /// rewrites every column, DataSetCode and ZalvoviaClientID included. Nothing is written
        /// when the database file is missing, and a new object's ID then stays at 0.
        /// </summary>
        public void SaveZalvoviaDataSet(ZalvoviaDataSet zalvoviaDataSet)
        {
            var dbmanager = new SettingsDBManager();
            bool insert = false;
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    if (zalvoviaDataSet.ZalvoviaDataSetID == 0)
                    {
                        cmd.CommandText = @"INSERT INTO ZalvoviaDataSets(" +
                                          "DataSetCode, DataSetName, ServerName, UserName, Password, DatabaseName, ThirdPartyInterface, PastelPath, UsesZalvovia, ZalvoviaClientID, CorrespondencePath, CustomersPageSize, SuppliersPageSize, ProspectsPageSize) " +
                                          "VALUES (@dataSetCode, @dataSetName, @serverName, @userName, @password, @dbName, @tpInterface, @pastelPath, @usesZalvovia, @zalvoviaClientID, @correspondencePath, @custPageSize, @suppPageSize, @prospPageSize); " +
                                          "SELECT last_insert_rowid();";

                        insert = true;
                    }
                    else
                    {
                        cmd.CommandText = @"UPDATE ZalvoviaDataSets SET " +
                                          "DataSetCode = @dataSetCode, DataSetName = @dataSetName, ServerName = @serverName, UserName = @userName, Password = @password, DatabaseName = @dbName, ThirdPartyInterface = @tpInterface, PastelPath = @pastelPath, UsesZalvovia = @usesZalvovia, " +
                                          "ZalvoviaClientID = @zalvoviaClientID, CorrespondencePath = @correspondencePath, CustomersPageSize = @custPageSize, SuppliersPageSize = @suppPageSize, ProspectsPageSize = @prospPageSize " +
                                          "WHERE ZalvoviaDataSetId = @zalvoviaDataSetID";
                    }

                    cmd.Parameters.Add(new SQLiteParameter("@dataSetCode", zalvoviaDataSet.DataSetCode));
                    cmd.Parameters.Add(new SQLiteParameter("@dataSetName", zalvoviaDataSet.DataSetName));
                    // Each of the four connection properties must be non-null, since its Length is
                    // read. A blank one is bound as an empty string without passing through the
                    // provider.
                    if (zalvoviaDataSet.ServerName.Length > 0)
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@serverName", _encryptionProvider.EncryptString(zalvoviaDataSet.ServerName)));
                    }
                    else
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@serverName", ""));
                    }
                    if (zalvoviaDataSet.UserName.Length > 0)
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@userName", _encryptionProvider.EncryptString(zalvoviaDataSet.UserName)));
                    }
                    else
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@userName", ""));
                    }
                    if (zalvoviaDataSet.Password.Length > 0)
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@password", _encryptionProvider.EncryptString(zalvoviaDataSet.Password)));
                    }
                    else
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@password", ""));
                    }
                    if (zalvoviaDataSet.DatabaseName.Length > 0)
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@dbName", _encryptionProvider.EncryptString(zalvoviaDataSet.DatabaseName)));
                    }
                    else
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@dbName", ""));
                    }

                    cmd.Parameters.Add(new SQLiteParameter("@tpInterface", zalvoviaDataSet.ThirdPartyInterface));
                    // PastelPath is written for every interface, though GetInstanceFromRow reads
                    // it back only for Pastel data sets.
                    cmd.Parameters.Add(new SQLiteParameter("@pastelPath", zalvoviaDataSet.PastelPath));

                    // The flag is stored as 1 or 0, the integer form that GetInstanceFromRow
                    // converts back to bool.
                    cmd.Parameters.Add(new SQLiteParameter("@usesZalvovia", Convert.ToInt32(zalvoviaDataSet.UsesZalvovia)));
                    cmd.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", zalvoviaDataSet.ZalvoviaClientID));

                    cmd.Parameters.Add(new SQLiteParameter("@correspondencePath", zalvoviaDataSet.CorrespondencePath));

                    cmd.Parameters.Add(new SQLiteParameter("@custPageSize", zalvoviaDataSet.CustomersPageSize));
                    cmd.Parameters.Add(new SQLiteParameter("@suppPageSize", zalvoviaDataSet.SuppliersPageSize));
                    cmd.Parameters.Add(new SQLiteParameter("@prospPageSize", zalvoviaDataSet.ProspectPageSize));

                    if (insert)
                    {
                        // The trailing SELECT last_insert_rowid() makes ExecuteScalar return the
                        // new key. Storing it on the object means the next save of the same
                        // instance takes the update branch.
                        zalvoviaDataSet.ZalvoviaDataSetID = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                    else
                    {
                        // @zalvoviaDataSetID is added only for the update; the insert text has no such
                        // placeholder.
                        cmd.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", zalvoviaDataSet.ZalvoviaDataSetID));
                        // The affected-row count is ignored, so an ID with no row updates nothing
                        // and raises no error.
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Removes only the ZalvoviaDataSets row. Linked Xero connection info and user links are
        /// left unless the caller deletes them separately.
        /// </summary>
        public void DeleteZalvoviaDataSet(int zalvoviaDataSetID)
        {
            var dbmanager = new SettingsDBManager();
            if (dbmanager.DatabaseExists)
            {
                using (var conn = new SQLiteConnection(dbmanager.GenerateConnectionString()))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    // A missing ID deletes nothing and raises no error.
                    cmd.CommandText = "DELETE FROM ZalvoviaDataSets WHERE ZalvoviaDataSetID = @zalvoviaDataSetID";
                    cmd.Parameters.Add(new SQLiteParameter("@zalvoviaDataSetID", zalvoviaDataSetID));
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
    }
}
