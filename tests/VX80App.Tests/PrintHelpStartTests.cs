/*
 * Exercises printing, help, exit and command-line start, partly through outside tools. Printed
 * output is expected as a new PDF under the Personal folder's PDF directory and counted with
 * pdfinfo. The help viewer is a shell script named by MONO_HELP_VIEWER. Most tests run the form
 * in-process through App, while WindowWidthAfterStart launches VX80App.exe under mono and measures
 * its window with xdotool.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace VX80App.Tests
{
    public class PrintHelpStartTests
    {
        static string Pdfs { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF"); } }

        [Fact]
        public void PrintWritesAllPagesAndPreviewRendersThem()
        {
            Directory.CreateDirectory(Pdfs);
            // PDFs already present are remembered so that only the file from this print is picked
            // up.
            string[] before = Directory.GetFiles(Pdfs, "*.pdf");
            using (App app = App.Start())
            {
                app.Click("printToolStripMenuItem");
                app.Click("printPreviewToolStripMenuItem");
                // Print and Preview each show a message announcing 50 pages, and the preview must
                // hold those same 50.
                Assert.Equal(2, app.Messages.Count);
                Assert.All(app.Messages, m => Assert.Contains("すべて印刷すると50ページになります", m));
                Assert.Equal(50, app.PreviewPages);
            }
            string pdf = null;
            // Checks up to 120 times, sleeping 500 ms after each miss, which allows about a
            // minute. The extra second before pdfinfo lets the writer finish the file.
            for (int i = 0; i < 120 && pdf == null; i++, Thread.Sleep(500))
                pdf = Directory.GetFiles(Pdfs, "*.pdf").Except(before).FirstOrDefault();
            Assert.NotNull(pdf);
            Thread.Sleep(1000);
            Process p = Process.Start(new ProcessStartInfo("pdfinfo", "\"" + pdf + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.Matches(@"Pages:\s+50\n", p.StandardOutput.ReadToEnd());
        }

        [Fact]
        public void PageRangeStartsAtItsFirstPageAndResetsAfterItsLast()
        {
            using (App app = App.Start())
            using (Bitmap bmp = new Bitmap(850, 1100))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // SomePages from 3 to 4 makes pd_PrintPage start at page 3 instead of page 1.
                PageSettings ps = new PageSettings();
                ps.PrinterSettings.PrintRange = PrintRange.SomePages;
                ps.PrinterSettings.FromPage = 3;
                ps.PrinterSettings.ToPage = 4;
                // Margins of 50 px on an 850 x 1100 page put the bottom margin at y 1050. The
                // check below scans rows 1050 to 1099, where alpha 0 means no pixel was drawn.
                PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), ps);
                app.Call("pd_PrintPage", null, e);
                // rows 51 to 100 stand beside the first 50, so nothing is drawn below the margin
                Assert.True(Enumerable.Range(0, 850 * 50).All(p => bmp.GetPixel(p % 850, 1050 + p / 850).A == 0));
                // After page 3 the next page is 4 and pb_nextPos is 300. Printing page 4 ends the
                // range and resets them to 1 and 0 so that a later print starts from the top.
                Assert.True(e.HasMorePages);
                Assert.Equal(4, app.Get<int>("pb_curPageNum"));
                Assert.Equal(300, app.Get<int>("pb_nextPos"));
                app.Call("pd_PrintPage", null, e);
                Assert.False(e.HasMorePages);
                Assert.Equal(1, app.Get<int>("pb_curPageNum"));
                Assert.Equal(0, app.Get<int>("pb_nextPos"));
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void HelpOpensTheShippedHelpFileInTheViewer()
        {
            // The script only writes its arguments to the .out file, so the test can see which
            // file the form asked to open.
            string viewer = Path.Combine(Path.GetTempPath(), "vx80-help-viewer.sh");
            string seen = viewer + ".out";
            File.Delete(seen);
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + seen + "\n");
            Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HelpVX80App.chm")));
            using (App app = App.Start())
            {
                app.Click("contentsToolStripMenuItem");
                // Waits up to 5 s (50 × 100 ms) for the script to run.
                for (int i = 0; i < 50 && !File.Exists(seen); i++) Thread.Sleep(100);
                Assert.True(File.Exists(seen), string.Join("|", app.Messages));
                Assert.EndsWith("HelpVX80App.chm", File.ReadAllText(seen).Trim());
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void ExitFromTheMenuClosesTheForm()
        {
            using (App app = App.Start())
            {
                app.Click("exitToolStripMenuItem");
                // A form that is either disposed or hidden counts as closed.
                Assert.True(app.Run(() => app.Form.IsDisposed || !app.Form.Visible));
                Assert.Empty(app.Messages);
            }
        }

        /// <summary>The width of the first visible window titled VX80App a few seconds after the program starts with args.</summary>
        static int WindowWidthAfterStart(string args, string configHome)
        {
            // XDG_CONFIG_HOME points the separate process's settings at the given folder.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VX80App.exe") + "\" " + args) { UseShellExecute = false };
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = configHome;
            using (Process p = Process.Start(psi))
            {
                try
                {
                    // After 12 s the first visible window named exactly VX80App is measured. The
                    // WIDTH= line is parsed after its six-character prefix, and the process is
                    // killed whatever happens.
                    Thread.Sleep(12000);
                    Process x = Process.Start(new ProcessStartInfo("xdotool", "search --onlyvisible --name \"^VX80App$\" getwindowgeometry --shell") { UseShellExecute = false, RedirectStandardOutput = true });
                    return int.Parse(x.StandardOutput.ReadToEnd().Split('\n').First(l => l.StartsWith("WIDTH=")).Substring(6));
                }
                finally
                {
                    p.Kill();
                }
            }
        }

        [Fact]
        public void AFileGivenOnTheCommandLineOpensAtStart()
        {
            // no defaults file here: without a file to open the start shows its error box
            string empty = Path.Combine(Path.GetTempPath(), "vx80-emptyconfig");
            Directory.CreateDirectory(empty);
            // Under 900 wide means only the error box came up; 900 or more means the main window
            // opened with DefSet.vxa.
            Assert.True(WindowWidthAfterStart("", empty) < 900);
            Assert.True(WindowWidthAfterStart("\"" + Path.Combine(Stub.Repo, "src", "data", "DefSet.vxa") + "\"", empty) >= 900);
        }
    }
}
