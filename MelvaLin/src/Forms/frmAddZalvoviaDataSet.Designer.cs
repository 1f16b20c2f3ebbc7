namespace MelvaLin.Forms
{
    partial class frmAddZalvoviaDataSet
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddZalvoviaDataSet));
            this.gbxDataset = new System.Windows.Forms.GroupBox();
            this.cboZalvoviaClient = new System.Windows.Forms.ComboBox();
            this.lblZalvoviaClient = new System.Windows.Forms.Label();
            this.txtDatasetName = new System.Windows.Forms.TextBox();
            this.lblDatasetCode = new System.Windows.Forms.Label();
            this.txtDatasetCode = new System.Windows.Forms.TextBox();
            this.lblDatasetName = new System.Windows.Forms.Label();
            this.gbxZalvoviaConnection = new System.Windows.Forms.GroupBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtServerName = new System.Windows.Forms.TextBox();
            this.cboDatabase = new System.Windows.Forms.ComboBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.chkShowPassword = new System.Windows.Forms.CheckBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblServerName = new System.Windows.Forms.Label();
            this.btnSetupEvoConnInfo = new System.Windows.Forms.Button();
            this.gbxTPInterface = new System.Windows.Forms.GroupBox();
            this.btnSetupXeroConnInfo = new System.Windows.Forms.Button();
            this.txtPastelPath = new System.Windows.Forms.TextBox();
            this.btnFindPastelPath = new System.Windows.Forms.Button();
            this.lblPastelPath = new System.Windows.Forms.Label();
            this.cboTPInterface = new System.Windows.Forms.ComboBox();
            this.lblTPInterface = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.gbxCorrespondencePath = new System.Windows.Forms.GroupBox();
            this.txtCorrPath = new System.Windows.Forms.TextBox();
            this.btnFindCorrPath = new System.Windows.Forms.Button();
            this.gbxPaging = new System.Windows.Forms.GroupBox();
            this.txtProspPageSize = new System.Windows.Forms.TextBox();
            this.lblProspectPageSize = new System.Windows.Forms.Label();
            this.txtSuppPageSize = new System.Windows.Forms.TextBox();
            this.lblSupplierPageSize = new System.Windows.Forms.Label();
            this.txtCustPageSize = new System.Windows.Forms.TextBox();
            this.lblCustPageSize = new System.Windows.Forms.Label();
            this.gbxDataset.SuspendLayout();
            this.gbxZalvoviaConnection.SuspendLayout();
            this.gbxTPInterface.SuspendLayout();
            this.gbxCorrespondencePath.SuspendLayout();
            this.gbxPaging.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxDataset
            // 
            this.gbxDataset.Controls.Add(this.cboZalvoviaClient);
            this.gbxDataset.Controls.Add(this.lblZalvoviaClient);
            this.gbxDataset.Controls.Add(this.txtDatasetName);
            this.gbxDataset.Controls.Add(this.lblDatasetCode);
            this.gbxDataset.Controls.Add(this.txtDatasetCode);
            this.gbxDataset.Controls.Add(this.lblDatasetName);
            this.gbxDataset.Location = new System.Drawing.Point(12, 12);
            this.gbxDataset.Name = "gbxDataset";
            this.gbxDataset.Size = new System.Drawing.Size(286, 104);
            this.gbxDataset.TabIndex = 1;
            this.gbxDataset.TabStop = false;
            this.gbxDataset.Text = "Dataset Detail";
            // 
            // cboZalvoviaClient
            // 
            this.cboZalvoviaClient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboZalvoviaClient.FormattingEnabled = true;
            this.cboZalvoviaClient.ItemHeight = 13;
            this.cboZalvoviaClient.Location = new System.Drawing.Point(104, 74);
            this.cboZalvoviaClient.Name = "cboZalvoviaClient";
            this.cboZalvoviaClient.Size = new System.Drawing.Size(171, 21);
            this.cboZalvoviaClient.TabIndex = 17;
            this.cboZalvoviaClient.SelectedIndexChanged += new System.EventHandler(this.cboZalvoviaClient_SelectedIndexChanged);
            // 
            // lblZalvoviaClient
            // 
            this.lblZalvoviaClient.AutoSize = true;
            this.lblZalvoviaClient.Location = new System.Drawing.Point(7, 77);
            this.lblZalvoviaClient.Name = "lblZalvoviaClient";
            this.lblZalvoviaClient.Size = new System.Drawing.Size(91, 13);
            this.lblZalvoviaClient.TabIndex = 6;
            this.lblZalvoviaClient.Text = "Client Application:";
            // 
            // txtDatasetName
            // 
            this.txtDatasetName.Location = new System.Drawing.Point(104, 48);
            this.txtDatasetName.MaxLength = 0;
            this.txtDatasetName.Name = "txtDatasetName";
            this.txtDatasetName.Size = new System.Drawing.Size(171, 20);
            this.txtDatasetName.TabIndex = 5;
            // 
            // lblDatasetCode
            // 
            this.lblDatasetCode.AutoSize = true;
            this.lblDatasetCode.Location = new System.Drawing.Point(6, 25);
            this.lblDatasetCode.Name = "lblDatasetCode";
            this.lblDatasetCode.Size = new System.Drawing.Size(78, 13);
            this.lblDatasetCode.TabIndex = 2;
            this.lblDatasetCode.Text = "Dataset Code: ";
            // 
            // txtDatasetCode
            // 
            this.txtDatasetCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDatasetCode.Location = new System.Drawing.Point(104, 22);
            this.txtDatasetCode.MaxLength = 7;
            this.txtDatasetCode.Name = "txtDatasetCode";
            this.txtDatasetCode.Size = new System.Drawing.Size(83, 20);
            this.txtDatasetCode.TabIndex = 3;
            // 
            // lblDatasetName
            // 
            this.lblDatasetName.AutoSize = true;
            this.lblDatasetName.Location = new System.Drawing.Point(6, 51);
            this.lblDatasetName.Name = "lblDatasetName";
            this.lblDatasetName.Size = new System.Drawing.Size(78, 13);
            this.lblDatasetName.TabIndex = 4;
            this.lblDatasetName.Text = "Dataset Name:";
            // 
            // gbxZalvoviaConnection
            // 
            this.gbxZalvoviaConnection.Controls.Add(this.txtPassword);
            this.gbxZalvoviaConnection.Controls.Add(this.txtUsername);
            this.gbxZalvoviaConnection.Controls.Add(this.txtServerName);
            this.gbxZalvoviaConnection.Controls.Add(this.cboDatabase);
            this.gbxZalvoviaConnection.Controls.Add(this.lblDatabase);
            this.gbxZalvoviaConnection.Controls.Add(this.chkShowPassword);
            this.gbxZalvoviaConnection.Controls.Add(this.lblPassword);
            this.gbxZalvoviaConnection.Controls.Add(this.lblUserName);
            this.gbxZalvoviaConnection.Controls.Add(this.lblServerName);
            this.gbxZalvoviaConnection.Location = new System.Drawing.Point(12, 122);
            this.gbxZalvoviaConnection.Name = "gbxZalvoviaConnection";
            this.gbxZalvoviaConnection.Size = new System.Drawing.Size(287, 156);
            this.gbxZalvoviaConnection.TabIndex = 7;
            this.gbxZalvoviaConnection.TabStop = false;
            this.gbxZalvoviaConnection.Text = "Zalvovia Database Connection Info";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(104, 74);
            this.txtPassword.MaxLength = 0;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(171, 20);
            this.txtPassword.TabIndex = 13;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(104, 48);
            this.txtUsername.MaxLength = 0;
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(172, 20);
            this.txtUsername.TabIndex = 11;
            this.txtUsername.TextChanged += new System.EventHandler(this.txtUsername_TextChanged);
            // 
            // txtServerName
            // 
            this.txtServerName.Location = new System.Drawing.Point(104, 22);
            this.txtServerName.MaxLength = 0;
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.Size = new System.Drawing.Size(172, 20);
            this.txtServerName.TabIndex = 9;
            this.txtServerName.TextChanged += new System.EventHandler(this.txtServerName_TextChanged);
            // 
            // cboDatabase
            // 
            this.cboDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDatabase.FormattingEnabled = true;
            this.cboDatabase.ItemHeight = 13;
            this.cboDatabase.Location = new System.Drawing.Point(104, 123);
            this.cboDatabase.Name = "cboDatabase";
            this.cboDatabase.Size = new System.Drawing.Size(171, 21);
            this.cboDatabase.TabIndex = 16;
            this.cboDatabase.SelectedIndexChanged += new System.EventHandler(this.cboDatabase_SelectedIndexChanged);
            this.cboDatabase.Click += new System.EventHandler(this.cboDatabase_Click);
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(8, 126);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(90, 13);
            this.lblDatabase.TabIndex = 15;
            this.lblDatabase.Text = "Zalvovia Database:";
            // 
            // chkShowPassword
            // 
            this.chkShowPassword.AutoSize = true;
            this.chkShowPassword.Location = new System.Drawing.Point(104, 100);
            this.chkShowPassword.Name = "chkShowPassword";
            this.chkShowPassword.Size = new System.Drawing.Size(102, 17);
            this.chkShowPassword.TabIndex = 14;
            this.chkShowPassword.Text = "Show Password";
            this.chkShowPassword.UseVisualStyleBackColor = true;
            this.chkShowPassword.Click += new System.EventHandler(this.chkShowPassword_Click);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(7, 77);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(80, 13);
            this.lblPassword.TabIndex = 12;
            this.lblPassword.Text = "SQL Password:";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(7, 51);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(82, 13);
            this.lblUserName.TabIndex = 10;
            this.lblUserName.Text = "SQL Username:";
            // 
            // lblServerName
            // 
            this.lblServerName.AutoSize = true;
            this.lblServerName.Location = new System.Drawing.Point(7, 25);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(99, 13);
            this.lblServerName.TabIndex = 8;
            this.lblServerName.Text = "SQL Server Name: ";
            // 
            // btnSetupEvoConnInfo
            // 
            this.btnSetupEvoConnInfo.Location = new System.Drawing.Point(10, 50);
            this.btnSetupEvoConnInfo.Name = "btnSetupEvoConnInfo";
            this.btnSetupEvoConnInfo.Size = new System.Drawing.Size(266, 25);
            this.btnSetupEvoConnInfo.TabIndex = 23;
            this.btnSetupEvoConnInfo.Text = "Evolution Connection Settings";
            this.btnSetupEvoConnInfo.UseVisualStyleBackColor = true;
            this.btnSetupEvoConnInfo.Visible = false;
            this.btnSetupEvoConnInfo.Click += new System.EventHandler(this.btnSetupEvoConnInfo_Click);
            // 
            // gbxTPInterface
            // 
            this.gbxTPInterface.Controls.Add(this.btnSetupXeroConnInfo);
            this.gbxTPInterface.Controls.Add(this.btnSetupEvoConnInfo);
            this.gbxTPInterface.Controls.Add(this.txtPastelPath);
            this.gbxTPInterface.Controls.Add(this.btnFindPastelPath);
            this.gbxTPInterface.Controls.Add(this.lblPastelPath);
            this.gbxTPInterface.Controls.Add(this.cboTPInterface);
            this.gbxTPInterface.Controls.Add(this.lblTPInterface);
            this.gbxTPInterface.Location = new System.Drawing.Point(12, 284);
            this.gbxTPInterface.Name = "gbxTPInterface";
            this.gbxTPInterface.Size = new System.Drawing.Size(287, 88);
            this.gbxTPInterface.TabIndex = 17;
            this.gbxTPInterface.TabStop = false;
            this.gbxTPInterface.Text = "Third Party Interface Detail";
            // 
            // btnSetupXeroConnInfo
            // 
            this.btnSetupXeroConnInfo.Location = new System.Drawing.Point(10, 50);
            this.btnSetupXeroConnInfo.Name = "btnSetupXeroConnInfo";
            this.btnSetupXeroConnInfo.Size = new System.Drawing.Size(266, 25);
            this.btnSetupXeroConnInfo.TabIndex = 24;
            this.btnSetupXeroConnInfo.Text = "Xero Local Cache Connection Settings";
            this.btnSetupXeroConnInfo.UseVisualStyleBackColor = true;
            this.btnSetupXeroConnInfo.Click += new System.EventHandler(this.btnSetupXeroConnInfo_Click);
            // 
            // txtPastelPath
            // 
            this.txtPastelPath.Location = new System.Drawing.Point(104, 50);
            this.txtPastelPath.MaxLength = 0;
            this.txtPastelPath.Name = "txtPastelPath";
            this.txtPastelPath.Size = new System.Drawing.Size(141, 20);
            this.txtPastelPath.TabIndex = 21;
            // 
            // btnFindPastelPath
            // 
            this.btnFindPastelPath.Location = new System.Drawing.Point(251, 50);
            this.btnFindPastelPath.Name = "btnFindPastelPath";
            this.btnFindPastelPath.Size = new System.Drawing.Size(25, 21);
            this.btnFindPastelPath.TabIndex = 22;
            this.btnFindPastelPath.Text = "...";
            this.btnFindPastelPath.UseVisualStyleBackColor = true;
            this.btnFindPastelPath.Click += new System.EventHandler(this.btnFindPastelPath_Click);
            // 
            // lblPastelPath
            // 
            this.lblPastelPath.AutoSize = true;
            this.lblPastelPath.Location = new System.Drawing.Point(5, 52);
            this.lblPastelPath.Name = "lblPastelPath";
            this.lblPastelPath.Size = new System.Drawing.Size(64, 13);
            this.lblPastelPath.TabIndex = 20;
            this.lblPastelPath.Text = "Pastel Path:";
            // 
            // cboTPInterface
            // 
            this.cboTPInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTPInterface.FormattingEnabled = true;
            this.cboTPInterface.Items.AddRange(new object[] {
            "Pastel",
            "Evolution",
            "Xero"});
            this.cboTPInterface.Location = new System.Drawing.Point(104, 22);
            this.cboTPInterface.Name = "cboTPInterface";
            this.cboTPInterface.Size = new System.Drawing.Size(172, 21);
            this.cboTPInterface.TabIndex = 19;
            this.cboTPInterface.SelectedIndexChanged += new System.EventHandler(this.cboTPInterface_SelectedIndexChanged);
            // 
            // lblTPInterface
            // 
            this.lblTPInterface.AutoSize = true;
            this.lblTPInterface.Location = new System.Drawing.Point(6, 25);
            this.lblTPInterface.Name = "lblTPInterface";
            this.lblTPInterface.Size = new System.Drawing.Size(79, 13);
            this.lblTPInterface.TabIndex = 18;
            this.lblTPInterface.Text = "Interface Type:";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(215, 545);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 32);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(125, 545);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(84, 32);
            this.btnAccept.TabIndex = 24;
            this.btnAccept.Text = "&Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // gbxCorrespondencePath
            // 
            this.gbxCorrespondencePath.Controls.Add(this.txtCorrPath);
            this.gbxCorrespondencePath.Controls.Add(this.btnFindCorrPath);
            this.gbxCorrespondencePath.Location = new System.Drawing.Point(12, 490);
            this.gbxCorrespondencePath.Name = "gbxCorrespondencePath";
            this.gbxCorrespondencePath.Size = new System.Drawing.Size(287, 50);
            this.gbxCorrespondencePath.TabIndex = 26;
            this.gbxCorrespondencePath.TabStop = false;
            this.gbxCorrespondencePath.Text = "Correspondence Path";
            // 
            // txtCorrPath
            // 
            this.txtCorrPath.Location = new System.Drawing.Point(10, 19);
            this.txtCorrPath.MaxLength = 0;
            this.txtCorrPath.Name = "txtCorrPath";
            this.txtCorrPath.Size = new System.Drawing.Size(235, 20);
            this.txtCorrPath.TabIndex = 23;
            // 
            // btnFindCorrPath
            // 
            this.btnFindCorrPath.Location = new System.Drawing.Point(250, 18);
            this.btnFindCorrPath.Name = "btnFindCorrPath";
            this.btnFindCorrPath.Size = new System.Drawing.Size(25, 21);
            this.btnFindCorrPath.TabIndex = 24;
            this.btnFindCorrPath.Text = "...";
            this.btnFindCorrPath.UseVisualStyleBackColor = true;
            this.btnFindCorrPath.Click += new System.EventHandler(this.btnFindCorrPath_Click);
            // 
            // gbxPaging
            // 
            this.gbxPaging.Controls.Add(this.txtProspPageSize);
            this.gbxPaging.Controls.Add(this.lblProspectPageSize);
            this.gbxPaging.Controls.Add(this.txtSuppPageSize);
            this.gbxPaging.Controls.Add(this.lblSupplierPageSize);
            this.gbxPaging.Controls.Add(this.txtCustPageSize);
            this.gbxPaging.Controls.Add(this.lblCustPageSize);
            this.gbxPaging.Location = new System.Drawing.Point(12, 377);
            this.gbxPaging.Name = "gbxPaging";
            this.gbxPaging.Size = new System.Drawing.Size(286, 105);
            this.gbxPaging.TabIndex = 27;
            this.gbxPaging.TabStop = false;
            this.gbxPaging.Text = "Customer / Supplier Paging";
            // 
            // txtProspPageSize
            // 
            this.txtProspPageSize.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtProspPageSize.Location = new System.Drawing.Point(122, 74);
            this.txtProspPageSize.MaxLength = 7;
            this.txtProspPageSize.Name = "txtProspPageSize";
            this.txtProspPageSize.Size = new System.Drawing.Size(153, 20);
            this.txtProspPageSize.TabIndex = 8;
            // 
            // lblProspectPageSize
            // 
            this.lblProspectPageSize.AutoSize = true;
            this.lblProspectPageSize.Location = new System.Drawing.Point(5, 75);
            this.lblProspectPageSize.Name = "lblProspectPageSize";
            this.lblProspectPageSize.Size = new System.Drawing.Size(108, 13);
            this.lblProspectPageSize.TabIndex = 7;
            this.lblProspectPageSize.Text = "Prospects Page Size:";
            // 
            // txtSuppPageSize
            // 
            this.txtSuppPageSize.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSuppPageSize.Location = new System.Drawing.Point(122, 48);
            this.txtSuppPageSize.MaxLength = 7;
            this.txtSuppPageSize.Name = "txtSuppPageSize";
            this.txtSuppPageSize.Size = new System.Drawing.Size(153, 20);
            this.txtSuppPageSize.TabIndex = 6;
            // 
            // lblSupplierPageSize
            // 
            this.lblSupplierPageSize.AutoSize = true;
            this.lblSupplierPageSize.Location = new System.Drawing.Point(5, 51);
            this.lblSupplierPageSize.Name = "lblSupplierPageSize";
            this.lblSupplierPageSize.Size = new System.Drawing.Size(104, 13);
            this.lblSupplierPageSize.TabIndex = 5;
            this.lblSupplierPageSize.Text = "Suppliers Page Size:";
            // 
            // txtCustPageSize
            // 
            this.txtCustPageSize.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCustPageSize.Location = new System.Drawing.Point(122, 22);
            this.txtCustPageSize.MaxLength = 7;
            this.txtCustPageSize.Name = "txtCustPageSize";
            this.txtCustPageSize.Size = new System.Drawing.Size(153, 20);
            this.txtCustPageSize.TabIndex = 4;
            // 
            // lblCustPageSize
            // 
            this.lblCustPageSize.AutoSize = true;
            this.lblCustPageSize.Location = new System.Drawing.Point(5, 25);
            this.lblCustPageSize.Name = "lblCustPageSize";
            this.lblCustPageSize.Size = new System.Drawing.Size(110, 13);
            this.lblCustPageSize.TabIndex = 0;
            this.lblCustPageSize.Text = "Customers Page Size:";
            // 
            // frmAddZalvoviaDataSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(310, 584);
            this.Controls.Add(this.gbxPaging);
            this.Controls.Add(this.gbxCorrespondencePath);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbxTPInterface);
            this.Controls.Add(this.gbxZalvoviaConnection);
            this.Controls.Add(this.gbxDataset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddZalvoviaDataSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zalvovia Web API Dataset";
            this.Load += new System.EventHandler(this.frmAddZalvoviaDataSet_Load);
            this.gbxDataset.ResumeLayout(false);
            this.gbxDataset.PerformLayout();
            this.gbxZalvoviaConnection.ResumeLayout(false);
            this.gbxZalvoviaConnection.PerformLayout();
            this.gbxTPInterface.ResumeLayout(false);
            this.gbxTPInterface.PerformLayout();
            this.gbxCorrespondencePath.ResumeLayout(false);
            this.gbxCorrespondencePath.PerformLayout();
            this.gbxPaging.ResumeLayout(false);
            this.gbxPaging.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbxDataset;
        private System.Windows.Forms.TextBox txtDatasetName;
        private System.Windows.Forms.Label lblDatasetCode;
        private System.Windows.Forms.TextBox txtDatasetCode;
        private System.Windows.Forms.Label lblDatasetName;
        private System.Windows.Forms.GroupBox gbxZalvoviaConnection;
        private System.Windows.Forms.CheckBox chkShowPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblServerName;
        private System.Windows.Forms.ComboBox cboDatabase;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.GroupBox gbxTPInterface;
        private System.Windows.Forms.Label lblPastelPath;
        private System.Windows.Forms.ComboBox cboTPInterface;
        private System.Windows.Forms.Label lblTPInterface;
        private System.Windows.Forms.Button btnFindPastelPath;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.TextBox txtServerName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtPastelPath;
        private System.Windows.Forms.Button btnSetupEvoConnInfo;
        private System.Windows.Forms.ComboBox cboZalvoviaClient;
        private System.Windows.Forms.Label lblZalvoviaClient;
        private System.Windows.Forms.GroupBox gbxCorrespondencePath;
        private System.Windows.Forms.TextBox txtCorrPath;
        private System.Windows.Forms.Button btnFindCorrPath;
        private System.Windows.Forms.GroupBox gbxPaging;
        private System.Windows.Forms.TextBox txtSuppPageSize;
        private System.Windows.Forms.Label lblSupplierPageSize;
        private System.Windows.Forms.TextBox txtCustPageSize;
        private System.Windows.Forms.Label lblCustPageSize;
        private System.Windows.Forms.TextBox txtProspPageSize;
        private System.Windows.Forms.Label lblProspectPageSize;
        private System.Windows.Forms.Button btnSetupXeroConnInfo;
    }
}
