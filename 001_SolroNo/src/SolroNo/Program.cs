/*
 * Starts the PDF preview and signing form on the file path passed as the first command-line
 * argument, and exits at once when no argument is given.
 */
using System;
using System.Windows.Forms;
using SolroNo.Forms;

namespace SolroNo
{
    internal static class Program
    {
        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Index 0 holds the program's own path, so a file argument makes the length at least
            // 2; arguments past the first are ignored.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length <= 1)
            {
                Application.Exit();
                return;
            }

            Application.Run(new PdfPreviewForm(args[1]));
        }
    }
}
