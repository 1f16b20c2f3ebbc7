/*
 * Edits a cache connection made of SQL Server credentials, a database chosen from those on that
 * server, an API client ID, and an organization read from that database, and returns it through
 * CurrentXeroConnInfo. On load the saved settings fill private fields and controls, and the server
 * is queried to confirm the database before the client ID and tenant are restored. The settings
 * form a chain: credentials, then database, then client ID, then tenant. A change to one link
 * clears the links after it. Accept validates and copies the private fields, not the control
 * texts, and sets ValidData.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using DalteLix.Classes;
using CaldeZo.Classes;
using CaldeZo.Models;
using CaldeZo.Tables;

namespace MelvaLin.Forms
{
    public partial class frmXeroConnInfo : Form
    {
        /// <summary>
        /// Tenant models in the same order as the names in cboTenants, so a combo index is also an
        /// index here; replaced whenever PopulateXeroTenants runs.
        /// </summary>
        private ArrayList           _tenantModels;
        /// <summary>
        /// Working copies of the settings; they change as the user edits and reach
        /// CurrentXeroConnInfo only when Accept passes ValidateForm.
        /// </summary>
        private string              _serverName;
        private string              _userName;
        private string              _password;
        private string              _databaseName;
        private string              _xeroAPIClientID;
        private string              _xeroTenantID;
        private string              _xeroTenantName;
        
        /// <summary>
        /// True while Load fills the controls; every handler checks it first, because setting Text
        /// or SelectedIndex in code raises the same events as typing and would otherwise clear the
        /// chain being restored.
        /// </summary>
        private bool                _formLoading;

        /// <summary>
        /// Set to true only by an Accept that passes validation; Cancel sets it back to false.
        /// </summary>
        public bool                 ValidData { get; set; }
        /// <summary>
        /// Read on Load to fill the form, and written back field by field on a successful Accept;
        /// Cancel leaves it unchanged.
        /// </summary>
        public XeroConnInfo         CurrentXeroConnInfo { get; set; }

        /* Constructor and Form Functions   ****************************************************************/
        public frmXeroConnInfo()
        {
            InitializeComponent();

            // Gives Load an object to read when none is assigned before the form is shown.
            CurrentXeroConnInfo = new XeroConnInfo();
            ValidData = false;
        }

        private void frmXeroConnInfo_Load(object sender, EventArgs e)
        {
            // The flag must wrap both calls: they set Text and SelectedIndex, and the handlers
            // would otherwise compare against fields not yet set.
            _formLoading = true;
            ResetForm();
            DisplayXeroConnInfo();
            _formLoading = false;
        }

        /* Form Input Settings              ****************************************************************/
        private void txtXeroServerName_TextChanged(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                // Compared trimmed and case-insensitively, so "SRV1 " after "srv1" keeps the
                // database list; any real change drops the database, client ID and tenant, which
                // all depend on this server.
                if (txtXeroServerName.Text.Trim().ToLower() != _serverName.Trim().ToLower())
                {
                    _serverName = txtXeroServerName.Text.Trim();
                    cboXeroCacheDatabase.Items.Clear();
                    _databaseName = "";
                    txtXeroAPIClientID.Text = "";
                    _xeroAPIClientID = "";
                    cboTenants.Items.Clear();
                    _xeroTenantID = "";
                    _xeroTenantName = "";
                }
            }
        }

        private void txtXeroUserName_TextChanged(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                // Same rule as the server name: a user-name change, ignoring case and outer
                // spaces, invalidates everything read with the old credentials.
                if (txtXeroUserName.Text.Trim().ToLower() != _userName.Trim().ToLower())
                {
                    _userName = txtXeroUserName.Text.Trim();
                    cboXeroCacheDatabase.Items.Clear();
                    _databaseName = "";
                    txtXeroAPIClientID.Text = "";
                    _xeroAPIClientID = "";
                    cboTenants.Items.Clear();
                    _xeroTenantID = "";
                    _xeroTenantName = "";
                }
            }
        }

        private void txtXeroPassword_TextChanged(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                // The password is kept as typed: case and spaces are part of it.
                if (txtXeroPassword.Text != _password)
                {
                    // Any change, even in case alone, empties the database list and everything
                    // after it, since that list was read with the old password.
                    _password = txtXeroPassword.Text;
                    cboXeroCacheDatabase.Items.Clear();
                    _databaseName = "";
                    txtXeroAPIClientID.Text = "";
                    _xeroAPIClientID = "";
                    cboTenants.Items.Clear();
                    _xeroTenantID = "";
                    _xeroTenantName = "";
                }
            }
        }

        private void chkXeroShowPassword_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                if (chkXeroShowPassword.Checked)
                {
                    // The null character as PasswordChar shows the text as typed.
                    txtXeroPassword.PasswordChar = new char();
                }
                else
                {
                    txtXeroPassword.PasswordChar = '*';
                }
            }
        }

        private void cboXeroCacheDatabase_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                // Only credentials are required here, not a database; the list is read from the
                // server again on every click, each click discards the client ID and tenant, and
                // _databaseName keeps its previous value until a new item is selected.
                if (ValidServerInfo(false))
                {
                    LoadXeroDatabaseList();
                    txtXeroAPIClientID.Text = "";
                    _xeroAPIClientID = "";
                    cboTenants.Items.Clear();
                    _xeroTenantID = "";
                    _xeroTenantName = "";
                }
            }
        }

        private void cboXeroCacheDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                if (ValidServerInfo(false))
                {
                    // With DropDownList style, Text is always one of the names loaded by
                    // LoadXeroDatabaseList.
                    if (cboXeroCacheDatabase.Text.Trim().ToLower() != _databaseName.Trim().ToLower())
                    {
                        _databaseName = cboXeroCacheDatabase.Text.Trim();
                    }
                }
            }
        }

        private void txtXeroAPIClientID_TextChanged(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                if (txtXeroAPIClientID.Text.Trim().ToLower() != _xeroAPIClientID.Trim().ToLower())
                {
                    // The untrimmed text is stored, but the test above ignores case and outer
                    // spaces, so typing " abc" after "abc" leaves the stored ID and tenant list
                    // unchanged.
                    _xeroAPIClientID = txtXeroAPIClientID.Text;
                    cboTenants.Items.Clear();
                    _xeroTenantID = "";
                    _xeroTenantName = "";
                }
            }
        }

        private void cboTenants_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                // Tenants are read from the selected cache database, so a database is required as
                // well as credentials; the list is read again on each click.
                if (ValidServerInfo(true))
                {
                    if (txtXeroAPIClientID.Text.Length > 0)
                    {
                        PopulateXeroTenants();
                    }
                }
            }
        }

        private void cboTenants_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                if (ValidServerInfo(true) && _xeroAPIClientID.Length > 0)
                {
                    // The bounds check covers a combo whose list was rebuilt or cleared; the index
                    // maps straight into _tenantModels because both were filled in the same loop.
                    if (_tenantModels != null && _tenantModels.Count > 0 && cboTenants.SelectedIndex >= 0 && cboTenants.SelectedIndex < _tenantModels.Count)
                    {
                        XeroTenantModel tenant = (XeroTenantModel)_tenantModels[cboTenants.SelectedIndex];

                        if (tenant != null)
                        {
                            // Only a different ID, ignoring case and outer spaces, replaces the
                            // stored ID and name.
                            if (tenant.XeroTenantID.Trim().ToLower() != _xeroTenantID.Trim().ToLower())
                            {
                                _xeroTenantID = tenant.XeroTenantID;
                                _xeroTenantName = tenant.TenantName;
                            }
                        }
                    }
                }
            }
        }

        /* Buttons                          ****************************************************************/
        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                // ValidateForm shows its own message on failure, so the form then simply stays
                // open.
                ValidData = ValidateForm();

                if (ValidData)
                {
                    // The fields are copied, not the control texts; server, user and database
                    // names were stored trimmed by the handlers, while the password and client ID
                    // keep their spaces.
                    CurrentXeroConnInfo.ServerName = _serverName;
                    CurrentXeroConnInfo.ServerUser = _userName;
                    CurrentXeroConnInfo.ServerPass = _password;
                    CurrentXeroConnInfo.DatabaseName = _databaseName;
                    CurrentXeroConnInfo.XeroAPIClientID = _xeroAPIClientID;
                    CurrentXeroConnInfo.XeroTenantID = _xeroTenantID;
                    CurrentXeroConnInfo.XeroTenantName = _xeroTenantName;

                    Close();
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!_formLoading)
            {
                // Nothing is copied back, so CurrentXeroConnInfo keeps whatever Load read.
                ValidData = false;
                Close();
            }
        }

        /* Data Functions                   ****************************************************************/
        private bool ValidServerInfo(bool checkDatabase)
        {
            // Example: server "srv", user "sa" and an empty password give false whatever
            // checkDatabase is; with all three set, checkDatabase true still needs a database
            // name.
            bool result = (_serverName.Length > 0 && _userName.Length > 0 && _password.Length > 0);

            if (result && checkDatabase)
            {
                result = (_databaseName.Length > 0);
            }

            return result;
        }
        /// <summary>
        /// Blanks every field and control; run while _formLoading is set so the emptied controls do
        /// not trigger the handlers.
        /// </summary>
        private void ResetForm()
        {
            txtXeroServerName.Text = "";
            _serverName = "";
            txtXeroUserName.Text = "";
            _userName = "";
            txtXeroPassword.Text = "";
            _password = "";
            chkXeroShowPassword.Checked = false;
            txtXeroPassword.PasswordChar = '*';
            cboXeroCacheDatabase.Items.Clear();
            _databaseName = "";
            txtXeroAPIClientID.Text = "";
            _xeroAPIClientID = "";
            cboTenants.Items.Clear();
            _xeroTenantID = "";
            _xeroTenantName = "";
        }

        /// <summary>
        /// Builds SQL Server authentication from the stored fields; PersistSecurityInfo true keeps
        /// the password in the connection's ConnectionString after it opens. With includeDatabase
        /// false, or no database name yet, no initial catalog is set, which lets the database list
        /// be read before one is chosen.
        /// </summary>
        private string GenerateXeroConnString(bool includeDatabase)
        {
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();

            sqlBuilder.DataSource = _serverName;
            sqlBuilder.PersistSecurityInfo = true;
            sqlBuilder.UserID = _userName;
            sqlBuilder.Password = _password;

            if (includeDatabase)
            {
                if (_databaseName.Length > 0)
                {
                    sqlBuilder.InitialCatalog = _databaseName;
                }
            }

            return sqlBuilder.ConnectionString;
        }

        private bool LoadXeroDatabaseList()
        {
            // Cleared first, so a failed connection leaves the list empty rather than showing
            // databases read with earlier credentials.
            cboXeroCacheDatabase.Items.Clear();
            bool result = false;
            SqlConnection dbConn = new SqlConnection(GenerateXeroConnString(false));

            try
            {
                dbConn.Open();

                // The "Databases" schema collection lists the server's databases, with each name
                // in a database_name column.
                DataTable dbList = dbConn.GetSchema("Databases");
                foreach (DataRow dbRow in dbList.Rows)
                {
                    string dbName = dbRow.Field<string>("database_name");
                    cboXeroCacheDatabase.Items.Add(dbName);
                }

                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                // DisplayXeroConnInfo uses the false result to reject the saved settings; the
                // click handler ignores it.
                MessageBox.Show("Error Connecting to Microsoft SQL Server: " + ex.Message, "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closing in finally releases the connection whether GetSchema succeeded or threw.
                dbConn.Close();
            }

            return result;
        }

        private bool ValidateForm()
        {
            // Checks run in chain order, and each later one runs only while result is still true,
            // so only the first failure's message is shown.
            bool result = ValidServerInfo(true);
            string errMsg = "";

            if (!result)
            {
                errMsg = "Invalid Xero Cache Database Settings. Ensure a valid Server Name, Username and Password has been entered, and that a valid Xero Local Cache Database has been selected.";
            }

            if (result)
            {
                if (_xeroAPIClientID.Length == 0)
                {
                    result = false;
                    errMsg = "Xero API Client ID cannot be empty";
                }
            }

            if (result)
            { 
                // ID and name are saved together, so both must be present.
                if (_xeroTenantID.Length == 0 || _xeroTenantName.Length == 0)
                {
                    result = false;
                    errMsg = "Invalid Xero Organization. Please ensure that a valid Xero Organization is selected and try again.";
                }
            }

            if (errMsg.Length > 0)
            {
                MessageBox.Show(errMsg, "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return result;
        }

        private void DisplayXeroConnInfo()
        {
            bool isValidConn = false;
            bool databaseFound = false;
            int dbIndex = 0;

            _serverName = CurrentXeroConnInfo.ServerName;
            txtXeroServerName.Text = _serverName;

            _userName = CurrentXeroConnInfo.ServerUser;
            txtXeroUserName.Text = _userName;

            _password = CurrentXeroConnInfo.ServerPass;
            txtXeroPassword.Text = _password;

            _databaseName = CurrentXeroConnInfo.DatabaseName;

            // Restoring needs credentials and a saved database name; without them the block below
            // blanks the form with no message.
            if (ValidServerInfo(true))
            {
                isValidConn = LoadXeroDatabaseList();

                if (isValidConn)
                {
                    for (int index = 0; index < cboXeroCacheDatabase.Items.Count; index++)
                    {
                        // The saved name is matched, ignoring case and outer spaces, against the
                        // names the server returns now.
                        if (cboXeroCacheDatabase.Items[index].ToString().Trim().ToLower() == _databaseName.Trim().ToLower())
                        {
                            databaseFound = true;
                            dbIndex = index;
                            break;
                        }
                    }

                    if (databaseFound)
                    {
                        // While _formLoading is set the selection handler does nothing;
                        // _databaseName already holds the saved name.
                        cboXeroCacheDatabase.SelectedIndex = dbIndex;
                        // The client ID and tenant are restored only once the database is
                        // confirmed, because tenants are read from it.
                        _xeroAPIClientID = CurrentXeroConnInfo.XeroAPIClientID;
                        txtXeroAPIClientID.Text = _xeroAPIClientID;

                        _xeroTenantID = CurrentXeroConnInfo.XeroTenantID;
                        _xeroTenantName = CurrentXeroConnInfo.XeroTenantName;

                        // The saved tenant ID makes PopulateXeroTenants select that organization
                        // instead of the first.
                        PopulateXeroTenants();
                    }
                    else { isValidConn = false; }
                }

                // Shown when the server cannot be reached or no longer lists the saved database;
                // the form is then blanked below.
                if (!isValidConn)
                {
                    MessageBox.Show("The Dataset contains invalid Xero Local Cache Database Settings. Please enter a valid Server Name, Username and Password, and select the Xero Local Cache database again.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Also reached when ValidServerInfo failed, so incomplete saved settings are dropped
            // silently and the user starts from empty fields.
            if (!isValidConn)
            {
                _serverName = "";
                txtXeroServerName.Text = "";
                _userName = "";
                txtXeroUserName.Text = "";
                _password = "";
                txtXeroPassword.Text = "";
                cboXeroCacheDatabase.Items.Clear();
                _databaseName = "";
                _xeroAPIClientID = "";
                txtXeroAPIClientID.Text = "";
                _xeroTenantID = "";
                _xeroTenantName = "";
                cboTenants.Items.Clear();
            }
        }
        
        /// <summary>
        /// Fills cboTenants from the cache database and selects the saved tenant, or else the first
        /// one.
        /// </summary>
        private void PopulateXeroTenants()
        {
            bool orgSelected = false;
            int selectedTenantIndex = 0;

            // A fresh empty list before any query, so if the checks below fail, the combo and
            // _tenantModels stay empty and in step.
            _tenantModels = new ArrayList();
            cboTenants.Items.Clear();

            XeroDBCredentials xeroCreds = new XeroDBCredentials
            {
                DatabaseName = _databaseName,
                Password = _password,
                UserName = _userName,
                ServerName = _serverName
            };

            XeroDBManager dbManager = new XeroDBManager();
            dbManager.Initialize(xeroCreds, false);
            
            // Tenants are read only when both checks pass; otherwise the combo stays empty and the
            // stored tenant ID and name are left as they were.
            if (dbManager.TestConnection() && dbManager.DatabaseExists())
            {
                TenantsTable tTable = new TenantsTable();
                tTable.Initialize(xeroCreds, false);
                // The current client ID goes with the query, and the returned list's order fixes
                // the order of the combo items.
                _tenantModels = tTable.GetAllTenants(_xeroAPIClientID);
                
                foreach (XeroTenantModel tenant in _tenantModels)
                {
                    cboTenants.Items.Add(tenant.TenantName);

                    // selectedTenantIndex counts the tenants before the match. Example: the saved
                    // ID matches the second of A, B, C; A raises it to 1, B sets orgSelected, C is
                    // skipped, so index 1 is selected. This match is case-sensitive, unlike the
                    // one in cboTenants_SelectedIndexChanged.
                    if (_xeroTenantID.Length > 0 && !orgSelected)
                    {
                        if (tenant.XeroTenantID == _xeroTenantID)
                        {
                            orgSelected = true;
                        }
                        else
                        {
                            selectedTenantIndex++;
                        }
                    }
                }
            }

            if (cboTenants.Items.Count > 0)
            {
                // No saved ID, or none matching, falls back to the first tenant.
                if (!orgSelected)
                {
                    // The organization shown is the one kept, also while loading, when the
                    // SelectedIndexChanged handler does nothing.
                    cboTenants.SelectedIndex = 0;
                    _xeroTenantID = ((XeroTenantModel)_tenantModels[0]).XeroTenantID;
                    _xeroTenantName = ((XeroTenantModel)_tenantModels[0]).TenantName;
                }
                else
                {
                    // Outside loading, setting the index raises SelectedIndexChanged, which
                    // records the chosen ID and name; while loading, the fields already hold the
                    // matching saved values.
                    cboTenants.SelectedIndex = selectedTenantIndex;
                }
            }
        }
    }
}
