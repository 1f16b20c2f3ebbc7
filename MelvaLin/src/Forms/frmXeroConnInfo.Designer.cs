namespace MelvaLin.Forms
{
    partial class frmXeroConnInfo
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmXeroConnInfo));
            this.gbxXeroDBSettings = new System.Windows.Forms.GroupBox();
            this.txtXeroPassword = new System.Windows.Forms.TextBox();
            this.txtXeroUserName = new System.Windows.Forms.TextBox();
            this.txtXeroServerName = new System.Windows.Forms.TextBox();
            this.cboXeroCacheDatabase = new System.Windows.Forms.ComboBox();
            this.lblXeroCacheDatabaseName = new System.Windows.Forms.Label();
            this.chkXeroShowPassword = new System.Windows.Forms.CheckBox();
            this.lblXeroPassword = new System.Windows.Forms.Label();
            this.lblXeroUserName = new System.Windows.Forms.Label();
            this.lblXeroServerName = new System.Windows.Forms.Label();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbxXeroAPIClientID = new System.Windows.Forms.GroupBox();
            this.txtXeroAPIClientID = new System.Windows.Forms.TextBox();
            this.gbxXeroTenant = new System.Windows.Forms.GroupBox();
            this.cboTenants = new System.Windows.Forms.ComboBox();
            this.gbxXeroDBSettings.SuspendLayout();
            this.gbxXeroAPIClientID.SuspendLayout();
            this.gbxXeroTenant.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxXeroDBSettings
            // 
            this.gbxXeroDBSettings.Controls.Add(this.txtXeroPassword);
            this.gbxXeroDBSettings.Controls.Add(this.txtXeroUserName);
            this.gbxXeroDBSettings.Controls.Add(this.txtXeroServerName);
            this.gbxXeroDBSettings.Controls.Add(this.cboXeroCacheDatabase);
            this.gbxXeroDBSettings.Controls.Add(this.lblXeroCacheDatabaseName);
            this.gbxXeroDBSettings.Controls.Add(this.chkXeroShowPassword);
            this.gbxXeroDBSettings.Controls.Add(this.lblXeroPassword);
            this.gbxXeroDBSettings.Controls.Add(this.lblXeroUserName);
            this.gbxXeroDBSettings.Controls.Add(this.lblXeroServerName);
            this.gbxXeroDBSettings.Location = new System.Drawing.Point(12, 12);
            this.gbxXeroDBSettings.Name = "gbxXeroDBSettings";
            this.gbxXeroDBSettings.Size = new System.Drawing.Size(288, 158);
            this.gbxXeroDBSettings.TabIndex = 2;
            this.gbxXeroDBSettings.TabStop = false;
            this.gbxXeroDBSettings.Text = "Xero Local Database Settings";
            // 
            // txtXeroPassword
            // 
            this.txtXeroPassword.Location = new System.Drawing.Point(114, 75);
            this.txtXeroPassword.MaxLength = 0;
            this.txtXeroPassword.Name = "txtXeroPassword";
            this.txtXeroPassword.PasswordChar = '*';
            this.txtXeroPassword.Size = new System.Drawing.Size(164, 20);
            this.txtXeroPassword.TabIndex = 7;
            this.txtXeroPassword.TextChanged += new System.EventHandler(this.txtXeroPassword_TextChanged);
            // 
            // txtXeroUserName
            // 
            this.txtXeroUserName.Location = new System.Drawing.Point(114, 49);
            this.txtXeroUserName.MaxLength = 0;
            this.txtXeroUserName.Name = "txtXeroUserName";
            this.txtXeroUserName.Size = new System.Drawing.Size(164, 20);
            this.txtXeroUserName.TabIndex = 5;
            this.txtXeroUserName.TextChanged += new System.EventHandler(this.txtXeroUserName_TextChanged);
            // 
            // txtXeroServerName
            // 
            this.txtXeroServerName.Location = new System.Drawing.Point(114, 23);
            this.txtXeroServerName.MaxLength = 0;
            this.txtXeroServerName.Name = "txtXeroServerName";
            this.txtXeroServerName.Size = new System.Drawing.Size(164, 20);
            this.txtXeroServerName.TabIndex = 3;
            this.txtXeroServerName.TextChanged += new System.EventHandler(this.txtXeroServerName_TextChanged);
            // 
            // cboXeroCacheDatabase
            // 
            this.cboXeroCacheDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboXeroCacheDatabase.FormattingEnabled = true;
            this.cboXeroCacheDatabase.Location = new System.Drawing.Point(114, 124);
            this.cboXeroCacheDatabase.Name = "cboXeroCacheDatabase";
            this.cboXeroCacheDatabase.Size = new System.Drawing.Size(164, 21);
            this.cboXeroCacheDatabase.TabIndex = 10;
            this.cboXeroCacheDatabase.SelectedIndexChanged += new System.EventHandler(this.cboXeroCacheDatabase_SelectedIndexChanged);
            this.cboXeroCacheDatabase.Click += new System.EventHandler(this.cboXeroCacheDatabase_Click);
            // 
            // lblXeroCacheDatabaseName
            // 
            this.lblXeroCacheDatabaseName.AutoSize = true;
            this.lblXeroCacheDatabaseName.Location = new System.Drawing.Point(9, 127);
            this.lblXeroCacheDatabaseName.Name = "lblXeroCacheDatabaseName";
            this.lblXeroCacheDatabaseName.Size = new System.Drawing.Size(90, 13);
            this.lblXeroCacheDatabaseName.TabIndex = 9;
            this.lblXeroCacheDatabaseName.Text = "Cache Database:";
            // 
            // chkXeroShowPassword
            // 
            this.chkXeroShowPassword.AutoSize = true;
            this.chkXeroShowPassword.Location = new System.Drawing.Point(114, 101);
            this.chkXeroShowPassword.Name = "chkXeroShowPassword";
            this.chkXeroShowPassword.Size = new System.Drawing.Size(102, 17);
            this.chkXeroShowPassword.TabIndex = 8;
            this.chkXeroShowPassword.Text = "Show Password";
            this.chkXeroShowPassword.UseVisualStyleBackColor = true;
            this.chkXeroShowPassword.Click += new System.EventHandler(this.chkXeroShowPassword_Click);
            // 
            // lblXeroPassword
            // 
            this.lblXeroPassword.AutoSize = true;
            this.lblXeroPassword.Location = new System.Drawing.Point(9, 78);
            this.lblXeroPassword.Name = "lblXeroPassword";
            this.lblXeroPassword.Size = new System.Drawing.Size(80, 13);
            this.lblXeroPassword.TabIndex = 6;
            this.lblXeroPassword.Text = "SQL Password:";
            // 
            // lblXeroUserName
            // 
            this.lblXeroUserName.AutoSize = true;
            this.lblXeroUserName.Location = new System.Drawing.Point(9, 52);
            this.lblXeroUserName.Name = "lblXeroUserName";
            this.lblXeroUserName.Size = new System.Drawing.Size(82, 13);
            this.lblXeroUserName.TabIndex = 4;
            this.lblXeroUserName.Text = "SQL Username:";
            // 
            // lblXeroServerName
            // 
            this.lblXeroServerName.AutoSize = true;
            this.lblXeroServerName.Location = new System.Drawing.Point(9, 26);
            this.lblXeroServerName.Name = "lblXeroServerName";
            this.lblXeroServerName.Size = new System.Drawing.Size(99, 13);
            this.lblXeroServerName.TabIndex = 2;
            this.lblXeroServerName.Text = "SQL Server Name: ";
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(126, 291);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(84, 32);
            this.btnAccept.TabIndex = 26;
            this.btnAccept.Text = "&Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(216, 291);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 32);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbxXeroAPIClientID
            // 
            this.gbxXeroAPIClientID.Controls.Add(this.txtXeroAPIClientID);
            this.gbxXeroAPIClientID.Location = new System.Drawing.Point(13, 177);
            this.gbxXeroAPIClientID.Name = "gbxXeroAPIClientID";
            this.gbxXeroAPIClientID.Size = new System.Drawing.Size(288, 51);
            this.gbxXeroAPIClientID.TabIndex = 28;
            this.gbxXeroAPIClientID.TabStop = false;
            this.gbxXeroAPIClientID.Text = "Xero API Client ID";
            // 
            // txtXeroAPIClientID
            // 
            this.txtXeroAPIClientID.Location = new System.Drawing.Point(6, 19);
            this.txtXeroAPIClientID.MaxLength = 0;
            this.txtXeroAPIClientID.Name = "txtXeroAPIClientID";
            this.txtXeroAPIClientID.Size = new System.Drawing.Size(271, 20);
            this.txtXeroAPIClientID.TabIndex = 4;
            this.txtXeroAPIClientID.TextChanged += new System.EventHandler(this.txtXeroAPIClientID_TextChanged);
            // 
            // gbxXeroTenant
            // 
            this.gbxXeroTenant.Controls.Add(this.cboTenants);
            this.gbxXeroTenant.Location = new System.Drawing.Point(12, 234);
            this.gbxXeroTenant.Name = "gbxXeroTenant";
            this.gbxXeroTenant.Size = new System.Drawing.Size(288, 51);
            this.gbxXeroTenant.TabIndex = 29;
            this.gbxXeroTenant.TabStop = false;
            this.gbxXeroTenant.Text = "Dataset Xero Organization";
            // 
            // cboTenants
            // 
            this.cboTenants.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTenants.FormattingEnabled = true;
            this.cboTenants.Location = new System.Drawing.Point(7, 19);
            this.cboTenants.Name = "cboTenants";
            this.cboTenants.Size = new System.Drawing.Size(271, 21);
            this.cboTenants.TabIndex = 11;
            this.cboTenants.SelectedIndexChanged += new System.EventHandler(this.cboTenants_SelectedIndexChanged);
            this.cboTenants.Click += new System.EventHandler(this.cboTenants_Click);
            // 
            // frmXeroConnInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 331);
            this.Controls.Add(this.gbxXeroTenant);
            this.Controls.Add(this.gbxXeroAPIClientID);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbxXeroDBSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmXeroConnInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Xero Connection Settings";
            this.Load += new System.EventHandler(this.frmXeroConnInfo_Load);
            this.gbxXeroDBSettings.ResumeLayout(false);
            this.gbxXeroDBSettings.PerformLayout();
            this.gbxXeroAPIClientID.ResumeLayout(false);
            this.gbxXeroAPIClientID.PerformLayout();
            this.gbxXeroTenant.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbxXeroDBSettings;
        private System.Windows.Forms.TextBox txtXeroPassword;
        private System.Windows.Forms.TextBox txtXeroUserName;
        private System.Windows.Forms.TextBox txtXeroServerName;
        private System.Windows.Forms.ComboBox cboXeroCacheDatabase;
        private System.Windows.Forms.Label lblXeroCacheDatabaseName;
        private System.Windows.Forms.CheckBox chkXeroShowPassword;
        private System.Windows.Forms.Label lblXeroPassword;
        private System.Windows.Forms.Label lblXeroUserName;
        private System.Windows.Forms.Label lblXeroServerName;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbxXeroAPIClientID;
        private System.Windows.Forms.TextBox txtXeroAPIClientID;
        private System.Windows.Forms.GroupBox gbxXeroTenant;
        private System.Windows.Forms.ComboBox cboTenants;
    }
}
