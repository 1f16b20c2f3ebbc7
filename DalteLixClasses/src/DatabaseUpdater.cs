/*
 * Brings the SQLite settings database up to the layout this code knows, and tracks that layout
 * with a version number kept in the Parameters table. UpdateDatabase opens one connection and
 * stores it in _conn, which all the private step methods share. For a new database it creates the
 * two base tables; otherwise it reads the stored version. It then runs every upgrade block above
 * that version in ascending order and writes the latest version once, at the end. Each step is a
 * fixed ALTER TABLE, CREATE TABLE, UPDATE or INSERT, and each one assumes the layout left by all
 * the steps before it.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace DalteLix.Classes
{
    public class DatabaseUpdater
    {
        /// <summary>
        /// Highest layout version this code knows, and the one an upgraded database is stamped with.
        /// It must match the last upgrade block, or up-to-date databases get upgraded again.
        /// </summary>
        private const int _latestDBVersion = 8;
        /// <summary>
        /// Supplies DatabaseExists and the connection string. UpdateDatabase does nothing at all
        /// when DatabaseExists is false.
        /// </summary>
        private readonly SettingsDBManager _dbManager;
        /// <summary>
        /// Set only by the using statement in UpdateDatabase and disposed when that statement ends.
        /// Every private step method must therefore run inside that call while the connection is
        /// open; at any other time they would use a null or disposed connection.
        /// </summary>
        private SQLiteConnection _conn;
        public DatabaseUpdater(SettingsDBManager dBManager)
        {
            _dbManager = dBManager;
        }
        /// <summary>
        /// Called only for a new database: creates the single-column table and its one row, holding
        /// version 1. GetDBVersion reads that row and UpdateDBVersion rewrites it.
        /// </summary>
        private void CreateParametersTable()
        {
            string createParametersTableSql = "CREATE TABLE Parameters (DBVersion REAL)";
            SQLiteCommand createParametersTableCmd = new SQLiteCommand(createParametersTableSql, _conn);
            createParametersTableCmd.ExecuteNonQuery();


            // Exactly one row is needed: UpdateDBVersion and UpdateParametersTableV3 update every
            // row without a WHERE clause, and GetDBVersion reads only the first row.
            string defaultParamSql = "INSERT INTO Parameters (DBVersion) VALUES (1)";
            SQLiteCommand defaultParamCmd = new SQLiteCommand(defaultParamSql, _conn);
            defaultParamCmd.ExecuteNonQuery();

        }

        /// <summary>
        /// Creates the version-1 layout of the data set table. The later columns (UsesZalvovia,
        /// ZalvoviaClientID, CorrespondencePath and the three page sizes) are added by the upgrade
        /// blocks, even for a new database.
        /// </summary>
        private void CreateZalvoviaDataSetsTable()
        {
            string createZalvoviaDataSetsTableSql = "CREATE TABLE ZalvoviaDataSets (ZalvoviaDataSetID INTEGER PRIMARY KEY AUTOINCREMENT, DatasetCode TEXT NOT NULL, DatasetName TEXT NOT NULL, ServerName TEXT NOT NULL, Username TEXT NOT NULL, Password TEXT NOT NULL, DatabaseName TEXT NOT NULL, ThirdPartyInterface INTEGER NOT NULL, PastelPath TEXT NULL)";
            SQLiteCommand createZalvoviaDataSetsTableCmd = new SQLiteCommand(createZalvoviaDataSetsTableSql, _conn);
            createZalvoviaDataSetsTableCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the stored layout version. It falls back to 1 when Parameters has no rows, which
        /// makes every upgrade block run.
        /// </summary>
        private int GetDBVersion()
        {
            int result = 1;

            SQLiteCommand selectCmd = _conn.CreateCommand();
            selectCmd.CommandText = "SELECT DBVersion FROM Parameters";

            SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectCmd);

            DataTable resultsTable = new DataTable();
            adapter.Fill(resultsTable);

            if (resultsTable.Rows.Count > 0)
            {
                // The REAL value is turned into text and then parsed. A stored 8 becomes "8" and
                // then 8, while a text such as "2.5" would make Convert.ToInt32 throw a
                // FormatException.
                result = Convert.ToInt32(resultsTable.Rows[0]["DBVersion"].ToString());
            }

            return result;
        }

        /// <summary>
        /// Rewrites the version in every Parameters row. UpdateDatabase calls it once, only after
        /// all needed upgrade blocks have run without throwing.
        /// </summary>
        private void UpdateDBVersion(int dbVersion)
        {
            SQLiteCommand dbCmd = _conn.CreateCommand();
            dbCmd.CommandText = "UPDATE Parameters SET DBVersion = @dbVersion";

            dbCmd.Parameters.Add(new SQLiteParameter("@dbVersion", dbVersion));

            dbCmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Adds the UsesZalvovia flag and sets it to 1 (Convert.ToInt32(true)) on every row that
        /// exists at that moment. For a new database the table is still empty, so nothing is set;
        /// the column has no DEFAULT, so a later INSERT that omits it stores NULL.
        /// </summary>
        private void UpdateZalvoviaDataSetsV2()
        {
            string updateZalvoviaDataSetsV2Sql = "ALTER TABLE ZalvoviaDataSets ADD UsesZalvovia INTEGER";
            SQLiteCommand updateZalvoviaDataSetsV2Cmd = new SQLiteCommand(updateZalvoviaDataSetsV2Sql, _conn);
            updateZalvoviaDataSetsV2Cmd.ExecuteNonQuery();


            string defaultUsesZalvoviaSql = "UPDATE ZalvoviaDataSets SET UsesZalvovia = @usesZalvovia";
            SQLiteCommand defaultUsesZalvoviaCmd = new SQLiteCommand(defaultUsesZalvoviaSql, _conn);

            defaultUsesZalvoviaCmd.Parameters.Add(new SQLiteParameter("@usesZalvovia", Convert.ToInt32(true)));

            defaultUsesZalvoviaCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates the table that EvoConnInfoTable reads and writes. ZalvoviaDataSetID has no
        /// foreign key or unique constraint, so the schema allows two rows for one data set, or a
        /// row whose data set was deleted.
        /// </summary>
        private void CreateEvoConnInfoTableV2()
        {
            string createEvoConnInfoTableV2Sql = "CREATE TABLE ZalvoviaDataSetsEvoConnInfo (EvoConnInfoID INTEGER PRIMARY KEY AUTOINCREMENT, ZalvoviaDataSetID INTEGER NOT NULL, ServerName TEXT NOT NULL, ServerUser TEXT NOT NULL, ServerPass TEXT NOT NULL,CompanyDBName TEXT NOT NULL, UseDefaultEvoCommon INTEGER NOT NULL, CommonServerName TEXT NULL, CommonServerUser TEXT NULL, CommonServerPass TEXT NULL, CommonDBName TEXT NULL, EvoBranchID INTEGER NOT NULL)";
            SQLiteCommand createEvoConnInfoTableV2Cmd = new SQLiteCommand(createEvoConnInfoTableV2Sql, _conn);
            createEvoConnInfoTableV2Cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds two text columns to Parameters and fills both, in every row, with fixed values. It
        /// relies on the single row that CreateParametersTable inserted; with no row, the columns
        /// stay NULL.
        /// </summary>
        private void UpdateParametersTableV3()
        {
            //add column
            string updateParametersTableV3Sql = "ALTER TABLE Parameters ADD SupportPassword TEXT";
            // SQLite's ALTER TABLE ... ADD takes one column per statement, hence two separate
            // commands.
            SQLiteCommand updateParametersTableV3Cmd = new SQLiteCommand(updateParametersTableV3Sql, _conn);
            updateParametersTableV3Cmd.ExecuteNonQuery();

            //add second column
            updateParametersTableV3Sql = "ALTER TABLE Parameters ADD AuthPassword TEXT";
            updateParametersTableV3Cmd = new SQLiteCommand(updateParametersTableV3Sql, _conn);
            updateParametersTableV3Cmd.ExecuteNonQuery();

            //set to default value
            string defaultPassesSql = "UPDATE Parameters SET SupportPassword = @supportPassword, AuthPassword = @authPassword";
            SQLiteCommand defaultPassesCmd = new SQLiteCommand(defaultPassesSql, _conn);
            defaultPassesCmd.Parameters.Add(new SQLiteParameter("@supportPassword", "442FF6118F7701DB7AF43EB40B459A386400C7DA17DD76B4DD4C3E64BFF3851A"));
            defaultPassesCmd.Parameters.Add(new SQLiteParameter("@authPassword", "27F635E01A2FABA0C3C505574EAD7F4B0F68AC367FE93152A7934262E4025A39"));
            defaultPassesCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates the client table and inserts three fixed rows, one per app, each keyed by an
        /// EnumZalvoviaClient member with its own auth values. HasZalvoviaDB is 1 for the property
        /// and relations apps and 0 for the invoicing app.
        /// </summary>
        private void CreateZalvoviaClientsTableV3()
        {
            // ZalvoviaClientID is not a key and not unique, so inserting the same client twice adds
            // a duplicate row; each upgrade block must run only once.
            string createZalvoviaClientTableSql = "CREATE TABLE ZalvoviaClients (ZalvoviaClientID INT NOT NULL, Description TEXT NOT NULL, AuthID TEXT NOT NULL, AuthSecret TEXT NOT NULL, HasZalvoviaDB INT NOT NULL)";
            SQLiteCommand createZalvoviaClientTableCmd = new SQLiteCommand(createZalvoviaClientTableSql, _conn);
            createZalvoviaClientTableCmd.ExecuteNonQuery();

            // One INSERT text is reused, with a new command for each row, so no parameter carries
            // over from the previous row.
            string insertZalvoviaClientSql = "INSERT INTO ZalvoviaClients (ZalvoviaClientID, Description, AuthID, AuthSecret, HasZalvoviaDB) VALUES (@zalvoviaClientID, @description, @authID, @authSecret, @hasZalvoviaDB);";

            //ZalvoviaPropertyApp clients
            SQLiteCommand insertZalvoviaClientCmd = new SQLiteCommand(insertZalvoviaClientSql, _conn);
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", EnumZalvoviaClient.PropertyApp));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@description", "Zalvovia Property App"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@authID", "9E37918803D71BBA38A9A0BDD0A467273853107C555169F7C88EE1E3AFE48CCA"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@authSecret", "85136EE1075022ACDAC1E5CE49BA1BCBDF655B685137B2DB240DEC37D26D4CCB"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@hasZalvoviaDB", Convert.ToInt32(true)));
            insertZalvoviaClientCmd.ExecuteNonQuery();

            //ZalvoviaInvoicingApp clients
            insertZalvoviaClientCmd = new SQLiteCommand(insertZalvoviaClientSql, _conn);
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", EnumZalvoviaClient.InvoicingApp));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@description", "Zalvovia Invoicing App"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@authID", "34DBAA07B0B85569CF8FF4A598DE3978E72EA3978B499D51A07EAC9F9DE9D8A8"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@authSecret", "15DE9958F2AFD2992BC737866A859CE89550B374C64C045E0170C2422CAC72A0"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@hasZalvoviaDB", Convert.ToInt32(false)));
            insertZalvoviaClientCmd.ExecuteNonQuery();

            //ZalvoviaRelationsApp clients
            insertZalvoviaClientCmd = new SQLiteCommand(insertZalvoviaClientSql, _conn);
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", EnumZalvoviaClient.RelationsApp));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@description", "Zalvovia Relations App"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@authID", "CDC24E70F6F0B0BBA6F472BE184D72A2976B4108610D4F312036EA9B50D127ED"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@authSecret", "8AEC656E44BB708EFCBE824FCD14EA468056B28A28C718E4376F411FD8AAFB7F"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@hasZalvoviaDB", Convert.ToInt32(true)));
            insertZalvoviaClientCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Depends on UsesZalvovia, which V2 added, so it has to run after UpdateZalvoviaDataSetsV2.
        /// </summary>
        private void UpdateZalvoviaDataSetsV3()
        {
            //add column
            string updateZalvoviaDataSetsV3Sql = "ALTER TABLE ZalvoviaDataSets ADD ZalvoviaClientID INTEGER";
            SQLiteCommand updateZalvoviaDataSetsV3Cmd = new SQLiteCommand(updateZalvoviaDataSetsV3Sql, _conn);
            updateZalvoviaDataSetsV3Cmd.ExecuteNonQuery();

            // Turns the V2 flag into a client ID: UsesZalvovia 1 becomes PropertyApp and 0 becomes
            // InvoicingApp. For a new database there are no rows yet, so both updates change
            // nothing.
            string updateZalvoviaClients = "UPDATE ZalvoviaDataSets SET ZalvoviaClientID = @zalvoviaClientID WHERE UsesZalvovia = @usesZalvovia";

            //set any datasets that have UsesZalvovia true to ZalvoviaPropertyApp
            SQLiteCommand defaultZalvoviaClientCmd = new SQLiteCommand(updateZalvoviaClients, _conn);
            defaultZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", EnumZalvoviaClient.PropertyApp));
            // Compared with the 1 or 0 written in V2. A row whose UsesZalvovia is NULL matches
            // neither update and keeps a NULL ZalvoviaClientID.
            defaultZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@usesZalvovia", true));
            defaultZalvoviaClientCmd.ExecuteNonQuery();

            //set any datasets that have UsesZalvovia false to ZalvoviaInvoicingApp
            defaultZalvoviaClientCmd = new SQLiteCommand("UPDATE ZalvoviaDataSets SET ZalvoviaClientID = @zalvoviaClientID WHERE UsesZalvovia = @usesZalvovia", _conn);
            defaultZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", EnumZalvoviaClient.InvoicingApp));
            defaultZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@usesZalvovia", false));
            defaultZalvoviaClientCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// ZalvoviaClientID here takes the same EnumZalvoviaClient values as ZalvoviaClients, but
        /// no constraint links the two tables.
        /// </summary>
        private void CreateZalvoviaAPIUsersTableV3()
        {
            string createZalvoviaAPIUsersTableSql = "CREATE TABLE ZalvoviaAPIUsers (UserID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT NOT NULL, Surname TEXT NOT NULL, DeviceID TEXT NOT NULL, ZalvoviaClientID INT NOT NULL)";
            SQLiteCommand createZalvoviaAPIUsersTableCmd = new SQLiteCommand(createZalvoviaAPIUsersTableSql, _conn);
            createZalvoviaAPIUsersTableCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Only rows present at upgrade time get the empty path. The column has no DEFAULT, so a
        /// later INSERT that omits it stores NULL rather than an empty string.
        /// </summary>
        private void UpdateZalvoviaDataSetsV4()
        {
            //add column
            string updateZalvoviaDataSetsV4Sql = "ALTER TABLE ZalvoviaDataSets ADD CorrespondencePath TEXT";
            SQLiteCommand updateZalvoviaDataSetsV4Cmd = new SQLiteCommand(updateZalvoviaDataSetsV4Sql, _conn);
            updateZalvoviaDataSetsV4Cmd.ExecuteNonQuery();

            //set default value for all existing entries to empty string
            string defaultCorrPathSql = "UPDATE ZalvoviaDataSets SET CorrespondencePath = @corrPath";
            SQLiteCommand defaultCorrPathCmd = new SQLiteCommand(defaultCorrPathSql, _conn);
            defaultCorrPathCmd.Parameters.Add(new SQLiteParameter("@corrPath", ""));
            defaultCorrPathCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Links API users to data sets. Neither ID column has a foreign key or unique constraint,
        /// so the same pair can be stored more than once.
        /// </summary>
        private void CreateZalvoviaAPIUserDataSetLinksTableV4()
        {
            string createZalvoviaAPIUserDataSetLinksTable = "CREATE TABLE ZalvoviaAPIUserDataSetLinks (UserDataSetLinkID INTEGER PRIMARY KEY AUTOINCREMENT, UserID INTEGER NOT NULL, ZalvoviaDataSetID INTEGER NOT NULL)";
            SQLiteCommand createZalvoviaAPIUserDataSetLinksCmd = new SQLiteCommand(createZalvoviaAPIUserDataSetLinksTable, _conn);
            createZalvoviaAPIUserDataSetLinksCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds the customer and supplier page sizes and sets both to 100 on the rows present at
        /// upgrade time. Rows inserted later without these columns hold NULL.
        /// </summary>
        private void UpdateZalvoviaDataSetsV5()
        {
            //add column
            string updateZalvoviaDataSetsV5Sql = "ALTER TABLE ZalvoviaDataSets ADD CustomersPageSize INT";
            SQLiteCommand updateZalvoviaDataSetsV5Cmd = new SQLiteCommand(updateZalvoviaDataSetsV5Sql, _conn);
            updateZalvoviaDataSetsV5Cmd.ExecuteNonQuery();

            //add column
            updateZalvoviaDataSetsV5Sql = "ALTER TABLE ZalvoviaDataSets ADD SuppliersPageSize INT";
            updateZalvoviaDataSetsV5Cmd = new SQLiteCommand(updateZalvoviaDataSetsV5Sql, _conn);
            updateZalvoviaDataSetsV5Cmd.ExecuteNonQuery();

            //set default value for all existing entries to 100
            string defaultSql = "UPDATE ZalvoviaDataSets SET CustomersPageSize = @custPageSize, SuppliersPageSize = @suppPageSize";
            SQLiteCommand defaultCmd = new SQLiteCommand(defaultSql, _conn);
            defaultCmd.Parameters.Add(new SQLiteParameter("@custPageSize", 100));
            defaultCmd.Parameters.Add(new SQLiteParameter("@suppPageSize", 100));
            defaultCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same pattern as V5 for a third page size: 100 for existing rows, NULL for a later insert
        /// that omits it.
        /// </summary>
        private void UpdateZalvoviaDataSetsV6()
        {
            //add column
            string updateZalvoviaDataSetsV6Sql = "ALTER TABLE ZalvoviaDataSets ADD ProspectsPageSize INT";
            SQLiteCommand updateZalvoviaDataSetsV6Cmd = new SQLiteCommand(updateZalvoviaDataSetsV6Sql, _conn);
            updateZalvoviaDataSetsV6Cmd.ExecuteNonQuery();

            //set default value for all existing entries to 100
            string defaultSql = "UPDATE ZalvoviaDataSets SET ProspectsPageSize = @prospPageSize";
            SQLiteCommand defaultCmd = new SQLiteCommand(defaultSql, _conn);
            defaultCmd.Parameters.Add(new SQLiteParameter("@prospPageSize", 100));
            defaultCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates the Xero connection table. Like the Evo table, it ties a row to a data set only
        /// through an unconstrained ZalvoviaDataSetID.
        /// </summary>
        private void CreateXeroConnInfoTableV7()
        {
            string createZalvoviaDataSetsXeroConnInfoTableV7Sql = "CREATE TABLE ZalvoviaDataSetsXeroConnInfo (XeroConnInfoID INTEGER PRIMARY KEY AUTOINCREMENT, ZalvoviaDataSetID INTEGER NOT NULL, ServerName TEXT NOT NULL, ServerUser TEXT NOT NULL, ServerPass TEXT NOT NULL,DatabaseName TEXT NOT NULL, XeroAPIClientID TEXT NOT NULL, XeroTenantID TEXT NOT NULL, XeroTenantName TEXT NOT NULL)";
            SQLiteCommand createZalvoviaDataSetsXeroConnInfoTableV7Cmd = new SQLiteCommand(createZalvoviaDataSetsXeroConnInfoTableV7Sql, _conn);
            createZalvoviaDataSetsXeroConnInfoTableV7Cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds a row to ZalvoviaClients, so it needs the V3 table to exist already.
        /// </summary>
        private void UpdateZalvoviaClientsTableV8()
        {
            // Same INSERT text as in CreateZalvoviaClientsTableV3. It adds a fourth client row,
            // for TicketSystem, with HasZalvoviaDB set to 1.
            string insertZalvoviaClientSql = "INSERT INTO ZalvoviaClients (ZalvoviaClientID, Description, AuthID, AuthSecret, HasZalvoviaDB) VALUES (@zalvoviaClientID, @description, @authID, @authSecret, @hasZalvoviaDB);";

            // ZalvoviaTicketSystem clients
            SQLiteCommand insertZalvoviaClientCmd = new SQLiteCommand(insertZalvoviaClientSql, _conn);
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@zalvoviaClientID", EnumZalvoviaClient.TicketSystem));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@description", "Zalvovia Ticket System"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@authID", "8CDA617E3B1503A0F4F0EEE29F080535573C1A1D286F7694F2724996ECA2260D"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@authSecret", "1F7725C8BD92918D11BF8EBC331615DE509F1BB6C1FF72ED05D7FC14A0A274F7"));
            insertZalvoviaClientCmd.Parameters.Add(new SQLiteParameter("@hasZalvoviaDB", Convert.ToInt32(true)));
            insertZalvoviaClientCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// newDatabase must match the file. With true, the two base tables are created, and CREATE
        /// TABLE throws if they already exist. With false, the version is read from Parameters,
        /// which must already exist for the query to succeed.
        /// </summary>
        public void UpdateDatabase(bool newDatabase)
        {
            if (_dbManager.DatabaseExists)
            {
                // Stays 1 for a new database, so every upgrade block below runs on top of the
                // freshly created tables.
                int dbVersion = 1;
                using (_conn = new SQLiteConnection(_dbManager.GenerateConnectionString()))
                {
                    _conn.Open();

                    if (newDatabase)
                    {
                        //create initial tables for a new database
                        CreateParametersTable();
                        CreateZalvoviaDataSetsTable();
                    }
                    else
                    {
                        //retrieve existing db version
                        dbVersion = GetDBVersion();
                    }

                    // Example: a stored version of 5 skips blocks 2 to 5, runs V6, V7 and V8 in
                    // that order, then stamps 8. A stored 8, or anything higher, skips everything
                    // and writes nothing.
                    if (dbVersion < _latestDBVersion)
                    {
                        // The blocks are separate ifs, not else-ifs, so an old database passes
                        // through every later block in ascending order. This is why each block can
                        // assume the columns and tables that all earlier blocks add.
                        if (dbVersion < 2)
                        {
                            UpdateZalvoviaDataSetsV2();
                            CreateEvoConnInfoTableV2();
                        }

                        // The client table is created before the data sets receive client IDs, so
                        // the values written by UpdateZalvoviaDataSetsV3 match rows that already
                        // exist.
                        if (dbVersion < 3)
                        {
                            UpdateParametersTableV3();
                            CreateZalvoviaClientsTableV3();
                            UpdateZalvoviaDataSetsV3();
                            CreateZalvoviaAPIUsersTableV3();
                        }

                        if (dbVersion < 4)
                        {
                            UpdateZalvoviaDataSetsV4();
                            CreateZalvoviaAPIUserDataSetLinksTableV4();
                        }

                        if (dbVersion < 5)
                        {
                            UpdateZalvoviaDataSetsV5();
                        }

                        if (dbVersion < 6)
                        {
                            UpdateZalvoviaDataSetsV6();
                        }

                        if (dbVersion < 7)
                        {
                            CreateXeroConnInfoTableV7();
                        }

                        if (dbVersion < 8)
                        {
                            UpdateZalvoviaClientsTableV8();
                        }

                        // No transaction wraps the steps. If one throws, the earlier statements
                        // stay applied, the stored version keeps its old value, and the next run
                        // starts again from that old version.
                        UpdateDBVersion(_latestDBVersion);
                    }

                    _conn.Close();
                }
            }
        }        
    }
}
