/*
 * Dialog for adding or editing one Zalvovia dataset record: a code and name, a client application,
 * an optional SQL Server connection to a Zalvovia database, a third-party interface (Pastel,
 * Evolution or Xero) with its settings, a correspondence folder and page sizes. On load it fills
 * the client list, resets every control, then copies CurrentDataSet into the controls when one was
 * given. Handlers keep private connection fields in step with the text boxes and enable or hide
 * groups by client and interface, while the _formLoading flag mutes handlers as code changes
 * controls. Accept runs the validators in order, stopping at the first failure, then saves the
 * dataset before the Evolution and Xero records that use its ID.
 */
using DalteLix.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace MelvaLin.Forms
{
    public partial class frmAddZalvoviaDataSet : Form
    {
        /// <summary>
        /// The client whose options drive the form. ResetForm and DisplayCurrentDataSet replace
        /// this placeholder with an entry of ZalvoviaClients, and the selection handler keeps it in
        /// step with the combo.
        /// </summary>
        private ZalvoviaClient _zalvoviaClient;
        /// <summary>
        /// Evolution settings handed to frmEvoConnInfo. They are loaded from the store when an
        /// editable Evolution dataset is edited, and saved or deleted on Accept according to
        /// AllowEditEvoConnInfo.
        /// </summary>
        private EvoConnInfo _evoConnInfo;
        /// <summary>
        /// Xero settings handed to frmXeroConnInfo, loaded, saved and deleted under the same rules
        /// as the Evolution settings, using AllowEditXeroConnInfo.
        /// </summary>
        private XeroConnInfo _xeroConnInfo;
        /// <summary>
        /// These four fields hold the connection values: server, user and database trimmed,
        /// password as typed. Validation, the connection string and the save read these fields, not
        /// the controls. ChangeZalvoviaControlsState sets them to empty strings before any handler
        /// can act, so the handlers' Trim and Length calls never see null.
        /// </summary>
        private string _databaseName;
        private string _serverName;
        /// <summary>
        /// True while code sets controls, so that each event handler below returns without acting;
        /// every handler checks it first.
        /// </summary>
        private bool _formLoading;
        private string _userName;
        private string _password;

        /// <summary>
        /// Callers set ZalvoviaClients, which must be non-empty since ResetForm takes item 0. To
        /// edit, they also set CurrentDataSet before the form loads. After it closes, callers read
        /// ValidData and CurrentDataSet.
        /// </summary>
        public frmAddZalvoviaDataSet()
        {
            InitializeComponent();
            // Stays false unless Accept passes validation, so closing by the title bar reports no
            // change.
            ValidData = false;
            CurrentDataSet = null;
            _evoConnInfo = new EvoConnInfo();
            _xeroConnInfo = new XeroConnInfo();
            _zalvoviaClient = new ZalvoviaClient();
        }

        public bool ValidData { get; set; }

        public ZalvoviaDataSet CurrentDataSet { get; set; }

        public List<ZalvoviaClient> ZalvoviaClients { get; set; }

        #region Private Methods

        /// <summary>
        /// The order matters. The combo must hold the clients before ResetForm selects index 0, and
        /// ResetForm lays down its defaults before DisplayCurrentDataSet overwrites them. With
        /// _formLoading set, the handlers fired by these changes do nothing.
        /// </summary>
        private void frmAddZalvoviaDataSet_Load(object sender, EventArgs e)
        {
            _formLoading = true;
            PopulateZalvoviaClients();
            ResetForm();
            DisplayCurrentDataSet();
            _formLoading = false;
        }

        /// <summary>
        /// Items are added in list order, so combo index i maps to ZalvoviaClients[i].
        /// </summary>
        private void PopulateZalvoviaClients()
        {
            this.cboZalvoviaClient.Items.Clear();
            foreach (ZalvoviaClient zalvoviaClient in ZalvoviaClients)
                this.cboZalvoviaClient.Items.Add(zalvoviaClient.Description);
        }

        private void cboZalvoviaClient_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                // Raised because ChangeZalvoviaControlsState clears the server, user and password
                // boxes, which would otherwise run their TextChanged handlers part-way through the
                // switch.
                _formLoading = true;
                // This relies on the combo items being added in the same order as ZalvoviaClients.
                _zalvoviaClient = ZalvoviaClients[cboZalvoviaClient.SelectedIndex];
                // Changing client wipes any connection values, correspondence path and prospect
                // page size already entered, then rebuilds which controls are enabled and shown.
                ChangeZalvoviaControlsState();
                ChangeCorrespondenceControlStatus();
                ChangeProspectPageSizeStatus();
                btnSetupEvoConnInfo.Enabled = AllowEditEvoConnInfo();
                btnSetupXeroConnInfo.Enabled = AllowEditXeroConnInfo();
                _formLoading = false;
            }
        }

        /// <summary>
        /// Compared case-insensitively after trimming, so typing "SRV1 " over "srv1" keeps the
        /// database list. Any real change empties the list and clears the chosen database, and
        /// Accept then fails until a database is picked again.
        /// </summary>
        private void txtServerName_TextChanged(object sender, EventArgs e)
        {
            if (!_formLoading && _zalvoviaClient.HasZalvoviaDB && txtServerName.Text.Trim().ToLower() != _serverName.Trim().ToLower())
            {
                _serverName = txtServerName.Text.Trim();
                cboDatabase.Items.Clear();
                _databaseName = "";
            }
        }

        /// <summary>
        /// Same rule as the server name: a changed username clears the database list and the
        /// selection.
        /// </summary>
        private void txtUsername_TextChanged(object sender, EventArgs e)
        {
            if (!_formLoading && _zalvoviaClient.HasZalvoviaDB && txtUsername.Text.Trim().ToLower() != _userName.Trim().ToLower())
            {
                _userName = txtUsername.Text.Trim();
                cboDatabase.Items.Clear();
                _databaseName = "";
            }
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            // The password is kept as typed: case and spaces are part of it.
            if (!_formLoading && _zalvoviaClient.HasZalvoviaDB && txtPassword.Text != _password)
            {
                _password = txtPassword.Text;
                cboDatabase.Items.Clear();
                _databaseName = "";
            }
        }

        /// <summary>
        /// PasswordChar '\0' turns masking off in a TextBox; unchecking restores '*'.
        /// </summary>
        private void chkShowPassword_Click(object sender, EventArgs e)
        {
            if (!_formLoading && _zalvoviaClient.HasZalvoviaDB)
            {
                if (chkShowPassword.Checked)
                    txtPassword.PasswordChar = '\0';
                else
                    txtPassword.PasswordChar = '*';
            }
        }

        /// <summary>
        /// Each click re-queries the server for its databases, but only when server, username and
        /// password are all non-empty. LoadMSSQLDatabases clears the list first, so items don't
        /// pile up over repeated clicks.
        /// </summary>
        private void cboDatabase_Click(object sender, EventArgs e)
        {
            if (!_formLoading && _zalvoviaClient.HasZalvoviaDB && _serverName.Length > 0 && _userName.Length > 0 && _password.Length > 0)
                LoadMSSQLDatabases();
        }

        /// <summary>
        /// Records the chosen database only when it differs from the one held, ignoring case and
        /// surrounding spaces. During load, DisplayCurrentDataSet sets the field itself.
        /// </summary>
        private void cboDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_formLoading && _zalvoviaClient.HasZalvoviaDB && _serverName.Length > 0 && _userName.Length > 0 && _password.Length > 0 && cboDatabase.Text.Trim().ToLower() != _databaseName.Trim().ToLower())
                _databaseName = cboDatabase.Text.Trim();
        }

        /// <summary>
        /// Switching interface clears the Pastel path and refreshes which setup buttons show and
        /// which are enabled.
        /// </summary>
        private void cboTPInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_formLoading)
                ChangePastelControlStatus();
        }

        /// <summary>
        /// Example: choosing C:\Data\Co1 gives C:\Data\Co1\, and a root C:\ stays C:\, because
        /// trailing backslashes are trimmed before one is added. An empty result leaves the box as
        /// it was.
        /// </summary>
        private void btnFindPastelPath_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                String pastelPath = GetPathFromDialog("Select Pastel Company Folder");
                if (pastelPath.Length > 0)
                    this.txtPastelPath.Text = pastelPath.TrimEnd(new char[] { '\\' }) + "\\";
            }
        }

        /// <summary>
        /// Same rule as the Pastel path: the result has exactly one trailing backslash, and an
        /// empty choice leaves the box unchanged.
        /// </summary>
        private void btnFindCorrPath_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                String corrPath = GetPathFromDialog("Select Zalvovia Relations Correspondence Folder");
                if (corrPath.Length > 0)
                    this.txtCorrPath.Text = corrPath.TrimEnd(new char[] { '\\' }) + "\\";
            }
        }

        /// <summary>
        /// Opens only when AllowEditEvoConnInfo holds, which matches the button's Enabled state.
        /// The dialog result is not read; _evoConnInfo is what SaveEvoConnInfo writes on Accept.
        /// </summary>
        private void btnSetupEvoConnInfo_Click(object sender, EventArgs e)
        {
            if (!_formLoading && AllowEditEvoConnInfo())
            {
                frmEvoConnInfo frm = new frmEvoConnInfo();
                frm.CurrentEvoConnInfo = _evoConnInfo;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Same as the Evolution button, for the Xero settings in _xeroConnInfo.
        /// </summary>
        private void btnSetupXeroConnInfo_Click(object sender, System.EventArgs e)
        {
            if (!_formLoading && AllowEditXeroConnInfo())
            {
                frmXeroConnInfo frm = new frmXeroConnInfo();
                frm.CurrentXeroConnInfo = _xeroConnInfo;
                frm.ShowDialog();
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                // ValidateForm shows its own warning for the first failure, and the form stays
                // open so the user can correct it.
                ValidData = ValidateForm();
                if (ValidData)
                {
                    // The dataset must be saved first. SaveCurrentDataSet creates CurrentDataSet
                    // when adding, and the next two calls read its ZalvoviaDataSetID.
                    SaveCurrentDataSet();
                    SaveEvoConnInfo();
                    SaveXeroConnInfo();
                    Close();
                }
            }
        }

        /// <summary>
        /// ValidData false tells the caller that nothing was saved.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                ValidData = false;
                Close();
            }
        }

        /// <summary>
        /// Puts every control in its add-mode default: first client, Pastel interface, empty paths
        /// and 100 for each page size. Setting SelectedIndex here happens while _formLoading is
        /// true, so the client is assigned and its state methods are called directly instead of
        /// through the muted handler.
        /// </summary>
        private void ResetForm()
        {
            this.txtDatasetCode.Text = "";
            this.txtDatasetName.Text = "";
            this.cboZalvoviaClient.SelectedIndex = 0;
            _zalvoviaClient = ZalvoviaClients[0];
            ChangeZalvoviaControlsState();
            ChangeCorrespondenceControlStatus();
            ChangeProspectPageSizeStatus();
            this.cboTPInterface.SelectedIndex = 0;
            ChangePastelControlStatus();
            this.txtCustPageSize.Text = "100";
            this.txtSuppPageSize.Text = "100";
            this.txtProspPageSize.Text = "100";
        }

        /// <summary>
        /// Enables the connection group only for clients with a Zalvovia database. It always clears
        /// the connection boxes, the connection fields and the database list, and turns Show
        /// Password off. Because it runs on every client change, a saved connection must be put
        /// back after calling it, as DisplayCurrentDataSet does.
        /// </summary>
        private void ChangeZalvoviaControlsState()
        {
            bool enabled = _zalvoviaClient.HasZalvoviaDB;
            gbxZalvoviaConnection.Enabled = enabled;
            lblServerName.Enabled = enabled;
            txtServerName.Enabled = enabled;
            txtServerName.Text = "";
            _serverName = "";
            lblUserName.Enabled = enabled;
            txtUsername.Enabled = enabled;
            txtUsername.Text = "";
            _userName = "";
            lblPassword.Enabled = enabled;
            txtPassword.Enabled = enabled;
            txtPassword.Text = "";
            _password = "";
            chkShowPassword.Enabled = enabled;
            chkShowPassword.Checked = false;
            txtPassword.PasswordChar = '*';
            lblDatabase.Enabled = enabled;
            cboDatabase.Enabled = enabled;
            cboDatabase.Items.Clear();
            _databaseName = "";
        }

        /// <summary>
        /// With Pastel only the path row shows. Evolution shows the Evolution button. Xero shows
        /// both setup buttons, which share a position; the Xero button is in front because it was
        /// added to the group first. Enabled comes from the Allow methods, and the Pastel path is
        /// always cleared.
        /// </summary>
        private void ChangePastelControlStatus()
        {
            // Indexes follow the designer item order, which is that of EnumThirdPartyInterface.
            bool enabled = (cboTPInterface.SelectedIndex == (int)EnumThirdPartyInterface.Pastel);
            lblPastelPath.Visible = enabled;
            txtPastelPath.Visible = enabled;
            btnFindPastelPath.Visible = enabled;
            btnSetupEvoConnInfo.Visible = !enabled;
            btnSetupXeroConnInfo.Visible = (cboTPInterface.SelectedIndex == (int)EnumThirdPartyInterface.Xero);
            btnSetupEvoConnInfo.Enabled = AllowEditEvoConnInfo();
            btnSetupXeroConnInfo.Enabled = AllowEditXeroConnInfo();
            txtPastelPath.Text = "";
        }

        private void ChangeCorrespondenceControlStatus()
        {
            // The correspondence group appears only for RelationsApp.
            bool enabled = (_zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.RelationsApp);
            txtCorrPath.Text = "";
            
            // The RelationsApp layout moves the buttons below the correspondence group and makes
            // the form taller; other clients hide the group and use a shorter form.
            if (enabled) //Nov Rel
            {
                this.gbxCorrespondencePath.Visible = true;
                this.gbxCorrespondencePath.Top = 485;
                this.btnAccept.Top = 541;
                this.btnCancel.Top = 541;
                this.Height = 620;
            }
            else //Everybody else
            {
                this.gbxCorrespondencePath.Visible = false;
                this.btnAccept.Top = 488;
                this.btnCancel.Top = 488;
                this.Height = 572;
            }
        }

        private string GetPathFromDialog(string title)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.Description = title;
                // The dialog result is not read. If nothing is chosen, the new dialog's SelectedPath
                // stays empty, so callers receive "" and keep the path they had.
                dlg.ShowDialog();
                return dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so only one warning appears
        /// per Accept. Connection and correspondence checks apply only to clients with a Zalvovia
        /// database. The interface check depends on the selected interface, and Evolution or Xero
        /// settings are checked only when they are editable.
        /// </summary>
        private bool ValidateForm()
        {
            bool isValid = ValidateDataSetCode();

            if (isValid)
                isValid = ValidateDataSetName();

            if (isValid && _zalvoviaClient.HasZalvoviaDB)
            {
                isValid = ValidateZalvoviaConnection();
                if (isValid && _zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.RelationsApp)
                    isValid = ValidateCorrespondencePath();
            }

            if (isValid)
            {
                switch (cboTPInterface.SelectedIndex)
                {
                    case (int)EnumThirdPartyInterface.Pastel:
                        isValid = ValidatePastelPath();
                        break;
                    case (int)EnumThirdPartyInterface.Evolution:
                        if (AllowEditEvoConnInfo())
                        {
                            isValid = ValidateEvoConnCompanyInfo();
                            if (isValid)
                                isValid = ValidateEvoConnCommonInfo();
                        }
                        break;
                    case (int)EnumThirdPartyInterface.Xero:
                        if (AllowEditXeroConnInfo())
                            isValid = ValidateXeroConnInfo();
                        break;
                }
            }

            if (isValid)
                isValid = ValidateCustPageSize();

            if (isValid)
                isValid = ValidateSuppPageSize();

            if (isValid)
                isValid = ValidateProspPageSize();

            return isValid;
        }

        /// <summary>
        /// The code is trimmed and must be non-empty. DataSetCodeExists receives the code and
        /// existingID, which is the current dataset's ID when editing and 0 when adding.
        /// </summary>
        private bool ValidateDataSetCode()
        {
            String dataSetCode = this.txtDatasetCode.Text.Trim();
            int existingID = 0;
            bool isValid = true;
            String errMessage = "";

            if (dataSetCode.Length == 0)
                errMessage = "Please enter a Dataset Code.";
            else
            {
                DalteLix.Classes.ZalvoviaDataSetsTable zalvoviaDataSetsTable = new DalteLix.Classes.ZalvoviaDataSetsTable();
                if (CurrentDataSet != null)
                    existingID = CurrentDataSet.ZalvoviaDataSetID;
                if (zalvoviaDataSetsTable.DataSetCodeExists(dataSetCode, existingID))
                    errMessage = "Dataset Code already exists.";
            }                
            
            if (errMessage.Length > 0)
            {
                MessageBox.Show(errMessage, "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// A name of only whitespace counts as empty; the name is trimmed again when saved.
        /// </summary>
        private bool ValidateDataSetName()
        {
            bool isValid = true;

            if (this.txtDatasetName.Text.Trim() == "")
            {
                isValid = false;
                MessageBox.Show("Please enter a valid Dataset Name.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return isValid;
        }

        /// <summary>
        /// Reads the connection fields, so a database must have been picked from the loaded list.
        /// Editing any connection box since then leaves _databaseName empty and fails here.
        /// </summary>
        private bool ValidateZalvoviaConnection()
        {
            bool isValid = true;
            if (_zalvoviaClient.HasZalvoviaDB)
            {
                if (_serverName.Length <= 0 || _userName.Length <= 0 || _password.Length <= 0 || _databaseName.Length <= 0)
                {
                    MessageBox.Show("Invalid Zalvovia Connection Settings. Ensure a valid Server Name, Username and Password has been entered, and that a valid Zalvovia database has been selected.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Repeats the client checks that ValidateForm makes before calling it, so it gives the
        /// same result if called on its own.
        /// </summary>
        private bool ValidateCorrespondencePath()
        {
            bool isValid = true;

            if (this._zalvoviaClient.HasZalvoviaDB && this._zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.RelationsApp && this.txtCorrPath.Text.Trim() == "")
            {
                isValid = false;
                MessageBox.Show("Please select a valid Zalvovia Relations correspondence folder.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);                
            }

            return isValid;
        }

        /// <summary>
        /// A path of only whitespace fails.
        /// </summary>
        private bool ValidatePastelPath()
        {
            bool isValid = true;

            if (this.txtPastelPath.Text.Trim() == "")
            {
                isValid = false;
                MessageBox.Show("Please select a valid Pastel Company folder.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return isValid;
        }

        /// <summary>
        /// All four company database fields must be non-empty.
        /// </summary>
        private bool ValidateEvoConnCompanyInfo()
        {
            bool isValid = (_evoConnInfo.ServerName.Length > 0 && _evoConnInfo.ServerUser.Length > 0 && _evoConnInfo.ServerPass.Length > 0 && _evoConnInfo.CompanyDBName.Length > 0);

            if (!isValid)
                MessageBox.Show("Invalid Evolution Company Database Settings.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return isValid;
        }

        /// <summary>
        /// When UseDefaultEvoCommon is true the common database fields are not needed; otherwise
        /// all four must be filled.
        /// </summary>
        private bool ValidateEvoConnCommonInfo()
        {
            bool isValid;

            if (_evoConnInfo.UseDefaultEvoCommon == false)
                isValid = (_evoConnInfo.CommonServerName.Length > 0 && _evoConnInfo.CommonServerUser.Length > 0 && _evoConnInfo.CommonServerPass.Length > 0 && _evoConnInfo.CommonDBName.Length > 0);
            else
                isValid = true;

            if (!isValid)
                MessageBox.Show("Invalid Evolution Common Database Settings.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return isValid;
        }

        /// <summary>
        /// All seven fields, covering the cache server connection and the Xero client and tenant
        /// details, must be non-empty.
        /// </summary>
        private bool ValidateXeroConnInfo()
        {
            bool isValid = (_xeroConnInfo.ServerName.Length > 0
                && _xeroConnInfo.ServerUser.Length > 0
                && _xeroConnInfo.ServerPass.Length > 0
                && _xeroConnInfo.DatabaseName.Length > 0
                && _xeroConnInfo.XeroAPIClientID.Length > 0
                && _xeroConnInfo.XeroTenantID.Length > 0
                && _xeroConnInfo.XeroTenantName.Length > 0);

            if (!isValid)
                MessageBox.Show("Invalid Xero Connection Settings.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return isValid;
        }

        /// <summary>
        /// Only checks that the text parses as an Int32. "0", "-5" and " 50" all pass, since
        /// TryParse allows surrounding spaces and a sign, and Convert.ToInt32 in the save reads the
        /// same text.
        /// </summary>
        private bool ValidateCustPageSize()
        {
            int pageSize;
            bool isValid = int.TryParse(txtCustPageSize.Text, out pageSize);

            if (!isValid)
                MessageBox.Show("The Customers Page Size value must be numeric.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return isValid;
        }

        /// <summary>
        /// Same rule as the customers page size.
        /// </summary>
        private bool ValidateSuppPageSize()
        {
            int pageSize;
            bool isValid = int.TryParse(txtSuppPageSize.Text, out pageSize);

            if (!isValid)
                MessageBox.Show("The Suppliers Page Size value must be numeric.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return isValid;
        }

        private bool ValidateProspPageSize()
        {
            bool isValid = true;

            // Prospects page size matters only for RelationsApp. For other clients it is saved
            // as 100.
            if (_zalvoviaClient.HasZalvoviaDB && _zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.RelationsApp)
            {
                int pageSize;
                isValid = int.TryParse(txtProspPageSize.Text, out pageSize);

                if (!isValid)
                    MessageBox.Show("The Prospects Page Size value must be numeric.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
            return isValid;
        }

        /// <summary>
        /// Copies CurrentDataSet into the controls after ResetForm has set the defaults; in add
        /// mode nothing changes.
        /// </summary>
        private void DisplayCurrentDataSet()
        {
            if (CurrentDataSet != null)
            {
                bool foundDatabase = false;
                int clientIndex = 0;
                int databaseIndex = 0;

                this.txtDatasetCode.Text = CurrentDataSet.DataSetCode;
                this.txtDatasetName.Text = CurrentDataSet.DataSetName;

                //Select Client Application
                foreach (ZalvoviaClient zalvoviaClient in ZalvoviaClients)
                {
                    // If no client matches, the loop ends without a match, and the form keeps
                    // client 0 from ResetForm.
                    if (zalvoviaClient.ZalvoviaClientID == CurrentDataSet.ZalvoviaClientID)
                    {
                        _zalvoviaClient = zalvoviaClient;
                        cboZalvoviaClient.SelectedIndex = clientIndex;
                        break;
                    }
                    clientIndex += 1;    
                }

                // Selecting the combo item while loading doesn't run its handler, so the client
                // state is rebuilt here before the saved connection is filled in.
                ChangeZalvoviaControlsState();
                // ResetForm laid out the form for client 0, so it is laid out again for this
                // client. This clears txtCorrPath, so the stored path is assigned below.
                ChangeCorrespondenceControlStatus();
                if (_zalvoviaClient.HasZalvoviaDB)
                {
                    // Each field is set before its box because the muted TextChanged handlers
                    // would not copy the value.
                    _serverName = CurrentDataSet.ServerName;
                    this.txtServerName.Text = _serverName;
                    _userName = CurrentDataSet.UserName;
                    this.txtUsername.Text = _userName;
                    _password = CurrentDataSet.Password;
                    this.txtPassword.Text = _password;

                    // Opens a live connection with the saved credentials to list the databases; a
                    // failure shows its own error before the message below.
                    bool validDatabase = LoadMSSQLDatabases();

                    if (validDatabase)
                    {
                        _databaseName = CurrentDataSet.DatabaseName;

                        //Select Zalvovia Database
                        for (int i = 0; i < cboDatabase.Items.Count; i++)
                        {
                            // Matched ignoring case and surrounding spaces. Setting SelectedIndex
                            // runs the muted handler, so _databaseName keeps the stored spelling.
                            if (cboDatabase.Items[i].ToString().Trim().ToLower() == _databaseName.Trim().ToLower())
                            {
                                foundDatabase = true;
                                databaseIndex = i;
                                break;
                            }
                        }
                        if (foundDatabase)
                            cboDatabase.SelectedIndex = databaseIndex;
                        else
                            validDatabase = false;
                    }

                    // An unreachable server, or a saved database no longer listed, wipes the whole
                    // saved connection, so the user must enter it again before Accept can pass.
                    if (!validDatabase)
                    {
                        txtServerName.Text = "";
                        _serverName = "";
                        txtUsername.Text = "";
                        _userName = "";
                        txtPassword.Text = "";
                        _password = "";
                        cboDatabase.Items.Clear();
                        _databaseName = "";
                        MessageBox.Show("The Dataset contains invalid Zalvovia Connection Settings. Please enter a valid Server Name, Username and Password, and select the Zalvovia Database again.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    
                    if (_zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.RelationsApp)
                    {
                        this.txtCorrPath.Text = CurrentDataSet.CorrespondencePath;
                    }
                
                }

                //Select Interface
                cboTPInterface.SelectedIndex = CurrentDataSet.ThirdPartyInterface;
                // The interface index must be set before this call and the Allow checks below,
                // which read it. This call clears the Pastel path, so the stored path is assigned
                // afterwards.
                ChangePastelControlStatus();

                switch (CurrentDataSet.ThirdPartyInterface)
                {
                    case (int)EnumThirdPartyInterface.Pastel:
                        this.txtPastelPath.Text = CurrentDataSet.PastelPath;
                        break;
                    case (int)EnumThirdPartyInterface.Evolution:
                        // Saved Evolution or Xero settings are loaded only when they are editable
                        // for this client; otherwise the empty objects from the constructor stay.
                        if (AllowEditEvoConnInfo())
                        {
                            EvoConnInfoTable evoConnInfoTable = new EvoConnInfoTable();
                            _evoConnInfo = evoConnInfoTable.GetByZalvoviaDataSetID(CurrentDataSet.ZalvoviaDataSetID);      
                        }
                        break;
                    case (int)EnumThirdPartyInterface.Xero:
                        if (AllowEditXeroConnInfo())
                        {
                            XeroConnInfoTable xeroConnInfoTable = new XeroConnInfoTable();
                            _xeroConnInfo = xeroConnInfoTable.GetByZalvoviaDataSetID(CurrentDataSet.ZalvoviaDataSetID);
                        }
                        break;
                }             

                this.txtCustPageSize.Text = Convert.ToString(CurrentDataSet.CustomersPageSize);
                this.txtSuppPageSize.Text = Convert.ToString(CurrentDataSet.SuppliersPageSize);
                // This enables the box for this client only and resets the text to "100", so the
                // stored value must be assigned after it.
                ChangeProspectPageSizeStatus();
                if (_zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.RelationsApp)
                {
                    this.txtProspPageSize.Text = Convert.ToString(CurrentDataSet.ProspectPageSize);
                }
            }
        }

        /// <summary>
        /// Builds a SQL Server login from the connection fields; the database name is added only
        /// when includeDatabase is true. PersistSecurityInfo true keeps the password in the
        /// connection string after the connection opens.
        /// </summary>
        private String GenerateConnectionString(bool includeDatabase)
        {
            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder();
            connectionStringBuilder.DataSource = _serverName;
            connectionStringBuilder.PersistSecurityInfo = true;
            connectionStringBuilder.UserID = _userName;
            connectionStringBuilder.Password = _password;
            if (includeDatabase)
                connectionStringBuilder.InitialCatalog = _databaseName;
            return connectionStringBuilder.ConnectionString;
        }

        /// <summary>
        /// Returns true when the server answered and the list was filled, even with no databases.
        /// It returns false when the client has no Zalvovia database, a credential is empty, or
        /// connecting fails. The list is cleared in every case, and a failure also clears the
        /// chosen database and shows the SQL error.
        /// </summary>
        private bool LoadMSSQLDatabases()
        {
            bool validDatabase = false;
            cboDatabase.Items.Clear();
            if (_zalvoviaClient.HasZalvoviaDB && _serverName.Length > 0 && _userName.Length > 0 && _password.Length > 0)
            {
                SqlConnection myConnection = new SqlConnection(GenerateConnectionString(false));
                try
                {
                    myConnection.Open();
                    // The SqlClient "Databases" schema collection lists the server's databases in
                    // a database_name column.
                    DataTable dt = myConnection.GetSchema("Databases");
                    foreach (DataRow row in dt.Rows)
                    {
                        String dbName = row.Field<string>("database_name");
                        cboDatabase.Items.Add(dbName);
                    }
                    validDatabase = true;
                }
                catch (Exception ex)
                {
                    validDatabase = false;
                    _databaseName = "";
                    MessageBox.Show("Error Connecting to Microsoft SQL Server: " + ex.Message, "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Closing in finally releases the connection whether or not the query threw.
                    myConnection.Close();
                }
            }
            return validDatabase;
        }

        /// <summary>
        /// Evolution settings are editable only with the Evolution interface, and then only for
        /// TicketSystem or for a client without an Zalvovia database.
        /// </summary>
        private bool AllowEditEvoConnInfo()
        {
            bool allow = false;
            // Example: Evolution with TicketSystem allows editing; Evolution with another client
            // that has a Zalvovia database does not; Pastel or Xero never does.
            if (cboTPInterface.SelectedIndex == (int)EnumThirdPartyInterface.Evolution)
            {
                if (_zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.TicketSystem)
                    allow = true;
                else
                    allow = (_zalvoviaClient.HasZalvoviaDB == false);
            }
            return allow;
        }

        /// <summary>
        /// Editable only with the Xero interface and the TicketSystem client; every other
        /// combination returns false.
        /// </summary>
        private bool AllowEditXeroConnInfo()
        {
            bool allow = false;
            if (cboTPInterface.SelectedIndex == (int)EnumThirdPartyInterface.Xero)
                allow = _zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.TicketSystem;
            return allow;
        }

        /// <summary>
        /// Fills CurrentDataSet from the controls, creating it when adding. Fields that don't apply
        /// to the client or interface are stored empty. Paths get one trailing backslash: "
        /// D:\Corr\\ " becomes D:\Corr\.
        /// </summary>
        private void SaveCurrentDataSet()
        {          
            DalteLix.Classes.ZalvoviaDataSetsTable zalvoviaDataSetsTable = new DalteLix.Classes.ZalvoviaDataSetsTable();
            if (CurrentDataSet == null)
                CurrentDataSet = new ZalvoviaDataSet();
            CurrentDataSet.DataSetCode = this.txtDatasetCode.Text.Trim();
            CurrentDataSet.DataSetName = this.txtDatasetName.Text.Trim();
            CurrentDataSet.ZalvoviaClientID = _zalvoviaClient.ZalvoviaClientID;
            CurrentDataSet.UsesZalvovia = _zalvoviaClient.HasZalvoviaDB;

            if (_zalvoviaClient.HasZalvoviaDB)
            {
                CurrentDataSet.ServerName = _serverName;
                CurrentDataSet.UserName = _userName;
                CurrentDataSet.Password = _password;
                CurrentDataSet.DatabaseName = _databaseName;
            }
            else
            {
                CurrentDataSet.ServerName = "";
                CurrentDataSet.UserName = "";
                CurrentDataSet.Password = "";
                CurrentDataSet.DatabaseName = "";
            }

            if (_zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.RelationsApp)
                CurrentDataSet.CorrespondencePath = this.txtCorrPath.Text.Trim().TrimEnd(new char[] { '\\' }) + "\\";
            else
                CurrentDataSet.CorrespondencePath = "";

            switch (cboTPInterface.SelectedIndex)
            {
                case (int)EnumThirdPartyInterface.Pastel:
                    CurrentDataSet.ThirdPartyInterface = (int)EnumThirdPartyInterface.Pastel;
                    CurrentDataSet.PastelPath = this.txtPastelPath.Text.Trim().TrimEnd(new char[] { '\\' }) + "\\";
                    break;
                case (int)EnumThirdPartyInterface.Evolution:
                    CurrentDataSet.ThirdPartyInterface = (int)EnumThirdPartyInterface.Evolution;
                    CurrentDataSet.PastelPath = "";
                    break;
                case (int)EnumThirdPartyInterface.Xero:
                    CurrentDataSet.ThirdPartyInterface = (int)EnumThirdPartyInterface.Xero;
                    CurrentDataSet.PastelPath = "";
                    break;
            }

            // The customer and supplier values were already parsed by ValidateForm with the same
            // culture rules, so these conversions read the same numbers.
            CurrentDataSet.CustomersPageSize = Convert.ToInt32(this.txtCustPageSize.Text);
            CurrentDataSet.SuppliersPageSize = Convert.ToInt32(this.txtSuppPageSize.Text);
            if (_zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.RelationsApp)
                CurrentDataSet.ProspectPageSize = Convert.ToInt32(this.txtProspPageSize.Text);
            else
                CurrentDataSet.ProspectPageSize = 100;

            // The Evo and Xero saves that follow read CurrentDataSet.ZalvoviaDataSetID after this
            // call.
            zalvoviaDataSetsTable.SaveZalvoviaDataSet(CurrentDataSet);
        }

        /// <summary>
        /// Writes the Evolution settings under the saved dataset's ID when they are editable.
        /// Otherwise it deletes any settings stored under that ID, so changing interface or client
        /// before Accept removes the old ones.
        /// </summary>
        private void SaveEvoConnInfo()
        {
            EvoConnInfoTable evoConnInfoTable = new EvoConnInfoTable();
            if (AllowEditEvoConnInfo())
            {
                _evoConnInfo.ZalvoviaDataSetID = CurrentDataSet.ZalvoviaDataSetID;
                evoConnInfoTable.SaveEvoConnInfo(_evoConnInfo);
            }
            else
                evoConnInfoTable.DeleteByZalvoviaDataSetID(CurrentDataSet.ZalvoviaDataSetID);
        }

        /// <summary>
        /// Same save-or-delete rule for the Xero settings.
        /// </summary>
        private void SaveXeroConnInfo()
        {
            XeroConnInfoTable xeroConnInfoTable = new XeroConnInfoTable();
            if (AllowEditXeroConnInfo())
            {
                _xeroConnInfo.ZalvoviaDataSetID = CurrentDataSet.ZalvoviaDataSetID;
                xeroConnInfoTable.SaveXeroConnInfo(_xeroConnInfo);
            }
            else
                xeroConnInfoTable.DeleteByZalvoviaDataSetID(CurrentDataSet.ZalvoviaDataSetID);
        }

        /// <summary>
        /// Always resets the text to 100 and enables the box only for RelationsApp. Callers that
        /// keep a stored value assign it afterwards.
        /// </summary>
        private void ChangeProspectPageSizeStatus()
        {
            bool enabled = (_zalvoviaClient.ZalvoviaClientID == EnumZalvoviaClient.RelationsApp);
            this.txtProspPageSize.Text = "100";
            this.lblProspectPageSize.Enabled = enabled;
            this.txtProspPageSize.Enabled = enabled;
        }
        #endregion
    }
}
