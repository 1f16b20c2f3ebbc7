/*
 * Main configuration window. On load it reads clients, datasets and API users through the DalteLix
 * table classes into three in-memory lists, and shows datasets and users in two list views whose
 * first column, zero width, holds each record's ID. Add and edit open modal dialogs that receive
 * the shared client list; when a dialog reports valid data, its record joins or replaces the
 * matching entry in the in-memory list, and the list view row is created or rewritten. Deletes
 * remove the record and its linked rows through table classes, then drop the row and the list
 * entry and re-run the button-enable rule. Rows are tied back to records by parsing that hidden ID
 * text with Convert.ToInt32.
 */
using DalteLix.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace MelvaLin
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// In-memory datasets, filled by LoadZalvoviaDataSets and kept in step with lvwDataSets by
        /// the add, edit and delete handlers; entries are found by ZalvoviaDataSetID.
        /// </summary>
        private List<ZalvoviaDataSet> _zalvoviaDataSets;
        /// <summary>
        /// In-memory API users, filled by LoadZalvoviaAPIUsers and kept in step with lvwUsers by
        /// the user handlers; entries are found by UserID.
        /// </summary>
        private List<ZalvoviaAPIUser> _zalvoviaAPIUsers;
        /// <summary>
        /// Client list read once on load and not changed by this form. The same list instance is
        /// handed to every dialog, and it is searched to turn a ZalvoviaClientID into the
        /// description shown in the fourth column.
        /// </summary>
        private List<ZalvoviaClient> _zalvoviaClients;

        public frmMain()
        {
            InitializeComponent();
        }

        #region "Form Events"

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Clients must load first, because the dataset and user loaders look up each row's
            // client description in _zalvoviaClients.
            LoadZalvoviaClients();
            LoadZalvoviaDataSets();
            // Button states are set only after each list view is filled, because the enable rules
            // read the view's item count.
            AdjustZalvoviaDataSetControls();
            LoadZalvoviaAPIUsers();
            AdjustZalvoviaAPIUserControls();
        }

        #endregion


        #region "Zalvovia Datasets"

        /// <summary>
        /// Adds the dataset returned by the dialog to both the list view and _zalvoviaDataSets.
        /// Nothing is added unless the dialog reports valid data.
        /// </summary>
        private void btnAddDataset_Click(object sender, EventArgs e)
        {
            // Unlike the edit handler, no CurrentDataSet is assigned before the dialog is shown.
            var frmAddZalvoviaDataSet = new Forms.frmAddZalvoviaDataSet();
            frmAddZalvoviaDataSet.ZalvoviaClients = this._zalvoviaClients;
            frmAddZalvoviaDataSet.ShowDialog();

            // The DialogResult from ShowDialog is not checked; ValidData alone decides whether
            // anything is added.
            if (frmAddZalvoviaDataSet.ValidData)
            {
                ZalvoviaDataSet zalvoviaDataSet = frmAddZalvoviaDataSet.CurrentDataSet;

                ListViewItem lvi = new ListViewItem();
                // The ID goes in the item's Text, which is subitem 0 and sits in the zero-width Id
                // column; edit and delete parse it back to find the record.
                lvi.Text = zalvoviaDataSet.ZalvoviaDataSetID.ToString();
                lvi.SubItems.Add(zalvoviaDataSet.DataSetCode);
                lvi.SubItems.Add(zalvoviaDataSet.DataSetName);

                // A dataset whose client is not in _zalvoviaClients gets no fourth column, so its
                // row has only three subitems.
                ZalvoviaClient zalvoviaClient = _zalvoviaClients.Find(c => c.ZalvoviaClientID == zalvoviaDataSet.ZalvoviaClientID);
                if (zalvoviaClient != null)
                {
                    lvi.SubItems.Add(zalvoviaClient.Description);
                }

                lvwDataSets.Items.Add(lvi);
                this._zalvoviaDataSets.Add(zalvoviaDataSet);

                // Setting both buttons directly matches what AdjustZalvoviaDataSetControls would
                // do, since the view now has at least one row.
                btnEditDataset.Enabled = true;
                btnDeleteDataset.Enabled = true;
            }
        }

        /// <summary>
        /// Finds the selected dataset by the ID in its hidden column, passes it to the dialog as
        /// CurrentDataSet, and on valid data swaps the stored record and rewrites the row's visible
        /// columns. Any selection other than exactly one row only shows a warning.
        /// </summary>
        private void btnEditDataset_Click(object sender, EventArgs e)
        {
            // The single & evaluates both counts; with MultiSelect off, the second test means one
            // row is selected, which also implies the first.
            if (lvwDataSets.Items.Count > 0 & lvwDataSets.SelectedItems.Count == 1)
            {
                int zalvoviaDataSetID = Convert.ToInt32(lvwDataSets.SelectedItems[0].Text);
                ListViewItem lvi = null;

                // A row whose ID has no record in _zalvoviaDataSets falls through silently, with
                // no dialog and no message.
                ZalvoviaDataSet zalvoviaDataSet = _zalvoviaDataSets.Where(c => c.ZalvoviaDataSetID == zalvoviaDataSetID).FirstOrDefault();
                if (zalvoviaDataSet != null)
                {
                    var frmAddZalvoviaDataSet = new Forms.frmAddZalvoviaDataSet();
                    frmAddZalvoviaDataSet.ZalvoviaClients = this._zalvoviaClients;
                    frmAddZalvoviaDataSet.CurrentDataSet = zalvoviaDataSet;
                    frmAddZalvoviaDataSet.ShowDialog();

                    if (frmAddZalvoviaDataSet.ValidData)
                    {
                        zalvoviaDataSet = frmAddZalvoviaDataSet.CurrentDataSet;
                        // Replacing the record by ID moves it to the end of _zalvoviaDataSets,
                        // while its list view row keeps its position.
                        _zalvoviaDataSets.RemoveAll(c => c.ZalvoviaDataSetID == zalvoviaDataSetID);
                        this._zalvoviaDataSets.Add(zalvoviaDataSet);

                        // The row is found again by scanning every item for the ID rather than
                        // reusing the selection; for ID 7, the first row whose Text parses to 7 is
                        // the one rewritten.
                        foreach (ListViewItem item in lvwDataSets.Items)
                        {
                            if (Convert.ToInt32(item.Text) == zalvoviaDataSetID)
                            {
                                lvi = item;
                                break;
                            }
                        }

                        if (lvi != null)
                        {
                            // Subitem 0 is the ID, so code, name and client description are at
                            // indexes 1, 2 and 3; a row loaded without a known client has no 3 yet.
                            lvi.SubItems[1].Text = zalvoviaDataSet.DataSetCode;
                            lvi.SubItems[2].Text = zalvoviaDataSet.DataSetName;

                            ZalvoviaClient zalvoviaClient = _zalvoviaClients.Find(c => c.ZalvoviaClientID == zalvoviaDataSet.ZalvoviaClientID);
                            if (zalvoviaClient != null)
                            {
                                // Padding with an empty subitem creates index 3 before it is
                                // written. When the new client is not found, the old description
                                // is left as it was.
                                if (lvi.SubItems.Count < 4) lvi.SubItems.Add("");
                                lvi.SubItems[3].Text = zalvoviaClient.Description;
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a Zalvovia Dataset from the list to edit.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Deletes the selected dataset after a Yes answer: first the dataset row through
        /// ZalvoviaDataSetsTable, then its connection info rows in EvoConnInfoTable and
        /// XeroConnInfoTable and its user links, all keyed by the same ID, then the list view row
        /// and the in-memory record.
        /// </summary>
        private void btnDeleteDataset_Click(object sender, EventArgs e)
        {
            if (lvwDataSets.Items.Count > 0 & lvwDataSets.SelectedItems.Count == 1)
            {
                int zalvoviaDataSetID = Convert.ToInt32(lvwDataSets.SelectedItems[0].Text);
                // Subitem 1 is the Code column, read only to name the dataset in the confirmation
                // prompt.
                string strDatasetCode = lvwDataSets.SelectedItems[0].SubItems[1].Text;

                if (MessageBox.Show($"Are you sure you want to delete Zalvovia Dataset '{strDatasetCode}'?",
                                    "Zalvovia Web API Config",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    ZalvoviaDataSet zalvoviaDataSet = _zalvoviaDataSets.Where(c => c.ZalvoviaDataSetID == zalvoviaDataSetID).FirstOrDefault();
                    // If the ID has no in-memory record, none of the table deletes run either.
                    if (zalvoviaDataSet != null)
                    {
                        ZalvoviaDataSetsTable zalvoviaDataSetsTable = new ZalvoviaDataSetsTable();
                        zalvoviaDataSetsTable.DeleteZalvoviaDataSet(zalvoviaDataSetID);

                        EvoConnInfoTable evoConnInfoTable = new EvoConnInfoTable();
                        evoConnInfoTable.DeleteByZalvoviaDataSetID(zalvoviaDataSetID);
                        XeroConnInfoTable xeroConnInfoTable = new XeroConnInfoTable();
                        xeroConnInfoTable.DeleteByZalvoviaDataSetID(zalvoviaDataSetID);

                        ZalvoviaAPIUserDataSetLinksTable zalvoviaAPIUserDataSetLinksTable = new ZalvoviaAPIUserDataSetLinksTable();
                        zalvoviaAPIUserDataSetLinksTable.DeleteDataSetLinks(zalvoviaDataSetID);

                        // The row is removed before AdjustZalvoviaDataSetControls runs, so that
                        // edit and delete are disabled when this was the last dataset.
                        lvwDataSets.SelectedItems[0].Remove();
                        _zalvoviaDataSets.Remove(zalvoviaDataSet);
                        AdjustZalvoviaDataSetControls();
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a Zalvovia Dataset from the list to delete.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region "Zalvovia API Users"

        /// <summary>
        /// Works like btnAddDataset_Click for users: the row holds the UserID, name, surname and,
        /// when the client is found, its description.
        /// </summary>
        private void btnAddUser_Click(object sender, EventArgs e)
        {
            var frmAddZalvoviaAPIUser = new Forms.frmAddZalvoviaAPIUser();
            frmAddZalvoviaAPIUser.ZalvoviaClients = this._zalvoviaClients;
            frmAddZalvoviaAPIUser.ShowDialog();

            if (frmAddZalvoviaAPIUser.ValidData)
            {
                ZalvoviaAPIUser zalvoviaAPIUser = frmAddZalvoviaAPIUser.CurrentUser;

                ListViewItem lvi = new ListViewItem();
                lvi.Text = zalvoviaAPIUser.UserID.ToString();
                lvi.SubItems.Add(zalvoviaAPIUser.Name);
                lvi.SubItems.Add(zalvoviaAPIUser.Surname);

                ZalvoviaClient zalvoviaClient = _zalvoviaClients.Find(c => c.ZalvoviaClientID == zalvoviaAPIUser.ZalvoviaClientID);
                if (zalvoviaClient != null)
                {
                    lvi.SubItems.Add(zalvoviaClient.Description);
                }

                lvwUsers.Items.Add(lvi);
                this._zalvoviaAPIUsers.Add(zalvoviaAPIUser);

                btnEditUser.Enabled = true;
                btnDeleteUser.Enabled = true;
                // User Datasets is enabled too, matching AdjustZalvoviaAPIUserControls for a
                // non-empty list.
                btnUserDatasets.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors btnEditDataset_Click for users, matched by UserID, with subitems 1 and 2 holding
        /// name and surname.
        /// </summary>
        private void btnEditUser_Click(object sender, EventArgs e)
        {
            if (lvwUsers.Items.Count > 0 & lvwUsers.SelectedItems.Count == 1)
            {
                int userID = Convert.ToInt32(lvwUsers.SelectedItems[0].Text);
                ListViewItem lvi = null;

                // An ID with no matching user does nothing and shows no message.
                ZalvoviaAPIUser zalvoviaAPIUser = _zalvoviaAPIUsers.Where(c => c.UserID == userID).FirstOrDefault();
                if (zalvoviaAPIUser != null)
                {
                    var frmAddZalvoviaAPIUser = new Forms.frmAddZalvoviaAPIUser();
                    frmAddZalvoviaAPIUser.ZalvoviaClients = this._zalvoviaClients;
                    frmAddZalvoviaAPIUser.CurrentUser = zalvoviaAPIUser;
                    frmAddZalvoviaAPIUser.ShowDialog();

                    if (frmAddZalvoviaAPIUser.ValidData)
                    {
                        zalvoviaAPIUser = frmAddZalvoviaAPIUser.CurrentUser;
                        // As with datasets, the replaced user moves to the end of
                        // _zalvoviaAPIUsers, while its row stays where it was.
                        _zalvoviaAPIUsers.RemoveAll(c => c.UserID == userID);
                        this._zalvoviaAPIUsers.Add(zalvoviaAPIUser);

                        // The row is found again by its parsed ID, not by the current selection.
                        foreach (ListViewItem item in lvwUsers.Items)
                        {
                            if (Convert.ToInt32(item.Text) == userID)
                            {
                                lvi = item;
                                break;
                            }
                        }

                        if (lvi != null)
                        {
                            lvi.SubItems[1].Text = zalvoviaAPIUser.Name;
                            lvi.SubItems[2].Text = zalvoviaAPIUser.Surname;

                            ZalvoviaClient zalvoviaClient = _zalvoviaClients.Find(c => c.ZalvoviaClientID == zalvoviaAPIUser.ZalvoviaClientID);
                            if (zalvoviaClient != null)
                            {
                                // The fourth subitem is added only when missing, and only when the
                                // user's client is known.
                                if (lvi.SubItems.Count < 4) lvi.SubItems.Add("");
                                lvi.SubItems[3].Text = zalvoviaClient.Description;
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a User from the list to edit.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// After a Yes answer, deletes the selected user through ZalvoviaAPIUsersTable and then
        /// their dataset links, then drops the row and the record and updates the buttons.
        /// </summary>
        private void btnDeleteUser_Click(object sender, EventArgs e)
        {
            if (lvwUsers.Items.Count > 0 & lvwUsers.SelectedItems.Count == 1)
            {
                int userID = Convert.ToInt32(lvwUsers.SelectedItems[0].Text);
                string strName = lvwUsers.SelectedItems[0].SubItems[1].Text;
                // Name and surname, subitems 1 and 2, are joined with a space to identify the user
                // in the prompt.
                string strSurname = lvwUsers.SelectedItems[0].SubItems[2].Text;

                if (MessageBox.Show($"Are you sure you want to delete User '{strName} {strSurname}'?",
                                    "Zalvovia Web API Config",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    ZalvoviaAPIUser zalvoviaAPIUser = _zalvoviaAPIUsers.Where(c => c.UserID == userID).FirstOrDefault();
                    if (zalvoviaAPIUser != null)
                    {
                        ZalvoviaAPIUsersTable zalvoviaAPIUsersTable = new ZalvoviaAPIUsersTable();
                        zalvoviaAPIUsersTable.DeleteZalvoviaAPIUser(userID);

                        ZalvoviaAPIUserDataSetLinksTable zalvoviaAPIUserDataSetLinksTable = new ZalvoviaAPIUserDataSetLinksTable();
                        // The record was found by userID, so this is the same ID that was just
                        // deleted.
                        zalvoviaAPIUserDataSetLinksTable.DeleteUserDataSetLinks(zalvoviaAPIUser.UserID);

                        lvwUsers.SelectedItems[0].Remove();
                        _zalvoviaAPIUsers.Remove(zalvoviaAPIUser);
                        // Removing the row first lets the enable rule see the new count, so all
                        // three user buttons turn off when the last user goes.
                        AdjustZalvoviaAPIUserControls();
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a User from the list to delete.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the user datasets dialog for the selected user, offering only datasets that belong
        /// to that user's client; if none match, a warning is shown instead.
        /// </summary>
        private void btnUserDatasets_Click(object sender, EventArgs e)
        {
            if (lvwUsers.Items.Count > 0 & lvwUsers.SelectedItems.Count == 1)
            {
                int userID = Convert.ToInt32(lvwUsers.SelectedItems[0].Text);
                ZalvoviaAPIUser zalvoviaAPIUser = _zalvoviaAPIUsers.Where(c => c.UserID == userID).FirstOrDefault();
                if (zalvoviaAPIUser != null)
                {
                    // Keeps datasets whose ZalvoviaClientID equals the user's: a user with client
                    // ID 2 is offered only datasets with client ID 2. The new list holds the same
                    // dataset objects, not copies.
                    List<ZalvoviaDataSet> filteredZalvoviaDataSetList = (from c in _zalvoviaDataSets
                                                                     where c.ZalvoviaClientID == zalvoviaAPIUser.ZalvoviaClientID
                                                                     select c).ToList<ZalvoviaDataSet>();

                    // An empty filtered list never reaches the dialog; the warning below is shown
                    // instead.
                    if (filteredZalvoviaDataSetList.Count > 0)
                    {
                        var frmUserDataSets = new Forms.frmUserDataSets();
                        // The full client list is passed along with the filtered datasets and the
                        // user record.
                        frmUserDataSets.ZalvoviaClients = this._zalvoviaClients;
                        frmUserDataSets.CurrentUser = zalvoviaAPIUser;
                        frmUserDataSets.ZalvoviaDataSetList = filteredZalvoviaDataSetList;
                        frmUserDataSets.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("No datasets found for the selected User's Zalvovia Client application.",
                                        "Zalvovia Web API Config",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select a User from the list.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion 

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closes this dialog only: frmLogin, which owns the message loop started in Main,
            // then calls Application.Exit. Under Mono an Exit from inside this modal dialog ends
            // only the dialog's loop and leaves the program running with no window.
            Close();
        }

        #region "Private Methods"

        /// <summary>
        /// Must run before the dataset and user loaders and before any dialog opens, since all of
        /// them read _zalvoviaClients.
        /// </summary>
        private void LoadZalvoviaClients()
        {
            ZalvoviaClientTable zalvoviaClientTable = new ZalvoviaClientTable();
            this._zalvoviaClients = zalvoviaClientTable.GetAllZalvoviaClients();
        }

        private void LoadZalvoviaDataSets()
        {
            ZalvoviaDataSetsTable zalvoviaDataSetTable = new ZalvoviaDataSetsTable();
            // Replaces the in-memory list and clears the view, so a second call rebuilds both from
            // the table rather than appending.
            this._zalvoviaDataSets = zalvoviaDataSetTable.GetAllZalvoviaDataSets(EnumZalvoviaClient.None);
            lvwDataSets.Items.Clear();

            // The loop would do nothing on an empty list anyway; an empty result leaves the view
            // empty.
            if (_zalvoviaDataSets.Count > 0)
            {
                foreach (ZalvoviaDataSet zalvoviaDataSet in _zalvoviaDataSets)
                {
                    ListViewItem lvi = new ListViewItem();
                    lvi.Text = zalvoviaDataSet.ZalvoviaDataSetID.ToString();
                    lvi.SubItems.Add(zalvoviaDataSet.DataSetCode);
                    lvi.SubItems.Add(zalvoviaDataSet.DataSetName);

                    // A dataset whose client is not found gets a three-column row, which the edit
                    // handler later pads if a client is assigned.
                    ZalvoviaClient zalvoviaClient = _zalvoviaClients.Find(c => c.ZalvoviaClientID == zalvoviaDataSet.ZalvoviaClientID);
                    if (zalvoviaClient != null)
                    {
                        lvi.SubItems.Add(zalvoviaClient.Description);
                    }

                    lvwDataSets.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Edit and delete are enabled exactly when the view has at least one row; it runs on load
        /// and after each dataset delete.
        /// </summary>
        private void AdjustZalvoviaDataSetControls()
        {
            if (lvwDataSets.Items.Count > 0)
            {
                btnEditDataset.Enabled = true;
                btnDeleteDataset.Enabled = true;
            }
            else
            {
                btnEditDataset.Enabled = false;
                btnDeleteDataset.Enabled = false;
            }
        }

        /// <summary>
        /// Same as LoadZalvoviaDataSets, but for API users. It expects _zalvoviaClients to be loaded
        /// already.
        /// </summary>
        private void LoadZalvoviaAPIUsers()
        {
            // Replaces the in-memory user list and clears the view, so each call rebuilds both
            // from the table.
            ZalvoviaAPIUsersTable zalvoviaAPIUsersTable = new ZalvoviaAPIUsersTable();
            this._zalvoviaAPIUsers = zalvoviaAPIUsersTable.GetAllZalvoviaAPIUsers();
            lvwUsers.Items.Clear();

            if (_zalvoviaAPIUsers.Count > 0)
            {
                foreach (ZalvoviaAPIUser zalvoviaAPIUser in _zalvoviaAPIUsers)
                {
                    ListViewItem lvi = new ListViewItem();
                    lvi.Text = zalvoviaAPIUser.UserID.ToString();
                    lvi.SubItems.Add(zalvoviaAPIUser.Name);
                    lvi.SubItems.Add(zalvoviaAPIUser.Surname);

                    // Users whose client is not found get a row with no fourth subitem.
                    ZalvoviaClient zalvoviaClient = _zalvoviaClients.Find(c => c.ZalvoviaClientID == zalvoviaAPIUser.ZalvoviaClientID);
                    if (zalvoviaClient != null)
                    {
                        lvi.SubItems.Add(zalvoviaClient.Description);
                    }

                    lvwUsers.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Same rule as AdjustZalvoviaDataSetControls, extended to the user datasets button.
        /// </summary>
        private void AdjustZalvoviaAPIUserControls()
        {
            // Runs on load and after each user delete, so the buttons follow the view's row count.
            if (lvwUsers.Items.Count > 0)
            {
                btnEditUser.Enabled = true;
                btnDeleteUser.Enabled = true;
                btnUserDatasets.Enabled = true;
            }
            else
            {
                btnEditUser.Enabled = false;
                btnDeleteUser.Enabled = false;
                btnUserDatasets.Enabled = false;
            }
        }

        #endregion
    }
}
