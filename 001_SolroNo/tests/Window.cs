/*
 * Builds a fresh Letter PDF whose pages read "Page n", opens PdfPreviewForm on it and gives tests
 * reflection access to private fields and handlers, button clicks and answers to modal dialogs.
 * Each of these actions is followed by Pump, so queued messages run before the test looks. Query
 * reads and writes cons.db beside the test binaries. Dispose closes the form unless signing
 * already disposed it, then empties Signature and Config and deletes the folder. Tests share that
 * database, environment variables and one message loop, so parallel runs are switched off.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using SolroNo.Controls;
using SolroNo.Forms;
using Timer = System.Windows.Forms.Timer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SolroNo.Tests
{
    // Opens PdfPreviewForm as Program.Main does, on a PDF of its own, and reads back what the user
    // sees; the tests' forms all run on the test's thread.
    internal sealed class Window : IDisposable
    {
        private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// A new GUID folder per window, so PdfPath can also hold a subfolder, as with
        /// drafts.pdf/SCAN.PDF.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        public readonly string PdfPath;
        public readonly PdfPreviewForm Form;

        public Window(int pages = 3, string name = "contract.pdf", Rectangle lastPage = null)
        {
            PdfPath = Path.Combine(Folder, name);
            // Creates the subfolder too when name has one.
            Directory.CreateDirectory(Path.GetDirectoryName(PdfPath));
            using (var stream = new FileStream(PdfPath, FileMode.Create))
            {
                var document = new Document(PageSize.Letter);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                for (var i = 1; i <= pages; i++)
                {
                    // Only the last page takes lastPage; e.g. Window(2, "mixed.pdf",
                    // PageSize.Letter.Rotate()) gives 612 x 792 and then 792 x 612 points.
                    document.SetPageSize(i == pages && lastPage != null ? lastPage : PageSize.Letter);
                    document.NewPage();
                    document.Add(new Paragraph($"Page {i}", new Font(Font.HELVETICA, 48)));
                }
                document.Close();
            }
            Form = new PdfPreviewForm(PdfPath);
            Form.Show();
            // Lets the form finish loading and render its first page before a test reads it.
            Pump();
        }

        public PictureBox Preview => Get<PictureBox>(Form, "pbPreview");
        public string PageLabel => Get<Label>(Form, "lblPageIndex").Text;
        // Each field is brought to the front, so the preview holds them newest first.
        public List<SignatureField> Fields => Preview.Controls.OfType<SignatureField>().Reverse().ToList();
        public List<SignatureHeader> Headers => Get<Panel>(Form, "pnlHeaders").Controls.OfType<SignatureHeader>().ToList();
        public string[] HeaderIds => Headers.Select(h => h.Id).ToArray();

        /// <summary>
        /// GetField gives null for an unknown name, so a misspelt field fails with a
        /// NullReferenceException; private fields declared on a base class are not found.
        /// </summary>
        public static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, Members).GetValue(target);

        public static void Call(object target, string method, params object[] args)
        {
            // An exception thrown by the handler arrives wrapped in a TargetInvocationException.
            target.GetType().GetMethod(method, Members).Invoke(target, args);
            Pump();
        }

        public void Click(string button)
        {
            Get<Button>(Form, button).PerformClick();
            Pump();
        }

        /// <summary>
        /// Calls the preview's double-click handler directly with two clicks at x, y in preview
        /// pixels, the preview as sender.
        /// </summary>
        public void DoubleClick(int x, int y) =>
            Call(Form, "pbPreview_DoubleClick", Preview, new MouseEventArgs(MouseButtons.Left, 2, x, y, 0));

        public static MouseEventArgs Mouse(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);

        public static void Pump()
        {
            // Ten rounds of DoEvents with 5 ms pauses let timers and posted messages run; work
            // that takes longer is not waited for.
            for (var i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        // Answers the next dialog of that type from a timer, as its user would, while it is modal.
        public static Timer WhenShown(string type, Action<Form> answer)
        {
            // Ticks every 50 ms; a modal dialog runs its own message loop, which still fires this
            // timer.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Matches the type's simple name and needs the form visible, so a form not yet
                // shown is picked up by a later tick.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == type && f.Visible);
                if (form == null)
                    return;
                // Disposed before answering, so the answer runs once even if it takes several
                // ticks.
                timer.Dispose();
                answer(form);
            };
            timer.Start();
            return timer;
        }

        // Closes the next message box and hands back its text (null if none came) once the code
        // that showed it is done.
        public static Func<string> CloseMessageBox()
        {
            // Must be armed before the action that shows the box; the returned function also stops
            // the timer, so a box that never came is not closed by a later tick.
            string text = null;
            var timer = WhenShown("MessageBoxForm", box =>
            {
                text = Get<string>(box, "msgbox_text");
                box.Close();
            });
            return () =>
            {
                timer.Dispose();
                return text;
            };
        }

        public static List<object[]> Query(string sql, params object[] values)
        {
            var db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cons.db");
            using (var connection = new SQLiteConnection($"Data Source = {db}"))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                for (var i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue($"@{i}", values[i]);
                var rows = new List<object[]>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                return rows;
            }
        }

        public void Dispose()
        {
            // A successful signing has already disposed the form.
            if (!Form.IsDisposed)
                Form.Close();
            // Lets closing finish, including removal of the temporary copy, before the data is
            // wiped.
            Pump();
            // Empties the tables tests write to, so the next window starts with no saved fields or
            // settings.
            Query("DELETE FROM Signature");
            Query("DELETE FROM Config");
            Directory.Delete(Folder, true);
        }
    }
}
