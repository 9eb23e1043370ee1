using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolroNo.Controls {
    partial class SignatureField {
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
            this.pbResize = new PictureBox();
            this.lblCoords = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbResize)).BeginInit();
            this.SuspendLayout();
            // 
            // pbResize
            // 
            this.pbResize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbResize.BackColor = System.Drawing.Color.White;
            this.pbResize.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.pbResize.Location = new System.Drawing.Point(84, 19);
            this.pbResize.Name = "pbResize";
            this.pbResize.Size = new System.Drawing.Size(15, 10);
            this.pbResize.TabIndex = 2;
            this.pbResize.TabStop = false;
            this.pbResize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbResize_MouseDown);
            this.pbResize.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbResize_MouseMove);
            this.pbResize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbResize_MouseUp);
            // 
            // lblCoords
            // 
            this.lblCoords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCoords.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCoords.Location = new System.Drawing.Point(-1, -1);
            this.lblCoords.Name = "lblCoords";
            this.lblCoords.Size = new System.Drawing.Size(102, 17);
            this.lblCoords.TabIndex = 3;
            this.lblCoords.Text = "Coords";
            this.lblCoords.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCoords.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblCoords_MouseDown);
            this.lblCoords.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblCoords_MouseMove);
            this.lblCoords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblCoords_MouseUp);
            // 
            // SignatureField
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblCoords);
            this.Controls.Add(this.pbResize);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(300, 100);
            this.MinimumSize = new System.Drawing.Size(100, 30);
            this.Name = "SignatureField";
            this.Size = new System.Drawing.Size(100, 30);
            this.Load += new System.EventHandler(this.SignatureField_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SignatureField_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SignatureField_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SignatureField_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.pbResize)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion


        private PictureBox pbResize;
        private Label lblCoords;
    }
}
