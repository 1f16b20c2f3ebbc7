namespace MelvaLin.Forms
{
    partial class frmAddZalvoviaAPIUser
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
            this.lblDeviceID = new System.Windows.Forms.Label();
            this.txtDeviceID = new System.Windows.Forms.TextBox();
            this.lblZalvoviaClient = new System.Windows.Forms.Label();
            this.cboZalvoviaClient = new System.Windows.Forms.ComboBox();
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
            this.gbxUser.Controls.Add(this.lblDeviceID);
            this.gbxUser.Controls.Add(this.txtDeviceID);
            this.gbxUser.Controls.Add(this.lblZalvoviaClient);
            this.gbxUser.Controls.Add(this.cboZalvoviaClient);
            this.gbxUser.Location = new System.Drawing.Point(12, 12);
            this.gbxUser.Name = "gbxUser";
            this.gbxUser.Size = new System.Drawing.Size(286, 130);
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
            this.txtName.Size = new System.Drawing.Size(171, 20);
            this.txtName.TabIndex = 2;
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
            this.txtSurname.Size = new System.Drawing.Size(171, 20);
            this.txtSurname.TabIndex = 3;
            // 
            // lblDeviceID
            // 
            this.lblDeviceID.AutoSize = true;
            this.lblDeviceID.Location = new System.Drawing.Point(6, 77);
            this.lblDeviceID.Name = "lblDeviceID";
            this.lblDeviceID.Text = "Device ID:";
            // 
            // txtDeviceID
            // 
            this.txtDeviceID.Location = new System.Drawing.Point(104, 74);
            this.txtDeviceID.Name = "txtDeviceID";
            this.txtDeviceID.Size = new System.Drawing.Size(171, 20);
            this.txtDeviceID.TabIndex = 4;
            // 
            // lblZalvoviaClient
            // 
            this.lblZalvoviaClient.AutoSize = true;
            this.lblZalvoviaClient.Location = new System.Drawing.Point(6, 103);
            this.lblZalvoviaClient.Name = "lblZalvoviaClient";
            this.lblZalvoviaClient.Text = "Client Application:";
            // 
            // cboZalvoviaClient
            // 
            this.cboZalvoviaClient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboZalvoviaClient.Location = new System.Drawing.Point(104, 100);
            this.cboZalvoviaClient.Name = "cboZalvoviaClient";
            this.cboZalvoviaClient.Size = new System.Drawing.Size(171, 21);
            this.cboZalvoviaClient.TabIndex = 5;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(125, 152);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(84, 32);
            this.btnAccept.TabIndex = 6;
            this.btnAccept.Text = "&Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(215, 152);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 32);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmAddZalvoviaAPIUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(310, 194);
            this.Controls.Add(this.gbxUser);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddZalvoviaAPIUser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Zalvovia Web API User";
            this.Load += new System.EventHandler(this.frmAddZalvoviaAPIUser_Load);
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
        private System.Windows.Forms.Label lblDeviceID;
        private System.Windows.Forms.TextBox txtDeviceID;
        private System.Windows.Forms.Label lblZalvoviaClient;
        private System.Windows.Forms.ComboBox cboZalvoviaClient;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
    }
}
