using System.ComponentModel;
using System.Windows.Forms;

namespace SolroNo.Controls {
    partial class SignatureHeader {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblId = new Label();
            this.SuspendLayout();
            // 
            // lblId
            // 
            this.lblId.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblId.Location = new System.Drawing.Point(0, 0);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(194, 38);
            this.lblId.TabIndex = 0;
            this.lblId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblId.Click += new System.EventHandler(this.lblId_Click);
            // 
            // SignatureHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblId);
            this.Name = "SignatureHeader";
            this.Size = new System.Drawing.Size(194, 38);
            this.Click += new System.EventHandler(this.SignatureHeader_Click);
            this.ResumeLayout(false);

        }

        #endregion

        private Label lblId;
    }
}
