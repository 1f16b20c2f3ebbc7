/*
 * Lets the user pick the SQL Server connection details for an Evolution company database, an
 * optional separate Evolution common database, and a branch context, then writes them back into
 * CurrentEvoConnInfo. The text boxes are copied, trimmed, into private string fields, and those
 * fields, not the controls, are what validation, connection strings and Accept read. On Load the
 * form clears itself, repopulates from CurrentEvoConnInfo, checks the stored values against the
 * live server, and loads the active branches of the chosen company database. While _formLoading is
 * true every event handler does nothing, so values set from code do not count as user edits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DalteLix.Classes;
using CaldeZo.Classes;
using MelvaLin.Classes;

namespace MelvaLin.Forms
{
    public partial class frmEvoConnInfo : Form
    {
        /// <summary>
        /// Kept parallel to cboEvoBranchContext: item 0 is always "Global Branch" and item n + 1
        /// shows _evoBranches[n]. It is replaced, not cleared, by ResetEvoBranchList.
        /// </summary>
        private List<EvoBranch> _evoBranches;
        /// <summary>
        /// Working copies of the company connection settings. Server and user name are stored
        /// trimmed and the password as typed; any change to the first three empties
        /// _evoCompanyDatabase and the branch list.
        /// </summary>
        private string _evoCompanyServerName;
        private string _evoCompanyUserName;
        private string _evoCompanyPassword;
        private string _evoCompanyDatabase;
        /// <summary>
        /// Working copies of the common connection settings. They are emptied each time
        /// ChangeEvoCommonControlsState runs, whichever way the default-common check box is set.
        /// </summary>
        private string _evoCommonServerName;
        private string _evoCommonUserName;
        private string _evoCommonPassword;
        private string _evoCommonDatabase;
        /// <summary>
        /// True only for the length of frmEvoConnInfo_Load. Every handler checks it first, so
        /// setting Text, Checked or SelectedIndex from code during Load does not clear lists or
        /// reload data.
        /// </summary>
        private bool _formLoading;
        public frmEvoConnInfo()
        {
            InitializeComponent();
            // Starts from an empty EvoConnInfo so Load has something to read; a caller that wants
            // existing settings shown assigns CurrentEvoConnInfo before the form loads.
            CurrentEvoConnInfo = new EvoConnInfo();
            ValidData = false;
        }
        /// <summary>
        /// Becomes true only when Accept passes ValidateForm; Cancel sets it false. Closing the
        /// window another way leaves it at false, since a successful Accept closes the form at
        /// once.
        /// </summary>
        public bool ValidData { get; set; }
        /// <summary>
        /// The same object is updated in place by Accept, so the caller sees the new values through
        /// its own reference; Cancel leaves it untouched.
        /// </summary>
        public EvoConnInfo CurrentEvoConnInfo { get; set; }
        #region FormEvents

        private void frmEvoConnInfo_Load(object sender, EventArgs e)
        {
            // Raised before ResetForm so that clearing the text boxes does not run the TextChanged
            // handlers, which would compare against fields that are not yet set.
            _formLoading = true;
            ResetForm();
            DisplayEvoCompanyConnInfo();
            // The common panel is only uncheckable here, after ResetForm has forced the default
            // on; ChangeEvoCommonControlsState enables and empties the common controls, so
            // DisplayEvoCommonConnInfo must come after it or its values would be wiped.
            if (CurrentEvoConnInfo.UseDefaultEvoCommon == false)
            {
                chkUseDefaultEvoCommon.Checked = false;
                ChangeEvoCommonControlsState();
                DisplayEvoCommonConnInfo();
            }
            // Needs the company fields filled by DisplayEvoCompanyConnInfo; if those were cleared
            // as invalid, the list stays at "Global Branch" only.
            LoadEvoCompanyBranchList();
            // Must follow the branch load, because it selects the stored branch by searching the
            // combo items and _evoBranches.
            DisplayEvoBranchContext();
            _formLoading = false;
        }
        private void txtEvoCompanyServerName_TextChanged(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                // The comparison ignores case and surrounding spaces, so editing "SQL01" to "sql01
                // " counts as no change and keeps the database list and branch list.
                if (txtEvoCompanyServerName.Text.Trim().ToLower() != _evoCompanyServerName.Trim().ToLower())
                {
                    _evoCompanyServerName = txtEvoCompanyServerName.Text.Trim();
                    cboEvoCompanyDatabase.Items.Clear();
                    _evoCompanyDatabase = "";
                    // Branches come from the company database, so any change to the company
                    // server, user or password throws away the loaded branches and falls back to
                    // "Global Branch".
                    ResetEvoBranchList();
                }
            }
        }
        private void txtEvoCompanyUserName_TextChanged(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                if (txtEvoCompanyUserName.Text.Trim().ToLower() != _evoCompanyUserName.Trim().ToLower())
                {
                    _evoCompanyUserName = txtEvoCompanyUserName.Text.Trim();
                    cboEvoCompanyDatabase.Items.Clear();
                    _evoCompanyDatabase = "";
                    ResetEvoBranchList();
                }
            }
        }
        private void txtEvoCompanyPassword_TextChanged(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                // Passwords are kept as typed (case and spaces count), unlike the server and user
                // names.
                if (txtEvoCompanyPassword.Text != _evoCompanyPassword)
                {
                    _evoCompanyPassword = txtEvoCompanyPassword.Text;
                    cboEvoCompanyDatabase.Items.Clear();
                    _evoCompanyDatabase = "";
                    ResetEvoBranchList();
                }
            }
        }
        private void chkEvoCompanyShowPassword_Click(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                if (chkEvoCompanyShowPassword.Checked == true)
                {
                    // A PasswordChar of '\0' makes the TextBox show the text plainly; '*' masks it
                    // again.
                    txtEvoCompanyPassword.PasswordChar = '\0';
                }
                else
                {
                    txtEvoCompanyPassword.PasswordChar = '*';
                }
            }
        }
        /// <summary>
        /// Each click queries the server again for its database list, as long as server, user and
        /// password are all non-empty; no database has to be chosen yet.
        /// </summary>
        private void cboEvoCompanyDatabase_Click(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                if (ValidEvoCompanyServerInfo(false))
                {
                    LoadDatabaseList(EnumEvoConnectionType.EvoCompany);
                }
            }
        }
        private void cboEvoCompanyDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                // Acts only when the trimmed, lower-cased selection differs from the stored name,
                // so reselecting the same database does not reload the branches.
                if (ValidEvoCompanyServerInfo(false) && (cboEvoCompanyDatabase.Text.Trim().ToLower() != _evoCompanyDatabase.Trim().ToLower()))
                {
                    _evoCompanyDatabase = cboEvoCompanyDatabase.Text.Trim();
                    // An empty selection leaves only "Global Branch"; a real database name
                    // triggers a fresh branch query against it.
                    if (_evoCompanyDatabase.Length > 0)
                    {
                        LoadEvoCompanyBranchList();
                    }
                    else
                    {
                        ResetEvoBranchList();
                    }
                }
            }
        }
        /// <summary>
        /// Runs for both check and uncheck; either way the common fields and database list are
        /// emptied, so toggling twice discards anything typed there.
        /// </summary>
        private void chkUseDefaultEvoCommon_Click(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                ChangeEvoCommonControlsState();
            }
        }
        private void txtEvoCommonServerName_TextChanged(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                if (txtEvoCommonServerName.Text.Trim().ToLower() != _evoCommonServerName.Trim().ToLower())
                {
                    _evoCommonServerName = txtEvoCommonServerName.Text.Trim();
                    cboEvoCommonDatabase.Items.Clear();
                    // Unlike the company handlers, no branch reset happens here, because the
                    // branch list depends only on the company database.
                    _evoCommonDatabase = "";
                }
            }
        }
        private void txtEvoCommonUserName_TextChanged(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                if (txtEvoCommonUserName.Text.Trim().ToLower() != _evoCommonUserName.Trim().ToLower())
                {
                    _evoCommonUserName = txtEvoCommonUserName.Text.Trim();
                    cboEvoCommonDatabase.Items.Clear();
                    _evoCommonDatabase = "";
                }
            }
        }
        private void txtEvoCommonPassword_TextChanged(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                if (txtEvoCommonPassword.Text != _evoCommonPassword)
                {
                    _evoCommonPassword = txtEvoCommonPassword.Text;
                    cboEvoCommonDatabase.Items.Clear();
                    _evoCommonDatabase = "";
                }
            }
        }
        private void chkEvoCommonShowPassword_Click(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                if (chkEvoCommonShowPassword.Checked == true)
                {
                    txtEvoCommonPassword.PasswordChar = '\0';
                }
                else
                {
                    txtEvoCommonPassword.PasswordChar = '*';
                }
            }
        }
        private void cboEvoCommonDatabase_Click(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                if (ValidEvoCommonServerInfo(false))
                {
                    LoadDatabaseList(EnumEvoConnectionType.EvoCommon);
                }
            }
        }
        private void cboEvoCommonDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                if (ValidEvoCommonServerInfo(false) && (cboEvoCommonDatabase.Text.Trim().ToLower() != _evoCommonDatabase.Trim().ToLower()))
                {
                    _evoCommonDatabase = cboEvoCommonDatabase.Text.Trim();
                }
            }
        }
        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                // ValidateForm shows its own warning on failure; the form then stays open and
                // CurrentEvoConnInfo is not touched.
                ValidData = ValidateForm();
                if (ValidData)
                {
                    CurrentEvoConnInfo.ServerName = _evoCompanyServerName;
                    CurrentEvoConnInfo.ServerUser = _evoCompanyUserName;
                    CurrentEvoConnInfo.ServerPass = _evoCompanyPassword;
                    CurrentEvoConnInfo.CompanyDBName = _evoCompanyDatabase;
                    CurrentEvoConnInfo.UseDefaultEvoCommon = chkUseDefaultEvoCommon.Checked;
                    // With the default common database chosen, the common settings are stored as
                    // empty strings rather than keeping earlier values.
                    if (CurrentEvoConnInfo.UseDefaultEvoCommon)
                    {
                        CurrentEvoConnInfo.CommonServerName = "";
                        CurrentEvoConnInfo.CommonServerUser = "";
                        CurrentEvoConnInfo.CommonServerPass = "";
                        CurrentEvoConnInfo.CommonDBName = "";
                    }
                    else
                    {
                        CurrentEvoConnInfo.CommonServerName = _evoCommonServerName;
                        CurrentEvoConnInfo.CommonServerUser = _evoCommonUserName;
                        CurrentEvoConnInfo.CommonServerPass = _evoCommonPassword;
                        CurrentEvoConnInfo.CommonDBName = _evoCommonDatabase;
                    }
                    // Converted from the combo text at this moment; "Global Branch" or an
                    // unmatched entry is stored as 0.
                    CurrentEvoConnInfo.EvoBranchID = GetSelectedEvoBranchID();
                    Close();
                }
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (_formLoading == false)
            {
                // Sets ValidData false even after an earlier failed Accept, so the caller can rely
                // on it to skip saving.
                ValidData = false;
                Close();
            }
        }
        #endregion
        #region FormFunctions

        private bool ValidEvoCompanyServerInfo(bool checkDatabase)
        {
            // Only emptiness is checked, not whether the server accepts the login. The database
            // test runs only when the three credentials pass, so with an empty password the result
            // is false whatever the database.
            bool result = (_evoCompanyServerName.Length > 0) && (_evoCompanyUserName.Length > 0) && (_evoCompanyPassword.Length > 0);
            if (result && checkDatabase)
            {
                result = _evoCompanyDatabase.Length > 0;
            }
            return result;
        }
        private bool ValidEvoCommonServerInfo(bool checkDatabase)
        {
            bool result = (_evoCommonServerName.Length > 0) && (_evoCommonUserName.Length > 0) && (_evoCommonPassword.Length > 0);
            if (result && checkDatabase)
            {
                result = _evoCommonDatabase.Length > 0;
            }
            return result;
        }
        /// <summary>
        /// Puts every control and field back to the blank state Load starts from: company values
        /// empty, default common on with its panel disabled, and the branch list holding just
        /// "Global Branch".
        /// </summary>
        private void ResetForm()
        {
            txtEvoCompanyServerName.Text = "";
            _evoCompanyServerName = "";
            txtEvoCompanyUserName.Text = "";
            _evoCompanyUserName = "";
            txtEvoCompanyPassword.Text = "";
            _evoCompanyPassword = "";
            chkEvoCompanyShowPassword.Checked = false;
            txtEvoCompanyPassword.PasswordChar = '*';
            cboEvoCompanyDatabase.Items.Clear();
            _evoCompanyDatabase = "";
            // Setting Checked from code does not raise the Click handler, so the common controls
            // are updated by the explicit call that follows.
            chkUseDefaultEvoCommon.Checked = true;
            ChangeEvoCommonControlsState();
            ResetEvoBranchList();
        }
        private void ChangeEvoCommonControlsState()
        {
            bool useDefaultEvoCommon = chkUseDefaultEvoCommon.Checked;
            // The group box and each child control get the same Enabled value: disabled when the
            // default common database is used, enabled otherwise.
            gbxEvoCommonSettings.Enabled = !useDefaultEvoCommon;
            lblEvoCommonServerName.Enabled = !useDefaultEvoCommon;
            txtEvoCommonServerName.Enabled = !useDefaultEvoCommon;
            // Each text box is emptied before its field, and because the TextChanged handlers
            // compare against that field, a user-driven call here also clears the common database
            // list through them.
            txtEvoCommonServerName.Text = "";
            _evoCommonServerName = "";
            lblEvoCommonUserName.Enabled = !useDefaultEvoCommon;
            txtEvoCommonUserName.Enabled = !useDefaultEvoCommon;
            txtEvoCommonUserName.Text = "";
            _evoCommonUserName = "";
            lblEvoCommonPassword.Enabled = !useDefaultEvoCommon;
            txtEvoCommonPassword.Enabled = !useDefaultEvoCommon;
            txtEvoCommonPassword.Text = "";
            _evoCommonPassword = "";
            chkEvoCommonShowPassword.Enabled = !useDefaultEvoCommon;
            chkEvoCommonShowPassword.Checked = false;
            txtEvoCommonPassword.PasswordChar = '*';
            lblEvoCommonDatabaseName.Enabled = !useDefaultEvoCommon;
            cboEvoCommonDatabase.Enabled = !useDefaultEvoCommon;
            cboEvoCommonDatabase.Items.Clear();
            _evoCommonDatabase = "";
        }
        private void ResetEvoBranchList()
        {
            cboEvoBranchContext.Items.Clear();
            // "Global Branch" is the fixed first entry, and selecting it is what
            // GetSelectedEvoBranchID and Accept treat as branch ID 0.
            cboEvoBranchContext.Items.Add("Global Branch");
            cboEvoBranchContext.SelectedIndex = 0;
            _evoBranches = new List<EvoBranch>();
        }
        private string GenerateEvoCompanyConnString(bool includeDatabase)
        {
            // Builds a SQL Server login with UserID and Password. PersistSecurityInfo true keeps
            // the password in ConnectionString after the connection opens.
            SqlConnectionStringBuilder connString = new SqlConnectionStringBuilder
            {
                DataSource = _evoCompanyServerName,
                PersistSecurityInfo = true,
                UserID = _evoCompanyUserName,
                Password = _evoCompanyPassword
            };
            // Without InitialCatalog the login's default database is used; LoadDatabaseList passes
            // false so the list can be fetched before any database is chosen.
            if (includeDatabase && _evoCompanyDatabase.Length > 0)
            {
                connString.InitialCatalog = _evoCompanyDatabase;
            }
            return connString.ConnectionString;
        }
        private string GenerateEvoCommonConnString(bool includeDatabase)
        {
            SqlConnectionStringBuilder connString = new SqlConnectionStringBuilder
            {
                DataSource = _evoCommonServerName,
                PersistSecurityInfo = true,
                UserID = _evoCommonUserName,
                Password = _evoCommonPassword
            };
            if (includeDatabase && _evoCommonDatabase.Length > 0)
            {
                connString.InitialCatalog = _evoCommonDatabase;
            }
            return connString.ConnectionString;
        }
        /// <summary>
        /// Returns true when the server answered and the matching combo was filled, false after an
        /// error message. The chosen combo is cleared before connecting, so on failure it is left
        /// empty.
        /// </summary>
        private bool LoadDatabaseList(EnumEvoConnectionType evoConnType)
        {
            bool result = false;
            string evoConnString = "";
            switch (evoConnType)
            {
                case EnumEvoConnectionType.EvoCompany:
                    evoConnString = GenerateEvoCompanyConnString(false);
                    cboEvoCompanyDatabase.Items.Clear();
                    break;
                case EnumEvoConnectionType.EvoCommon:
                    evoConnString = GenerateEvoCommonConnString(false);
                    cboEvoCommonDatabase.Items.Clear();
                    break;
            }
            // Opened inside the try so that a bad server name or login reaches the catch and the
            // message box rather than the caller.
            SqlConnection connEvolution = new SqlConnection(evoConnString);
            try
            {
                connEvolution.Open();
                // The SqlClient "Databases" schema collection lists one row per database on the
                // server, with the name in the database_name column.
                DataTable schema = connEvolution.GetSchema("Databases");
                foreach (DataRow row in schema.Rows)
                {
                    string databaseName = row.Field<string>("database_name");
                    switch (evoConnType)
                    {
                        case EnumEvoConnectionType.EvoCompany:
                            cboEvoCompanyDatabase.Items.Add(databaseName);
                            break;
                        case EnumEvoConnectionType.EvoCommon:
                            cboEvoCommonDatabase.Items.Add(databaseName);
                            break;
                    }
                }
                result = true;
            }
            catch (Exception excptn)
            {
                result = false;
                MessageBox.Show("Error Connecting to Microsoft SQL Server: " + excptn.Message, "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after success and after failure, so the connection is not left open either
                // way.
                connEvolution.Close();
            }
            return result;
        }
        /// <summary>
        /// Turns each Parameter into a SqlParameter with its name, value and SqlDbType, so values
        /// reach the server as parameters rather than as text in the query. A null list gives a
        /// command with no parameters.
        /// </summary>
        private SqlCommand PrepareCommand(SqlConnection conn, string query, List<Parameter> parameters)
        {
            SqlCommand sqlCmd = conn.CreateCommand();
            sqlCmd.CommandText = query;
            if (parameters != null)
            {
                foreach (Parameter param in parameters)
                {
                    SqlParameter sqlParam = sqlCmd.CreateParameter();
                    sqlParam.ParameterName = param.Name;
                    sqlParam.Value = param.Value;
                    sqlParam.SqlDbType = param.Type;
                    sqlCmd.Parameters.Add(sqlParam);
                }
            }
            return sqlCmd;
        }
        /// <summary>
        /// ResetEvoBranchList runs first, so "Global Branch" is always item 0 and item n + 1
        /// matches _evoBranches[n]. Only branches marked active are listed. A failure is shown to
        /// the user and leaves the list with "Global Branch" plus any rows added before the error.
        /// </summary>
        private void LoadEvoCompanyBranchList()
        {
            ResetEvoBranchList();
            if (ValidEvoCompanyServerInfo(true))
            {
                // Connects with InitialCatalog set, so _etblBranch is read from the selected
                // company database.
                SqlConnection conn = new SqlConnection(GenerateEvoCompanyConnString(true));
                try
                {
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    DataTable dtEvoBranch = new DataTable();
                    String qrySQL = "SELECT idBranch, cBranchCode, cBranchDescription FROM _etblBranch WHERE bBranchActive = @branchActive ORDER BY cBranchCode";
                    List<Parameter> parameters = new List<Parameter>();
                    // Passed as a bit parameter set to true, this limits the rows to branches
                    // whose bBranchActive flag is set.
                    Parameter prmBranchActive = new Parameter("@branchActive", true, SqlDbType.Bit);
                    parameters.Add(prmBranchActive);
                    SqlDataAdapter daEvoBranch = new SqlDataAdapter(this.PrepareCommand(conn, qrySQL, parameters));
                    daEvoBranch.Fill(dtEvoBranch);
                    if (dtEvoBranch.Rows.Count > 0)
                    {
                        foreach (DataRow row in dtEvoBranch.Rows)
                        {
                            EvoBranch newEvoBranch = new EvoBranch
                            {
                                ID = Convert.ToInt32(row["idBranch"].ToString()),
                                Code = row["cBranchCode"].ToString(),
                                Description = row["cBranchDescription"].ToString()
                            };
                            _evoBranches.Add(newEvoBranch);
                            // Shown as code and description joined by " - ", for example "B01 -
                            // North"; GetSelectedEvoBranchID and DisplayEvoBranchContext split on
                            // that same separator to get the code back.
                            cboEvoBranchContext.Items.Add(newEvoBranch.Code + " - " + newEvoBranch.Description);
                        }
                    }
                }
                catch (Exception excptn)
                {
                    MessageBox.Show("Error Loading Evolution Branch List: " + excptn.Message, "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Checks the company settings first and the common settings only when they pass and the
        /// default is off, so at most one warning is shown and the result is false if either check
        /// fails.
        /// </summary>
        private bool ValidateForm()
        {
            bool evoConnectionValid = ValidEvoCompanyServerInfo(true);
            string errorMsg = "";
            if (evoConnectionValid == false)
            {
                errorMsg = "Invalid Evolution Company Database Settings. Ensure a valid Server Name, Username and Password has been entered, and that a valid Evolution Company database has been selected.";
            }
            else if (chkUseDefaultEvoCommon.Checked == false)
            {
                evoConnectionValid = ValidEvoCommonServerInfo(true);
                if (evoConnectionValid == false)
                {
                    errorMsg = "Invalid Evolution Common Database Settings. Ensure a valid Server Name, Username and Password has been entered, and that a valid Evolution Common database has been selected.";
                }
            }
            if (errorMsg.Length > 0)
            {
                MessageBox.Show(errorMsg, "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return evoConnectionValid;
        }
        private int GetSelectedEvoBranchID()
        {
            string evoBranchStr = cboEvoBranchContext.Text;
            EvoBranch evoBranch = null;
            string evoBranchCode = "";
            int evoBranchID = 0;
            // "Global Branch" and an empty branch list both give 0 without parsing the text.
            if (evoBranchStr != "Global Branch" && _evoBranches.Count > 0)
            {
                // The code is the text before the first " - "; for "B01 - North" that is "B01",
                // which is then matched against _evoBranches by exact code and the first match's
                // ID is returned.
                evoBranchCode = evoBranchStr.Substring(0, evoBranchStr.IndexOf(" - "));
                evoBranch = _evoBranches.Find((EvoBranch c) => { return c.Code == evoBranchCode; });
                if (evoBranch != null)
                {
                    evoBranchID = evoBranch.ID;
                }
            }
            return evoBranchID;
        }
        /// <summary>
        /// Copies the stored company settings into the fields and text boxes, then keeps them only
        /// if the server can be reached and the stored database is on it; otherwise every company
        /// value is blanked so the user starts over.
        /// </summary>
        private void DisplayEvoCompanyConnInfo()
        {
            bool evoDBFound = false;
            bool isValidConn = false;
            int evoDBIndex = 0;
            _evoCompanyServerName = CurrentEvoConnInfo.ServerName;
            txtEvoCompanyServerName.Text = _evoCompanyServerName;
            _evoCompanyUserName = CurrentEvoConnInfo.ServerUser;
            txtEvoCompanyUserName.Text = _evoCompanyUserName;
            _evoCompanyPassword = CurrentEvoConnInfo.ServerPass;
            txtEvoCompanyPassword.Text = _evoCompanyPassword;
            _evoCompanyDatabase = CurrentEvoConnInfo.CompanyDBName;
            // Incomplete stored settings skip the server check and no message is shown; they are
            // blanked below.
            if (ValidEvoCompanyServerInfo(true))
            {
                isValidConn = LoadDatabaseList(EnumEvoConnectionType.EvoCompany);
                if (isValidConn)
                {
                    // The stored name matches a server database ignoring case and surrounding
                    // spaces, so "EvoDemo" selects "evodemo". Setting SelectedIndex does not
                    // reload anything here because _formLoading is true.
                    for (int i = 0; i < cboEvoCompanyDatabase.Items.Count; i++)
                    {
                        if (cboEvoCompanyDatabase.Items[i].ToString().Trim().ToLower() == _evoCompanyDatabase.Trim().ToLower())
                        {
                            evoDBFound = true;
                            evoDBIndex = i;
                            break;
                        }
                    }
                    if (evoDBFound)
                    {
                        cboEvoCompanyDatabase.SelectedIndex = evoDBIndex;
                    }
                    else
                    {
                        isValidConn = false;
                    }
                }
                // Covers both a failed connection, which has already shown its own error, and a
                // database no longer on the server, so a failed connection produces two messages.
                if (!isValidConn)
                {
                    MessageBox.Show("The Dataset contains invalid Evolution Company Database Settings. Please enter a valid Server Name, Username and Password, and select the Evolution Company database again.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Also reached, without a message, when the stored settings were incomplete.
            if (!isValidConn)
            {
                _evoCompanyServerName = "";
                txtEvoCompanyServerName.Text = "";
                _evoCompanyUserName = "";
                txtEvoCompanyUserName.Text = "";
                _evoCompanyPassword = "";
                txtEvoCompanyPassword.Text = "";
                cboEvoCompanyDatabase.Items.Clear();
                _evoCompanyDatabase = "";
            }
        }
        /// <summary>
        /// Does the same as DisplayEvoCompanyConnInfo for the common settings, and is only called
        /// when the stored settings do not use the default common database.
        /// </summary>
        private void DisplayEvoCommonConnInfo()
        {
            bool evoDBFound = false;
            bool isValidConn = false;
            int evoDBIndex = 0;
            _evoCommonServerName = CurrentEvoConnInfo.CommonServerName;
            txtEvoCommonServerName.Text = _evoCommonServerName;
            _evoCommonUserName = CurrentEvoConnInfo.CommonServerUser;
            txtEvoCommonUserName.Text = _evoCommonUserName;
            _evoCommonPassword = CurrentEvoConnInfo.CommonServerPass;
            txtEvoCommonPassword.Text = _evoCommonPassword;
            _evoCommonDatabase = CurrentEvoConnInfo.CommonDBName;
            if (ValidEvoCommonServerInfo(true))
            {
                isValidConn = LoadDatabaseList(EnumEvoConnectionType.EvoCommon);
                if (isValidConn)
                {
                    for (int i = 0; i < cboEvoCommonDatabase.Items.Count; i++)
                    {
                        if (cboEvoCommonDatabase.Items[i].ToString().Trim().ToLower() == _evoCommonDatabase.Trim().ToLower())
                        {
                            evoDBFound = true;
                            evoDBIndex = i;
                            break;
                        }
                    }
                    if (evoDBFound)
                    {
                        cboEvoCommonDatabase.SelectedIndex = evoDBIndex;
                    }
                    else
                    {
                        isValidConn = false;
                    }
                }
                if (!isValidConn)
                {
                    MessageBox.Show("The Dataset contains invalid Evolution Common Database Settings. Please enter a valid Server Name, Username and Password, and select the Evolution Common database again.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            if (!isValidConn)
            {
                _evoCommonServerName = "";
                txtEvoCommonServerName.Text = "";
                _evoCommonUserName = "";
                txtEvoCommonUserName.Text = "";
                _evoCommonPassword = "";
                txtEvoCommonPassword.Text = "";
                cboEvoCommonDatabase.Items.Clear();
                _evoCommonDatabase = "";
            }
        }
        private void DisplayEvoBranchContext()
        {
            string evoBranchCode = "";
            bool branchFound = false;
            int branchIndex = 0;
            // An EvoBranchID of 0 means the global branch, so the search is skipped and item 0 is
            // selected.
            if (cboEvoBranchContext.Items.Count > 0 && CurrentEvoConnInfo.EvoBranchID != 0)
            {
                foreach (string strBranch in cboEvoBranchContext.Items)
                {
                    if (strBranch != "Global Branch")
                    {
                        evoBranchCode = strBranch.Substring(0, strBranch.IndexOf(" - "));
                        EvoBranch evoBranch = _evoBranches.Find((EvoBranch c) => { return c.Code == evoBranchCode; });
                        if (evoBranch != null)
                        {
                            if (evoBranch.ID == CurrentEvoConnInfo.EvoBranchID)
                            {
                                branchFound = true;
                                break;
                            }
                        }
                    }
                    // Counted for every item, "Global Branch" included, and the loop breaks before
                    // counting the match, so branchIndex ends as the match's combo index. With
                    // items "Global Branch", "B01 - North", "B02 - South" and a stored ID for B02,
                    // it reaches 2.
                    branchIndex++;
                }
            }
            // A stored branch that is missing, for example inactive and so not loaded, falls back
            // to "Global Branch".
            if (branchFound)
            {
                cboEvoBranchContext.SelectedIndex = branchIndex;
            }
            else
            {
                cboEvoBranchContext.SelectedIndex = 0;
            }
        } 
        #endregion

        /// <summary>
        /// Chooses which combo box and which connection string LoadDatabaseList works with.
        /// </summary>
        private enum EnumEvoConnectionType
        {
            EvoCompany = 0,
            EvoCommon
        };
    }
}
