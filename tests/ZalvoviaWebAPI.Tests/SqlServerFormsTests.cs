/*
 * Drives the data set forms end to end against a SQL Server: controls are found by name, typed
 * into and clicked, and the results are read back through the table classes. Each test starts from
 * a fresh settings database made in the constructor. It builds a frmAddZalvoviaDataSet through
 * NewDataSet and logs in through Login so the database lists fill. Evo and Xero settings dialogs
 * are opened with Ui.Run and filled by a callback. Results are checked through the message lists
 * Ui.Run returns, through reloaded records, and through raw queries on the stored columns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using DalteLix.Classes;
using MelvaLin.Forms;
using Xunit;

namespace ZalvoviaWebAPI.Tests
{
    /// <summary>Data sets whose settings come from SQL Server (the stand-in).</summary>
    [Collection("SQL Server")]
    public class SqlServerFormsTests
    {
        /// <summary>
        /// Shared by every test in the "SQL Server" collection; supplies the server name, the login
        /// and the data folder.
        /// </summary>
        private readonly SqlServerFixture _server;
        private readonly List<ZalvoviaClient> _clients;

        public SqlServerFormsTests(SqlServerFixture server)
        {
            // xUnit builds a new instance for each test, so the steps below run before every test
            // and no test sees data sets saved by another.
            _server = server;
            Settings.NewDatabase();
            // Loaded after NewDataSet so the client list comes from the fresh database; every form
            // built here is given this same list.
            _clients = Settings.Clients();
        }

        /// <summary>A new data set form with code, name and client filled in.</summary>
        private frmAddZalvoviaDataSet NewDataSet(string code, EnumZalvoviaClient client)
        {
            // The client list must be set before the form is shown so its client combo has items
            // to select from.
            frmAddZalvoviaDataSet form = Ui.Open(new frmAddZalvoviaDataSet { ZalvoviaClients = _clients });
            Ui.Type(form, "txtDatasetCode", code);
            Ui.Type(form, "txtDatasetName", code + " name");
            // The position of the wanted client in _clients is used as the combo index. If that
            // client is missing, FindIndex gives -1 and the combo is left with no selection.
            Ui.Get<ComboBox>(form, "cboZalvoviaClient").SelectedIndex = _clients.FindIndex(c => c.ZalvoviaClientID == client);
            return form;
        }

        /// <summary>Types a login into three boxes and clicks the database list, as a user does.</summary>
        private List<string> Login(Form form, string serverBox, string userBox, string passwordBox, string databaseList, string typedPassword = null)
        {
            Ui.Type(form, serverBox, _server.Server);
            Ui.Type(form, userBox, SqlServerFixture.User);
            // A caller passes another password to test a refused login; null falls back to the
            // correct one.
            Ui.Type(form, passwordBox, typedPassword ?? SqlServerFixture.Password);
            // The login is made by clicking the database list, so the returned messages are those
            // raised while the list was filled.
            return Ui.Run(() => Ui.ClickOn(form, databaseList));
        }

        private void ZalvoviaLogin(frmAddZalvoviaDataSet form, string database)
        {
            // Logs in through the main form's own server boxes before a database can be chosen.
            Login(form, "txtServerName", "txtUsername", "txtPassword", "cboDatabase");
            Ui.Choose(form, "cboDatabase", database);
        }

        [Fact]
        public void ZalvoviaDatabase_IsChosenFromTheServersList_AndSavedWithEncryptedCredentials()
        {
            frmAddZalvoviaDataSet form = NewDataSet("PROP1", EnumZalvoviaClient.PropertyApp);
            // Changing the password's case makes the server refuse the login. Exactly one message
            // is expected, and the database list must stay empty.
            List<string> refused = Login(form, "txtServerName", "txtUsername", "txtPassword", "cboDatabase", SqlServerFixture.Password.ToUpper());
            Assert.StartsWith("Error Connecting to Microsoft SQL Server: Login failed for user 'sa'.", Assert.Single(refused));
            Assert.Empty(Ui.Items(form, "cboDatabase"));

            // The same form, logged in with the right password, raises no message and lists the
            // server's three databases.
            Assert.Empty(Login(form, "txtServerName", "txtUsername", "txtPassword", "cboDatabase"));
            Assert.Equal(new[] { "EvoCompany", "XeroCache", "ZalvoviaApp" }, Ui.Items(form, "cboDatabase"));
            Ui.Choose(form, "cboDatabase", "ZalvoviaApp");
            Ui.Type(form, "txtPastelPath", "/pastel/");
            // An empty message list means the data set passed validation and was saved.
            Assert.Empty(Ui.Run(() => Ui.Click(form, "btnAccept")));

            ZalvoviaDataSet saved = new ZalvoviaDataSetsTable().GetZalvoviaDataSetByCode("PROP1");
            Assert.Equal(new object[] { _server.Server, "sa", SqlServerFixture.Password, "ZalvoviaApp", true },
                new object[] { saved.ServerName, saved.UserName, saved.Password, saved.DatabaseName, saved.UsesZalvovia });
            // Read back through the table class, the database name and password are plain. The raw
            // columns must not contain them, so the values are stored transformed and turned back
            // on read.
            Assert.DoesNotContain("ZalvoviaApp", (string)Settings.Query("SELECT DatabaseName FROM ZalvoviaDataSets").Rows[0][0]);
            Assert.DoesNotContain(SqlServerFixture.Password, (string)Settings.Query("SELECT Password FROM ZalvoviaDataSets").Rows[0][0]);

            form = NewDataSet("REL1", EnumZalvoviaClient.RelationsApp);
            ZalvoviaLogin(form, "ZalvoviaApp");
            Ui.Type(form, "txtPastelPath", "/pastel/");
            Ui.Type(form, "txtProspPageSize", "25");
            // A RelationsApp data set also needs a correspondence folder; without one, accept
            // returns just this message and saves nothing.
            Assert.Equal(new[] { "Please select a valid Zalvovia Relations correspondence folder." }, Ui.Run(() => Ui.Click(form, "btnAccept")));
            Ui.Type(form, "txtCorrPath", @"/data/correspondence\");
            Assert.Empty(Ui.Run(() => Ui.Click(form, "btnAccept")));
            saved = new ZalvoviaDataSetsTable().GetZalvoviaDataSetByCode("REL1");
            // The folder is kept exactly as typed, trailing backslash included, and the page size
            // text "25" comes back as the number 25.
            Assert.Equal(new object[] { @"/data/correspondence\", 25, EnumZalvoviaClient.RelationsApp }, new object[] { saved.CorrespondencePath, saved.ProspectPageSize, saved.ZalvoviaClientID });
        }

        [Fact]
        public void EvolutionSettings_ListOnlyActiveBranches_AndAreSavedWithTheDataSet()
        {
            frmAddZalvoviaDataSet form = NewDataSet("EVO1", EnumZalvoviaClient.InvoicingApp);
            // Casting the enum to an index requires the combo items to be in the same order as the
            // enum values.
            Ui.Get<ComboBox>(form, "cboTPInterface").SelectedIndex = (int)EnumThirdPartyInterface.Evolution;
            List<string> seen = new List<string>();
            // The button opens a modal dialog, which the callback fills and accepts while it is
            // open; seen records what its lists showed along the way.
            Ui.Run(() => Ui.Click(form, "btnSetupEvoConnInfo"), f =>
            {
                Login(f, "txtEvoCompanyServerName", "txtEvoCompanyUserName", "txtEvoCompanyPassword", "cboEvoCompanyDatabase");
                seen.Add(string.Join(",", Ui.Items(f, "cboEvoCompanyDatabase")));
                Ui.Choose(f, "cboEvoCompanyDatabase", "EvoCompany");
                seen.Add(string.Join(",", Ui.Items(f, "cboEvoBranchContext")));
                Ui.Choose(f, "cboEvoBranchContext", "CPT - Cape Town");
                // This click leaves UseDefaultEvoCommon false, as asserted below, so the separate
                // login to the common database that follows is the one saved.
                Ui.ClickOn(f, "chkUseDefaultEvoCommon");
                Login(f, "txtEvoCommonServerName", "txtEvoCommonUserName", "txtEvoCommonPassword", "cboEvoCommonDatabase");
                Ui.Choose(f, "cboEvoCommonDatabase", "ZalvoviaApp");
                Ui.Click(f, "btnAccept");
            });
            // The branch list must include the branch whose description is empty, shown as "JHB -
            // ".
            Assert.Equal(new[] { "EvoCompany,XeroCache,ZalvoviaApp", "Global Branch,CPT - Cape Town,HO - Head Office,JHB - " }, seen);
            Assert.Empty(Ui.Run(() => Ui.Click(form, "btnAccept")));

            // After accept, form.CurrentDataSet holds the saved record, and its ID finds the Evo
            // settings saved with it.
            EvoConnInfo saved = new EvoConnInfoTable().GetByZalvoviaDataSetID(form.CurrentDataSet.ZalvoviaDataSetID);
            Assert.Equal(new object[] { _server.Server, "sa", "EvoCompany", 2, false, "ZalvoviaApp", SqlServerFixture.Password },
                new object[] { saved.ServerName, saved.ServerUser, saved.CompanyDBName, saved.EvoBranchID, saved.UseDefaultEvoCommon, saved.CommonDBName, saved.CommonServerPass });

            // A branch without a description.
            frmEvoConnInfo evo = Ui.Open(new frmEvoConnInfo { CurrentEvoConnInfo = saved });
            Ui.Choose(evo, "cboEvoBranchContext", "JHB - ");
            Ui.Click(evo, "btnAccept");
            // Choosing the branch with no description moves EvoBranchID from 2, the Cape Town
            // entry saved above, to 4.
            Assert.Equal(4, saved.EvoBranchID);
        }

        /// <summary>Fills frmXeroConnInfo and picks the organisation; returns what its lists showed.</summary>
        private Action<Form> XeroSettings(List<string> seen, string clientID, string organisation)
        {
            // The callback logs in and chooses the cache database before the client ID, since the
            // organisation list is filled from that cache for the typed client.
            return f =>
            {
                Login(f, "txtXeroServerName", "txtXeroUserName", "txtXeroPassword", "cboXeroCacheDatabase");
                Ui.Choose(f, "cboXeroCacheDatabase", "XeroCache");
                Ui.Type(f, "txtXeroAPIClientID", clientID);
                Ui.ClickOn(f, "cboTenants");
                seen.Add(string.Join(",", Ui.Items(f, "cboTenants")));
                Ui.Choose(f, "cboTenants", organisation);
                Ui.Click(f, "btnAccept");
            };
        }

        [Fact]
        public void XeroSettings_ListTheOrganisationsOfTheTypedClientID_AndAreSavedWithTheDataSet()
        {
            frmAddZalvoviaDataSet form = NewDataSet("TKT1", EnumZalvoviaClient.TicketSystem);
            ZalvoviaLogin(form, "ZalvoviaApp");
            Ui.Get<ComboBox>(form, "cboTPInterface").SelectedIndex = (int)EnumThirdPartyInterface.Xero;
            // With Xero picked as the interface but no Xero settings entered, accept is refused
            // with this single message.
            Assert.Equal(new[] { "Invalid Xero Connection Settings." }, Ui.Run(() => Ui.Click(form, "btnAccept")));

            List<string> seen = new List<string>();
            // Two runs are made in a row. Client 2 lists one organisation and client 1 lists two,
            // and the stored settings are those of the last run.
            Ui.Run(() => Ui.Click(form, "btnSetupXeroConnInfo"), XeroSettings(seen, "XERO-CLIENT-2", "Other Client Organisation"));
            Ui.Run(() => Ui.Click(form, "btnSetupXeroConnInfo"), XeroSettings(seen, "XERO-CLIENT-1", "Zalvovia Holdings"));
            Assert.Equal(new[] { "Other Client Organisation", "Zalvovia Demo Company,Zalvovia Holdings" }, seen);
            Assert.Empty(Ui.Run(() => Ui.Click(form, "btnAccept")));

            XeroConnInfo saved = new XeroConnInfoTable().GetByZalvoviaDataSetID(form.CurrentDataSet.ZalvoviaDataSetID);
            Assert.Equal(new[] { _server.Server, "XeroCache", "XERO-CLIENT-1", "7a1d0c52-0002", "Zalvovia Holdings" },
                new[] { saved.ServerName, saved.DatabaseName, saved.XeroAPIClientID, saved.XeroTenantID, saved.XeroTenantName });
            // The interface is stored as the enum's integer value.
            Assert.Equal((int)EnumThirdPartyInterface.Xero, new ZalvoviaDataSetsTable().GetZalvoviaDataSetByCode("TKT1").ThirdPartyInterface);

            // An organisation the cache no longer lists gives way to the first one, which is shown.
            saved.XeroTenantID = "7a1d0c52-0009";
            // When the stored tenant ID is no longer in the cache list, accept replaces it with
            // the first listed organisation, here ID 0001 "Zalvovia Demo Company".
            Ui.Click(Ui.Open(new frmXeroConnInfo { CurrentXeroConnInfo = saved }), "btnAccept");
            Assert.Equal(new[] { "7a1d0c52-0001", "Zalvovia Demo Company" }, new[] { saved.XeroTenantID, saved.XeroTenantName });
            frmXeroConnInfo xero = Ui.Open(new frmXeroConnInfo { CurrentXeroConnInfo = saved });
            Ui.Type(xero, "txtXeroPassword", SqlServerFixture.Password.ToUpper());
            // A wrong cache password makes accept fail with a message, and the dialog stays open,
            // so it is closed by hand.
            Assert.StartsWith("Invalid Xero Cache Database Settings.", Assert.Single(Ui.Run(() => Ui.Click(xero, "btnAccept"))));
            xero.Close();
        }

        [Fact]
        public void EditingADataSet_BringsItsStoredValuesBack_AndClearsADatabaseTheServerNoLongerLists()
        {
            using (SqlConnection conn = new SqlConnection("Data Source=" + _server.Server + ";User ID=sa;Password=" + SqlServerFixture.Password))
            {
                conn.Open();
                // Creates a database only this test uses, so the edit form can switch to it and
                // the server can later stop listing it.
                new SqlCommand("CREATE DATABASE ShortLived", conn).ExecuteNonQuery();
            }
            frmAddZalvoviaDataSet form = NewDataSet("TKT2", EnumZalvoviaClient.TicketSystem);
            ZalvoviaLogin(form, "ZalvoviaApp");
            Ui.Get<ComboBox>(form, "cboTPInterface").SelectedIndex = (int)EnumThirdPartyInterface.Xero;
            Ui.Run(() => Ui.Click(form, "btnSetupXeroConnInfo"), XeroSettings(new List<string>(), "XERO-CLIENT-1", "Zalvovia Demo Company"));
            Ui.Run(() => Ui.Click(form, "btnAccept"));
            ZalvoviaDataSet dataSet = form.CurrentDataSet;

            // Opening with CurrentDataSet set makes the form load the stored values into its
            // controls instead of starting blank.
            form = Ui.Open(new frmAddZalvoviaDataSet { ZalvoviaClients = _clients, CurrentDataSet = dataSet });
            Assert.Equal(new[] { "TKT2", _server.Server, "sa", "ZalvoviaApp", "Zalvovia Ticket System", "Xero" },
                new[] { Ui.Get<TextBox>(form, "txtDatasetCode").Text, Ui.Get<TextBox>(form, "txtServerName").Text, Ui.Get<TextBox>(form, "txtUsername").Text,
                        Ui.Get<ComboBox>(form, "cboDatabase").Text, Ui.Get<ComboBox>(form, "cboZalvoviaClient").Text, Ui.Get<ComboBox>(form, "cboTPInterface").Text });
            List<string> shown = new List<string>();
            Ui.Run(() => Ui.Click(form, "btnSetupXeroConnInfo"), f =>
            {
                // The Xero dialog opened from an existing data set must show the stored cache
                // database, client ID and organisation.
                shown.Add(Ui.Get<ComboBox>(f, "cboXeroCacheDatabase").Text + "|" + Ui.Get<TextBox>(f, "txtXeroAPIClientID").Text + "|" + Ui.Get<ComboBox>(f, "cboTenants").Text);
                Ui.Click(f, "btnAccept");
            });
            Assert.Equal(new[] { "XeroCache|XERO-CLIENT-1|Zalvovia Demo Company" }, shown);
            Ui.Type(form, "txtDatasetName", "Renamed");
            // ShortLived is listed because it was created on the server at the start of the test.
            Ui.Choose(form, "cboDatabase", "ShortLived");
            Assert.Empty(Ui.Run(() => Ui.Click(form, "btnAccept")));
            // The rename shows on the form's record, while the database choice is checked against
            // a fresh read from the table.
            Assert.Equal(new[] { "Renamed", "ShortLived" }, new[] { form.CurrentDataSet.DataSetName, new ZalvoviaDataSetsTable().GetZalvoviaDataSetByID(dataSet.ZalvoviaDataSetID).DatabaseName });

            // Removing the database's file from the server's data folder makes the server stop
            // listing ShortLived.
            File.Delete(Path.Combine(_server.DataFolder, "ShortLived.sqlite"));
            List<string> messages = null;
            // Opening the form is wrapped in Ui.Run so the message raised while it loads the data
            // set is captured. The lambda also replaces form with the new instance.
            messages = Ui.Run(() => form = Ui.Open(new frmAddZalvoviaDataSet { ZalvoviaClients = _clients, CurrentDataSet = form.CurrentDataSet }));
            Assert.Equal(new[] { "The Dataset contains invalid Zalvovia Connection Settings. Please enter a valid Server Name, Username and Password, and select the Zalvovia Database again." }, messages);
            // The server, database and password fields are cleared so the user has to log in again
            // and pick a listed database.
            Assert.Equal(new[] { "", "", "" }, new[] { Ui.Get<TextBox>(form, "txtServerName").Text, Ui.Get<ComboBox>(form, "cboDatabase").Text, Ui.Get<TextBox>(form, "txtPassword").Text });
            form.Close();
        }
    }
}
