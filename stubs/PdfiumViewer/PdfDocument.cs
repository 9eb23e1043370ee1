// Stand-in for PdfiumViewer's PdfDocument, which is not served here: only the members that
// PdfPreviewForm calls, rendering for real through PDFium (package bblanchon.PDFium.Linux).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace PdfiumViewer
{
    public class PdfDocument : IDisposable
    {
        private const int FPDFBitmap_BGRA = 4;
        private const int FPDF_ANNOT = 0x01;
        private const int FPDF_PRINTING = 0x800;

        private IntPtr _document;

        static PdfDocument()
        {
            FPDF_InitLibrary();
        }

        private PdfDocument(IntPtr document)
        {
            _document = document;
            var sizes = new List<SizeF>();
            var pageCount = FPDF_GetPageCount(document);
            for (var i = 0; i < pageCount; i++)
            {
                FPDF_GetPageSizeByIndex(document, i, out var width, out var height);
                sizes.Add(new SizeF((float)width, (float)height));
            }
            PageSizes = sizes.AsReadOnly();
        }

        public int PageCount => PageSizes.Count;

        /// <summary>
        /// The size of each page in points.
        /// </summary>
        public IList<SizeF> PageSizes { get; }

        public static PdfDocument Load(string path)
        {
            var document = FPDF_LoadDocument(path, null);
            if (document == IntPtr.Zero)
                throw new IOException($"PDFium cannot load {path} (error {FPDF_GetLastError()})");
            return new PdfDocument(document);
        }

        /// <summary>
        /// Draws the page on white at width x height pixels.
        /// </summary>
        public Image Render(int page, float width, float height, bool forPrinting)
        {
            // PdfiumViewer's own Render with these argument types reads the two floats as dots per
            // inch and sizes the image from the page. This stub takes them as the image's pixel
            // width and height.
            var image = new Bitmap((int)width, (int)height, PixelFormat.Format32bppArgb);
            var data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite,
                                      PixelFormat.Format32bppArgb);
            var bitmap = FPDFBitmap_CreateEx(data.Width, data.Height, FPDFBitmap_BGRA, data.Scan0, data.Stride);
            FPDFBitmap_FillRect(bitmap, 0, 0, data.Width, data.Height, 0xFFFFFFFF);
            var pdfPage = FPDF_LoadPage(_document, page);
            FPDF_RenderPageBitmap(bitmap, pdfPage, 0, 0, data.Width, data.Height, 0,
                                  FPDF_ANNOT | (forPrinting ? FPDF_PRINTING : 0));
            FPDF_ClosePage(pdfPage);
            FPDFBitmap_Destroy(bitmap);
            image.UnlockBits(data);
            return image;
        }

        public void Dispose()
        {
            if (_document == IntPtr.Zero)
                return;
            FPDF_CloseDocument(_document);
            _document = IntPtr.Zero;
        }

        [DllImport("pdfium")]
        private static extern void FPDF_InitLibrary();

        [DllImport("pdfium")]
        private static extern IntPtr FPDF_LoadDocument([MarshalAs(UnmanagedType.LPStr)] string path, string password);

        [DllImport("pdfium")]
        private static extern uint FPDF_GetLastError();

        [DllImport("pdfium")]
        private static extern int FPDF_GetPageCount(IntPtr document);

        [DllImport("pdfium")]
        private static extern int FPDF_GetPageSizeByIndex(IntPtr document, int index, out double width, out double height);

        [DllImport("pdfium")]
        private static extern IntPtr FPDF_LoadPage(IntPtr document, int index);

        [DllImport("pdfium")]
        private static extern void FPDF_ClosePage(IntPtr page);

        [DllImport("pdfium")]
        private static extern void FPDF_CloseDocument(IntPtr document);

        [DllImport("pdfium")]
        private static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr firstScan, int stride);

        [DllImport("pdfium")]
        private static extern int FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);

        [DllImport("pdfium")]
        private static extern void FPDFBitmap_Destroy(IntPtr bitmap);

        [DllImport("pdfium")]
        private static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX,
                                                         int sizeY, int rotate, int flags);
    }
}
