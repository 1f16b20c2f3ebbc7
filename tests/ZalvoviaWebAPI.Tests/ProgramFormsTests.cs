/*
 * Exercises the main window and its add and edit dialogs end to end. Each test builds a fresh
 * settings database and seeds data sets, API users and links through the table classes. It then
 * opens frmMain or a dialog without blocking and clicks buttons inside Ui.Run, so every
 * confirmation box is answered Yes and every modal dialog is filled by a callback. Results are
 * checked twice: once in the list views as a user sees them, and once by reading the settings
 * database back, so a form that shows a change it never stored fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DalteLix.Classes;
using MelvaLin;
using MelvaLin.Forms;
using Xunit;

namespace ZalvoviaWebAPI.Tests
{
    /// <summary>The main window, Pastel data sets and the API users.</summary>
    public class ProgramFormsTests
    {
        /// <summary>
        /// Saves a data set whose name comes from its code ("GONE" gives "GONE name") and whose
        /// Pastel path is fixed. Callers then read its ZalvoviaDataSetID for links and connection
        /// rows, so the save must leave the new ID on the returned object.
        /// </summary>
        private static ZalvoviaDataSet SaveDataSet(string code, EnumZalvoviaClient client)
        {
            ZalvoviaDataSet dataSet = new ZalvoviaDataSet { DataSetCode = code, DataSetName = code + " name", ZalvoviaClientID = client, PastelPath = "/pastel/" };
            new ZalvoviaDataSetsTable().SaveZalvoviaDataSet(dataSet);
            return dataSet;
        }

        /// <summary>
        /// Saves an API user whose surname is always Smith, which is why seeded users list as
        /// "Name|Smith|client". The device ID is passed in plain, and the tests later find the user
        /// by that plain value.
        /// </summary>
        private static ZalvoviaAPIUser SaveUser(string name, string deviceID, EnumZalvoviaClient client)
        {
            ZalvoviaAPIUser user = new ZalvoviaAPIUser { Name = name, Surname = "Smith", DeviceID = deviceID, ZalvoviaClientID = client };
            new ZalvoviaAPIUsersTable().SaveZalvoviaAPIUser(user);
            return user;
        }

        /// <summary>
        /// Links a user to a data set by their IDs, so both must already be saved.
        /// </summary>
        private static void Link(ZalvoviaAPIUser user, ZalvoviaDataSet dataSet)
        {
            new ZalvoviaAPIUserDataSetLinksTable().SaveUserDataSetLink(new ZalvoviaAPIUserDataSetLink { UserID = user.UserID, ZalvoviaDataSetID = dataSet.ZalvoviaDataSetID });
        }

        /// <summary>
        /// Reads each list view row as the texts of its sub items after the first, joined by "|". A
        /// row whose later sub items are KEEP, KEEP name and the client's description reads
        /// "KEEP|KEEP name|Zalvovia Invoicing App"; a row without a client sub item reads "ODD|ODD
        /// name".
        /// </summary>
        private static List<string> Rows(frmMain main, string listView)
        {
            return Ui.Get<ListView>(main, listView).Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text))).ToList();
        }

        private static void Select(frmMain main, string listView, int index)
        {
            // The users are on the second tab, which a user opens first.
            Ui.Get<TabControl>(main, "tabMain").SelectedIndex = listView == "lvwUsers" ? 1 : 0;
            ListView list = Ui.Get<ListView>(main, listView);
            list.Items[index].Selected = true;
            // DoEvents lets any selection handlers run before the next button click reads the
            // selected row.
            Application.DoEvents();
        }

        /// <summary>
        /// Counts the rows a query returns, so "SELECT *" on a table gives that table's row count.
        /// </summary>
        private static int Count(string sql)
        {
            return Settings.Query(sql).Rows.Count;
        }

        [Fact]
        public void MainWindow_ListsDataSetsAndUsersWithTheirClients_AndDeletesADataSetWithItsRowsAndLinks()
        {
            // Each test starts on its own new database, so rows saved by other tests never show
            // up.
            Settings.NewDatabase();
            ZalvoviaDataSet kept = SaveDataSet("KEEP", EnumZalvoviaClient.InvoicingApp);
            ZalvoviaDataSet gone = SaveDataSet("GONE", EnumZalvoviaClient.TicketSystem);
            // The data set to be deleted gets an Evolution connection, a Xero connection and a
            // user link, so the delete has dependent rows in three tables to remove.
            new EvoConnInfoTable().SaveEvoConnInfo(new EvoConnInfo { ZalvoviaDataSetID = gone.ZalvoviaDataSetID, ServerName = "s", ServerUser = "u", ServerPass = "p", CompanyDBName = "c" });
            new XeroConnInfoTable().SaveXeroConnInfo(new XeroConnInfo { ZalvoviaDataSetID = gone.ZalvoviaDataSetID, ServerName = "s" });
            ZalvoviaAPIUser user = SaveUser("Tom", "dev-tom", EnumZalvoviaClient.TicketSystem);
            Link(user, gone);

            frmMain main = Ui.Open(new frmMain());
            // Rows are listed in the order they were saved, each with its client's description.
            Assert.Equal(new[] { "KEEP|KEEP name|Zalvovia Invoicing App", "GONE|GONE name|Zalvovia Ticket System" }, Rows(main, "lvwDataSets"));
            Assert.Equal(new[] { "Tom|Smith|Zalvovia Ticket System" }, Rows(main, "lvwUsers"));

            Select(main, "lvwDataSets", 1);
            // Ui.Run answers the confirmation Yes and returns its text, so the delete goes ahead
            // and the exact question is checked.
            Assert.Equal(new[] { "Are you sure you want to delete Zalvovia Dataset 'GONE'?" }, Ui.Run(() => Ui.Click(main, "btnDeleteDataset")));
            Assert.Equal(new[] { "KEEP|KEEP name|Zalvovia Invoicing App" }, Rows(main, "lvwDataSets"));
            main.Close();

            // Back in the database only KEEP remains, the three dependent tables sum to zero rows,
            // and the linked user itself survives.
            Assert.Equal(new[] { "KEEP" }, new ZalvoviaDataSetsTable().GetAllZalvoviaDataSets().Select(d => d.DataSetCode));
            Assert.Equal(0, Count("SELECT * FROM ZalvoviaDataSetsEvoConnInfo") + Count("SELECT * FROM ZalvoviaDataSetsXeroConnInfo") + Count("SELECT * FROM ZalvoviaAPIUserDataSetLinks"));
            Assert.NotNull(new ZalvoviaAPIUsersTable().GetZalvoviaAPIUserByID(user.UserID));
        }

        [Fact]
        public void PastelDataSet_IsSavedForAClientWithoutZalvoviaDatabase_AndItsCodeCannotBeUsedTwice()
        {
            Settings.NewDatabase();
            List<ZalvoviaClient> clients = Settings.Clients();
            // The dialog is handed the same list its client combo is built from, so an index into
            // clients is an index into the combo.
            frmAddZalvoviaDataSet form = Ui.Open(new frmAddZalvoviaDataSet { ZalvoviaClients = clients });
            Ui.Type(form, "txtDatasetCode", "INV1");
            Ui.Type(form, "txtDatasetName", "Invoicing One");
            Ui.Get<ComboBox>(form, "cboZalvoviaClient").SelectedIndex = clients.FindIndex(c => c.ZalvoviaClientID == EnumZalvoviaClient.InvoicingApp);
            // With no Pastel folder, Accept is refused with exactly one message box.
            Assert.Equal(new[] { "Please select a valid Pastel Company folder." }, Ui.Run(() => Ui.Click(form, "btnAccept")));
            // The path, with mixed slashes and a trailing backslash, must be stored exactly as
            // typed. Only the customers page size is typed; the other two fall back to 100, as the
            // check below shows.
            Ui.Type(form, "txtPastelPath", @"/data/pastel/INV1\");
            Ui.Type(form, "txtCustPageSize", "40000");
            // No message box on this Accept means the data was taken, and ValidData confirms the
            // dialog's result is usable.
            Assert.Empty(Ui.Run(() => Ui.Click(form, "btnAccept")));
            Assert.True(form.ValidData);

            ZalvoviaDataSet saved = new ZalvoviaDataSetsTable().GetZalvoviaDataSetByCode("INV1");
            // The row is stored with Zalvovia use off and with the Pastel interface number.
            Assert.Equal(new object[] { "Invoicing One", EnumZalvoviaClient.InvoicingApp, false, (int)EnumThirdPartyInterface.Pastel, @"/data/pastel/INV1\", 40000, 100, 100 },
                new object[] { saved.DataSetName, saved.ZalvoviaClientID, saved.UsesZalvovia, saved.ThirdPartyInterface, saved.PastelPath, saved.CustomersPageSize, saved.SuppliersPageSize, saved.ProspectPageSize });
            // The dialog's CurrentDataSet carries the ID the database assigned.
            Assert.Equal(saved.ZalvoviaDataSetID, form.CurrentDataSet.ZalvoviaDataSetID);

            // A second dialog reuses the code INV1 with a valid path; the refusal names only the
            // duplicate code.
            form = Ui.Open(new frmAddZalvoviaDataSet { ZalvoviaClients = clients });
            Ui.Type(form, "txtDatasetCode", "INV1");
            Ui.Type(form, "txtDatasetName", "Second");
            Ui.Type(form, "txtPastelPath", "/other/");
            Assert.Equal(new[] { "Dataset Code already exists." }, Ui.Run(() => Ui.Click(form, "btnAccept")));
            Assert.False(form.ValidData);
            form.Close();
            // The refused dialog stored nothing.
            Assert.Single(new ZalvoviaDataSetsTable().GetAllZalvoviaDataSets());
        }

        /// <summary>Fills frmAddZalvoviaAPIUser as frmMain opens it, and accepts.</summary>
        private static System.Action<Form> FillUser(string name, string deviceID, EnumZalvoviaClient client, List<string> shown = null)
        {
            // Returns the answer callback for Ui.Run. It runs posted on the dialog, so a message
            // box raised by Accept is answered by Ui.Run's timer while the callback waits.
            return f =>
            {
                frmAddZalvoviaAPIUser form = (frmAddZalvoviaAPIUser)f;
                // Before overwriting, records what the dialog showed on opening: name, device ID
                // and client, joined by "|".
                if (shown != null) shown.Add(Ui.Get<TextBox>(form, "txtName").Text + "|" + Ui.Get<TextBox>(form, "txtDeviceID").Text + "|" + Ui.Get<ComboBox>(form, "cboZalvoviaClient").Text);
                Ui.Type(form, "txtName", name);
                Ui.Type(form, "txtSurname", "Jones");
                Ui.Type(form, "txtDeviceID", deviceID);
                Ui.Get<ComboBox>(form, "cboZalvoviaClient").SelectedIndex = form.ZalvoviaClients.FindIndex(c => c.ZalvoviaClientID == client);
                // If Accept was refused, the dialog stays visible; Cancel then closes it, so the
                // click that opened it returns and Ui.Run ends.
                Ui.Click(form, "btnAccept");
                if (form.Visible) Ui.Click(form, "btnCancel");
            };
        }

        [Fact]
        public void ApiUser_IsAddedAndEditedWithAHashedDeviceID_AndADeviceOfAnotherUserIsRefused()
        {
            Settings.NewDatabase();
            SaveUser("Other", "dev-other", EnumZalvoviaClient.PropertyApp);
            frmMain main = Ui.Open(new frmMain());
            // Switches to the users tab, as a user would, before adding.
            Ui.Get<TabControl>(main, "tabMain").SelectedIndex = 1;
            Ui.Run(() => Ui.Click(main, "btnAddUser"), FillUser("Sue", "dev-sue", EnumZalvoviaClient.RelationsApp));
            Assert.Equal(new[] { "Other|Smith|Zalvovia Property App", "Sue|Jones|Zalvovia Relations App" }, Rows(main, "lvwUsers"));

            Select(main, "lvwUsers", 1);
            List<string> shown = new List<string>();
            Ui.Run(() => Ui.Click(main, "btnEditUser"), FillUser("Susan", "dev-sue-2", EnumZalvoviaClient.TicketSystem, shown));
            // The edit dialog shows the name and client but an empty device ID, since only a hash
            // of the device is stored.
            Assert.Equal(new[] { "Sue||Zalvovia Relations App" }, shown);
            // The edited user keeps its place as the second row.
            Assert.Equal("Susan|Jones|Zalvovia Ticket System", Rows(main, "lvwUsers")[1]);

            ZalvoviaAPIUser sue = new ZalvoviaAPIUsersTable().GetZalvoviaAPIUserByDeviceID(new SettingsDBManager(), "dev-sue-2");
            // The stored DeviceID is the hash of the new device, while the lookup itself takes the
            // plain value.
            Assert.Equal(new object[] { "Susan", EnumZalvoviaClient.TicketSystem, HashGenerator.ComputeHash("dev-sue-2") }, new object[] { sue.Name, sue.ZalvoviaClientID, sue.DeviceID });
            // The old device no longer finds anyone, so the edit replaced it.
            Assert.Null(new ZalvoviaAPIUsersTable().GetZalvoviaAPIUserByDeviceID(new SettingsDBManager(), "dev-sue"));

            // The user's own device ID is no clash.
            Assert.Empty(Ui.Run(() => Ui.Click(main, "btnEditUser"), FillUser("Susan", "dev-sue-2", EnumZalvoviaClient.TicketSystem)));
            // Max with the other user's device is refused with one message, after which FillUser
            // cancels the dialog.
            List<string> messages = Ui.Run(() => Ui.Click(main, "btnAddUser"), FillUser("Max", "dev-other", EnumZalvoviaClient.PropertyApp));
            Assert.Equal(new[] { "Device ID already registered to another User." }, messages);
            main.Close();
            // Only Other and Susan exist, so the refused user was never saved.
            Assert.Equal(2, new ZalvoviaAPIUsersTable().GetAllZalvoviaAPIUsers().Count);
        }

        [Fact]
        public void Edit_GivesARowListedWithoutAKnownClientTheChosenClient()
        {
            Settings.NewDatabase();
            // Client 9 is none of the four seeded clients, so the data set and the user both list
            // without a client description.
            SaveDataSet("ODD", (EnumZalvoviaClient)9);
            SaveUser("Odd", "dev-odd", (EnumZalvoviaClient)9);
            frmMain main = Ui.Open(new frmMain());
            Assert.Equal(new[] { "ODD|ODD name" }, Rows(main, "lvwDataSets"));

            Select(main, "lvwDataSets", 0);
            // Choosing the Invoicing App in the edit dialog and accepting gives the data set that
            // client.
            Ui.Run(() => Ui.Click(main, "btnEditDataset"), f =>
            {
                Ui.Get<ComboBox>(f, "cboZalvoviaClient").SelectedIndex = ((frmAddZalvoviaDataSet)f).ZalvoviaClients.FindIndex(c => c.ZalvoviaClientID == EnumZalvoviaClient.InvoicingApp);
                Ui.Click(f, "btnAccept");
            });
            Select(main, "lvwUsers", 0);
            // The user is edited the same way, keeping its name and device.
            Ui.Run(() => Ui.Click(main, "btnEditUser"), FillUser("Odd", "dev-odd", EnumZalvoviaClient.InvoicingApp));
            Assert.Equal(new[] { "ODD|ODD name|Zalvovia Invoicing App" }, Rows(main, "lvwDataSets"));
            Assert.Equal(new[] { "Odd|Jones|Zalvovia Invoicing App" }, Rows(main, "lvwUsers"));
            main.Close();
        }

        [Fact]
        public void ApiUser_IsDeletedWithItsDataSetLinks()
        {
            Settings.NewDatabase();
            ZalvoviaDataSet dataSet = SaveDataSet("PA", EnumZalvoviaClient.PropertyApp);
            ZalvoviaAPIUser gone = SaveUser("Gone", "dev-1", EnumZalvoviaClient.PropertyApp);
            ZalvoviaAPIUser kept = SaveUser("Kept", "dev-2", EnumZalvoviaClient.PropertyApp);
            // Both users share the data set, so the delete must remove only the deleted user's
            // link.
            Link(gone, dataSet);
            Link(kept, dataSet);

            frmMain main = Ui.Open(new frmMain());
            // Gone was saved first and is the first row.
            Select(main, "lvwUsers", 0);
            Assert.Equal(new[] { "Are you sure you want to delete User 'Gone Smith'?" }, Ui.Run(() => Ui.Click(main, "btnDeleteUser")));
            Assert.Equal(new[] { "Kept|Smith|Zalvovia Property App" }, Rows(main, "lvwUsers"));
            main.Close();

            Assert.Null(new ZalvoviaAPIUsersTable().GetZalvoviaAPIUserByID(gone.UserID));
            Assert.Empty(new ZalvoviaAPIUserDataSetLinksTable().GetAllUserDataSetLinks(gone.UserID));
            Assert.Single(new ZalvoviaAPIUserDataSetLinksTable().GetAllUserDataSetLinks(kept.UserID));
        }

        [Fact]
        public void UserDataSets_OffersTheClientsDataSets_AndSavesExactlyTheTickedOnes()
        {
            Settings.NewDatabase();
            // Three Relations App data sets and one Property App data set, so the dialog must
            // filter by the user's client.
            ZalvoviaDataSet[] dataSets = { SaveDataSet("R1", EnumZalvoviaClient.RelationsApp), SaveDataSet("R2", EnumZalvoviaClient.RelationsApp), SaveDataSet("R3", EnumZalvoviaClient.RelationsApp) };
            SaveDataSet("P1", EnumZalvoviaClient.PropertyApp);
            ZalvoviaAPIUser user = SaveUser("Lin", "dev-lin", EnumZalvoviaClient.RelationsApp);
            frmMain main = Ui.Open(new frmMain());
            Select(main, "lvwUsers", 0);

            List<string> offered = new List<string>();
            // Called on each opening of the data sets dialog. It records the client shown and each
            // offered row as + (ticked) or - (not ticked), then ticks every row except R2. On the
            // second opening it also unticks the first row before accepting.
            System.Action<Form> tick = f =>
            {
                ListView list = Ui.Get<ListView>(f, "lvwDataSets");
                offered.Add(Ui.Get<TextBox>(f, "txtZalvoviaClient").Text + ": " + string.Join(",", list.Items.Cast<ListViewItem>().Select(i => (i.Checked ? "+" : "-") + i.Text)));
                foreach (ListViewItem item in list.Items) item.Checked = item.Text != "R2";
                if (offered.Count == 2) list.Items[0].Checked = false;
                Ui.Click((Form)f, "btnAccept");
            };
            Ui.Run(() => Ui.Click(main, "btnUserDatasets"), tick);
            // The first Accept stores R1 and R3. Sorting by ID keeps the check independent of the
            // order the links come back in.
            Assert.Equal(new[] { dataSets[0].ZalvoviaDataSetID, dataSets[2].ZalvoviaDataSetID },
                new ZalvoviaAPIUserDataSetLinksTable().GetAllUserDataSetLinks(user.UserID).Select(l => l.ZalvoviaDataSetID).OrderBy(i => i));

            Ui.Run(() => Ui.Click(main, "btnUserDatasets"), tick);
            main.Close();
            // P1 was never offered. The first opening had nothing ticked; the second showed the
            // stored links ticked.
            Assert.Equal(new[] { "Zalvovia Relations App: -R1,-R2,-R3", "Zalvovia Relations App: +R1,-R2,+R3" }, offered);
            // Unticking R1 removed its link, so saving replaces the links with exactly the ticked
            // set.
            Assert.Equal(new[] { dataSets[2].ZalvoviaDataSetID }, new ZalvoviaAPIUserDataSetLinksTable().GetAllUserDataSetLinks(user.UserID).Select(l => l.ZalvoviaDataSetID));
        }
    }
}
