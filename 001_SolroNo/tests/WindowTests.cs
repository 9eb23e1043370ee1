/*
 * Checks the preview window without signing: the first page rendered, paging and its buttons,
 * fields placed at the centre or at a double-click and kept on the page, and dragging and
 * resizing. It also covers the context menu and headers, the settings dialog's backup folder,
 * fields restored from the Signature table and removal of the temporary copy. Positions are
 * preview pixels. A field's coordinate label counts x from the page's left edge, as PageLeft gives
 * it, and y from the preview's top. Each test opens its own Window, whose Dispose empties the
 * database, so saved rows are inserted before each window that needs them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SolroNo.Controls;
using Xunit;

namespace SolroNo.Tests
{
    public class WindowTests
    {
        private static string Coords(SignatureField field) => Window.Get<Label>(field, "lblCoords").Text.Trim();
        private static bool Enabled(Window window, string button) => Window.Get<Button>(window.Form, button).Enabled;

        // The 612 x 792 page fills the preview's height, so it starts this far from its left side.
        private static int PageLeft(Window window) => (window.Preview.Width - 612 * window.Preview.Height / 792) / 2;

        [Fact]
        public void OpeningShowsTheFirstPageRendered()
        {
            using (var window = new Window())
            {
                var page = (Bitmap)window.Preview.Image;
                // The page is rendered at one pixel per point, Letter's 612 x 792.
                Assert.Equal(new Size(612, 792), page.Size);
                // The 48-point "Page 1" near the top left leaves dark pixels somewhere in column
                // 50 between y 40 and 159.
                Assert.Contains(Enumerable.Range(40, 120), y => page.GetPixel(50, y).GetBrightness() < 0.5);
                Assert.Equal("1 of 3", window.PageLabel);
                Assert.False(Enabled(window, "btnPrevious"));
                Assert.True(Enabled(window, "btnNext"));
            }
            using (var window = new Window(1))
                Assert.False(Enabled(window, "btnNext"));
        }

        [Fact]
        public void PagingChangesPageLabelButtonsAndFields()
        {
            using (var window = new Window())
            {
                window.Click("btnAddSignature");
                window.Click("btnNext");
                Assert.Equal("2 of 3", window.PageLabel);
                Assert.True(Enabled(window, "btnPrevious") && Enabled(window, "btnNext"));
                // Fields belong to their page: page 2 shows none, and the one added on page 1 is
                // there again on return.
                Assert.Empty(window.Fields);
                window.Click("btnNext");
                Assert.Equal("3 of 3", window.PageLabel);
                Assert.False(Enabled(window, "btnNext"));
                window.Click("btnPrevious");
                window.Click("btnPrevious");
                Assert.Equal("1 of 3", window.PageLabel);
                Assert.Single(window.Fields);
            }
        }

        [Fact]
        public void AddingPutsAFieldInTheMiddleOrAtTheDoubleClickWithAHeader()
        {
            using (var window = new Window())
            {
                window.Click("btnAddSignature");
                window.DoubleClick(400, 300);

                var fields = window.Fields;
                var size = fields[0].Size;
                // btnAddSignature centres the field in the preview.
                Assert.Equal(new Point((window.Preview.Width - size.Width) / 2, (window.Preview.Height - size.Height) / 2),
                             fields[0].Location);
                // The double-click at 400, 300 gives a field 50 to the left and 15 above it.
                Assert.Equal(new Point(350, 285), fields[1].Location);
                // The label subtracts the page's left margin: for a 600 x 600 preview PageLeft is
                // (600 - 463) / 2 = 68, so x reads 282, while y stays 285.
                Assert.Equal($"{350 - PageLeft(window)} : 285", Coords(fields[1]));
                // Headers read "Page p : n", the page and the field's number on it, both counted
                // from 1.
                Assert.Equal(new[] { "Page 1 : 1", "Page 1 : 2" }, window.HeaderIds);
            }
        }

        [Fact]
        public void AFieldAddedAtAnEdgeStaysOnThePage()
        {
            using (var window = new Window())
            {
                var left = PageLeft(window);
                // At the page's top-left corner a field centred on the click would stick out, so
                // it is pushed onto the page and reads 0 : 0.
                window.DoubleClick(left, 0);
                window.DoubleClick(window.Preview.Width - left, window.Preview.Height);

                var fields = window.Fields;
                Assert.Equal(new Point(left, 0), fields[0].Location);
                Assert.Equal("0 : 0", Coords(fields[0]));
                // At the bottom-right corner the field is pulled back inside both edges.
                Assert.True(fields[1].Right < window.Preview.Width - left && fields[1].Bottom < window.Preview.Height);
            }
        }

        [Fact]
        public void DraggingMovesAFieldWithinThePageAndTheGripResizesIt()
        {
            using (var window = new Window())
            {
                window.Click("btnAddSignature");
                var field = window.Fields.Single();
                var start = field.Location;

                // Press at 10, 10 inside the field; a move to 40, -10 then shifts the field by 30
                // and -20.
                Window.Call(field, "OnMouseDown", Window.Mouse(10, 10));
                Window.Call(field, "OnMouseMove", Window.Mouse(40, -10));
                Assert.Equal(new Point(start.X + 30, start.Y - 20), field.Location);
                Assert.Equal($"{field.Left - PageLeft(window)} : {field.Top}", Coords(field));
                // A move to x -1000 would take the field past the page's left edge, so x keeps its
                // last value while y still follows: -20 + (20 - 10) = -10.
                Window.Call(field, "OnMouseMove", Window.Mouse(-1000, 20));
                Assert.Equal(new Point(start.X + 30, start.Y - 10), field.Location);
                // Once the button is released, moves no longer drag.
                Window.Call(field, "OnMouseUp", Window.Mouse(20, 20));
                Window.Call(field, "OnMouseMove", Window.Mouse(50, 50));
                Assert.Equal(new Point(start.X + 30, start.Y - 10), field.Location);

                var grip = Window.Get<PictureBox>(field, "pbResize");
                // However far the mouse goes, the grip resizes between 100 x 30 and 300 x 100.
                Window.Call(grip, "OnMouseDown", Window.Mouse(1, 1));
                Window.Call(grip, "OnMouseMove", Window.Mouse(500, 500));
                Assert.Equal(new Size(300, 100), field.Size);
                Window.Call(grip, "OnMouseMove", Window.Mouse(-500, -500));
                Assert.Equal(new Size(100, 30), field.Size);
            }
        }

        [Fact]
        public void ContextMenuRemovesAFieldOrSetsItOnAllPages()
        {
            using (var window = new Window())
            {
                // Fields centred at y 100, 200 and 300 get tops 85, 185 and 285.
                window.DoubleClick(300, 100);
                window.DoubleClick(300, 200);
                window.DoubleClick(300, 300);
                // MenuItems[0] removes the middle field; the others keep their numbers and the
                // headers close up to tops 5 and 50.
                window.Fields[1].ContextMenu.MenuItems[0].PerformClick();
                Window.Pump();
                Assert.Equal(new[] { "Page 1 : 1", "Page 1 : 3" }, window.HeaderIds);
                Assert.Equal(new[] { 5, 50 }, window.Headers.Select(h => h.Top));
                Assert.Equal(new[] { 85, 285 }, window.Fields.Select(f => f.Top));

                // MenuItems[1] copies the first field to every other page, each copy numbered 1
                // there and at the same place, 250, 85.
                window.Fields[0].ContextMenu.MenuItems[1].PerformClick();
                Window.Pump();
                Assert.Equal(new[] { "Page 1 : 1", "Page 1 : 3", "Page 2 : 1", "Page 3 : 1" }, window.HeaderIds);
                Assert.Equal(2, window.Fields.Count);
                window.Click("btnNext");
                Assert.Equal(new Point(250, 85), window.Fields.Single().Location);
            }
        }

        [Fact]
        public void ClickingAHeaderShowsItsPage()
        {
            using (var window = new Window())
            {
                window.Click("btnNext");
                window.Click("btnNext");
                window.Click("btnAddSignature");
                // From page 2 the header of the field on page 3 is clicked.
                window.Click("btnPrevious");

                Window.Call(window.Headers.Single(), "OnClick", EventArgs.Empty);
                Assert.Equal("3 of 3", window.PageLabel);
                Assert.Single(window.Fields);
            }
        }

        [Fact]
        public void RemoveSignaturesClearsEveryFieldAndHeader()
        {
            using (var window = new Window())
            {
                window.Click("btnAddSignature");
                // After copying to all pages, Remove must clear the fields of every page, not only
                // the one shown.
                window.Fields[0].ContextMenu.MenuItems[1].PerformClick();
                window.Click("btnRemoveSignature");
                Assert.Empty(window.Fields);
                Assert.Empty(window.Headers);
                window.Click("btnNext");
                Assert.Empty(window.Fields);
            }
        }

        private static string Settings(Window window, Action<Form> answer)
        {
            // The dialog is modal, so PerformClick returns only after answer has closed it; shown
            // holds the path box's text as the dialog opened.
            string shown = null;
            Window.WhenShown("SettingsForm", form =>
            {
                shown = Window.Get<TextBox>(form, "txtPath").Text;
                answer(form);
            });
            Window.Get<ToolStripMenuItem>(window.Form, "SettingsToolStripMenuItem").PerformClick();
            return shown;
        }

        [Fact]
        public void SettingsStoresTheBackupFolderOnSaveOnly()
        {
            using (var window = new Window())
            {
                string picked = null;
                // No backup folder is stored yet, so the box opens empty.
                Assert.Equal("", Settings(window, form =>
                {
                    // btnDots opens a folder picker; its first node is chosen and accepted.
                    Window.WhenShown("DialogForm", dialog =>
                    {
                        var folders = dialog.Controls.OfType<TreeView>().Single();
                        folders.SelectedNode = folders.Nodes[0];
                        dialog.AcceptButton.PerformClick();
                    });
                    Window.Get<Button>(form, "btnDots").PerformClick();
                    picked = Window.Get<TextBox>(form, "txtPath").Text;
                    // The typed folder, not the picked one, is what Save stores.
                    Window.Get<TextBox>(form, "txtPath").Text = window.Folder;
                    Window.Get<Button>(form, "btnSave").PerformClick();
                }));
                Assert.EndsWith("Desktop", picked);
                Assert.Equal(window.Folder, Window.Query("SELECT value FROM Config WHERE key = 'Backup'").Single()[0]);
                Assert.Equal(window.Folder, Window.Get<string>(window.Form, "_backupPath"));

                // Reopening shows the stored folder, and Cancel discards the edit to /elsewhere.
                Assert.Equal(window.Folder, Settings(window, form =>
                {
                    Window.Get<TextBox>(form, "txtPath").Text = "/elsewhere";
                    Window.Get<Button>(form, "btnCancel").PerformClick();
                }));
                // Still a single Config row, holding the saved folder.
                Assert.Equal(window.Folder, Window.Query("SELECT value FROM Config").Single()[0]);
                Assert.Equal(window.Folder, Window.Get<string>(window.Form, "_backupPath"));
            }
        }

        [Fact]
        public void ReopeningBringsBackTheFieldsSavedForThatFileNameOnly()
        {
            // Rows hold file name, zero-based page, x and y in preview pixels.
            Window.Query("INSERT INTO Signature VALUES ('contract.pdf', 0, 300, 200), ('contract.pdf', 2, 310, 400)");
            using (var window = new Window())
            {
                Assert.Equal(new[] { "Page 1 : 1", "Page 3 : 1" }, window.HeaderIds);
                Assert.Equal(new Point(300, 200), window.Fields.Single().Location);
                window.Click("btnNext");
                Assert.Empty(window.Fields);
                window.Click("btnNext");
                Assert.Equal(new Point(310, 400), window.Fields.Single().Location);
            }
            // Dispose emptied the table, so the row is inserted again; a file of another name gets
            // no fields from it.
            Window.Query("INSERT INTO Signature VALUES ('contract.pdf', 0, 300, 200)");
            using (var window = new Window(3, "other.pdf"))
                Assert.Empty(window.Headers);
            // A row for page index 1, the landscape second page.
            Window.Query("INSERT INTO Signature VALUES ('mixed.pdf', 1, 0, 300)");
            using (var window = new Window(2, "mixed.pdf", iTextSharp.text.PageSize.Letter.Rotate()))
            {
                window.Click("btnNext");
                Assert.Equal(new Point(0, 300), window.Fields.Single().Location);
            }
        }

        [Fact]
        public void ClosingDeletesTheTemporaryCopy()
        {
            using (var window = new Window())
            {
                // The form works on a temporary copy of the PDF, which closing must remove.
                var copy = Window.Get<string>(window.Form, "_tempFilePath");
                Assert.True(File.Exists(copy));
                window.Form.Close();
                Window.Pump();
                Assert.False(File.Exists(copy));
                Assert.True(window.Form.IsDisposed);
            }
        }
    }
}
