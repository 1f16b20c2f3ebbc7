using DalteLix.Classes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelvaLin.Forms
{
    public partial class frmAddZalvoviaAPIUser : Form
    {
        /// <summary>
        /// Set while the form fills its controls, so that handlers ignore changes made in code.
        /// </summary>
        private bool _formLoading;

        public frmAddZalvoviaAPIUser()
        {
            InitializeComponent();
            ValidData = false;
            CurrentUser = null;
        }

        /// <summary>
        /// True only after Accept has passed validation and saved the user.
        /// </summary>
        public bool ValidData { get; set; }

        /// <summary>
        /// Null means a new user is being added. For an edit, set it before the form is shown. After
        /// Accept it holds the saved user.
        /// </summary>
        public ZalvoviaAPIUser CurrentUser { get; set; }

        /// <summary>
        /// Set this before the form loads; combo indexes map one-to-one onto this list.
        /// </summary>
        public List<ZalvoviaClient> ZalvoviaClients { get; set; }

        #region Private Methods

        private void frmAddZalvoviaAPIUser_Load(object sender, EventArgs e)
        {
            _formLoading = true;
            PopulateZalvoviaClients();
            ResetForm();
            DisplayCurrentUser();
            _formLoading = false;
        }

        private void PopulateZalvoviaClients()
        {
            this.cboZalvoviaClient.Items.Clear();
            foreach (ZalvoviaClient zalvoviaClient in ZalvoviaClients)
                this.cboZalvoviaClient.Items.Add(zalvoviaClient.Description);
        }

        private void ResetForm()
        {
            this.txtName.Text = "";
            this.txtSurname.Text = "";
            this.txtDeviceID.Text = "";
            if (this.cboZalvoviaClient.Items.Count > 0)
                this.cboZalvoviaClient.SelectedIndex = 0;
        }

        /// <summary>
        /// The table holds only the hash of the device ID, so an edit shows name, surname and client
        /// and leaves the device ID box empty to be typed again.
        /// </summary>
        private void DisplayCurrentUser()
        {
            if (CurrentUser != null)
            {
                this.txtName.Text = CurrentUser.Name;
                this.txtSurname.Text = CurrentUser.Surname;
                int clientIndex = ZalvoviaClients.FindIndex(c => c.ZalvoviaClientID == CurrentUser.ZalvoviaClientID);
                if (clientIndex >= 0)
                    this.cboZalvoviaClient.SelectedIndex = clientIndex;
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                ValidData = ValidateForm();
                if (ValidData)
                {
                    SaveCurrentUser();
                    Close();
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                ValidData = false;
                Close();
            }
        }

        /// <summary>
        /// Checks run from top to bottom and stop at the first failure, so only one message is shown.
        /// </summary>
        private bool ValidateForm()
        {
            string errMessage = "";

            if (this.txtName.Text.Trim().Length == 0)
                errMessage = "Please enter a Name.";
            else if (this.txtSurname.Text.Trim().Length == 0)
                errMessage = "Please enter a Surname.";
            else if (this.txtDeviceID.Text.Trim().Length == 0)
                errMessage = "Please enter a Device ID.";
            else
            {
                // The user's own ID is left out of the check, so a user may keep its device.
                ZalvoviaAPIUsersTable zalvoviaAPIUsersTable = new ZalvoviaAPIUsersTable();
                int existingID = (CurrentUser != null) ? CurrentUser.UserID : 0;
                if (zalvoviaAPIUsersTable.DeviceIDExists(this.txtDeviceID.Text.Trim(), existingID))
                    errMessage = "Device ID already registered to another User.";
            }

            if (errMessage.Length > 0)
                MessageBox.Show(errMessage, "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return errMessage.Length == 0;
        }

        /// <summary>
        /// SaveZalvoviaAPIUser hashes DeviceID, so the raw device ID typed here is what is passed.
        /// </summary>
        private void SaveCurrentUser()
        {
            if (CurrentUser == null)
                CurrentUser = new ZalvoviaAPIUser();
            CurrentUser.Name = this.txtName.Text.Trim();
            CurrentUser.Surname = this.txtSurname.Text.Trim();
            CurrentUser.DeviceID = this.txtDeviceID.Text.Trim();
            CurrentUser.ZalvoviaClientID = ZalvoviaClients[cboZalvoviaClient.SelectedIndex].ZalvoviaClientID;

            ZalvoviaAPIUsersTable zalvoviaAPIUsersTable = new ZalvoviaAPIUsersTable();
            zalvoviaAPIUsersTable.SaveZalvoviaAPIUser(CurrentUser);
        }

        #endregion
    }
}
