namespace MelvaLin.Forms
{
    partial class frmLogin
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
            this.gbxDatabasePath = new System.Windows.Forms.GroupBox();
            this.btnCreateSettingsDB = new System.Windows.Forms.Button();
            this.btnFindSettingsDBPath = new System.Windows.Forms.Button();
            this.txtSettingsDBPath = new System.Windows.Forms.TextBox();
            this.lblSettingsPath = new System.Windows.Forms.Label();
            this.gbxLogin = new System.Windows.Forms.GroupBox();
            this.txtUserValue = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserHeader = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.gbxDatabasePath.SuspendLayout();
            this.gbxLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxDatabasePath
            // 
            this.gbxDatabasePath.Controls.Add(this.btnCreateSettingsDB);
            this.gbxDatabasePath.Controls.Add(this.btnFindSettingsDBPath);
            this.gbxDatabasePath.Controls.Add(this.txtSettingsDBPath);
            this.gbxDatabasePath.Controls.Add(this.lblSettingsPath);
            this.gbxDatabasePath.Location = new System.Drawing.Point(12, 11);
            this.gbxDatabasePath.Name = "gbxDatabasePath";
            this.gbxDatabasePath.Size = new System.Drawing.Size(254, 94);
            this.gbxDatabasePath.TabIndex = 1;
            this.gbxDatabasePath.TabStop = false;
            // 
            // btnCreateSettingsDB
            // 
            this.btnCreateSettingsDB.Location = new System.Drawing.Point(6, 60);
            this.btnCreateSettingsDB.Name = "btnCreateSettingsDB";
            this.btnCreateSettingsDB.Size = new System.Drawing.Size(239, 25);
            this.btnCreateSettingsDB.TabIndex = 5;
            this.btnCreateSettingsDB.Text = "Create Settings Database";
            this.btnCreateSettingsDB.UseVisualStyleBackColor = true;
            this.btnCreateSettingsDB.Click += new System.EventHandler(this.btnCreateSettingsDB_Click);
            // 
            // btnFindSettingsDBPath
            // 
            this.btnFindSettingsDBPath.Location = new System.Drawing.Point(215, 34);
            this.btnFindSettingsDBPath.Name = "btnFindSettingsDBPath";
            this.btnFindSettingsDBPath.Size = new System.Drawing.Size(30, 20);
            this.btnFindSettingsDBPath.TabIndex = 4;
            this.btnFindSettingsDBPath.Text = "...";
            this.btnFindSettingsDBPath.UseVisualStyleBackColor = true;
            this.btnFindSettingsDBPath.Click += new System.EventHandler(this.btnFindSettingsDBPath_Click);
            // 
            // txtSettingsDBPath
            // 
            this.txtSettingsDBPath.Location = new System.Drawing.Point(6, 34);
            this.txtSettingsDBPath.Name = "txtSettingsDBPath";
            this.txtSettingsDBPath.ReadOnly = true;
            this.txtSettingsDBPath.Size = new System.Drawing.Size(203, 20);
            this.txtSettingsDBPath.TabIndex = 3;
            // 
            // lblSettingsPath
            // 
            this.lblSettingsPath.AutoSize = true;
            this.lblSettingsPath.Location = new System.Drawing.Point(6, 18);
            this.lblSettingsPath.Name = "lblSettingsPath";
            this.lblSettingsPath.Size = new System.Drawing.Size(153, 13);
            this.lblSettingsPath.TabIndex = 2;
            this.lblSettingsPath.Text = "Zalvovia Web API Settings Path:";
            // 
            // gbxLogin
            // 
            this.gbxLogin.Controls.Add(this.txtUserValue);
            this.gbxLogin.Controls.Add(this.lblPassword);
            this.gbxLogin.Controls.Add(this.lblUserHeader);
            this.gbxLogin.Controls.Add(this.txtPassword);
            this.gbxLogin.Location = new System.Drawing.Point(12, 109);
            this.gbxLogin.Name = "gbxLogin";
            this.gbxLogin.Size = new System.Drawing.Size(254, 74);
            this.gbxLogin.TabIndex = 6;
            this.gbxLogin.TabStop = false;
            // 
            // txtUserValue
            // 
            this.txtUserValue.Location = new System.Drawing.Point(65, 16);
            this.txtUserValue.Name = "txtUserValue";
            this.txtUserValue.ReadOnly = true;
            this.txtUserValue.Size = new System.Drawing.Size(178, 20);
            this.txtUserValue.TabIndex = 8;
            this.txtUserValue.Text = "Zalvovia Support";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(6, 45);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 9;
            this.lblPassword.Text = "Password:";
            // 
            // lblUserHeader
            // 
            this.lblUserHeader.AutoSize = true;
            this.lblUserHeader.Location = new System.Drawing.Point(6, 19);
            this.lblUserHeader.Name = "lblUserHeader";
            this.lblUserHeader.Size = new System.Drawing.Size(32, 13);
            this.lblUserHeader.TabIndex = 7;
            this.lblUserHeader.Text = "User:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(65, 42);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(178, 20);
            this.txtPassword.TabIndex = 10;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(184, 193);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(84, 31);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(94, 193);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(84, 31);
            this.btnLogin.TabIndex = 12;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // frmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 236);
            this.Controls.Add(this.gbxLogin);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gbxDatabasePath);
            this.Controls.Add(this.btnLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zalvovia Web API Configuration Utility";
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.gbxDatabasePath.ResumeLayout(false);
            this.gbxDatabasePath.PerformLayout();
            this.gbxLogin.ResumeLayout(false);
            this.gbxLogin.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbxDatabasePath;
        private System.Windows.Forms.Button btnCreateSettingsDB;
        private System.Windows.Forms.Button btnFindSettingsDBPath;
        private System.Windows.Forms.TextBox txtSettingsDBPath;
        private System.Windows.Forms.Label lblSettingsPath;
        private System.Windows.Forms.GroupBox gbxLogin;
        private System.Windows.Forms.TextBox txtUserValue;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserHeader;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnLogin;
    }
}
