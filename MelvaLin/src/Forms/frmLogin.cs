/*
 * Lets a user pick or create a settings database folder, then log in with a support password to
 * reach the main form. On load, a SettingsDBManager supplies the stored path; if one exists, the
 * database is updated in place. AdjustFormControls then switches the form between setup mode and
 * login mode based on whether the path box is empty. A valid password hides this form, shows
 * frmMain modally, and exits the application when that form closes.
 */
using System;
using System.Windows.Forms;
using DalteLix.Classes;

namespace MelvaLin.Forms
{
    public partial class frmLogin : Form
    {
        /// <summary>
        /// Created in frmLogin_Load; the click handlers use it without a null check.
        /// </summary>
        private SettingsDBManager _dbManager;

        public frmLogin()
        {
            InitializeComponent();
        }

        #region Form Helper Functions

        private void AdjustFormControls()
        {
            // Any text counts as a path, so an empty box means setup mode and anything else means
            // login mode.
            bool settingsDBPathExists = txtSettingsDBPath.Text.Length > 0;

            btnCreateSettingsDB.Enabled = !settingsDBPathExists;
            btnFindSettingsDBPath.Enabled = !settingsDBPathExists;
            btnLogin.Enabled = settingsDBPathExists;
            txtPassword.ReadOnly = !settingsDBPathExists;
        }

        #endregion

        #region Form Events

        private void frmLogin_Load(object sender, EventArgs e)
        {
            _dbManager = new SettingsDBManager();
            txtSettingsDBPath.Text = _dbManager.DatabasePath;
            if (txtSettingsDBPath.Text.Length > 0) 
            {
                DatabaseUpdater autoDBUpdater = new DatabaseUpdater(_dbManager);
                autoDBUpdater.UpdateDatabase(newDatabase: false);
            }
            AdjustFormControls();
        }

        private void btnFindSettingsDBPath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog saveFolderDialog = new FolderBrowserDialog())
            {
                if (DialogResult.OK == saveFolderDialog.ShowDialog())
                {
                    // Trimming before appending leaves exactly one trailing backslash, e.g.
                    // "C:\Data" and "C:\Data\" both become "C:\Data\".
                    txtSettingsDBPath.Text = saveFolderDialog.SelectedPath.TrimEnd('\\') + '\\';
                }
                else
                {
                    // Cancelling clears the earlier choice, but the buttons are not re-evaluated
                    // here.
                    txtSettingsDBPath.Text = "";
                }
            }
        }

        private void btnCreateSettingsDB_Click(object sender, EventArgs e)
        {
            if (txtSettingsDBPath.Text.Length > 0)
            {
                _dbManager.CreateDatabase(txtSettingsDBPath.Text);
                MessageBox.Show("Zalvovia Web API Settings Database Created Successfully.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Locks the browse and create buttons and opens password entry, now that the path
                // box is non-empty.
                AdjustFormControls();
            }
            else
            {
                MessageBox.Show("Please select a directory in which to create the Zalvovia Web API Settings Database.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (txtPassword.Text.Length > 0)
            {
                ParametersTable paramTbl = new ParametersTable();

                if(paramTbl.ValidateSupportPassword(_dbManager, txtPassword.Text))
                {
                    this.Hide();
                    frmMain dlgMain = new frmMain();
                    dlgMain.ShowDialog();
                    // Runs only after frmMain closes, so closing it ends the program instead of
                    // returning to this form.
                    Application.Exit();
                }
                else
                {
                    MessageBox.Show("Invalid password.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Please enter a password.", "Zalvovia Web API Config", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion
    }
}
