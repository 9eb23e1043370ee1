/*
 * Makes working copies of PDFs in the temp signing folder and stamps signature images onto pages
 * of a PDF, writing the result to a new file.
 */
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using SolroNo.Forms;

namespace SolroNo.Utils
{
    internal static class FileUtils
    {
        /// <summary>
        /// Copies to a GUID-named file without an extension in the signing subfolder of the temp
        /// path; that subfolder must already exist.
        /// </summary>
        internal static string CreateTempFileToWorkWith(string pdfPath)
        {
            var fileName = $"{Path.GetTempPath()}\\IxnetecSignPdfFiles\\{System.Guid.NewGuid()}";
            File.Copy(pdfPath, fileName);
            return fileName;
        }

        /// <summary>
        /// Places and sizes in signatureInfos are expected in PDF points, with a bottom-left
        /// origin.
        /// </summary>
        public static void InsertImageToPdf(
            string sourceFileName,
            string newFileName,
            List<PdfPreviewForm.SignatureInfo> signatureInfos
        )
        {
            using (Stream sourceStream = new FileStream(sourceFileName, FileMode.Open))
            {
                using (Stream newStream = new FileStream(newFileName, FileMode.Create, FileAccess.ReadWrite))
                {
                    var pdfReader = new PdfReader(sourceStream);
                    // The stamper writes into the new stream, and the output is only complete once
                    // the stamper is closed below.
                    var pdfStamper = new PdfStamper(pdfReader, newStream);

                    foreach (var signatureInfo in signatureInfos)
                    {
                        // Over-content draws above the page's existing content; page numbers here
                        // are one-based.
                        var pdfContentByte = pdfStamper.GetOverContent(signatureInfo.PageNumber);
                        using (Stream imgStream = new FileStream(signatureInfo.SignatureTempFile, FileMode.Open))
                        {
                            var image = Image.GetInstance(imgStream);
                            // The image is scaled to the exact box size, so its aspect ratio is
                            // not kept, and it is placed by its bottom-left corner.
                            image.ScaleAbsolute(signatureInfo.Width, signatureInfo.Height);
                            image.SetAbsolutePosition(signatureInfo.XCoord, signatureInfo.YCoord);
                            pdfContentByte.AddImage(image);
                        }
                    }

                    pdfStamper.Close();
                }
            }
        }
    }
}
