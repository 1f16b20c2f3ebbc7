/*
 * Lets one API user's data-set links be edited. On load it fills the user's name boxes and client
 * description, then ticks each data set in ZalvoviaDataSetList that the user already links to.
 * Accept deletes all of the user's links and saves one link for each ticked row, mapping each row
 * back to the list by its index. The caller must set CurrentUser, ZalvoviaClients and
 * ZalvoviaDataSetList before the form loads.
 */
using DalteLix.Classes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelvaLin.Forms
{
    public partial class frmUserDataSets : Form
    {
        /// <summary>
        /// True only while the Load handler runs; both button handlers do nothing while it is set.
        /// </summary>
        private bool _formLoading;

        public frmUserDataSets()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used to show the description of the user's client.
        /// </summary>
        public List<ZalvoviaClient> ZalvoviaClients { get; set; }

        public ZalvoviaAPIUser CurrentUser { get; set; }

        /// <summary>
        /// The data sets of the user's client; list view rows follow this list's order.
        /// </summary>
        public List<ZalvoviaDataSet> ZalvoviaDataSetList { get; set; }

        #region Private Methods

        private void frmUserDataSets_Load(object sender, EventArgs e)
        {
            _formLoading = true;
            this.txtName.Text = CurrentUser.Name;
            this.txtSurname.Text = CurrentUser.Surname;
            // Find gives null when no client has the user's client ID, so the description box is
            // left empty instead of throwing.
            ZalvoviaClient zalvoviaClient = ZalvoviaClients.Find(c => c.ZalvoviaClientID == CurrentUser.ZalvoviaClientID);
            this.txtZalvoviaClient.Text = (zalvoviaClient != null) ? zalvoviaClient.Description : "";
            DisplayDataSets();
            _formLoading = false;
        }

        /// <summary>
        /// A data set is ticked when the user already has a link to it.
        /// </summary>
        private void DisplayDataSets()
        {
            ZalvoviaAPIUserDataSetLinksTable linksTable = new ZalvoviaAPIUserDataSetLinksTable();
            List<ZalvoviaAPIUserDataSetLink> userLinks = linksTable.GetAllUserDataSetLinks(CurrentUser.UserID);

            // Rows are cleared first so a repeat call does not add duplicates; row i is built from
            // ZalvoviaDataSetList[i], which the Accept handler relies on.
            lvwDataSets.Items.Clear();
            foreach (ZalvoviaDataSet zalvoviaDataSet in ZalvoviaDataSetList)
            {
                ListViewItem lvi = new ListViewItem();
                lvi.Text = zalvoviaDataSet.DataSetCode;
                lvi.SubItems.Add(zalvoviaDataSet.DataSetName);
                lvi.Checked = userLinks.Exists(l => l.ZalvoviaDataSetID == zalvoviaDataSet.ZalvoviaDataSetID);
                lvwDataSets.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Replaces the user's links with one link for each ticked data set.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                ZalvoviaAPIUserDataSetLinksTable linksTable = new ZalvoviaAPIUserDataSetLinksTable();
                // All existing links go first, so a data set left unticked loses its link and a
                // ticked one is saved once, not twice.
                linksTable.DeleteUserDataSetLinks(CurrentUser.UserID);

                foreach (ListViewItem lvi in lvwDataSets.Items)
                {
                    if (lvi.Checked)
                    {
                        ZalvoviaAPIUserDataSetLink link = new ZalvoviaAPIUserDataSetLink();
                        link.UserID = CurrentUser.UserID;
                        // lvi.Index matches the position in ZalvoviaDataSetList only because
                        // DisplayDataSets adds one row per entry in order; sorting the list view
                        // or changing the list after load would link the wrong data sets.
                        link.ZalvoviaDataSetID = ZalvoviaDataSetList[lvi.Index].ZalvoviaDataSetID;
                        linksTable.SaveUserDataSetLink(link);
                    }
                }
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
                Close();
        }

        #endregion
    }
}
