using System;
using System.Drawing;
using System.Windows.Forms;
using wgssSTU;

namespace SolroNo.Forms {
    public partial class SignatureForm {
        /// <summary>
        /// A button drawn on the pad, with Bounds in pad screen pixels.
        /// </summary>
        struct Button {
            public Rectangle Bounds;
            public string Text;
            public EventHandler Click;

            public void PerformClick() {
                // Click must be set. The sender is a boxed copy of the struct, and the EventArgs
                // are null.
                this.Click(this, null);
            }
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent() {
            this.SuspendLayout();

            this.ClientSize = new Size(284, 261);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignatureForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Signature";
            this.FormClosed += new FormClosedEventHandler(this.SignatureForm_FormClosed);
            this.Paint += new PaintEventHandler(this.SignatureForm_Paint);
            this.MouseClick += SignatureForm_MouseClick;
            this.ResumeLayout(false);
        }

    }
}
