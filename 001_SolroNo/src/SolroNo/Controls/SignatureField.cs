using System;
using System.Windows.Forms;

namespace SolroNo.Controls {
    public partial class SignatureField : UserControl {
        /// <summary>
        /// The picture box the field sits on. Its size and the drag limits set the coordinate
        /// origin.
        /// </summary>
        readonly PictureBox _parentObject;
        bool _mouseClicked = false;
        private int _xCoord = 0;
        private int _yCoord = 0;

        public SignatureField(PictureBox parentObject) {
            _parentObject = parentObject;
            InitializeComponent();
        }

        private void pbResize_MouseDown(object sender, MouseEventArgs e) {
            // Resizing happens only while the grip is pressed, and the grip's MouseUp ends it.
            _mouseClicked = true;
        }

        public float WidthDragLimit { get; set; }

        public float HeightDragLimit { get; set; }

        /// <summary>
        /// The stored value is relative to the parent. The getter subtracts half the gap between
        /// parent width and WidthDragLimit. Example: parent 800, limit 600, stored 150 gives 150 -
        /// 100 = 50.
        /// </summary>
        public int XCoord {
            get => _xCoord - (int)((_parentObject.Width - WidthDragLimit) / 2);
            set {
                // The setter takes the parent-relative value, but the label shows the shifted one.
                // Both setters refresh both numbers.
                _xCoord = value;
                lblCoords.Text = $"{_xCoord - (int)((_parentObject.Width - WidthDragLimit) / 2)} : {_yCoord - (int)((_parentObject.Height - HeightDragLimit) / 2)} ";
            }
        }

        public int YCoord {
            get => _yCoord - (int)((_parentObject.Height - HeightDragLimit) / 2);
            set {
                _yCoord = value;
                lblCoords.Text = $"{_xCoord - (int)((_parentObject.Width - WidthDragLimit) / 2)} : {_yCoord - (int)((_parentObject.Height - HeightDragLimit) / 2)} ";
            }
        }

        public int PageId { get; set; }

        /// <summary>
        /// Each handler must be assigned before events arrive, because invoking an unassigned
        /// delegate throws.
        /// </summary>
        public MouseDelegate MouseDownEvent;
        public MouseDelegate MouseUpEvent;
        public MouseDelegate MouseMoveEvent;
        public ResizeDelegate ResizeEvent;
        public RemoveDelegate RemoveEvent;
        public SetOnAllPagesDelegate SetOnAllPagesEvent;

        private void pbResize_MouseMove(object sender, MouseEventArgs e) {
            if(_mouseClicked == false) { return; }
            // The sender here is the grip, not the field.
            this.ResizeEvent(sender, e);
        }

        private void pbResize_MouseUp(object sender, MouseEventArgs e) {
            _mouseClicked = false;
        }

        private void SignatureField_Load(object sender, EventArgs e) {
            // Built on Load, with Remove listed before Set on all pages.
            ContextMenu m = new ContextMenu();

            MenuItem setOnAllPages = new MenuItem("Set on all pages");
            MenuItem remove = new MenuItem("Remove");

            remove.Click += new EventHandler(this.RemoveMenuItem_Click);
            setOnAllPages.Click += new EventHandler(this.SetOnAllPagesItem_Click);

            m.MenuItems.Add(remove);
            m.MenuItems.Add(setOnAllPages);

            this.ContextMenu = m;
        }

        private void SetOnAllPagesItem_Click(object sender, EventArgs e) {
            this.SetOnAllPagesEvent(this);
        }

        private void RemoveMenuItem_Click(object sender, EventArgs e) {
            this.RemoveEvent(this);
        }

        /// <summary>
        /// The label covers the top strip, so its mouse events are forwarded with the field as
        /// sender.
        /// </summary>
        private void lblCoords_MouseDown(object sender, MouseEventArgs e) {
            this.MouseDownEvent(this, e);
        }

        private void lblCoords_MouseMove(object sender, MouseEventArgs e) {
            this.MouseMoveEvent(this, e);
        }

        private void lblCoords_MouseUp(object sender, MouseEventArgs e) {
            this.MouseUpEvent(this, e);
        }

        private void SignatureField_MouseUp(object sender, MouseEventArgs e) {
            this.MouseUpEvent(this, e);
        }

        private void SignatureField_MouseMove(object sender, MouseEventArgs e) {
            this.MouseMoveEvent(this, e);
        }

        private void SignatureField_MouseDown(object sender, MouseEventArgs e) {
            this.MouseDownEvent(this, e);
        }

        public delegate void MouseDelegate(object sender, MouseEventArgs e);
        public delegate void ResizeDelegate(object sender, MouseEventArgs e);
        public delegate void RemoveDelegate(SignatureField sender);
        public delegate void SetOnAllPagesDelegate(SignatureField sender);
    }
}
