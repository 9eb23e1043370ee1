using System;
using System.Windows.Forms;

using SolroNo.Database;

namespace SolroNo.Forms {
    /// <summary>
    /// Dialog for the backup folder. The path is written to the Config table only when Save is
    /// clicked.
    /// </summary>
    public class SettingsForm : Form {
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblBackupDirectory;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnDots;
        private System.ComponentModel.IContainer components = null;

        public SettingsForm() {
            InitializeComponent();
            // GetBackupPath returns null when no Backup row exists, which leaves the box empty.
            this.txtPath.Text = SqlHelper.GetBackupPath();
        }

        public string BackupPath { get; private set; }

        private void btnSave_Click(object sender, EventArgs e) {
            // Disabled before the database write. Setting DialogResult then ends a modal dialog.
            this.btnSave.Enabled = false;

            SqlHelper.SetBackupPath(this.txtPath.Text);
            // BackupPath is set only here, so after Cancel it stays null.
            this.BackupPath = this.txtPath.Text;

            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnDots_Click(object sender, EventArgs e) {
            using(FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()) {
                // Cancelling the folder picker keeps the current text.
                if(folderBrowserDialog.ShowDialog() != DialogResult.OK) return;

                this.txtPath.Text = folderBrowserDialog.SelectedPath;
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblBackupDirectory = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnDots = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(12, 311);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(105, 33);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(352, 311);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(105, 33);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblBackupDirectory
            // 
            this.lblBackupDirectory.AutoSize = true;
            this.lblBackupDirectory.Location = new System.Drawing.Point(30, 88);
            this.lblBackupDirectory.Name = "lblBackupDirectory";
            this.lblBackupDirectory.Size = new System.Drawing.Size(87, 13);
            this.lblBackupDirectory.TabIndex = 2;
            this.lblBackupDirectory.Text = "Backup directory";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(135, 81);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(259, 20);
            this.txtPath.TabIndex = 3;
            // 
            // btnDots
            // 
            this.btnDots.Location = new System.Drawing.Point(400, 79);
            this.btnDots.Name = "btnDots";
            this.btnDots.Size = new System.Drawing.Size(57, 23);
            this.btnDots.TabIndex = 4;
            this.btnDots.Text = "...";
            this.btnDots.UseVisualStyleBackColor = true;
            this.btnDots.Click += new System.EventHandler(this.btnDots_Click);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 356);
            this.Controls.Add(this.btnDots);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.lblBackupDirectory);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SettingsForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
