namespace MelvaLin.Forms
{
    partial class frmUserDataSets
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
            this.gbxUser = new System.Windows.Forms.GroupBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblSurname = new System.Windows.Forms.Label();
            this.txtSurname = new System.Windows.Forms.TextBox();
            this.lblZalvoviaClient = new System.Windows.Forms.Label();
            this.txtZalvoviaClient = new System.Windows.Forms.TextBox();
            this.lvwDataSets = new System.Windows.Forms.ListView();
            this.colDSCode = new System.Windows.Forms.ColumnHeader();
            this.colDSName = new System.Windows.Forms.ColumnHeader();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbxUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxUser
            // 
            this.gbxUser.Controls.Add(this.lblName);
            this.gbxUser.Controls.Add(this.txtName);
            this.gbxUser.Controls.Add(this.lblSurname);
            this.gbxUser.Controls.Add(this.txtSurname);
            this.gbxUser.Controls.Add(this.lblZalvoviaClient);
            this.gbxUser.Controls.Add(this.txtZalvoviaClient);
            this.gbxUser.Location = new System.Drawing.Point(12, 12);
            this.gbxUser.Name = "gbxUser";
            this.gbxUser.Size = new System.Drawing.Size(318, 104);
            this.gbxUser.TabIndex = 1;
            this.gbxUser.TabStop = false;
            this.gbxUser.Text = "User Detail";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(6, 25);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(104, 22);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(203, 20);
            // 
            // lblSurname
            // 
            this.lblSurname.AutoSize = true;
            this.lblSurname.Location = new System.Drawing.Point(6, 51);
            this.lblSurname.Name = "lblSurname";
            this.lblSurname.Text = "Surname:";
            // 
            // txtSurname
            // 
            this.txtSurname.Location = new System.Drawing.Point(104, 48);
            this.txtSurname.Name = "txtSurname";
            this.txtSurname.ReadOnly = true;
            this.txtSurname.Size = new System.Drawing.Size(203, 20);
            // 
            // lblZalvoviaClient
            // 
            this.lblZalvoviaClient.AutoSize = true;
            this.lblZalvoviaClient.Location = new System.Drawing.Point(6, 77);
            this.lblZalvoviaClient.Name = "lblZalvoviaClient";
            this.lblZalvoviaClient.Text = "Client Application:";
            // 
            // txtZalvoviaClient
            // 
            this.txtZalvoviaClient.Location = new System.Drawing.Point(104, 74);
            this.txtZalvoviaClient.Name = "txtZalvoviaClient";
            this.txtZalvoviaClient.ReadOnly = true;
            this.txtZalvoviaClient.Size = new System.Drawing.Size(203, 20);
            // 
            // lvwDataSets
            // 
            this.lvwDataSets.CheckBoxes = true;
            this.lvwDataSets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDSCode,
            this.colDSName});
            this.lvwDataSets.FullRowSelect = true;
            this.lvwDataSets.GridLines = true;
            this.lvwDataSets.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwDataSets.Location = new System.Drawing.Point(12, 122);
            this.lvwDataSets.MultiSelect = false;
            this.lvwDataSets.Name = "lvwDataSets";
            this.lvwDataSets.Size = new System.Drawing.Size(318, 154);
            this.lvwDataSets.TabIndex = 2;
            this.lvwDataSets.UseCompatibleStateImageBehavior = false;
            this.lvwDataSets.View = System.Windows.Forms.View.Details;
            // 
            // colDSCode
            // 
            this.colDSCode.Text = "Code";
            this.colDSCode.Width = 90;
            // 
            // colDSName
            // 
            this.colDSName.Text = "Dataset Name";
            this.colDSName.Width = 200;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(156, 286);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(84, 32);
            this.btnAccept.TabIndex = 3;
            this.btnAccept.Text = "&Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(246, 286);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 32);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmUserDataSets
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 328);
            this.Controls.Add(this.gbxUser);
            this.Controls.Add(this.lvwDataSets);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUserDataSets";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zalvovia Web API User Datasets";
            this.Load += new System.EventHandler(this.frmUserDataSets_Load);
            this.gbxUser.ResumeLayout(false);
            this.gbxUser.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbxUser;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblSurname;
        private System.Windows.Forms.TextBox txtSurname;
        private System.Windows.Forms.Label lblZalvoviaClient;
        private System.Windows.Forms.TextBox txtZalvoviaClient;
        private System.Windows.Forms.ListView lvwDataSets;
        private System.Windows.Forms.ColumnHeader colDSCode;
        private System.Windows.Forms.ColumnHeader colDSName;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
    }
}
