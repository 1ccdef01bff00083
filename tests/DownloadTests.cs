/*
 * Drives FrmMain through App.Run against the Stub server and checks which cases each download
 * command fetches by reading the files that land under a fresh image folder. Each test builds a
 * command line with Stub.Command or Stub.Login. It hands that line to the form either as start
 * arguments or as a WM_COPYDATA message through App.Send. App.Run then polls a chain of steps
 * until each returns true in turn. Status-bar labels and the log text written after a mark taken
 * before the run supply the counts and server replies that the assertions check.
 */
using System;
using System.IO;
using System.Windows.Forms;
using H2.Radnet.Net;
using Xunit;

namespace GalmeMex.Tests
{
    /// <summary>The download commands against the stand-in Radnet server (see Stub for its cases).</summary>
    public class DownloadTests
    {
        /// <summary>
        /// Returns null instead of throwing while the file has not landed, so the polling steps can
        /// use it as a readiness check; the Stub writes each data file's name as its content, so a
        /// landed file reads like "dicom A1-1".
        /// </summary>
        private static string Read(string sImages, string sCaseId, string sFile)
        {
            string sPath = Path.Combine(sImages, sCaseId, sFile);
            return File.Exists(sPath) ? File.ReadAllText(sPath) : null;
        }

        /// <summary>
        /// Reads an item's text through the form's private field of that name, which is how the
        /// tests see counters such as sbarlSucceed.
        /// </summary>
        private static string Label(FrmMain oForm, string sName)
        {
            return App.Get<ToolStripItem>(oForm, sName).Text;
        }

        /// <summary>
        /// The first step waits for the private ServerRest, so the search is not clicked before
        /// login has connected; the last waits for files from A1, A2 and B1, and the missing X1
        /// folder shows the search left that case out.
        /// </summary>
        [Fact]
        public void SearchQueuesTheMatchingCasesAndTheirFilesLand()
        {
            string sImages = Stub.NewFolder();
            App.Run(new[] { Stub.Login(sImages) },
                oForm => App.Get<object>(oForm, "ServerRest") != null,
                oForm =>
                {
                    App.Click(oForm, "tbarbSearch");
                    return true;
                },
                oForm => Read(sImages, "A1", "A1-2.dcm") != null && Read(sImages, "A2", "A2-1.dcm") != null && Read(sImages, "B1", "B1-1.dcm") != null);
            Assert.Equal("dicom A1-1", Read(sImages, "A1", "A1-1.dcm"));
            Assert.False(Directory.Exists(Path.Combine(sImages, "X1")));
        }

        [Fact]
        public void OriginalDownloadsEachCaseSkipsBlanksAndCountsTheFiles()
        {
            string sImages = Stub.NewFolder();
            // The list "A1, ,B1" holds a blank entry; 3 succeeded means the blank was skipped and
            // A1's two contents plus B1's one were counted (2 + 1 = 3), and A1, which has no
            // original, still lands as its dicom text.
            App.Run(new[] { Stub.Command("ORIGINAL", sImages, "A1, ,B1") },
                oForm => Label(oForm, "sbarlSucceed") == "3",
                oForm =>
                {
                    Assert.Equal("3", Label(oForm, "sbarlDownload"));
                    Assert.Equal("0", Label(oForm, "sbarlFailed"));
                    return true;
                });
            Assert.Equal("original B1-1", Read(sImages, "B1", "B1-1.dcm"));
            Assert.Equal("dicom A1-2", Read(sImages, "A1", "A1-2.dcm"));
        }

        [Fact]
        public void DownloadAgainWithOldFilmReplacesTheFilesAndFetchesThePatientsOtherCases()
        {
            string sImages = Stub.NewFolder();
            // A stale A1-1 is written first so the run can show that DOWNLOAD_AGAIN overwrites an
            // existing file rather than keeping it.
            Directory.CreateDirectory(Path.Combine(sImages, "A1"));
            File.WriteAllText(Path.Combine(sImages, "A1", "A1-1.dcm"), "stale");
            try
            {
                // Started without arguments, the command arrives by WM_COPYDATA only after OldFilm
                // is checked; the wait covers A2, which is not in the command and belongs to A1's
                // patient P1.
                App.Run(new string[0],
                    oForm =>
                    {
                        App.Click(oForm, "tbarbOldFilm");
                        Assert.True(App.Get<ToolStripButton>(oForm, "tbarbOldFilm").Checked);
                        App.Send(oForm, Stub.Command("DOWNLOAD_AGAIN", sImages, "A1"));
                        return true;
                    },
                    oForm => Read(sImages, "A2", "A2-1.dcm") != null && Read(sImages, "A1", "A1-2.dcm") != null);
            }
            finally
            {
                // The flag lives in the static Settings.Default, which outlives this form, so it
                // is reset in finally even when the run fails; left on, later tests in the process
                // would start with it.
                App.SetDownloadOldFilm(false);
            }
            Assert.Equal("dicom A1-1", Read(sImages, "A1", "A1-1.dcm"));
            // B1 belongs to another patient, so its folder must stay absent.
            Assert.False(Directory.Exists(Path.Combine(sImages, "B1")));
        }

        [Fact]
        public void ImageDownloadsTheImageFiles()
        {
            string sImages = Stub.NewFolder();
            // Only the image format is fetched: the .jpg holds the image text and no .dcm is
            // written beside it.
            App.Run(new[] { Stub.Command("IMAGE", sImages, "B1") }, oForm => Read(sImages, "B1", "B1-1.jpg") != null);
            Assert.Equal("image B1-1", Read(sImages, "B1", "B1-1.jpg"));
            Assert.False(File.Exists(Path.Combine(sImages, "B1", "B1-1.dcm")));
        }

        [Fact]
        public void DownloadQueuesItsCasesInTheOrderGiven()
        {
            string sImages = Stub.NewFolder();
            // The mark is the log file's current length, so Since returns only what this run
            // writes.
            long nMark = Log.Mark();
            App.Run(new[] { Stub.Command("DOWNLOAD", sImages, "B1,A1") }, oForm => Label(oForm, "sbarlSucceed") == "3");
            string sLog = Log.Since(nMark);
            // B1 was listed first, so its CASEID entry must come before A1's; the log text is
            // passed as the failure message.
            Assert.True(sLog.IndexOf("CASEID:B1") < sLog.IndexOf("CASEID:A1"), sLog);
        }

        [Fact]
        public void F5OnTheInformationTabShowsTheCasesRequestId()
        {
            long nMark = Log.Mark();
            App.Run(new[] { Stub.Login(Stub.NewFolder()) },
                oForm => App.Get<object>(oForm, "ServerRest") != null,
                oForm =>
                {
                    TextBox oCaseId = App.Get<TextBox>(oForm, "tbInfoCaseId");
                    oCaseId.Text = "B1";
                    // OnKeyDown is protected, so App.Call invokes it by reflection to press F5 on
                    // the box.
                    App.Call(oCaseId, "OnKeyDown", new KeyEventArgs(Keys.F5));
                    Assert.Equal("REQ-B1", App.Get<TextBox>(oForm, "tbInfoRequestId").Text);
                    oCaseId.Text = "NO-SUCH-CASE";
                    App.Call(oCaseId, "OnKeyDown", new KeyEventArgs(Keys.F5));
                    return true;
                });
            // The unknown case id leaves a GetContentList line with the server's 404 in the log.
            Assert.Contains("GetContentList NO-SUCH-CASE : Server status: 404", Log.Since(nMark));
        }

        [Fact]
        public void AWrongTokenQueuesNothingAndAMissingFileCountsAsFailed()
        {
            string sImages = Stub.NewFolder();
            long nMark = Log.Mark();
            // With the token replaced, the server answers 401 to A1's content-id lookup and the
            // queue stays empty; M1 is then sent with the right token, its file is missing on the
            // server, and the run waits for exactly one failure.
            App.Run(new[] { Stub.Command("DOWNLOAD", sImages, "A1").Replace(Stub.Token, "wrong-token") },
                oForm => Log.Since(nMark).Contains("GetContentIdList A1 : Server status: 401"),
                oForm =>
                {
                    Assert.Equal(0, App.Get<DownloadCaseListClass>(oForm, "DownloadList").Count);
                    App.Send(oForm, Stub.Command("DOWNLOAD", sImages, "M1"));
                    return true;
                },
                oForm => Label(oForm, "sbarlFailed") == "1");
            // A1 never queued, so no folder was made for it.
            Assert.False(Directory.Exists(Path.Combine(sImages, "A1")));
        }
    }
}
