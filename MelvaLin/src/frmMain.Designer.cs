namespace MelvaLin
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnClose = new System.Windows.Forms.Button();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tbpZalvoviaDataSets = new System.Windows.Forms.TabPage();
            this.lvwDataSets = new System.Windows.Forms.ListView();
            this.colID = new System.Windows.Forms.ColumnHeader();
            this.colDSCode = new System.Windows.Forms.ColumnHeader();
            this.colDSName = new System.Windows.Forms.ColumnHeader();
            this.btnDeleteDataset = new System.Windows.Forms.Button();
            this.btnAddDataset = new System.Windows.Forms.Button();
            this.btnEditDataset = new System.Windows.Forms.Button();
            this.tbpUsers = new System.Windows.Forms.TabPage();
            this.btnUserDatasets = new System.Windows.Forms.Button();
            this.lvwUsers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.btnDeleteUser = new System.Windows.Forms.Button();
            this.btnEditUser = new System.Windows.Forms.Button();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.colClientApp = new System.Windows.Forms.ColumnHeader();
            this.tabMain.SuspendLayout();
            this.tbpZalvoviaDataSets.SuspendLayout();
            this.tbpUsers.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(326, 214);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(84, 32);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tbpZalvoviaDataSets);
            this.tabMain.Controls.Add(this.tbpUsers);
            this.tabMain.Location = new System.Drawing.Point(12, 12);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(402, 196);
            this.tabMain.TabIndex = 8;
            // 
            // tbpZalvoviaDataSets
            // 
            this.tbpZalvoviaDataSets.BackColor = System.Drawing.Color.White;
            this.tbpZalvoviaDataSets.Controls.Add(this.lvwDataSets);
            this.tbpZalvoviaDataSets.Controls.Add(this.btnDeleteDataset);
            this.tbpZalvoviaDataSets.Controls.Add(this.btnAddDataset);
            this.tbpZalvoviaDataSets.Controls.Add(this.btnEditDataset);
            this.tbpZalvoviaDataSets.Location = new System.Drawing.Point(4, 22);
            this.tbpZalvoviaDataSets.Name = "tbpZalvoviaDataSets";
            this.tbpZalvoviaDataSets.Padding = new System.Windows.Forms.Padding(3);
            this.tbpZalvoviaDataSets.Size = new System.Drawing.Size(394, 170);
            this.tbpZalvoviaDataSets.TabIndex = 0;
            this.tbpZalvoviaDataSets.Text = "Zalvovia Datasets";
            // 
            // lvwDataSets
            // 
            this.lvwDataSets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colID,
            this.colDSCode,
            this.colDSName,
            this.colClientApp});
            this.lvwDataSets.FullRowSelect = true;
            this.lvwDataSets.GridLines = true;
            this.lvwDataSets.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwDataSets.HideSelection = false;
            this.lvwDataSets.Location = new System.Drawing.Point(70, 9);
            this.lvwDataSets.MultiSelect = false;
            this.lvwDataSets.Name = "lvwDataSets";
            this.lvwDataSets.Size = new System.Drawing.Size(318, 154);
            this.lvwDataSets.TabIndex = 5;
            this.lvwDataSets.UseCompatibleStateImageBehavior = false;
            this.lvwDataSets.View = System.Windows.Forms.View.Details;
            // 
            // colID
            // 
            this.colID.Text = "Id";
            this.colID.Width = 0;
            // 
            // colDSCode
            // 
            this.colDSCode.Text = "Code";
            this.colDSCode.Width = 70;
            // 
            // colDSName
            // 
            this.colDSName.Text = "Dataset Name";
            this.colDSName.Width = 124;
            // 
            // btnDeleteDataset
            // 
            this.btnDeleteDataset.Location = new System.Drawing.Point(3, 69);
            this.btnDeleteDataset.Name = "btnDeleteDataset";
            this.btnDeleteDataset.Size = new System.Drawing.Size(61, 24);
            this.btnDeleteDataset.TabIndex = 4;
            this.btnDeleteDataset.Text = "Delete";
            this.btnDeleteDataset.UseVisualStyleBackColor = true;
            this.btnDeleteDataset.Click += new System.EventHandler(this.btnDeleteDataset_Click);
            // 
            // btnAddDataset
            // 
            this.btnAddDataset.Location = new System.Drawing.Point(3, 9);
            this.btnAddDataset.Name = "btnAddDataset";
            this.btnAddDataset.Size = new System.Drawing.Size(61, 24);
            this.btnAddDataset.TabIndex = 2;
            this.btnAddDataset.Text = "Add";
            this.btnAddDataset.UseVisualStyleBackColor = true;
            this.btnAddDataset.Click += new System.EventHandler(this.btnAddDataset_Click);
            // 
            // btnEditDataset
            // 
            this.btnEditDataset.Location = new System.Drawing.Point(3, 39);
            this.btnEditDataset.Name = "btnEditDataset";
            this.btnEditDataset.Size = new System.Drawing.Size(61, 24);
            this.btnEditDataset.TabIndex = 3;
            this.btnEditDataset.Text = "Edit";
            this.btnEditDataset.UseVisualStyleBackColor = true;
            this.btnEditDataset.Click += new System.EventHandler(this.btnEditDataset_Click);
            // 
            // tbpUsers
            // 
            this.tbpUsers.Controls.Add(this.btnUserDatasets);
            this.tbpUsers.Controls.Add(this.lvwUsers);
            this.tbpUsers.Controls.Add(this.btnDeleteUser);
            this.tbpUsers.Controls.Add(this.btnEditUser);
            this.tbpUsers.Controls.Add(this.btnAddUser);
            this.tbpUsers.Location = new System.Drawing.Point(4, 22);
            this.tbpUsers.Name = "tbpUsers";
            this.tbpUsers.Padding = new System.Windows.Forms.Padding(3);
            this.tbpUsers.Size = new System.Drawing.Size(394, 170);
            this.tbpUsers.TabIndex = 1;
            this.tbpUsers.Text = "Registered Users";
            this.tbpUsers.UseVisualStyleBackColor = true;
            // 
            // btnUserDatasets
            // 
            this.btnUserDatasets.Location = new System.Drawing.Point(3, 99);
            this.btnUserDatasets.Name = "btnUserDatasets";
            this.btnUserDatasets.Size = new System.Drawing.Size(61, 64);
            this.btnUserDatasets.TabIndex = 7;
            this.btnUserDatasets.Text = "User Datasets";
            this.btnUserDatasets.UseVisualStyleBackColor = true;
            this.btnUserDatasets.Click += new System.EventHandler(this.btnUserDatasets_Click);
            // 
            // lvwUsers
            // 
            this.lvwUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvwUsers.FullRowSelect = true;
            this.lvwUsers.GridLines = true;
            this.lvwUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwUsers.HideSelection = false;
            this.lvwUsers.Location = new System.Drawing.Point(70, 9);
            this.lvwUsers.MultiSelect = false;
            this.lvwUsers.Name = "lvwUsers";
            this.lvwUsers.Size = new System.Drawing.Size(318, 154);
            this.lvwUsers.TabIndex = 6;
            this.lvwUsers.UseCompatibleStateImageBehavior = false;
            this.lvwUsers.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Id";
            this.columnHeader1.Width = 0;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 96;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Surname";
            this.columnHeader3.Width = 96;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Client Application";
            this.columnHeader4.Width = 120;
            // 
            // btnDeleteUser
            // 
            this.btnDeleteUser.Location = new System.Drawing.Point(3, 69);
            this.btnDeleteUser.Name = "btnDeleteUser";
            this.btnDeleteUser.Size = new System.Drawing.Size(61, 24);
            this.btnDeleteUser.TabIndex = 5;
            this.btnDeleteUser.Text = "Delete";
            this.btnDeleteUser.UseVisualStyleBackColor = true;
            this.btnDeleteUser.Click += new System.EventHandler(this.btnDeleteUser_Click);
            // 
            // btnEditUser
            // 
            this.btnEditUser.Location = new System.Drawing.Point(3, 39);
            this.btnEditUser.Name = "btnEditUser";
            this.btnEditUser.Size = new System.Drawing.Size(61, 24);
            this.btnEditUser.TabIndex = 4;
            this.btnEditUser.Text = "Edit";
            this.btnEditUser.UseVisualStyleBackColor = true;
            this.btnEditUser.Click += new System.EventHandler(this.btnEditUser_Click);
            // 
            // btnAddUser
            // 
            this.btnAddUser.Location = new System.Drawing.Point(3, 9);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(61, 24);
            this.btnAddUser.TabIndex = 3;
            this.btnAddUser.Text = "Add";
            this.btnAddUser.UseVisualStyleBackColor = true;
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // colClientApp
            // 
            this.colClientApp.Text = "Client Application";
            this.colClientApp.Width = 120;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 257);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zalvovia Web API Configuration Utility";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.tabMain.ResumeLayout(false);
            this.tbpZalvoviaDataSets.ResumeLayout(false);
            this.tbpUsers.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tbpZalvoviaDataSets;
        private System.Windows.Forms.Button btnDeleteDataset;
        private System.Windows.Forms.ListView lvwDataSets;
        private System.Windows.Forms.ColumnHeader colID;
        private System.Windows.Forms.ColumnHeader colDSCode;
        private System.Windows.Forms.ColumnHeader colDSName;
        private System.Windows.Forms.Button btnEditDataset;
        private System.Windows.Forms.Button btnAddDataset;
        private System.Windows.Forms.TabPage tbpUsers;
        private System.Windows.Forms.ListView lvwUsers;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button btnDeleteUser;
        private System.Windows.Forms.Button btnEditUser;
        private System.Windows.Forms.Button btnAddUser;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button btnUserDatasets;
        private System.Windows.Forms.ColumnHeader colClientApp;
    }
}
