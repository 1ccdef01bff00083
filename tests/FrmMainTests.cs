/*
 * Checks FrmMain's own behaviour through App.Run: its toolbar, status bar and tray icon at start,
 * and how it handles a malformed command followed by a valid one. It also covers the XBYX lattice
 * picker and the removal of old images at login. Steps read private fields by name through App.Get
 * and simulate input by calling protected handlers through App.Call. Results are checked in the
 * program's log, read from a mark taken before each run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using H2.Radnet.Controls;
using Xunit;

namespace GalmeMex.Tests
{
    public class FrmMainTests
    {
        [Fact]
        public void StartsWithToolbarStatusBarAndTrayIconAndExitEndsIt()
        {
            App.Run(new string[0], oForm =>
            {
                // Eight items each on the toolbar and the status bar; adding or removing one
                // changes these counts.
                Assert.Equal(8, App.Get<ToolStrip>(oForm, "tbar").Items.Count);
                Assert.Equal(8, App.Get<StatusStrip>(oForm, "sbar").Items.Count);
                NotifyIcon oTray = App.Get<NotifyIcon>(oForm, "ni");
                Assert.True(oTray.Visible);
                Assert.NotNull(oTray.Icon);
                return true;
            });
        }

        [Fact]
        public void CopyDataMessageRunsItsCommandAfterABadOneAndTheLogHidesTheToken()
        {
            // A unique token lets the test prove that no copy of it reaches the log.
            string sToken = "secret-" + Guid.NewGuid().ToString("N");
            long nMark = Log.Mark();
            // The start argument's last field is not a number, so SetArgs logs a FormatException;
            // the first step waits until the form is idle, and the later login still connecting
            // shows the bad command did not block the next one.
            App.Run(new[] { "LOGIN,,,,,,,,,,x" },
                oForm => App.IsIdle(oForm),
                oForm =>
                {
                    App.Send(oForm, Stub.Login(Stub.NewFolder(), 7, sToken));
                    return true;
                },
                oForm => App.Get<object>(oForm, "ServerRest") != null);
            string sLog = Log.Since(nMark);
            Assert.Contains("SetArgs : System.FormatException", sLog);
            // The token field is logged as **** between its separators.
            Assert.Contains(",,****,,", sLog);
            Assert.DoesNotContain(sToken, sLog);
        }

        [Fact]
        public void XbyxShowsTheLatticeAndSendsThePickedCellToTheViewer()
        {
            long nMark = Log.Mark();
            H2ToolStripLattice oLattice = null;
            App.Run(new[] { "XBYX,,SHOW,,1234,,4" },
                oForm =>
                {
                    oLattice = App.Get<H2ToolStripLattice>(oForm, "LatticeMenu");
                    return oLattice.Visible && App.IsIdle(oForm);
                },
                oForm =>
                {
                    // The trailing 4 of the command sets both lattice dimensions.
                    Assert.Equal(4, oLattice.XLength);
                    Assert.Equal(4, oLattice.YLength);
                    // The click is 3/8 across and 5/8 down a 4 by 4 grid, that is 1.5 and 2.5
                    // cells in, so it hits column index 1 and row index 2; the next step waits for
                    // the lattice to close and for the log line that cell produces.
                    App.Call(oLattice, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, oLattice.Width * 3 / 8, oLattice.Height * 5 / 8, 0));
                    return true;
                },
                oForm => oLattice.Visible == false && Log.Since(nMark).Contains("XBYX:2:1234:3"),
                oForm =>
                {
                    // A non-numeric size still shows the lattice, and the last step expects the 4
                    // by 4 grid to remain.
                    App.Send(oForm, "XBYX,,SHOW,,1234,,x");
                    return true;
                },
                oForm => oLattice.Visible && oLattice.XLength == 4 && oLattice.YLength == 4);
        }

        [Fact]
        public void LoginDeletesImagesOlderThanImageLifeDayAndEmptyFolders()
        {
            string sOld = null, sNew = null, sEmpty = null;
            // Builds a fresh folder where C1 holds a ten-day-old file and a new one and C2 is
            // empty, keeping the paths in the outer variables for the checks.
            string MakeImages()
            {
                string sFolder = Stub.NewFolder();
                sOld = Path.Combine(sFolder, "C1", "old.dcm");
                sNew = Path.Combine(sFolder, "C1", "new.dcm");
                sEmpty = Directory.CreateDirectory(Path.Combine(sFolder, "C2")).FullName;
                Directory.CreateDirectory(Path.GetDirectoryName(sOld));
                File.WriteAllText(sOld, "old");
                File.WriteAllText(sNew, "new");
                File.SetLastWriteTime(sOld, DateTime.Now.AddDays(-10));
                return sFolder;
            }

            string sImages = MakeImages();
            // With ImageLifeDay 7, the ten-day-old file and the empty folder go while the new file
            // stays.
            App.Run(new[] { Stub.Login(sImages, 7) }, oForm => File.Exists(sOld) == false && Directory.Exists(sEmpty) == false);
            Assert.True(File.Exists(sNew));

            Stopwatch oClock = new Stopwatch();
            // With ImageLifeDay 0 nothing is deleted: the run waits until downloading has started
            // (the button reads Stop) and ServerRest exists, then gives clean-up another half
            // second before the checks.
            App.Run(new[] { Stub.Login(MakeImages(), 0) },
                oForm => App.Get<ToolStripItem>(oForm, "tbarbDownload").Text == "Stop" && App.Get<object>(oForm, "ServerRest") != null,
                oForm =>
                {
                    // Start has no effect on a running stopwatch, so the half second counts from
                    // the first call.
                    oClock.Start();
                    return oClock.ElapsedMilliseconds > 500;
                });
            Assert.True(File.Exists(sOld));
            Assert.True(Directory.Exists(sEmpty));
        }
    }
}
