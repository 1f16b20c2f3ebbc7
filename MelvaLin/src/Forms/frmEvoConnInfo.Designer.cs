namespace MelvaLin.Forms
{
    partial class frmEvoConnInfo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEvoConnInfo));
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbxEvoCompanySettings = new System.Windows.Forms.GroupBox();
            this.txtEvoCompanyPassword = new System.Windows.Forms.TextBox();
            this.txtEvoCompanyUserName = new System.Windows.Forms.TextBox();
            this.txtEvoCompanyServerName = new System.Windows.Forms.TextBox();
            this.cboEvoCompanyDatabase = new System.Windows.Forms.ComboBox();
            this.lblEvoCompanyDatabaseName = new System.Windows.Forms.Label();
            this.chkEvoCompanyShowPassword = new System.Windows.Forms.CheckBox();
            this.lblEvoCompanyPassword = new System.Windows.Forms.Label();
            this.lblEvoCompanyUserName = new System.Windows.Forms.Label();
            this.lblEvoCompanyServerName = new System.Windows.Forms.Label();
            this.chkUseDefaultEvoCommon = new System.Windows.Forms.CheckBox();
            this.gbxEvoCommonSettings = new System.Windows.Forms.GroupBox();
            this.txtEvoCommonPassword = new System.Windows.Forms.TextBox();
            this.txtEvoCommonUserName = new System.Windows.Forms.TextBox();
            this.txtEvoCommonServerName = new System.Windows.Forms.TextBox();
            this.cboEvoCommonDatabase = new System.Windows.Forms.ComboBox();
            this.lblEvoCommonDatabaseName = new System.Windows.Forms.Label();
            this.chkEvoCommonShowPassword = new System.Windows.Forms.CheckBox();
            this.lblEvoCommonPassword = new System.Windows.Forms.Label();
            this.lblEvoCommonUserName = new System.Windows.Forms.Label();
            this.lblEvoCommonServerName = new System.Windows.Forms.Label();
            this.gbxEvoBranchContext = new System.Windows.Forms.GroupBox();
            this.cboEvoBranchContext = new System.Windows.Forms.ComboBox();
            this.gbxEvoCompanySettings.SuspendLayout();
            this.gbxEvoCommonSettings.SuspendLayout();
            this.gbxEvoBranchContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(126, 432);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(84, 32);
            this.btnAccept.TabIndex = 24;
            this.btnAccept.Text = "&Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(216, 432);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 32);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbxEvoCompanySettings
            // 
            this.gbxEvoCompanySettings.Controls.Add(this.txtEvoCompanyPassword);
            this.gbxEvoCompanySettings.Controls.Add(this.txtEvoCompanyUserName);
            this.gbxEvoCompanySettings.Controls.Add(this.txtEvoCompanyServerName);
            this.gbxEvoCompanySettings.Controls.Add(this.cboEvoCompanyDatabase);
            this.gbxEvoCompanySettings.Controls.Add(this.lblEvoCompanyDatabaseName);
            this.gbxEvoCompanySettings.Controls.Add(this.chkEvoCompanyShowPassword);
            this.gbxEvoCompanySettings.Controls.Add(this.lblEvoCompanyPassword);
            this.gbxEvoCompanySettings.Controls.Add(this.lblEvoCompanyUserName);
            this.gbxEvoCompanySettings.Controls.Add(this.lblEvoCompanyServerName);
            this.gbxEvoCompanySettings.Location = new System.Drawing.Point(12, 12);
            this.gbxEvoCompanySettings.Name = "gbxEvoCompanySettings";
            this.gbxEvoCompanySettings.Size = new System.Drawing.Size(288, 158);
            this.gbxEvoCompanySettings.TabIndex = 1;
            this.gbxEvoCompanySettings.TabStop = false;
            this.gbxEvoCompanySettings.Text = "Evolution Company Database Settings";
            // 
            // txtEvoCompanyPassword
            // 
            this.txtEvoCompanyPassword.Location = new System.Drawing.Point(114, 75);
            this.txtEvoCompanyPassword.MaxLength = 0;
            this.txtEvoCompanyPassword.Name = "txtEvoCompanyPassword";
            this.txtEvoCompanyPassword.PasswordChar = '*';
            this.txtEvoCompanyPassword.Size = new System.Drawing.Size(164, 20);
            this.txtEvoCompanyPassword.TabIndex = 7;
            this.txtEvoCompanyPassword.TextChanged += new System.EventHandler(this.txtEvoCompanyPassword_TextChanged);
            // 
            // txtEvoCompanyUserName
            // 
            this.txtEvoCompanyUserName.Location = new System.Drawing.Point(114, 49);
            this.txtEvoCompanyUserName.MaxLength = 0;
            this.txtEvoCompanyUserName.Name = "txtEvoCompanyUserName";
            this.txtEvoCompanyUserName.Size = new System.Drawing.Size(164, 20);
            this.txtEvoCompanyUserName.TabIndex = 5;
            this.txtEvoCompanyUserName.TextChanged += new System.EventHandler(this.txtEvoCompanyUserName_TextChanged);
            // 
            // txtEvoCompanyServerName
            // 
            this.txtEvoCompanyServerName.Location = new System.Drawing.Point(114, 23);
            this.txtEvoCompanyServerName.MaxLength = 0;
            this.txtEvoCompanyServerName.Name = "txtEvoCompanyServerName";
            this.txtEvoCompanyServerName.Size = new System.Drawing.Size(164, 20);
            this.txtEvoCompanyServerName.TabIndex = 3;
            this.txtEvoCompanyServerName.TextChanged += new System.EventHandler(this.txtEvoCompanyServerName_TextChanged);
            // 
            // cboEvoCompanyDatabase
            // 
            this.cboEvoCompanyDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEvoCompanyDatabase.FormattingEnabled = true;
            this.cboEvoCompanyDatabase.Location = new System.Drawing.Point(114, 124);
            this.cboEvoCompanyDatabase.Name = "cboEvoCompanyDatabase";
            this.cboEvoCompanyDatabase.Size = new System.Drawing.Size(164, 21);
            this.cboEvoCompanyDatabase.TabIndex = 10;
            this.cboEvoCompanyDatabase.SelectedIndexChanged += new System.EventHandler(this.cboEvoCompanyDatabase_SelectedIndexChanged);
            this.cboEvoCompanyDatabase.Click += new System.EventHandler(this.cboEvoCompanyDatabase_Click);
            // 
            // lblEvoCompanyDatabaseName
            // 
            this.lblEvoCompanyDatabaseName.AutoSize = true;
            this.lblEvoCompanyDatabaseName.Location = new System.Drawing.Point(9, 127);
            this.lblEvoCompanyDatabaseName.Name = "lblEvoCompanyDatabaseName";
            this.lblEvoCompanyDatabaseName.Size = new System.Drawing.Size(103, 13);
            this.lblEvoCompanyDatabaseName.TabIndex = 9;
            this.lblEvoCompanyDatabaseName.Text = "Company Database:";
            // 
            // chkEvoCompanyShowPassword
            // 
            this.chkEvoCompanyShowPassword.AutoSize = true;
            this.chkEvoCompanyShowPassword.Location = new System.Drawing.Point(114, 101);
            this.chkEvoCompanyShowPassword.Name = "chkEvoCompanyShowPassword";
            this.chkEvoCompanyShowPassword.Size = new System.Drawing.Size(102, 17);
            this.chkEvoCompanyShowPassword.TabIndex = 8;
            this.chkEvoCompanyShowPassword.Text = "Show Password";
            this.chkEvoCompanyShowPassword.UseVisualStyleBackColor = true;
            this.chkEvoCompanyShowPassword.Click += new System.EventHandler(this.chkEvoCompanyShowPassword_Click);
            // 
            // lblEvoCompanyPassword
            // 
            this.lblEvoCompanyPassword.AutoSize = true;
            this.lblEvoCompanyPassword.Location = new System.Drawing.Point(9, 78);
            this.lblEvoCompanyPassword.Name = "lblEvoCompanyPassword";
            this.lblEvoCompanyPassword.Size = new System.Drawing.Size(80, 13);
            this.lblEvoCompanyPassword.TabIndex = 6;
            this.lblEvoCompanyPassword.Text = "SQL Password:";
            // 
            // lblEvoCompanyUserName
            // 
            this.lblEvoCompanyUserName.AutoSize = true;
            this.lblEvoCompanyUserName.Location = new System.Drawing.Point(9, 52);
            this.lblEvoCompanyUserName.Name = "lblEvoCompanyUserName";
            this.lblEvoCompanyUserName.Size = new System.Drawing.Size(82, 13);
            this.lblEvoCompanyUserName.TabIndex = 4;
            this.lblEvoCompanyUserName.Text = "SQL Username:";
            // 
            // lblEvoCompanyServerName
            // 
            this.lblEvoCompanyServerName.AutoSize = true;
            this.lblEvoCompanyServerName.Location = new System.Drawing.Point(9, 26);
            this.lblEvoCompanyServerName.Name = "lblEvoCompanyServerName";
            this.lblEvoCompanyServerName.Size = new System.Drawing.Size(99, 13);
            this.lblEvoCompanyServerName.TabIndex = 2;
            this.lblEvoCompanyServerName.Text = "SQL Server Name: ";
            // 
            // chkUseDefaultEvoCommon
            // 
            this.chkUseDefaultEvoCommon.AutoSize = true;
            this.chkUseDefaultEvoCommon.Checked = true;
            this.chkUseDefaultEvoCommon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseDefaultEvoCommon.Location = new System.Drawing.Point(12, 178);
            this.chkUseDefaultEvoCommon.Name = "chkUseDefaultEvoCommon";
            this.chkUseDefaultEvoCommon.Size = new System.Drawing.Size(263, 17);
            this.chkUseDefaultEvoCommon.TabIndex = 11;
            this.chkUseDefaultEvoCommon.Text = "Use Default Evolution Common Database Settings";
            this.chkUseDefaultEvoCommon.UseVisualStyleBackColor = true;
            this.chkUseDefaultEvoCommon.Click += new System.EventHandler(this.chkUseDefaultEvoCommon_Click);
            // 
            // gbxEvoCommonSettings
            // 
            this.gbxEvoCommonSettings.Controls.Add(this.txtEvoCommonPassword);
            this.gbxEvoCommonSettings.Controls.Add(this.txtEvoCommonUserName);
            this.gbxEvoCommonSettings.Controls.Add(this.txtEvoCommonServerName);
            this.gbxEvoCommonSettings.Controls.Add(this.cboEvoCommonDatabase);
            this.gbxEvoCommonSettings.Controls.Add(this.lblEvoCommonDatabaseName);
            this.gbxEvoCommonSettings.Controls.Add(this.chkEvoCommonShowPassword);
            this.gbxEvoCommonSettings.Controls.Add(this.lblEvoCommonPassword);
            this.gbxEvoCommonSettings.Controls.Add(this.lblEvoCommonUserName);
            this.gbxEvoCommonSettings.Controls.Add(this.lblEvoCommonServerName);
            this.gbxEvoCommonSettings.Location = new System.Drawing.Point(12, 206);
            this.gbxEvoCommonSettings.Name = "gbxEvoCommonSettings";
            this.gbxEvoCommonSettings.Size = new System.Drawing.Size(288, 156);
            this.gbxEvoCommonSettings.TabIndex = 12;
            this.gbxEvoCommonSettings.TabStop = false;
            this.gbxEvoCommonSettings.Text = "Evolution Common Database Settings";
            // 
            // txtEvoCommonPassword
            // 
            this.txtEvoCommonPassword.Location = new System.Drawing.Point(113, 74);
            this.txtEvoCommonPassword.MaxLength = 0;
            this.txtEvoCommonPassword.Name = "txtEvoCommonPassword";
            this.txtEvoCommonPassword.PasswordChar = '*';
            this.txtEvoCommonPassword.Size = new System.Drawing.Size(164, 20);
            this.txtEvoCommonPassword.TabIndex = 18;
            this.txtEvoCommonPassword.TextChanged += new System.EventHandler(this.txtEvoCommonPassword_TextChanged);
            // 
            // txtEvoCommonUserName
            // 
            this.txtEvoCommonUserName.Location = new System.Drawing.Point(113, 48);
            this.txtEvoCommonUserName.MaxLength = 0;
            this.txtEvoCommonUserName.Name = "txtEvoCommonUserName";
            this.txtEvoCommonUserName.Size = new System.Drawing.Size(164, 20);
            this.txtEvoCommonUserName.TabIndex = 16;
            this.txtEvoCommonUserName.TextChanged += new System.EventHandler(this.txtEvoCommonUserName_TextChanged);
            // 
            // txtEvoCommonServerName
            // 
            this.txtEvoCommonServerName.Location = new System.Drawing.Point(113, 22);
            this.txtEvoCommonServerName.MaxLength = 0;
            this.txtEvoCommonServerName.Name = "txtEvoCommonServerName";
            this.txtEvoCommonServerName.Size = new System.Drawing.Size(164, 20);
            this.txtEvoCommonServerName.TabIndex = 14;
            this.txtEvoCommonServerName.TextChanged += new System.EventHandler(this.txtEvoCommonServerName_TextChanged);
            // 
            // cboEvoCommonDatabase
            // 
            this.cboEvoCommonDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEvoCommonDatabase.FormattingEnabled = true;
            this.cboEvoCommonDatabase.Location = new System.Drawing.Point(113, 123);
            this.cboEvoCommonDatabase.Name = "cboEvoCommonDatabase";
            this.cboEvoCommonDatabase.Size = new System.Drawing.Size(164, 21);
            this.cboEvoCommonDatabase.TabIndex = 21;
            this.cboEvoCommonDatabase.SelectedIndexChanged += new System.EventHandler(this.cboEvoCommonDatabase_SelectedIndexChanged);
            this.cboEvoCommonDatabase.Click += new System.EventHandler(this.cboEvoCommonDatabase_Click);
            // 
            // lblEvoCommonDatabaseName
            // 
            this.lblEvoCommonDatabaseName.AutoSize = true;
            this.lblEvoCommonDatabaseName.Location = new System.Drawing.Point(8, 126);
            this.lblEvoCommonDatabaseName.Name = "lblEvoCommonDatabaseName";
            this.lblEvoCommonDatabaseName.Size = new System.Drawing.Size(100, 13);
            this.lblEvoCommonDatabaseName.TabIndex = 20;
            this.lblEvoCommonDatabaseName.Text = "Common Database:";
            // 
            // chkEvoCommonShowPassword
            // 
            this.chkEvoCommonShowPassword.AutoSize = true;
            this.chkEvoCommonShowPassword.Location = new System.Drawing.Point(113, 100);
            this.chkEvoCommonShowPassword.Name = "chkEvoCommonShowPassword";
            this.chkEvoCommonShowPassword.Size = new System.Drawing.Size(102, 17);
            this.chkEvoCommonShowPassword.TabIndex = 19;
            this.chkEvoCommonShowPassword.Text = "Show Password";
            this.chkEvoCommonShowPassword.UseVisualStyleBackColor = true;
            this.chkEvoCommonShowPassword.Click += new System.EventHandler(this.chkEvoCommonShowPassword_Click);
            // 
            // lblEvoCommonPassword
            // 
            this.lblEvoCommonPassword.AutoSize = true;
            this.lblEvoCommonPassword.Location = new System.Drawing.Point(8, 77);
            this.lblEvoCommonPassword.Name = "lblEvoCommonPassword";
            this.lblEvoCommonPassword.Size = new System.Drawing.Size(80, 13);
            this.lblEvoCommonPassword.TabIndex = 17;
            this.lblEvoCommonPassword.Text = "SQL Password:";
            // 
            // lblEvoCommonUserName
            // 
            this.lblEvoCommonUserName.AutoSize = true;
            this.lblEvoCommonUserName.Location = new System.Drawing.Point(8, 51);
            this.lblEvoCommonUserName.Name = "lblEvoCommonUserName";
            this.lblEvoCommonUserName.Size = new System.Drawing.Size(82, 13);
            this.lblEvoCommonUserName.TabIndex = 15;
            this.lblEvoCommonUserName.Text = "SQL Username:";
            // 
            // lblEvoCommonServerName
            // 
            this.lblEvoCommonServerName.AutoSize = true;
            this.lblEvoCommonServerName.Location = new System.Drawing.Point(8, 25);
            this.lblEvoCommonServerName.Name = "lblEvoCommonServerName";
            this.lblEvoCommonServerName.Size = new System.Drawing.Size(99, 13);
            this.lblEvoCommonServerName.TabIndex = 13;
            this.lblEvoCommonServerName.Text = "SQL Server Name: ";
            // 
            // gbxEvoBranchContext
            // 
            this.gbxEvoBranchContext.Controls.Add(this.cboEvoBranchContext);
            this.gbxEvoBranchContext.Location = new System.Drawing.Point(12, 372);
            this.gbxEvoBranchContext.Name = "gbxEvoBranchContext";
            this.gbxEvoBranchContext.Size = new System.Drawing.Size(288, 51);
            this.gbxEvoBranchContext.TabIndex = 22;
            this.gbxEvoBranchContext.TabStop = false;
            this.gbxEvoBranchContext.Text = "Dataset Evolution Branch Context";
            // 
            // cboEvoBranchContext
            // 
            this.cboEvoBranchContext.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEvoBranchContext.FormattingEnabled = true;
            this.cboEvoBranchContext.Location = new System.Drawing.Point(11, 20);
            this.cboEvoBranchContext.Name = "cboEvoBranchContext";
            this.cboEvoBranchContext.Size = new System.Drawing.Size(266, 21);
            this.cboEvoBranchContext.TabIndex = 23;
            // 
            // frmEvoConnInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 474);
            this.Controls.Add(this.gbxEvoBranchContext);
            this.Controls.Add(this.gbxEvoCommonSettings);
            this.Controls.Add(this.chkUseDefaultEvoCommon);
            this.Controls.Add(this.gbxEvoCompanySettings);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEvoConnInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Evolution Connection Settings";
            this.Load += new System.EventHandler(this.frmEvoConnInfo_Load);
            this.gbxEvoCompanySettings.ResumeLayout(false);
            this.gbxEvoCompanySettings.PerformLayout();
            this.gbxEvoCommonSettings.ResumeLayout(false);
            this.gbxEvoCommonSettings.PerformLayout();
            this.gbxEvoBranchContext.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbxEvoCompanySettings;
        private System.Windows.Forms.TextBox txtEvoCompanyPassword;
        private System.Windows.Forms.TextBox txtEvoCompanyUserName;
        private System.Windows.Forms.TextBox txtEvoCompanyServerName;
        private System.Windows.Forms.ComboBox cboEvoCompanyDatabase;
        private System.Windows.Forms.Label lblEvoCompanyDatabaseName;
        private System.Windows.Forms.CheckBox chkEvoCompanyShowPassword;
        private System.Windows.Forms.Label lblEvoCompanyPassword;
        private System.Windows.Forms.Label lblEvoCompanyUserName;
        private System.Windows.Forms.Label lblEvoCompanyServerName;
        private System.Windows.Forms.CheckBox chkUseDefaultEvoCommon;
        private System.Windows.Forms.GroupBox gbxEvoCommonSettings;
        private System.Windows.Forms.TextBox txtEvoCommonPassword;
        private System.Windows.Forms.TextBox txtEvoCommonUserName;
        private System.Windows.Forms.TextBox txtEvoCommonServerName;
        private System.Windows.Forms.ComboBox cboEvoCommonDatabase;
        private System.Windows.Forms.Label lblEvoCommonDatabaseName;
        private System.Windows.Forms.CheckBox chkEvoCommonShowPassword;
        private System.Windows.Forms.Label lblEvoCommonPassword;
        private System.Windows.Forms.Label lblEvoCommonUserName;
        private System.Windows.Forms.Label lblEvoCommonServerName;
        private System.Windows.Forms.GroupBox gbxEvoBranchContext;
        private System.Windows.Forms.ComboBox cboEvoBranchContext;
    }
}
