/*
 * Exercises signing end to end. A test opens the preview window through Window and places fields.
 * It then hands pen samples to the signature pad through the file that Pen names in STU_PEN_DATA,
 * presses Sign, and reads the signed PDF with iTextSharp, the Signature table and the temp and
 * backup folders. Pad tests instead build a SignatureForm on the first USB device and drive it
 * with samples and with private handlers called by reflection. Each sample line is a switch (1
 * down, 0 up) followed by x and y in tablet units, 30 to a pixel, so 1500 1500 lands on pixel 50,
 * 50. Pen has to run before the click that starts signing, and BROWSER and STU_PEN_DATA are not
 * reset afterwards.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using SolroNo.Forms;
using wgssSTU;
using Xunit;

namespace SolroNo.Tests
{
    public class SigningTests
    {
        // The pad's screen is 320 x 200 pixels over 9600 x 6000 tablet units; OK, Clear and Cancel
        // share the bottom strip, a third of its width each.
        private const string Stroke = "1 1500 1500\n1 3000 3000\n1 4500 1500\n0 4500 1500\n";
        /// <summary>
        /// A press on OK is a down and an up sample at the same spot: x 1600 is pixel 53, inside
        /// the first third (below tablet x 3200), and y 5600 is pixel about 187, in the bottom
        /// strip.
        /// </summary>
        private const string Ok = "1 1600 5600\n0 1600 5600\n";
        /// <summary>
        /// x 4800 is pixel 160, in the middle third.
        /// </summary>
        private const string Clear = "1 4800 5600\n0 4800 5600\n";
        /// <summary>
        /// x 8000 is pixel about 267, in the last third.
        /// </summary>
        private const string Cancel = "1 8000 5600\n0 8000 5600\n";
        /// <summary>
        /// Copies keeps the files directly in the temp folder whose full path starts with this
        /// prefix; the signing test compares that list before and after signing to count the copy
        /// the signing left.
        /// </summary>
        private static readonly string TempCopies = $"{Path.GetTempPath()}\\IxnetecSignPdfFiles\\";

        private static void Pen(string samples)
        {
            // A new file per call, so one test can sign twice with different samples, as
            // CancelOrAPadErrorSignsNothing does.
            var file = Path.GetTempFileName();
            File.WriteAllText(file, samples);
            Environment.SetEnvironmentVariable("STU_PEN_DATA", file);
        }

        /// <summary>
        /// Signed files are looked for beside the source as its name without extension plus
        /// _Signed_*.pdf, e.g. contract_Signed_*.pdf for contract.pdf; an empty array means nothing
        /// was signed.
        /// </summary>
        private static string[] Signed(Window window) =>
            Directory.GetFiles(Path.GetDirectoryName(window.PdfPath), Path.GetFileNameWithoutExtension(window.PdfPath) + "_Signed_*.pdf");
        private static string[] Copies() => Directory.GetFiles(Path.GetTempPath()).Where(f => f.StartsWith(TempCopies)).ToArray();

        private static SignatureForm Pad(string samples)
        {
            Pen(samples);
            // IUsbDevice and IPenData are interop types that a test can only pass on as objects.
            var device = typeof(UsbDevices).GetProperty("Item").GetValue(new UsbDevices(), new object[] { 0 });
            var pad = (SignatureForm)Activator.CreateInstance(typeof(SignatureForm), device);
            pad.Show();
            // Pumps about once per 8 characters of samples and stops early once the pad hides on
            // OK or Cancel; e.g. Stroke + Clear is 72 characters, so at most 9 pumps of 10 message
            // rounds each.
            for (var i = 0; i < samples.Length / 8 && pad.Visible; i++)
                Window.Pump();
            return pad;
        }

        /// <summary>
        /// The tests tell an empty collection (after Clear) from null (after the Cancel click in
        /// AClickOnAButtonsPictureActsLikeThePen).
        /// </summary>
        private static ICollection Ink(SignatureForm pad) => Window.Get<ICollection>(pad, "_penData");

        // The stamp on a page of the signed file, in points: width, height, x and y.
        private static float[] Placement(string signed, int page)
        {
            var reader = new PdfReader(signed);
            // Takes the first "a 0 0 d e f cm" transform that is followed by a "/Name Do" draw, so
            // a and d are the drawn image's width and height and e and f its lower-left corner;
            // with no match the groups are empty and float.Parse throws.
            var placement = Regex.Match(Encoding.ASCII.GetString(reader.GetPageContent(page)),
                                        @"([\d.]+) 0 0 ([\d.]+) (-?[\d.]+) (-?[\d.]+) cm\s*/\S+ Do");
            reader.Close();
            return Enumerable.Range(1, 4).Select(i => float.Parse(placement.Groups[i].Value)).ToArray();
        }

        [Fact]
        public void WithoutAPadSigningSaysSoAndDoesNothing()
        {
            // Clearing STU_PEN_DATA is how this test sets up signing with no pad.
            Environment.SetEnvironmentVariable("STU_PEN_DATA", null);
            using (var window = new Window())
            {
                window.Click("btnAddSignature");
                // Armed before Sign is clicked, because the box is modal inside that click and
                // only the timer can close it; message() is read after the click returns.
                var message = Window.CloseMessageBox();
                window.Click("btnSign");
                Assert.Equal("Ixnetec STU device not available", message());
                Assert.Empty(Signed(window));
                // The window stays open, unlike after a successful signing, which disposes it.
                Assert.True(window.Form.Visible);
            }
        }

        [Fact]
        public void SigningStampsEveryFieldWritesTheSignedFileAndSavesThePlaces()
        {
            // A fresh folder stored as the Backup setting, so the signed file's copy can be looked
            // for there.
            var backup = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Window.Query("INSERT INTO Config VALUES ('Backup', @0)", backup);
            Environment.SetEnvironmentVariable("BROWSER", "true");
            using (var window = new Window())
            {
                // One field centred on page 1, then one at the double-click on page 2; page 3 gets
                // none.
                window.Click("btnAddSignature");
                window.Click("btnNext");
                window.DoubleClick(400, 300);
                // Taken before signing, so the later comparison counts only the copy this signing
                // adds.
                var copies = Copies();
                Pen(Stroke + Ok);
                window.Click("btnSign");

                var signed = Signed(window).Single();
                Assert.Matches(@"contract_Signed_\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.pdf$", signed);
                var reader = new PdfReader(signed);
                // A page that got a stamp has an XObject resource for it: pages 1 and 2 have one,
                // page 3 none.
                Assert.Equal(new[] { true, true, false }, Enumerable.Range(1, 3).Select(p =>
                    reader.GetPageN(p).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject) != null));
                reader.Close();
                // PageId is zero-based and SQLite integers come back as long, hence 0L and 1L for
                // pages 1 and 2.
                Assert.Equal(new object[] { 0L, 1L },
                             Window.Query("SELECT PageId FROM Signature WHERE FileName = 'contract.pdf'").Select(r => r[0]));
                Assert.True(File.Exists(Path.Combine(backup, Path.GetFileName(signed))));
                Assert.Single(Copies().Except(copies));
                // A successful signing closes and disposes the window.
                Assert.True(window.Form.IsDisposed);
            }
            Directory.Delete(backup, true);
        }

        [Fact]
        public void OnlyTheExtensionGivesWayToTheSignedEndingWithTheHourOfADayAndTheStampCoversItsField()
        {
            // An afternoon here, so that a 12-hour hour would differ from the day's.
            var offset = (18 - DateTime.UtcNow.Hour + 24) % 24;
            // Keeps the zone at 18h local: e.g. UtcNow.Hour 3 gives (18 - 3 + 24) % 24 = 15, above
            // 14, so -9. That becomes Etc/GMT+9, which is UTC-9 because Etc names flip the sign,
            // so 3 - 9 = 18h the previous day. Staying within -9..14 keeps to Etc/GMT zones that
            // exist.
            offset = offset > 14 ? offset - 24 : offset;
            Environment.SetEnvironmentVariable("TZ", offset < 0 ? $"Etc/GMT+{-offset}" : $"Etc/GMT-{offset}");
            // Drops the cached local zone so DateTime.Now follows the new TZ.
            TimeZoneInfo.ClearCachedData();
            Environment.SetEnvironmentVariable("BROWSER", "true");
            // The file sits in a folder named drafts.pdf and has an upper-case .PDF, so only the
            // file's own extension may be replaced.
            using (var window = new Window(2, Path.Combine("drafts.pdf", "SCAN.PDF")))
            {
                // Kept to prove that signing leaves the source bytes untouched.
                var source = File.ReadAllBytes(window.PdfPath);
                // A field asked for at the preview's top edge.
                window.DoubleClick(400, 0);
                Pen(Stroke + Ok);
                // One second back, because the time in the name has whole seconds only.
                var before = DateTime.Now.AddSeconds(-1);
                var message = Window.CloseMessageBox();
                window.Click("btnSign");

                // No message box appears on success.
                Assert.Null(message());
                Assert.Equal(source, File.ReadAllBytes(window.PdfPath));
                var signed = Signed(window).Single();
                var name = Path.GetFileName(signed);
                Assert.Matches(@"^SCAN_Signed_\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.pdf$", name);
                // SCAN_Signed_ is 12 characters and the time 19; at 18h a 12-hour clock would
                // write 06 and fall outside the range.
                Assert.InRange(DateTime.ParseExact(name.Substring(12, 19), "yyyy-MM-dd_HH-mm-ss", null), before, DateTime.Now);
                var placement = Placement(signed, 1);
                // Height plus bottom y equals the 792-point Letter height, so the stamp's top
                // meets the page's top, where the field was placed.
                Assert.Equal(792, placement[1] + placement[3], 0.05);
            }
            Environment.SetEnvironmentVariable("TZ", null);
            TimeZoneInfo.ClearCachedData();
        }

        [Fact]
        public void EachStampIsScaledByItsOwnPagesPreview()
        {
            Environment.SetEnvironmentVariable("BROWSER", "true");
            // Page 1 is Letter portrait (612 x 792 points) and page 2 is landscape (792 x 612).
            using (var window = new Window(2, "mixed.pdf", iTextSharp.text.PageSize.Letter.Rotate()))
            {
                window.DoubleClick(400, 300);
                window.Click("btnNext");
                window.DoubleClick(400, 300);
                // Taken before signing, which disposes the form and its fields.
                var fields = window.Headers.Select(h => h.SignatureField).ToList();
                Pen(Stroke + Ok);
                window.Click("btnSign");

                var signed = Signed(window).Single();
                for (var page = 1; page <= 2; page++)
                {
                    // The preview shows the page zoomed to fit and centred.
                    var size = page == 1 ? new SizeF(612, 792) : new SizeF(792, 612);
                    // Points per preview pixel for the page zoomed to fit. For a 600 x 600 preview
                    // and page 1 this is max(1.02, 1.32) = 1.32, with the page drawn 463.6 pixels
                    // wide from left 68.2 and top 0. A 100 x 30 field at 168, 100 is then expected
                    // as 132 x 39.6 points at x 131.7 and y 792 - 130 x 1.32 = 620.4.
                    var scale = Math.Max(size.Width / window.Preview.Width, size.Height / window.Preview.Height);
                    var left = (window.Preview.Width - size.Width / scale) / 2;
                    var top = (window.Preview.Height - size.Height / scale) / 2;
                    var field = fields[page - 1];
                    // PDF y counts up from the bottom of the page, so the field's bottom edge,
                    // converted to points, is taken from the page height.
                    var expected = new[] { field.Width * scale, field.Height * scale, (field.Left - left) * scale,
                                           size.Height - (field.Top - top + field.Height) * scale };
                    // Each of the four values may be off by up to 1.5 points.
                    Assert.All(Placement(signed, page).Zip(expected, (a, e) => a - e), d => Assert.InRange(d, -1.5, 1.5));
                }
            }
        }

        [Fact]
        public void CancelOrAPadErrorSignsNothing()
        {
            using (var window = new Window())
            {
                window.Click("btnAddSignature");
                // Cancel after the stroke hides the pad with nothing signed.
                Pen(Stroke + Cancel);
                window.Click("btnSign");
                Assert.Empty(Signed(window));

                Pen(Stroke + "1 100 abc\n" + Ok);
                var message = Window.CloseMessageBox();
                window.Click("btnSign");
                Assert.Equal("Error: Pen data line 5 is not \"sw x y\": 1 100 abc", message());
                Assert.Empty(Signed(window));
                // Neither attempt stored any field places.
                Assert.Empty(Window.Query("SELECT * FROM Signature"));
                Assert.True(window.Form.Visible);
            }
        }

        [Fact]
        public void ClearWipesTheInk()
        {
            // Clear empties the ink but, unlike OK and Cancel, leaves the pad open.
            using (var pad = Pad(Stroke + Clear))
            {
                Assert.Empty(Ink(pad));
                Assert.True(pad.Visible);
            }
        }

        [Fact]
        public void AButtonFiresOnlyWhenThePenGoesUpOnTheButtonItWentDownOn()
        {
            // Down on OK and up on Cancel, then down on Cancel and up on OK: neither press
            // completes, so the pad stays open.
            using (var pad = Pad("1 1600 5600\n1 8000 5600\n0 8000 5600\n1 8000 5600\n1 1600 5600\n0 1600 5600\n"))
                Assert.True(pad.Visible);
            using (var pad = Pad("1 8000 5600\n"))
            {
                // The pen lifts on Cancel, handed to the form itself and not through the pad's events.
                var up = Activator.CreateInstance(typeof(Tablet).GetNestedType("PenData", BindingFlags.NonPublic),
                                                  (byte)0, (ushort)8000, (ushort)5600);
                // Tablet.PenData is private, so it is built by reflection with switch 0 at
                // Cancel's position.
                Window.Call(pad, "OnPenData", up);
                Assert.False(pad.Visible);
            }
        }

        [Fact]
        public void AClickOnAButtonsPictureActsLikeThePen()
        {
            using (var pad = Pad(Stroke))
            {
                var size = pad.ClientSize;
                // Pixel 265, 186 of the 320 x 200 pad picture lies in the last third of the bottom
                // strip, Cancel; scaling by ClientSize keeps it there whatever the form's real
                // size.
                Window.Call(pad, "OnMouseClick", Window.Mouse(size.Width * 265 / 320, size.Height * 186 / 200));
                Assert.False(pad.Visible);
                // Cancel drops the ink altogether, leaving null.
                Assert.Null(Ink(pad));
            }
        }

        [Fact]
        public void OnlyAStrokeStartedInTheSigningAreaInks()
        {
            // The pen goes down on OK and moves into the signing area without lifting, so there is
            // no ink, and no OK either, since the lift happens elsewhere.
            using (var pad = Pad("1 1600 5600\n" + Stroke))
                Assert.Empty(Ink(pad));
            using (var pad = Pad(Stroke))
            {
                // Stroke runs through pixels 50,50, 100,100 and 150,50; 75,75 and 125,75 are the
                // midpoints of its two segments, so the lines between samples are drawn, while
                // 200,150 stays white.
                var image = pad.GetImage(new Rectangle(0, 0, 320, 200));
                Assert.All(new[] { new Point(50, 50), new Point(75, 75), new Point(125, 75) },
                           p => Assert.True(image.GetPixel(p.X, p.Y).GetBrightness() < 0.5));
                Assert.Equal(1f, image.GetPixel(200, 150).GetBrightness());
            }
        }

        [Fact]
        public void StartingWithoutAFileEndsAtOnce()
        {
            // With no file argument the program must end on its own, with code 0, within 30
            // seconds.
            using (var process = Process.Start(new ProcessStartInfo("mono", "SolroNo.exe")
                   { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }))
            {
                Assert.True(process.WaitForExit(30000));
                Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
