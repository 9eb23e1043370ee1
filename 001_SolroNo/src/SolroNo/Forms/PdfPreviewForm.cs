/*
 * Shows a PDF one page at a time, lets the user place, drag, resize and remove signature boxes on
 * any page, then captures a signature from a USB signature pad and stamps it into a signed copy of
 * the file at every box. The preview works from a temp copy of the file, while the signed output
 * is written from the original, beside it, with a timestamped suffix. Boxes live in a per-page
 * dictionary and are detached from the preview while their page is not shown. Every page change
 * renders the page, detaches all boxes, then reattaches the new page's boxes. A side panel lists
 * one header per box for jumping to its page. Box positions are saved to and reloaded from the
 * database by file name, and the signed file is also copied to a backup folder when one is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using PdfiumViewer;
using SolroNo.Controls;
using SolroNo.Database;
using SolroNo.Properties;
using SolroNo.Utils;
using wgssSTU;
using File = System.IO.File;

namespace SolroNo.Forms
{
    public class PdfPreviewForm : Form
    {
        /// <summary>
        /// Nominal box size, used only to center a double-clicked box on the pointer.
        /// </summary>
        private const int SignatureFieldWidth = 100;
        private const int SignatureFieldHeight = 30;
        /// <summary>
        /// Signature boxes keyed by zero-based page index. The lists keep every box, shown or not,
        /// and are the only record of boxes on pages other than the current one, so signing and
        /// page changes read from here rather than from the preview's controls.
        /// </summary>
        private readonly Dictionary<int, List<SignatureField>> _signatureFields = new Dictionary<int, List<SignatureField>>();
        /// <summary>
        /// Both are opened on the temp copy, not the original, and hold it open until the form
        /// closes; that is why closing disposes them before deleting the copy.
        /// </summary>
        private readonly PdfiumViewer.PdfDocument _document;
        private readonly PdfReader _reader;
        private readonly string _tempFilePath;
        /// <summary>
        /// Backup folder for signed files; null or empty means no backup copy is made.
        /// </summary>
        private string _backupPath;
        /// <summary>
        /// Zero-based index of the page shown in the preview.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// Drag state is a single pair for the whole form, shared by all boxes: mouse-down on any
        /// box starts a drag and mouse-up on any box ends it.
        /// </summary>
        private Point _dragStartLocation;
        private bool _isDragging;
        private Button btnSign;
        private PictureBox pbPreview;
        private Button btnPrevious;
        private Button btnNext;
        private Label lblPageIndex;
        private Panel pnlHeaders;
        private Button btnAddSignature;
        private MenuStrip menuMain;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem SettingsToolStripMenuItem;
        private Button btnRemoveSignature;
        private IContainer components = null;

        public PdfPreviewForm(string pdfPath)
        {
            PdfPath = pdfPath;
            InitializeComponent();
            InitView();

            //? create ixnetec sign pdf save directory if not exist
            if (!Directory.Exists($"{Path.GetTempPath()}\\IxnetecSignPdfFiles"))
                Directory.CreateDirectory($"{Path.GetTempPath()}\\IxnetecSignPdfFiles");

            // The temp subfolder created above must exist before this call, because the copy is
            // made into it.
            _tempFilePath = FileUtils.CreateTempFileToWorkWith(pdfPath);
            _document = PdfiumViewer.PdfDocument.Load(_tempFilePath);
            _reader = new PdfReader(_tempFilePath);
            _backupPath = SqlHelper.GetBackupPath();
        }

        /// <summary>
        /// The original file. Signed output goes beside it, and its bare file name, without the
        /// folder, keys the saved box positions.
        /// </summary>
        private string PdfPath { get; }
        /// <summary>
        /// These two drive the enabled state of the next and previous buttons.
        /// </summary>
        private bool IsLastPage => _currentPage == _document.PageCount - 1;
        private bool IsFirstPage => _currentPage == 0;

        private void InitView()
        {
            // The header panel scrolls only vertically, because headers stack downward 45 pixels
            // apart.
            pnlHeaders.HorizontalScroll.Enabled = false;
            pnlHeaders.HorizontalScroll.Visible = false;
            pnlHeaders.HorizontalScroll.Maximum = 0;
            pnlHeaders.AutoScroll = true;
        }

        /// <summary>
        /// Renders the current page into the preview and shows a one-based label: index 2 of 5
        /// shows "3 of 5". It also disables next on the last page and previous on the first. Boxes
        /// are not touched here.
        /// </summary>
        private void LoadPagePreview()
        {
            var img = _document.Render(_currentPage, _document.PageSizes[_currentPage].Width,
                                       _document.PageSizes[_currentPage].Height,
                                       false);

            //! set preview photo
            pbPreview.Image = img;
            lblPageIndex.Text = $"{_currentPage + 1} of {_document.PageCount}";

            btnNext.Enabled = !IsLastPage;
            btnPrevious.Enabled = !IsFirstPage;
        }

        /// <summary>
        /// Reattaches the current page's stored boxes to the preview; a page with no entry shows
        /// none. Call this after RemoveCurrentSignatureFields so the old page's boxes are gone.
        /// </summary>
        private void SetSignatureFieldsForCurrentPage()
        {
            if (!_signatureFields.Keys.Contains(_currentPage))
                return;

            foreach (var signatureField in _signatureFields[_currentPage])
            {
                pbPreview.Controls.Add(signatureField);
                signatureField.BringToFront();
            }
        }

        private void RemoveCurrentSignatureFields()
        {
            // Copied to a list first because removing controls while enumerating the live
            // collection would change it mid-loop. The boxes stay in _signatureFields with their
            // positions.
            var fields = pbPreview.Controls.OfType<SignatureField>().ToList();
            foreach (var field in fields)
                pbPreview.Controls.Remove(field);
        }

        private void PdfPreviewForm_Load(object sender, EventArgs e)
        {
            //? load current page
            LoadPagePreview();

            //? draw old signatures from db
            var fileName = Path.GetFileName(PdfPath);
            // Positions are looked up by file name only, so files with the same name in different
            // folders share them.
            var signatureLocationsForFile = SqlHelper.GetSignatureLocationsByFileName(fileName);

            // Each key is a page index and each point a saved top-left corner. AddSignatureField
            // attaches every box to the preview whatever its page, so the two steps below leave
            // only the current page's boxes.
            foreach (var listItem in signatureLocationsForFile)
                foreach (var point in listItem.Value)
                    AddSignatureField(point, listItem.Key);

            RemoveCurrentSignatureFields();
            //? load first page signatures
            SetSignatureFieldsForCurrentPage();
        }

        private void btnAddSignature_Click(object sender, EventArgs e)
        {
            AddSignatureField();
        }

        private void pbPreview_DoubleClick(object sender, EventArgs e)
        {
            // Shifted back by half the nominal size so that a box of that size is centered on the
            // pointer; the cast relies on the double-click arriving with mouse data.
            var mouseLocation = new Point(((MouseEventArgs)e).X - (SignatureFieldWidth / 2),
                                          ((MouseEventArgs)e).Y - (SignatureFieldHeight / 2));
            AddSignatureField(mouseLocation);
        }

        /// <summary>
        /// Creates one box on the given page (the current page by default), clamps it inside that
        /// page's displayed area, wires its events, files it under the page and adds a side-panel
        /// header. A location equal to Point.Empty, including an explicit (0, 0), counts as none
        /// and centers the box in the preview.
        /// </summary>
        private void AddSignatureField(Point location = default, int pageId = -1)
        {
            //! If I didn't specify the pageId set it to current page
            if (pageId == -1)
                pageId = _currentPage;

            //! calculate size of its page's picture in the picturebox, shown or not: LoadPagePreview
            //! renders a page at its size in points, in whole pixels, and the preview zooms it to fit
            var imageWidth = (int)_document.PageSizes[pageId].Width;
            var imageHeight = (int)_document.PageSizes[pageId].Height;
            // Zoom mode scales the page by the larger of the two ratios so it fits both ways. For
            // example, a 612×792 page in the 701×651 preview gives max(0.873, 1.217) = 1.217, so
            // the drag limits are about 503×651.
            var ratio = Math.Max((double)imageWidth / pbPreview.ClientSize.Width,
                                 (double)imageHeight / pbPreview.ClientSize.Height);
            var signatureField = new SignatureField(pbPreview)
            {
                PageId = pageId,
                Parent = pbPreview,
                WidthDragLimit = (int)(imageWidth / ratio),
                HeightDragLimit = (int)(imageHeight / ratio)
            };

            var signatureFieldLocation = location != default
                ? location
                : new Point(
                    (pbPreview.Width - signatureField.Width) / 2,
                    (pbPreview.Height - signatureField.Height) / 2
                );

            //! calculation to make field in middlle only for old signature save
            var left = (int)(signatureField.Parent.Width - signatureField.WidthDragLimit) / 2;
            var top = (int)(signatureField.Parent.Height - signatureField.HeightDragLimit) / 2;

            // Clamp so the box lies within the page. With left at 99 and a 100-pixel-wide box, X
            // may run from 99 up to 502, and a larger X becomes 501.
            if (signatureFieldLocation.X < left)
                signatureFieldLocation.X = left;
            if (signatureFieldLocation.X > pbPreview.Width - left - signatureField.Width)
                signatureFieldLocation.X = pbPreview.Width - left - signatureField.Width - 1;
            if (signatureFieldLocation.Y < top)
                signatureFieldLocation.Y = top;
            if (signatureFieldLocation.Y > pbPreview.Height - top - signatureField.Height)
                signatureFieldLocation.Y = pbPreview.Height - top - signatureField.Height - 1;

            signatureField.Location = signatureFieldLocation;
            // XCoord and YCoord are what signing converts to PDF points, so they must follow every
            // move of the box.
            signatureField.XCoord = signatureField.Left;
            signatureField.YCoord = signatureField.Top;

            pbPreview.Controls.Add(signatureField);
            signatureField.Cursor = Cursors.SizeAll;

            //! initiate delegates
            signatureField.MouseDownEvent = SignatureField_MouseDown;
            signatureField.MouseMoveEvent = SignatureField_MouseMove;
            signatureField.MouseUpEvent = SignatureField_MouseUp;
            signatureField.ResizeEvent = SignatureField_Resize;
            signatureField.RemoveEvent = SignatureField_Remove;
            signatureField.SetOnAllPagesEvent = SignatureField_SetOnAllPages;

            signatureField.BringToFront();

            //! check if there is no signature fields on the pageId given we add an empty list for this page
            if (!_signatureFields.Keys.Contains(pageId))
                _signatureFields.Add(pageId, new List<SignatureField>());

            //? add signature field to populate above
            var fieldsInPage = _signatureFields[pageId];
            fieldsInPage.Add(signatureField);

            // The label numbers the box within its page by the list count after adding. The header
            // stacks below the existing headers at 45-pixel steps, counted before this one is
            // added.
            var signatureHeader = new SignatureHeader(signatureField)
            {
                Id = $"Page {pageId + 1} : {fieldsInPage.Count}",
                Location = new Point(0, pnlHeaders.Controls.Count * 45 + 5),
                MouseClickEvent = SignatureHeader_Click
            };

            pnlHeaders.Controls.Add(signatureHeader);
        }

        /// <summary>
        /// Copies the box's position, not its size, to every page except the current one. Each copy
        /// is clamped to its own page's area and gets its own header.
        /// </summary>
        private void SignatureField_SetOnAllPages(SignatureField sender)
        {
            var locationPosition = new Point(sender.Left, sender.Top);

            for (var i = 0; i < _document.PageCount; i++)
            {
                if (i == _currentPage)
                    continue;

                AddSignatureField(locationPosition, i);
            }
            // AddSignatureField puts every copy on the preview, so show only this page's fields.
            RemoveCurrentSignatureFields();
            SetSignatureFieldsForCurrentPage();
        }

        private void SignatureHeader_Click(SignatureHeader sender)
        {
            // Jumps to the box's page, using the same render, detach, reattach order as the page
            // buttons.
            _currentPage = sender.SignatureField.PageId;
            LoadPagePreview();
            RemoveCurrentSignatureFields();
            SetSignatureFieldsForCurrentPage();
        }

        /// <summary>
        /// Drops the box from its page list, the preview and the side panel, then restacks the
        /// remaining headers at 45-pixel steps so no gap is left; header labels keep their numbers.
        /// </summary>
        private void SignatureField_Remove(SignatureField sender)
        {
            // The field is taken out of its own page's list.
            _signatureFields[sender.PageId].Remove(sender);
            pbPreview.Controls.Remove(sender);

            // The cast assumes the panel holds only headers.
            var header = pnlHeaders.Controls.Cast<SignatureHeader>().FirstOrDefault(h => h.SignatureField == sender);
            Debug.Assert(header != null, nameof(header) + " != null");
            pnlHeaders.Controls.Remove(header);

            var headersList = pnlHeaders.Controls.Cast<SignatureHeader>().ToList();
            for (var i = 0; i < headersList.Count; i++) headersList[i].Location = new Point(0, i * 45 + 5);
        }

        /// <summary>
        /// After a successful signature, opens the new signed file with its associated program and
        /// closes the form, which deletes the temp copy. On failure or cancel the form stays open.
        /// </summary>
        private void btnSign_Click(object sender, EventArgs e)
        {
            if (!SignWithIxnetecDevice())
                return;

            // signedFileName is set inside SignWithIxnetecDevice, so it is only valid after a
            // successful sign.
            var newFileName = Path.ChangeExtension(PdfPath, null) + signedFileName;
            var process = new Process
            {
                EnableRaisingEvents = false,
                StartInfo = { FileName = newFileName }
            };
            // Mono cannot shell-execute a document, so on Unix xdg-open opens it.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                process.StartInfo = new ProcessStartInfo("xdg-open", $"\"{newFileName}\"") { UseShellExecute = false };
            process.Start();

            Close();
        }

        public string signedFileName { get; set; }

        /// <summary>
        /// Captures a signature on the first attached pad and stamps a copy of the image at every
        /// box on every page into a new timestamped file beside the original. Returns false when no
        /// pad is attached, no signature is produced, or any step throws; a message is shown in the
        /// first and last cases. With no boxes, a signed copy is still written with nothing
        /// stamped.
        /// </summary>
        private bool SignWithIxnetecDevice()
        {
            //! the pad's devices come from the wgssSTU stand-in, made directly
            var devices = new UsbDevices();

            if (devices.Count == 0)
            {
                MessageBox.Show(Resources.no_stu_devices_attached);
                return false;
            }

            SignatureForm signatureForm = null;
            // Declared outside the try so the finally block can delete every temp image created,
            // also after an exception or an early return.
            var signatureInfos = new List<SignatureInfo>();
            try
            {
                var device = devices[0];

                signatureForm = new SignatureForm(device);
                signatureForm.ShowDialog();

                // A null file means the signature dialog produced no signature.
                var signatureFile = signatureForm.SignatureFile;
                if (signatureFile == null)
                    return false;

                var pdfSignatureLocationInfo = new List<SignatureLocationInfo>();

                foreach (var item in _signatureFields)
                {
                    var pageIndex = item.Key;
                    var signatureLocationInPage = item.Value;
                    foreach (var location in signatureLocationInPage)
                    {
                        // Saved in preview pixels with the box's own page index, so the boxes can
                        // be reloaded later.
                        pdfSignatureLocationInfo.Add(new SignatureLocationInfo(
                                                         location.Top,
                                                         location.Left,
                                                         pageIndex,
                                                         location.Width,
                                                         location.Height
                        ));

                        //! create signatures on new places
                        //! decieded to replace sign in every place at page level cause i have multi page control
                        // Points per preview pixel of the field's own page, whose preview size is the
                        // field's drag limits; a letter page 503 pixels wide gives 612/503 = 1.217.
                        var imgToPdfWFactor = _document.PageSizes[pageIndex].Width / location.WidthDragLimit;
                        var imgToPdfHFactor = _document.PageSizes[pageIndex].Height / location.HeightDragLimit;
                        var pdfX = location.XCoord * imgToPdfWFactor;
                        // PDF y grows upward from the page bottom while preview y grows downward,
                        // so the top offset is flipped against page height. For example, on a
                        // 792-point page with YCoord 100 and factor 1.2, height 30 gives 792 - 120
                        // - 36 = 636.
                        var pdfY = _document.PageSizes[pageIndex].Height - (location.YCoord * imgToPdfHFactor) -
                                   location.Height * imgToPdfHFactor;

                        //! create multiple temp files for every page
                        var signTempFileName =
                            $"{Path.GetTempPath()}\\IxnetecSignPdfFiles\\{System.Guid.NewGuid()}";
                        // Each box gets its own copy of the signature image under a fresh GUID
                        // name, which the finally block deletes.
                        File.Copy(signatureFile, signTempFileName);

                        //! update array as struct
                        signatureInfos.Add(new SignatureInfo(pdfX, pdfY,
                                                             location.Width * imgToPdfWFactor,
                                                             location.Height * imgToPdfHFactor, signTempFileName,
                                                             pageIndex + 1));
                    }
                }

                // Timestamp to the second with 24-hour hours, so two signs in the same second
                // produce the same name.
                signedFileName = $"_Signed_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.pdf";
                // Only the extension, in any case, gives way to the signed ending.
                var newFileName = Path.ChangeExtension(PdfPath, null) + signedFileName;

                // Stamps onto the original file, not the temp copy used for the preview, and
                // writes the result under the new name.
                FileUtils.InsertImageToPdf(
                    PdfPath,
                    newFileName,
                    signatureInfos
                );

                var fileName = Path.GetFileName(PdfPath);
                // Positions are saved only after the stamped file is written, so a stamp that
                // throws leaves the saved positions as they were.
                SqlHelper.SaveSignatureLocations(fileName, pdfSignatureLocationInfo);

                // The backup copy overwrites any file of the same name in that folder.
                if (!string.IsNullOrEmpty(_backupPath))
                    File.Copy(newFileName, Path.Combine(_backupPath, Path.GetFileName(newFileName)), true);

                //! get new data resulted from new signature
                var penData = signatureForm.GetPenData();
                if (penData != null)
                {
                    var info = signatureForm.GetInformation();
                    var cap = signatureForm.GetCapability();
                }

                return true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                return false;
            }
            finally
            {
                // Runs on every exit path: the signature dialog is disposed and every temp image
                // listed so far is deleted.
                signatureForm?.Dispose();
                //! clear temp files
                foreach (var item in signatureInfos)
                    File.Delete(item.SignatureTempFile);
            }
        }

        /// <summary>
        /// Returns the path unchanged if no file exists there. Otherwise it returns the first free
        /// name in the same folder of the form "name N.ext", counting N from 1: "a.pdf", then "a
        /// 1.pdf", then "a 2.pdf".
        /// </summary>
        public FileInfo MakeUnique(string path)
        {
            var dir = Path.GetDirectoryName(path);
            var fileName = Path.GetFileNameWithoutExtension(path);
            var fileExt = Path.GetExtension(path);
            for(var i = 1; ; ++i)
            {
                if(!File.Exists(path))
                    return new FileInfo(path);
                path = Path.Combine(dir, fileName + " " + i + fileExt);
            }
        }
        
        /// <summary>
        /// The page buttons step the index and then follow the render, detach, reattach order.
        /// LoadPagePreview disables each button at its end of the document, which the asserts rely
        /// on.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            Debug.Assert(!IsFirstPage);
            _currentPage--;
            LoadPagePreview();
            RemoveCurrentSignatureFields();
            SetSignatureFieldsForCurrentPage();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            Debug.Assert(!IsLastPage);
            _currentPage++;
            LoadPagePreview();
            RemoveCurrentSignatureFields();
            SetSignatureFieldsForCurrentPage();
        }

        /// <summary>
        /// Releases the Pdfium document and the PDF reader before deleting the temp copy, since
        /// both hold it open. Any error is shown rather than thrown, so the form still closes.
        /// </summary>
        private void PdfPreviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                _document.Dispose();
                _reader.Close();
                File.Delete(_tempFilePath);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void SettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var form = new SettingsForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                    _backupPath = form.BackupPath;
            }
            // Whatever the dialog returns, the path is then read again from the database, and that
            // value is the one kept.
            _backupPath = SqlHelper.GetBackupPath();
        }

        /// <summary>
        /// The sender is the resize grip inside a box. The box's new size is the grip's offset plus
        /// the pointer's position within the grip, so the box's bottom-right corner follows the
        /// pointer. Size is not bounded by the page here.
        /// </summary>
        private void SignatureField_Resize(object sender, MouseEventArgs e)
        {
            var grip = sender as PictureBox;
            Debug.Assert(grip != null, nameof(grip) + " != null");
            var signatureField = grip.Parent as SignatureField;
            Debug.Assert(signatureField != null, nameof(signatureField) + " != null");
            signatureField.Width = grip.Left + e.X;
            signatureField.Height = grip.Top + e.Y;
        }

        private void SignatureField_MouseUp(object sender, MouseEventArgs e)
        {
            _isDragging = false;
        }

        /// <summary>
        /// Moves the box by the pointer's shift since mouse-down, measured in the box's own
        /// coordinates, so the grab point stays under the pointer.
        /// </summary>
        private void SignatureField_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_isDragging)
                return;

            var signatureField = sender as SignatureField;
            Debug.Assert(signatureField != null, nameof(signatureField) + " != null");

            //! calculation of off limit property
            var left = (int)(signatureField.Parent.Width - signatureField.WidthDragLimit) / 2;
            var top = (int)(signatureField.Parent.Height - signatureField.HeightDragLimit) / 2;

            var offLeft = signatureField.Left + e.X - _dragStartLocation.X < left;
            var offTop = signatureField.Top + e.Y - _dragStartLocation.Y < top;
            var offRight = signatureField.Left + e.X - _dragStartLocation.X >
                           signatureField.WidthDragLimit - signatureField.Width + left;
            var offBottom = signatureField.Top + e.Y - _dragStartLocation.Y >
                            signatureField.HeightDragLimit - signatureField.Height + top;



            // An axis that would leave its range does not move at all for this event rather than
            // stopping at the edge, so a fast drag can halt short of it.
            if (!offLeft && !offRight)
                signatureField.Left += e.X - _dragStartLocation.X;
            if (!offBottom && !offTop)
                signatureField.Top += e.Y - _dragStartLocation.Y;

            // Keeps the signing coordinates in step with the dragged position.
            signatureField.XCoord = signatureField.Left;
            signatureField.YCoord = signatureField.Top;
        }

        private void SignatureField_MouseDown(object sender, MouseEventArgs e)
        {
            _isDragging = true;
            _dragStartLocation = e.Location;
        }

        /// <summary>
        /// Empties every page list but keeps the page keys, then detaches the shown boxes and
        /// removes all headers. Positions saved in the database are not touched here.
        /// </summary>
        private void btnRemoveSignature_Click(object sender, EventArgs e)
        {
            foreach (var listItems in _signatureFields.Values)
            for (var i = listItems.Count - 1; i >= 0; i--)
                listItems.RemoveAt(i);

            RemoveCurrentSignatureFields();
            pnlHeaders.Controls.Clear();
        }

        /// <summary>
        /// Position and size in PDF points, with a bottom-left origin. PageNumber is 1-based.
        /// </summary>
        internal struct SignatureInfo
        {
            public SignatureInfo(float xCoord, float yCoord, float width, float height, string signatureTempFile,
                int pageNumber)
            {
                SignatureTempFile = signatureTempFile;
                PageNumber = pageNumber;
                Width = width;
                Height = height;
                XCoord = xCoord;
                YCoord = yCoord;
            }

            internal string SignatureTempFile { get; }
            internal int PageNumber { get; }
            internal float XCoord { get; }
            internal float YCoord { get; }
            internal float Width { get; }
            internal float Height { get; }
        }

        /// <summary>
        /// Position and size in preview pixels as saved to the database, with the zero-based page
        /// index.
        /// </summary>
        internal struct SignatureLocationInfo
        {
            public SignatureLocationInfo(float top, float left, int pageIndex, float width, float height)
            {
                Top = top;
                Left = left;
                PageIndex = pageIndex;
                Width = width;
                Height = height;
            }

            internal float Top { get; }
            internal float Left { get; }
            internal int PageIndex { get; }
            internal float Width { get; }
            internal float Height { get; }
        }

        #region Designer

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnSign = new Button();
            pbPreview = new PictureBox();
            btnPrevious = new Button();
            btnNext = new Button();
            lblPageIndex = new Label();
            pnlHeaders = new Panel();
            btnAddSignature = new Button();
            menuMain = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            SettingsToolStripMenuItem = new ToolStripMenuItem();
            btnRemoveSignature = new Button();
            ((ISupportInitialize)pbPreview).BeginInit();
            menuMain.SuspendLayout();
            SuspendLayout();

            // 
            // btnSign
            // 
            btnSign.Location = new Point(921, 341);
            btnSign.Name = "btnSign";
            btnSign.Size = new Size(75, 23);
            btnSign.TabIndex = 0;
            btnSign.Text = "Sign";
            btnSign.UseVisualStyleBackColor = true;
            btnSign.Click += btnSign_Click;

            // 
            // pbPreview
            // 
            pbPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pbPreview.BackColor = Color.Silver;
            pbPreview.BackgroundImageLayout = ImageLayout.Center;
            pbPreview.Location = new Point(214, 38);
            pbPreview.Name = "pbPreview";
            pbPreview.Size = new Size(701, 651);
            pbPreview.SizeMode = PictureBoxSizeMode.Zoom;
            pbPreview.TabIndex = 1;
            pbPreview.TabStop = false;
            pbPreview.DoubleClick += pbPreview_DoubleClick;

            // 
            // btnPrevious
            // 
            btnPrevious.Enabled = false;
            btnPrevious.Location = new Point(392, 695);
            btnPrevious.Name = "btnPrevious";
            btnPrevious.Size = new Size(45, 23);
            btnPrevious.TabIndex = 4;
            btnPrevious.Text = "<";
            btnPrevious.UseVisualStyleBackColor = true;
            btnPrevious.Click += btnPrevious_Click;

            // 
            // btnNext
            // 
            btnNext.Location = new Point(596, 695);
            btnNext.Name = "btnNext";
            btnNext.Size = new Size(45, 23);
            btnNext.TabIndex = 3;
            btnNext.Text = ">";
            btnNext.UseVisualStyleBackColor = true;
            btnNext.Click += btnNext_Click;

            // 
            // lblPageIndex
            // 
            lblPageIndex.AutoSize = true;
            lblPageIndex.Location = new Point(502, 700);
            lblPageIndex.Name = "lblPageIndex";
            lblPageIndex.Size = new Size(61, 13);
            lblPageIndex.TabIndex = 5;
            lblPageIndex.Text = "Page Index";

            // 
            // pnlHeaders
            // 
            pnlHeaders.BorderStyle = BorderStyle.FixedSingle;
            pnlHeaders.Location = new Point(12, 132);
            pnlHeaders.Name = "pnlHeaders";
            pnlHeaders.Size = new Size(196, 557);
            pnlHeaders.TabIndex = 6;

            // 
            // btnAddSignature
            // 
            btnAddSignature.Location = new Point(12, 38);
            btnAddSignature.Name = "btnAddSignature";
            btnAddSignature.Size = new Size(196, 41);
            btnAddSignature.TabIndex = 0;
            btnAddSignature.Text = "Add signature";
            btnAddSignature.UseVisualStyleBackColor = true;
            btnAddSignature.Click += btnAddSignature_Click;

            // 
            // menuMain
            // 
            menuMain.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem });
            menuMain.Location = new Point(0, 0);
            menuMain.Name = "menuMain";
            menuMain.Size = new Size(1008, 24);
            menuMain.TabIndex = 7;
            menuMain.Text = "menuStrip1";

            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { SettingsToolStripMenuItem });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new Size(37, 20);
            fileToolStripMenuItem.Text = "File";

            // 
            // SettingsToolStripMenuItem
            // 
            SettingsToolStripMenuItem.Name = "SettingsToolStripMenuItem";
            SettingsToolStripMenuItem.Size = new Size(116, 22);
            SettingsToolStripMenuItem.Text = "Settings";
            SettingsToolStripMenuItem.Click += SettingsToolStripMenuItem_Click;

            // 
            // btnRemoveSignature
            // 
            btnRemoveSignature.Location = new Point(12, 85);
            btnRemoveSignature.Name = "btnRemoveSignature";
            btnRemoveSignature.Size = new Size(196, 41);
            btnRemoveSignature.TabIndex = 9;
            btnRemoveSignature.Text = "Remove signatures";
            btnRemoveSignature.UseVisualStyleBackColor = true;
            btnRemoveSignature.Click += btnRemoveSignature_Click;

            // 
            // PdfPreviewForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1008, 730);
            Controls.Add(btnRemoveSignature);
            Controls.Add(btnAddSignature);
            Controls.Add(pnlHeaders);
            Controls.Add(lblPageIndex);
            Controls.Add(btnPrevious);
            Controls.Add(btnNext);
            Controls.Add(pbPreview);
            Controls.Add(btnSign);
            Controls.Add(menuMain);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MainMenuStrip = menuMain;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PdfPreviewForm";
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += PdfPreviewForm_FormClosing;
            Load += PdfPreviewForm_Load;
            ((ISupportInitialize)pbPreview).EndInit();
            menuMain.ResumeLayout(false);
            menuMain.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
