using System.Windows.Forms;

namespace SolroNo.Controls {
    public partial class SignatureHeader : UserControl {
        /// <summary>
        /// A clickable header tied to one field, which is assigned before the controls are created.
        /// </summary>
        public SignatureHeader(SignatureField signatureField) {
            this.SignatureField = signatureField;
            InitializeComponent();
        }

        public SignatureField SignatureField { get; }

        private string _id;

        public string Id {
            get => _id;
            set {
                _id = value;
                // The label shows the value as set.
                lblId.Text = this.Id;
            }
        }

        private void lblId_Click(object sender, System.EventArgs e) {
            MouseClickEvent(this);
        }

        private void SignatureHeader_Click(object sender, System.EventArgs e) {
            MouseClickEvent(this);
        }

        /// <summary>
        /// Must be assigned before any click. Clicks on the label and on the background both invoke
        /// it.
        /// </summary>
        public MouseDelegate MouseClickEvent;

        public delegate void MouseDelegate(SignatureHeader sender);
    }
}
