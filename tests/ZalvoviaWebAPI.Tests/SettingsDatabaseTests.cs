/*
 * Checks the settings database from creation to use. The login form creates the database in a
 * chosen folder, or upgrades an older file when it opens, and opens the main window for the
 * support password. The table classes then validate clients and passwords, list a device's data
 * sets and store encrypted credentials. The database folder is kept in the SettingsDBPath value
 * under the machine registry key; the tests and the login form both write that value, and
 * SettingsDBManager opens the database found there. The assembly disables parallel test runs,
 * which matters because every test shares that one registry value.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DalteLix.Classes;
using MelvaLin.Forms;
using Microsoft.Win32;
using Xunit;

namespace ZalvoviaWebAPI.Tests
{
    /// <summary>The settings database, the login and the Web API's lookups.</summary>
    public class SettingsDatabaseTests
    {
        /// <summary>
        /// Writes the folder the settings database is read from, creating the key if it is missing;
        /// an empty string leaves no folder.
        /// </summary>
        private static void StoreSettingsPath(string path)
        {
            Registry.LocalMachine.CreateSubKey(@"Software\ZalvoviaWebAPI").SetValue("SettingsDBPath", path);
        }

        [Fact]
        public void CreateSettingsDatabase_WarnsWithoutFolder_ThenBuildsVersion8AndStoresItsFolder()
        {
            // Cleared so the login form starts without a folder and the first create attempt is
            // refused.
            StoreSettingsPath("");
            string folder = Path.Combine(Path.GetTempPath(), "zalvovia-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            frmLogin login = Ui.Open(new frmLogin());

            Assert.Equal(new[] { "Please select a directory in which to create the Zalvovia Web API Settings Database." },
                Ui.Run(() => Ui.Click(login, "btnCreateSettingsDB")));
            // The refused attempt created nothing.
            Assert.False(new SettingsDBManager().DatabaseExists);

            // The folder as the "..." button leaves it: with a trailing backslash.
            Ui.Type(login, "txtSettingsDBPath", folder + "\\");
            Assert.Equal(new[] { "Zalvovia Web API Settings Database Created Successfully." },
                Ui.Run(() => Ui.Click(login, "btnCreateSettingsDB")));
            login.Close();

            // Creating stores the folder in the registry exactly as typed, trailing backslash
            // included.
            Assert.Equal(folder + "\\", Registry.LocalMachine.OpenSubKey(@"Software\ZalvoviaWebAPI").GetValue("SettingsDBPath"));
            Assert.True(new SettingsDBManager().DatabaseExists);
            // Seven tables are expected by name; SQLite's own tables, whose names start with
            // sqlite, are left out.
            Assert.Equal(new[] { "Parameters", "ZalvoviaAPIUserDataSetLinks", "ZalvoviaAPIUsers", "ZalvoviaClients", "ZalvoviaDataSets", "ZalvoviaDataSetsEvoConnInfo", "ZalvoviaDataSetsXeroConnInfo" },
                Settings.Query("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' ORDER BY name").Rows.Cast<DataRow>().Select(r => (string)r["name"]));
            // DBVersion is compared as text, so the check holds whether it is stored as an integer
            // or a real.
            Assert.Equal("8", Settings.Query("SELECT DBVersion FROM Parameters").Rows[0][0].ToString());
            // The four clients are seeded with IDs 1 to 4 in this order.
            Assert.Equal(new[] { "1 Zalvovia Property App", "2 Zalvovia Invoicing App", "3 Zalvovia Relations App", "4 Zalvovia Ticket System" },
                Settings.Clients().Select(c => (int)c.ZalvoviaClientID + " " + c.Description));
        }

        [Fact]
        public void LoginForm_UpgradesAVersion1DatabaseWithItsDataSetsToVersion8()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zalvovia-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The file name must be the one the program looks for in the stored folder.
            string file = Path.Combine(folder, "ZalvoviaWebAPI.sqlite");
            // Builds a version 1 file by hand: Parameters holds DBVersion 1, and ZalvoviaDataSets
            // has only server, interface and Pastel columns, with one Pastel data set, OLD.
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + file + ";Version=3;"))
            {
                conn.Open();
                new SQLiteCommand("CREATE TABLE Parameters (DBVersion REAL); INSERT INTO Parameters (DBVersion) VALUES (1);" +
                    "CREATE TABLE ZalvoviaDataSets (ZalvoviaDataSetID INTEGER PRIMARY KEY AUTOINCREMENT, DatasetCode TEXT NOT NULL, DatasetName TEXT NOT NULL, ServerName TEXT NOT NULL, Username TEXT NOT NULL, Password TEXT NOT NULL, DatabaseName TEXT NOT NULL, ThirdPartyInterface INTEGER NOT NULL, PastelPath TEXT NULL)", conn).ExecuteNonQuery();
                SQLiteCommand insert = new SQLiteCommand("INSERT INTO ZalvoviaDataSets (DatasetCode, DatasetName, ServerName, Username, Password, DatabaseName, ThirdPartyInterface, PastelPath) VALUES (@code, @name, '', '', '', '', 0, @path)", conn);
                insert.Parameters.Add(new SQLiteParameter("@code", "OLD"));
                insert.Parameters.Add(new SQLiteParameter("@name", "Old Data Set"));
                insert.Parameters.Add(new SQLiteParameter("@path", @"C:\Pastel\OLD\"));
                insert.ExecuteNonQuery();
            }
            // The stored folder ends with the separator, the same form the create path stores.
            StoreSettingsPath(folder + Path.DirectorySeparatorChar);

            // Opening the login form is enough to run the upgrade; the form is closed at once.
            Ui.Open(new frmLogin()).Close();

            Assert.Equal("8", Settings.Query("SELECT DBVersion FROM Parameters").Rows[0][0].ToString());
            ZalvoviaDataSet upgraded = new ZalvoviaDataSetsTable().GetZalvoviaDataSetByCode("OLD");
            // The upgrade fills the columns the old row lacks: Zalvovia use on, the Property App
            // client, an empty correspondence path and page sizes of 100. The Pastel path is kept
            // as it was.
            Assert.True(upgraded.UsesZalvovia);
            Assert.Equal(EnumZalvoviaClient.PropertyApp, upgraded.ZalvoviaClientID);
            Assert.Equal("", upgraded.CorrespondencePath);
            Assert.Equal(new[] { 100, 100, 100 }, new[] { upgraded.CustomersPageSize, upgraded.SuppliersPageSize, upgraded.ProspectPageSize });
            Assert.Equal(@"C:\Pastel\OLD\", upgraded.PastelPath);
            // The clients table is added with its four rows.
            Assert.Equal(4, Settings.Clients().Count);
            // The upgrade also sets the support password that the login accepts.
            Assert.True(new ParametersTable().ValidateSupportPassword(new SettingsDBManager(), "Zalvovia-Support-2026"));
        }

        [Fact]
        public void Login_RefusesEmptyAndWrongPasswords_AndOpensTheMainWindowForTheSupportPassword()
        {
            Settings.NewDatabase();
            // Runs on its own STA thread, the helper for code that ends a thread's message loop,
            // so a successful login cannot end the loop of the thread running the tests.
            Ui.OnOwnThread(() =>
            {
                frmLogin login = Ui.Open(new frmLogin());
                // An empty password and a wrong one are refused with different messages.
                Assert.Equal(new[] { "Please enter a password." }, Ui.Run(() => Ui.Click(login, "btnLogin")));
                Ui.Type(login, "txtPassword", "wrong");
                Assert.Equal(new[] { "Invalid password." }, Ui.Run(() => Ui.Click(login, "btnLogin")));

                Ui.Type(login, "txtPassword", "Zalvovia-Support-2026");
                string opened = null;
                // The correct password opens a modal window; the callback records its type and
                // closes it.
                Ui.Run(() => Ui.Click(login, "btnLogin"), f => { opened = f.GetType().FullName; f.Close(); });
                Assert.Equal("MelvaLin.frmMain", opened);
            });
        }

        [Fact]
        public void Close_InTheMainWindow_EndsTheProgram()
        {
            Settings.NewDatabase();
            // Runs a full message loop with the login form as its main form. The test passes only
            // if clicking Close in the main window ends that loop.
            Thread program = new Thread(() =>
            {
                frmLogin login = new frmLogin();
                // Logging in from Shown means the loop is already running when the main window
                // opens modally; Ui.Run then hands that window to a callback that clicks Close.
                login.Shown += (s, e) =>
                {
                    Ui.Type(login, "txtPassword", "Zalvovia-Support-2026");
                    Ui.Run(() => Ui.Click(login, "btnLogin"), main => Ui.Click(main, "btnClose"));
                };
                Application.Run(login);
            });
            // Marked background so a loop that never ends cannot keep the test process alive; Join
            // waits at most 20 seconds.
            program.IsBackground = true;
            program.Start();
            Assert.True(program.Join(20000), "the program's message loop did not end");
        }

        [Fact]
        public void WebApi_ValidatesClientsAndTheAuthPassword()
        {
            Settings.NewDatabase();
            ZalvoviaClientTable clients = new ZalvoviaClientTable();
            // Each client identifier is accepted only with its own secret. Another client's
            // secret, or the two arguments swapped, are refused.
            Assert.True(clients.ValidateClient("ZLV-PROPERTY-APP", "prop-7f3c9a21"));
            Assert.True(clients.ValidateClient("ZLV-INVOICING-APP", "inv-4b8e2d90"));
            Assert.True(clients.ValidateClient("ZLV-RELATIONS-APP", "rel-9c1a7e45"));
            Assert.True(clients.ValidateClient("ZLV-TICKET-SYSTEM", "tkt-2d6f8b13"));
            Assert.False(clients.ValidateClient("ZLV-PROPERTY-APP", "rel-9c1a7e45"));
            Assert.False(clients.ValidateClient("prop-7f3c9a21", "ZLV-PROPERTY-APP"));

            ParametersTable parameters = new ParametersTable();
            // The auth password and the support password are separate; the support one does not
            // pass as auth.
            Assert.True(parameters.ValidateAuthPassword(new SettingsDBManager(), "Zalvovia-Auth-2026"));
            Assert.False(parameters.ValidateAuthPassword(new SettingsDBManager(), "Zalvovia-Support-2026"));
        }

        [Fact]
        public void WebApi_ListsOnlyTheDevicesLinkedDataSets_WithDecryptedCredentials()
        {
            Settings.NewDatabase();
            ZalvoviaDataSetsTable dataSets = new ZalvoviaDataSetsTable();
            // Both data sets belong to the Property App, but only linked gets a user link, so any
            // filtering must come from the links.
            ZalvoviaDataSet linked = new ZalvoviaDataSet { DataSetCode = "PA1", DataSetName = "Linked", ServerName = "sql01", UserName = "api", Password = "pw1", DatabaseName = "PropertyDB", UsesZalvovia = true, ZalvoviaClientID = EnumZalvoviaClient.PropertyApp, ThirdPartyInterface = (int)EnumThirdPartyInterface.Evolution };
            ZalvoviaDataSet unlinked = new ZalvoviaDataSet { DataSetCode = "PA2", DataSetName = "Not linked", ServerName = "sql02", UserName = "api", Password = "pw2", DatabaseName = "OtherDB", UsesZalvovia = true, ZalvoviaClientID = EnumZalvoviaClient.PropertyApp };
            dataSets.SaveZalvoviaDataSet(linked);
            dataSets.SaveZalvoviaDataSet(unlinked);

            ZalvoviaAPIUsersTable users = new ZalvoviaAPIUsersTable();
            ZalvoviaAPIUser user = new ZalvoviaAPIUser { Name = "Ann", Surname = "Lee", DeviceID = "device-1", ZalvoviaClientID = EnumZalvoviaClient.PropertyApp };
            users.SaveZalvoviaAPIUser(user);
            new ZalvoviaAPIUserDataSetLinksTable().SaveUserDataSetLink(new ZalvoviaAPIUserDataSetLink { UserID = user.UserID, ZalvoviaDataSetID = linked.ZalvoviaDataSetID });

            // The device's list holds only the linked data set, and its server, user, password and
            // database read back as saved, in plain.
            ZalvoviaDataSet listed = Assert.Single(dataSets.GetAllUserZalvoviaDataSets(EnumZalvoviaClient.PropertyApp, "device-1"));
            Assert.Equal(new[] { "PA1", "sql01", "api", "pw1", "PropertyDB" }, new[] { listed.DataSetCode, listed.ServerName, listed.UserName, listed.Password, listed.DatabaseName });
            // A different client or an unknown device gets an empty list, so both the client and
            // the device filter the result.
            Assert.Empty(dataSets.GetAllUserZalvoviaDataSets(EnumZalvoviaClient.RelationsApp, "device-1"));
            Assert.Empty(dataSets.GetAllUserZalvoviaDataSets(EnumZalvoviaClient.PropertyApp, "device-2"));
            // Lookups by code and by ID still find the unlinked data set.
            Assert.Equal("OtherDB", dataSets.GetZalvoviaDataSetByCode("PA2").DatabaseName);
            Assert.Equal("sql02", dataSets.GetZalvoviaDataSetByID(unlinked.ZalvoviaDataSetID).ServerName);
            Assert.Equal("Ann", users.GetZalvoviaAPIUserByDeviceID(new SettingsDBManager(), "device-1").Name);
            // Read by ID, the user's stored DeviceID is the hash of the device.
            Assert.Equal(HashGenerator.ComputeHash("device-1"), users.GetZalvoviaAPIUserByID(user.UserID).DeviceID);
            // A user read back (its DeviceID is the stored hash) and saved again is still found by its device.
            ZalvoviaAPIUser reread = users.GetZalvoviaAPIUserByID(user.UserID);
            // If the save hashed the already hashed value, the lookup by the plain device below
            // would find nobody.
            reread.Surname = "Lee-Smith";
            users.SaveZalvoviaAPIUser(reread);
            Assert.Equal("Lee-Smith", users.GetZalvoviaAPIUserByDeviceID(new SettingsDBManager(), "device-1").Surname);

            EvoConnInfoTable evoTable = new EvoConnInfoTable();
            EvoConnInfo evo = new EvoConnInfo { ZalvoviaDataSetID = linked.ZalvoviaDataSetID, ServerName = "evo01", ServerUser = "sa", ServerPass = "pw", CompanyDBName = "EvoCompany", EvoBranchID = 2 };
            // Saving fills in EvoConnInfoID, which the lookups and the delete below use.
            evoTable.SaveEvoConnInfo(evo);
            Assert.Equal("EvoCompany", evoTable.GetByEvoConnInfoID(evo.EvoConnInfoID).CompanyDBName);
            Assert.Equal(2, evoTable.GetByZalvoviaDataSetID(linked.ZalvoviaDataSetID).EvoBranchID);
            evoTable.DeleteByEvoConnInfoID(evo.EvoConnInfoID);
            Assert.Null(evoTable.GetByEvoConnInfoID(evo.EvoConnInfoID));

            XeroConnInfoTable xeroTable = new XeroConnInfoTable();
            XeroConnInfo xero = new XeroConnInfo { ZalvoviaDataSetID = linked.ZalvoviaDataSetID, ServerName = "x", ServerUser = "u", ServerPass = "p", DatabaseName = "XeroCache", XeroAPIClientID = "C1", XeroTenantID = "T1", XeroTenantName = "Org" };
            xeroTable.SaveXeroConnInfo(xero);
            Assert.Equal("Org", xeroTable.GetByXeroConnInfoID(xero.XeroConnInfoID).XeroTenantName);
            xeroTable.DeleteByXeroConnInfoID(xero.XeroConnInfoID);
            // After deleting by its own ID, nothing is left to find by data set ID either.
            Assert.Null(xeroTable.GetByZalvoviaDataSetID(linked.ZalvoviaDataSetID));
        }

        [Fact]
        public void StoredCredentials_ReadAsFailWhenTheirCipherTextWasTampered()
        {
            Settings.NewDatabase();
            ZalvoviaDataSet dataSet = new ZalvoviaDataSet { DataSetCode = "T1", DataSetName = "Tampered", ServerName = "abc", UserName = "u", Password = "p", DatabaseName = "d", ZalvoviaClientID = EnumZalvoviaClient.PropertyApp };
            new ZalvoviaDataSetsTable().SaveZalvoviaDataSet(dataSet);

            // "abc" fills one block with 13 padding bytes of 0x0D; turning the IV's last byte by
            // 0x0D makes the last padding byte 0, which no PKCS7 padding has.
            byte[] cipher = Convert.FromBase64String((string)Settings.Query("SELECT ServerName FROM ZalvoviaDataSets").Rows[0][0]);
            cipher[15] ^= 0x0D;
            // Writes the altered cipher text back as Base64. The UPDATE has no WHERE, since this
            // database holds only the one data set.
            using (SQLiteConnection conn = new SQLiteConnection(new SettingsDBManager().GenerateConnectionString()))
            {
                conn.Open();
                SQLiteCommand update = new SQLiteCommand("UPDATE ZalvoviaDataSets SET ServerName = @serverName", conn);
                update.Parameters.Add(new SQLiteParameter("@serverName", Convert.ToBase64String(cipher)));
                update.ExecuteNonQuery();
            }

            // Reading does not throw: the damaged field reads as "fail", while the other fields
            // still decrypt.
            ZalvoviaDataSet read = new ZalvoviaDataSetsTable().GetZalvoviaDataSetByID(dataSet.ZalvoviaDataSetID);
            Assert.Equal("fail", read.ServerName);
            Assert.Equal("u", read.UserName);
        }
    }
}
