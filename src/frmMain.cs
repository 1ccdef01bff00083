/*
 * Runs as a tray-resident downloader that takes text commands, either as the first startup
 * argument or as WM_COPYDATA messages, queues them in CopyDataList and processes them one at a
 * time on bgwLoadDown, with timCopyData starting each one. Commands are fields separated by ",,".
 * LOGIN stores server settings. ORIGINAL, DOWNLOAD_AGAIN, IMAGE and DOWNLOAD put cases into
 * DownloadList. XBYX shows a grid menu, and the cell picked there is sent to every H2_ZV process.
 * timDowload takes one content at a time from DownloadList and downloads it synchronously on the
 * UI thread, updating the progress bars and counters, and re-arms itself until the list is empty.
 * timRepeat restarts downloading every hour, and bgwFileDelete sweeps out files older than
 * ImageLifeDay. Closing is deferred: it is cancelled while downloading, and otherwise timClose
 * waits until no content is mid-download before calling Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using H2.Radnet;
using H2.Radnet.Controls;
using H2.Radnet.Net;

namespace GalmeMex
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Windows message id for inter-process data copies; DefWndProc unpacks it and queues the
        /// carried command string.
        /// </summary>
        const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Stays null until the first LOGIN or case command arrives, and later commands only update
        /// DataUrl and FileUrl without recreating it; SearchNormalCase and the F5 lookup check for
        /// null before using it.
        /// </summary>
        private RestFull ServerRest { get; set; }
        private string UserImagePath { get; set; }
        private string DataUrl { get; set; }
        private string FileUrl { get; set; }
        private string Token { get; set; }
        /// <summary>
        /// Age limit in days for the image sweep; zero or a negative value makes DeleteOldFile do
        /// nothing. Overwritten by every LOGIN and case command.
        /// </summary>
        private int ImageLifeDay { get; set; } = 7;

        /// <summary>
        /// Only asArgs[0] is used; it is treated exactly like a command received through
        /// WM_COPYDATA.
        /// </summary>
        public FrmMain(params string[] asArgs)
        {
            InitializeComponent();
            // Must follow InitializeComponent because it sets properties on the designer-created
            // controls and timers.
            InitializeMember(asArgs);
        }

        private void InitializeMember(params string[] asArgs)
        {
            sbarlDelete.Visible = false;
            LogClass.SetAppTitle("GALMEMEX");
            CaseMaxCount = 0;
            CaseValCount = 0;
            // Created before AddCopyData below, which appends to it.
            CopyDataList = new List<string>();
            PreCopyData = "";
            IsProcCopyData = false;
            if (asArgs != null && asArgs.Length > 0)
            {
                // Queuing starts timCopyData, so the startup command is only processed after the
                // message loop is running, on the same path as later messages.
                AddCopyData(asArgs[0]);
            }
            pbCase.Maximum = 100;
            pbCase.Value = 10;
            pbContent.Maximum = 100;
            pbContent.Value = 10;
            // Marquee is the idle look; timDowload_Tick switches both bars to measured styles on
            // its first tick with work, and back to marquee when the list runs dry.
            pbCase.Style = ProgressBarStyle.Marquee;
            pbContent.Style = ProgressBarStyle.Marquee;
            // The toolbar check mirrors the stored setting that AddDownloadList reads to decide
            // whether related cases are also queued.
            tbarbOldFilm.Checked = GalmeMex.Properties.Settings.Default.DownloadOldFilm;
            // Must exist before any IsDownloading assignment, because that setter reads
            // DownloadList.Count.
            DownloadList = new DownloadCaseListClass();
            InitializeLattice();
        }

        private bool m_bExitForm = false;
        /// <summary>
        /// Setting true begins shutdown: it retitles the window, stops the download loop through
        /// IsDownloading, and starts timClose, which closes the form once the content currently
        /// being written has finished.
        /// </summary>
        private bool IsExitForm
        {
            get
            {
                return m_bExitForm;
            }
            set
            {
                m_bExitForm = value;

                if(value)
                {
                    this.Text = "Exit the program";
                    IsDownloading = false;
                    timClose.Start();
                }
            }
        }

        private bool m_bDownloading = false;
        /// <summary>
        /// Set by bgwFileDelete_RunWorkerCompleted; after one sweep has finished, DeleteOldFile
        /// does nothing for the rest of the process.
        /// </summary>
        private bool IsOldFileDeleted = false;

        /// <summary>
        /// Set before the worker starts, so repeated calls from the completion handler or the
        /// IsDownloading setter skip RunWorkerAsync, which would throw on a busy worker.
        /// </summary>
        private bool IsRunDeleteFile { get; set; } = false;
        /// <summary>
        /// Starts the background sweep only if no sweep has finished or started yet, a positive age
        /// limit is set, and the image folder (normally set by LOGIN or a case command) exists.
        /// </summary>
        private void DeleteOldFile()
        {
            if (IsOldFileDeleted == false)
            {
                if(IsRunDeleteFile==false)
                {
                    if(ImageLifeDay>0)
                    {
                        if(Directory.Exists(UserImagePath))
                        {
                            sbarlDelete.Visible = true;
                            IsRunDeleteFile = true;
                            bgwFileDelete.RunWorkerAsync();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Setting true with an empty list only triggers the old-file sweep; with queued work it
        /// starts timDowload. Setting false changes only the UI text, and the running loop stops on
        /// its next tick, where timDowload_Tick checks this flag.
        /// </summary>
        private bool IsDownloading
        {
            get
            {
                return m_bDownloading;
            }
            set
            {
                m_bDownloading = value;
                if (value)
                {
                    tbarbDownload.Checked = true;
                    tbarbDownload.Text = "Stop";

                    if(DownloadList.Count.Equals(0))
                    {
                        DeleteOldFile();
                    }
                    else
                    {
                        timDowload.Start();
                    }
                }
                else
                {
                    tbarbDownload.Checked = false;
                    tbarbDownload.Text = "Start";
                }
                // Keeps the tray menu item's text in step with the toolbar button, for example
                // "Stop" while downloading.
                cmsDownload.Text = tbarbDownload.Text;
            }
        }

        private void timStart_Tick(object sender, EventArgs e)
        {
            // One-shot timer: stopped at its first tick, so it only delays the first start until
            // after the form has loaded.
            timStart.Stop();
            IsDownloading = true;
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            timStart.Start();
            // 1000 * 3600 = 3,600,000 ms, so timRepeat fires once an hour.
            timRepeat.Interval = 1000 * 3600;
            timRepeat.Start();

            // Starts minimized; FrmMain_SizeChanged then removes the window from the taskbar,
            // leaving only the tray icon.
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// On Windows shutdown the exit flag is set and the close proceeds. While downloading, the
        /// close is cancelled and the window is only minimized. Otherwise the first close sets
        /// IsExitForm without cancelling, and the later Close from timClose passes straight through
        /// because the flag is already set.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                IsExitForm = true;
                return;
            }

            if (IsDownloading)
            {
                e.Cancel = true;
                WindowState = FormWindowState.Minimized;
                return;
            }
            else if (IsExitForm == false)
            {
                IsExitForm = true;
                return;
            }
        }

        private void timClose_Tick(object sender, EventArgs e)
        {
            // IsRealDownloading matters because DownloadContent calls Application.DoEvents, so
            // this tick can run while a content is still being handled on the same thread.
            if (IsDownloading==false && IsRealDownloading == false)
            {
                timClose.Stop();
                if(this.bgwFileDelete.IsBusy)
                {
                    // Only requests cancellation; bgwFileDelete_RunWorkerCompleted still runs.
                    bgwFileDelete.CancelAsync();
                }
                Close();
            }
        }

        /// <summary>
        /// FIFO queue of raw command strings waiting for bgwLoadDown; entries are removed from
        /// index 0.
        /// </summary>
        private List<string> CopyDataList { get; set; }
        private string PreCopyData { get; set; }

        /// <summary>
        /// True from the moment timCopyData takes a command until bgwLoadDown completes, so
        /// AddCopyData does not start the timer again, and the worker is never asked to run twice
        /// at once.
        /// </summary>
        private bool IsProcCopyData { get; set; }

        /// <summary>
        /// Queue of cases and their contents; timDowload_Tick takes one content from it per tick.
        /// </summary>
        private DownloadCaseListClass DownloadList { get; set; }

        private bool m_bRealDownloading = false;
        /// <summary>
        /// True only while DownloadContent runs; timClose and SearchNormalCase read it to avoid
        /// acting mid-download.
        /// </summary>
        private bool IsRealDownloading
        {
            get
            {
                return m_bRealDownloading;
            }
            set
            {
                m_bRealDownloading = value;
            }
        }

        private bool m_bAddDownloadList = false;
        /// <summary>
        /// True while cases are being added, which stops timDowload. Setting false restarts the
        /// timer even when downloading is off, in which case the tick just returns.
        /// </summary>
        private bool IsAddDownloadList
        {
            get
            {
                return m_bAddDownloadList;
            }
            set
            {
                m_bAddDownloadList = value;
                if (value)
                {
                    timDowload.Stop();
                }
                else
                {
                    timDowload.Start();
                }
            }
        }

        /// <summary>
        /// Counts only real fetch attempts: files already on disk are skipped without counting.
        /// Shown in sbarlDownload beside the success and failure counts.
        /// </summary>
        private int m_nDownloadCount = 0;
        private int DownloadCount
        {
            get
            {
                return m_nDownloadCount;
            }
            set
            {
                m_nDownloadCount = value;
            }
        }
        private int m_nDownloadSucceed = 0;
        private int DownloadSucceedCount
        {
            get
            {
                return m_nDownloadSucceed;
            }
            set
            {
                m_nDownloadSucceed = value;
            }
        }
        private int m_nDownloadFail = 0;
        private int DownloadFailedCount
        {
            get
            {
                return m_nDownloadFail;
            }
            set
            {
                m_nDownloadFail = value;
            }
        }
        /// <summary>
        /// Cases queued versus cases begun; together they drive pbCase, and timDowload_Tick raises
        /// the maximum if the begun count overtakes it.
        /// </summary>
        private int CaseMaxCount { get; set; }
        private int CaseValCount { get; set; }

        /// <summary>
        /// Window handle text received with XBYX SHOW; it is echoed back unchanged inside the
        /// message LatticeMenu_OnXbyX sends.
        /// </summary>
        private string ContentsWindowHWND { get; set; }

        /// <summary>
        /// Builds the grid pop-up with a 3 by 3 default; XBYX SHOW may change the grid size later.
        /// </summary>
        private void InitializeLattice()
        {
            LatticeMenu = new H2ToolStripLattice();
            LatticeMenu.OnXbyX += new H2ToolStripLattice.XByXEventHandler(LatticeMenu_OnXbyX);
            LatticeMenu.Width = 250;
            LatticeMenu.Height = 250;
            LatticeMenu.InBorderWidth = 2;
            LatticeMenu.OutBorderWidth = 1;
            LatticeMenu.XLength = 3;
            LatticeMenu.YLength = 3;
            LatticeMenu.BackColor = Color.FromArgb(255, 255, 255);
            LatticeMenu.ForeColor = Color.Gray;
            LatticeMenu.ActivedBackColor = Color.LightSkyBlue;
            LatticeMenu.BorderColor = Color.Black;
        }

        private H2ToolStripLattice LatticeMenu { get; set; }
        /// <summary>
        /// Field order in the message is x, handle, y: for x 2, y 3 and handle text "1234" the
        /// message is "XBYX:2:1234:3".
        /// </summary>
        private void LatticeMenu_OnXbyX(int x, int y)
        {
            LatticeMenu.Hide();

            string sValue = string.Format("XBYX:{0}:{2}:{1}", x, y,ContentsWindowHWND);
            TransmitZV(sValue);
        }

        #region BackgroundWorker
        /// <summary>
        /// Runs on a worker thread; the returned string tells the completion handler whether the
        /// grid menu must be shown.
        /// </summary>
        private void bgwLoadDown_DoWork(object sender, DoWorkEventArgs e)
        {
            string sArgs = e.Argument.ToString();
            string sResult = SetArgs(sArgs);
            e.Result = sResult;
        }

        private void bgwLoadDown_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If SetArgs threw (for example on a bad number or too few fields), the error is
            // logged and sResult stays empty, but the rest still runs so the command queue keeps
            // moving.
            string sResult = "";
            if (e.Error != null)
            {
                LogClass.Write("SetArgs", e.Error.ToString());
            }
            else
            {
                sResult = e.Result.ToString();
            }
            if(sResult.Equals("XBYXSHOW"))
            {
                Point oMenuPart = Cursor.Position;
                // Puts the menu's right edge at the cursor: with the cursor at X 800 and width 250
                // the menu opens at X 550.
                oMenuPart.X -= LatticeMenu.Width;
                LatticeMenu.Show(oMenuPart);
                Application.DoEvents();
                LatticeMenu.Show(oMenuPart);
                Debug.WriteLine("SHOW");
            }

            // Ends the pause set while SetArgs filled the list; this restarts timDowload.
            IsAddDownloadList = false;
            // "#,##0" groups thousands, so 1234 queued items show as "1,234".
            tbarlCount.Text = DownloadList.Count.ToString("#,##0");
            if (DownloadList.Count > 0)
            {
                // Newly queued work starts downloading automatically even if the user had stopped
                // it.
                if(IsDownloading==false)
                {
                    IsDownloading = true;
                }
            }
            // Frees the queue for the next command; any message that arrived meanwhile is started
            // here.
            IsProcCopyData = false;
            if(CopyDataList.Count>0)
            {
                timCopyData.Start();
            }

            // Called after every command because a LOGIN or case command may have just set
            // UserImagePath.
            DeleteOldFile();
        }

        private void bgwFileDelete_DoWork(object sender, DoWorkEventArgs e)
        {
            DateTime dttMin = DateTime.Now;
            // With ImageLifeDay 7, the cutoff is exactly seven days before now; older files are
            // removed.
            dttMin = dttMin.AddDays(-1 * ImageLifeDay);
            DeleteFile(UserImagePath, dttMin);
        }

        /// <summary>
        /// Depth-first sweep: it recurses into subfolders, deletes files whose creation time is
        /// before dttMin, and then removes the folder if it is empty. A folder that held subfolders
        /// when listed is kept on this pass even if the recursion emptied them. The root folder
        /// itself can be removed; DownloadContent recreates folders as needed.
        /// </summary>
        private void DeleteFile(string sFolder, DateTime dttMin)
        {
            if (Directory.Exists(sFolder))
            {
                string[] asDirs = Directory.GetDirectories(sFolder, "*", SearchOption.TopDirectoryOnly);
                if (asDirs.Length > 0)
                {
                    for (int i = 0; i < asDirs.Length; i++)
                    {
                        DeleteFile(asDirs[i], dttMin);
                    }
                }

                string[] asFiles = Directory.GetFiles(sFolder, "*", SearchOption.TopDirectoryOnly);
                if (asFiles.Length > 0)
                {
                    for (int i = 0; i < asFiles.Length; i++)
                    {
                        // Errors on single files are swallowed so that one locked or vanished file
                        // does not stop the sweep.
                        try
                        {
                            if (File.Exists(asFiles[i]))
                            {
                                FileInfo oFile = new FileInfo(asFiles[i]);
                                if (oFile.CreationTime < dttMin)
                                {
                                    oFile.Delete();
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Listed again so the emptiness check below sees only the files that survived.
                    asFiles = Directory.GetFiles(sFolder, "*", SearchOption.TopDirectoryOnly);
                }

                if (asFiles.Length == 0 && asDirs.Length == 0)
                {
                    try
                    {
                        // Non-recursive delete; if anything remains, it throws and the error is
                        // ignored.
                        Directory.Delete(sFolder);
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void bgwFileDelete_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            sbarlDelete.Visible = false;
            // Marked done even after a cancellation or error, so the sweep is not tried again in
            // this process.
            IsOldFileDeleted = true;
        }
        #endregion

        /// <summary>
        /// WM_COPYDATA is unpacked in two steps: LParam points to a WinCopyDataManage whose lpData
        /// points to a WinCopyDataStruct, and its args0 string is queued. The message is then
        /// passed to the base handler in every case.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_COPYDATA:
                    CResult oResult = new CResult();
                    try
                    {
                        WinCopyDataManage oCopyManage = (WinCopyDataManage)Marshal.PtrToStructure(m.LParam, typeof(WinCopyDataManage));
                        WinCopyDataStruct oCopyStruct = (WinCopyDataStruct)Marshal.PtrToStructure(oCopyManage.lpData, typeof(WinCopyDataStruct));
                        AddCopyData(oCopyStruct.args0);
                    }
                    catch (Exception ex)
                    {
                        oResult.AddError("WM_COPYDATA", ex.ToString());
                    }
                    // Logged even when no error was added.
                    LogClass.Write(oResult);
                    break;
            }
            base.DefWndProc(ref m);
        }

        /// <summary>
        /// Appends and starts processing at once unless a command is already in progress; in that
        /// case bgwLoadDown_RunWorkerCompleted picks up the queue.
        /// </summary>
        private void AddCopyData(string sData)
        {
            CopyDataList.Add(sData);
            if(IsProcCopyData == false)
            {
                timCopyData.Start();
            }
        }

        /// <summary>
        /// Sends the value to the main window of every running process named H2_ZV; with none
        /// running, only the log line is written.
        /// </summary>
        private void TransmitZV(string sValue)
        {
            string sJob = "Processes : H2_ZV : " + sValue;
            Process[] oProcesss = Process.GetProcessesByName("H2_ZV");
            for (int i = 0; i < oProcesss.Length; i++)
            {
                WinCopyDataClass.TransmitData(oProcesss[i].MainWindowHandle, false, sValue);
                Debug.WriteLine(string.Format("TRANS:{0} - {1}", oProcesss[i].MainWindowHandle, sValue));
            }

            LogClass.Write("TransmitZV", sJob);
        }

        private void timRepeat_Tick(object sender, EventArgs e)
        {
            // Hourly restart after a user stop; with an empty list this only triggers the old-file
            // sweep.
            if(IsDownloading == false)
            {
                IsDownloading = true;
            }
        }

        private void timCopyData_Tick(object sender, EventArgs e)
        {
            // Set before the worker starts so that messages arriving now are only queued.
            IsProcCopyData = true;
            timCopyData.Stop();
            
            if (CopyDataList.Count > 0)
            {
                string sArg = CopyDataList[0];
                CopyDataList.RemoveAt(0);
                bgwLoadDown.RunWorkerAsync(sArg);
            }
        }

        /// <summary>
        /// Parses one command. Surrounding quotes are stripped first, for example "\"LOGIN,,a\""
        /// becomes "LOGIN,,a". An empty string fails at sArg[0], and the exception reaches the
        /// completion handler as e.Error.
        /// </summary>
        private string SetArgs(string sArg)
        {
            string sReturn = "";

            CResult oResult = new CResult();
            if(sArg[0] == '"' && sArg[sArg.Length - 1] == '"')
            {
                sArg = sArg.Remove(sArg.Length - 1);
                sArg = sArg.Remove(0, 1);
            }
            string sLogArg = sArg;
            // For logging only, the fourth field (the token) is masked: "LOGIN,,d,,f,,tok,,p,,7"
            // is logged as "LOGIN,,d,,f,,****,,p,,7".
            string[] asLogArgs = sArg.Split(new[] { ",," }, StringSplitOptions.None);
            if (asLogArgs.Length > 3)
            {
                asLogArgs[3] = "****";
                sLogArg = string.Join(",,", asLogArgs);
            }
            oResult.AddMessage(true, "Parameters", "Parameters", sLogArg, CResult.enStatus.Information, CResult.enButtons.OK, CResult.enDefaultButton.Button1, CResult.enResult.OK);
            LogClass.Write(oResult);
            oResult.Dispose();

            string[] asArgsList = sArg.Split(new[] { ",," }, StringSplitOptions.None);
            string sCmd = asArgsList[0].ToUpper();
            // Expects "XBYX,,SHOW,,handle,,n"; if n is not an integer, the grid keeps its current
            // size.
            if(sCmd.Equals("XBYX"))
            {
                if(asArgsList.Length>3)
                {
                    if(asArgsList[1] == "SHOW")
                    {
                        ContentsWindowHWND = asArgsList[2];
                        int nLen = 3;
                        if(int.TryParse(asArgsList[3], out nLen))
                        {
                            LatticeMenu.XLength = nLen;
                            LatticeMenu.YLength = nLen;
                        }
                        sReturn = "XBYXSHOW";
                    }
                }
            }
            else if (sCmd.Equals("LOGIN"))
            {
                // Fields are assigned in order, so if ImageLifeDay fails to parse, the earlier
                // fields have already changed; fewer than six fields throws.
                DataUrl = asArgsList[1];
                FileUrl = asArgsList[2];
                Token = asArgsList[3];
                UserImagePath = asArgsList[4];
                ImageLifeDay = int.Parse(asArgsList[5]);


                if (ServerRest==null)
                {
                    // Only the first call creates the client; later URLs are stored but not
                    // applied to the existing instance.
                    ServerRest = new RestFull(DataUrl, FileUrl);
                }
            }
            else if (asArgsList.Length.Equals(7))
            {
                // Case commands need exactly seven fields, the last being comma-separated case
                // ids; any other count is ignored without logging.
                if (sCmd.Equals("ORIGINAL") || sCmd.Equals("DOWNLOAD_AGAIN") || sCmd.Equals("IMAGE"))
                {
                    // ORIGINAL opens the folder and prefers originals; DOWNLOAD_AGAIN forces a
                    // fresh DICOM fetch without opening it; IMAGE forces a fresh image fetch and
                    // opens it. All three show start and finish alerts.
                    bool bAgain = false;
                    bool bBegin = true;
                    bool bFinal = true;
                    bool bOpen = true;
                    RestFull.enDownloadFileFormat eFormat = RestFull.enDownloadFileFormat.DicomOriginalFirst;
                    if(sCmd.Equals("DOWNLOAD_AGAIN"))
                    {
                        bAgain = true;
                        bOpen = false;
                        eFormat = RestFull.enDownloadFileFormat.Dicom;
                    }
                    else
                    {
                        if(sCmd.Equals("IMAGE"))
                        {
                            bAgain = true;
                            bOpen = true;
                            eFormat = RestFull.enDownloadFileFormat.Image;
                        }
                    }

                    DataUrl = asArgsList[1];
                    FileUrl = asArgsList[2];
                    Token = asArgsList[3];

                    UserImagePath = asArgsList[4];
                    ImageLifeDay = int.Parse(asArgsList[5]);
                    if (ServerRest == null)
                    {
                        ServerRest = new RestFull(DataUrl, FileUrl);
                    }

                    string[] asCaseIdList = asArgsList[6].Split(new[] { ',' });
                    // Pauses timDowload while the list is filled; the completion handler clears
                    // it.
                    IsAddDownloadList = true;
                    // bAdd false sends these cases through DownloadList.AddFirst instead of Add.
                    CResult oAddResult = AddDownloadList(false, asCaseIdList, eFormat, bAgain, bBegin, bFinal, bOpen);
                    if (oAddResult.IsFailed)
                    {
                        LogClass.Write(oAddResult);
                    }
                    oAddResult.Dispose();
                }
                else if(sCmd.Equals("DOWNLOAD"))
                {
                    DataUrl = asArgsList[1];
                    FileUrl = asArgsList[2];
                    Token = asArgsList[3];
                    UserImagePath = asArgsList[4];
                    ImageLifeDay = int.Parse(asArgsList[5]);
                    if (ServerRest == null)
                    {
                        ServerRest = new RestFull(DataUrl, FileUrl);
                    }
                    string[] asCaseIdList = asArgsList[6].Split(new[] { ',' });

                    // Ids A,B,C become C,B,A before being passed one by one to AddFirst.
                    string[] asReverseCaseIdList = new string[asCaseIdList.Length];
                    int nIndex = 0;
                    for (int i = (asCaseIdList.Length - 1); i >= 0; i--)
                    {
                        asReverseCaseIdList[nIndex] = asCaseIdList[i];
                        nIndex++;
                    }

                    IsAddDownloadList = true;
                    // Plain DICOM with no alerts, no forced re-download and no folder opening.
                    CResult oAddResult = AddDownloadList(false, asReverseCaseIdList, RestFull.enDownloadFileFormat.Dicom,false,false,false,false);
                    if(oAddResult.IsFailed)
                    {
                        LogClass.Write(oAddResult);
                    }
                    oAddResult.Dispose();
                }
            }
            return sReturn;
        }
        
        #region Command
        /// <summary>
        /// Tag strings from the toolbar and tray menu select the action; an unknown tag does
        /// nothing and returns an empty result.
        /// </summary>
        private CResult SetCommand(string sCmd)
        {
            CResult oResult = new CResult();
            sCmd = sCmd.ToUpper();
            switch (sCmd)
            {
                case "DOWNLOAD":
                    if (IsDownloading)
                    {
                        IsDownloading = false;
                    }
                    else
                    {
                        IsDownloading = true;
                    }
                    break;
                case "SEARCH":
                    // The search runs synchronously but calls DoEvents, so the button is disabled
                    // to stop it being started again meanwhile.
                    tbarbSearch.Enabled = false;
                    oResult = SearchNormalCase();
                    tbarbSearch.Enabled = true;
                    break;
                case "SHOW":
                    if (WindowState == FormWindowState.Minimized)
                    {
                        WindowState = FormWindowState.Normal;
                    }
                    else
                    {
                        WindowState = FormWindowState.Minimized;
                    }
                    break;
                case "TOPMOST":
                    TopMost = !TopMost;
                    tbarbTopMost.Checked = TopMost;
                    break;
                case "OLDFILM":
                    GalmeMex.Properties.Settings.Default.DownloadOldFilm = !GalmeMex.Properties.Settings.Default.DownloadOldFilm;
                    tbarbOldFilm.Checked = GalmeMex.Properties.Settings.Default.DownloadOldFilm;
                    break;
                case "EXIT":
                    IsExitForm = true;
                    break;
                // Has no action; an empty result is returned.
                case "TEST":
                    break;
            }
            return oResult;
        }

        /// <summary>
        /// Adds cases from the past 365 days with status Completed, Confirmed or Shared, newest
        /// completion first, 100 per request. Each id is appended to the end of the list using the
        /// single-case overload, which does not add related cases. It is skipped while a content is
        /// mid-download.
        /// </summary>
        private CResult SearchNormalCase()
        {
            CResult oResult = new CResult();
            try
            {
                if(ServerRest!=null)
                {
                    if(IsRealDownloading)
                    {
                        return oResult;
                    }

                    ExchangeDicomV2SearchParameter oSearch = new ExchangeDicomV2SearchParameter();
                    oSearch.Token = Token;
                    oSearch.PageSize = 100;
                    oSearch.FilterStatusList.Add(ExchangeDicomV2SearchParameter.enStatus.Completed);
                    oSearch.FilterStatusList.Add(ExchangeDicomV2SearchParameter.enStatus.Confirmed);
                    oSearch.FilterStatusList.Add(ExchangeDicomV2SearchParameter.enStatus.Shared);
                    oSearch.StartDate = DateTime.Now.AddDays(-365);
                    oSearch.EndDate = DateTime.Now;
                    oSearch.SortBy = ExchangeDicomV2SearchParameter.enSortBy.CompletedDatetime;
                    oSearch.SortDirection = ExchangeDicomV2SearchParameter.enSortDirection.Descending;

                    oResult = ServerRest.GetCaseIdList(oSearch);
                    if (oResult.IsSucceed)
                    {
                        IsAddDownloadList = true;
                        List<string> oCaseIdList = oResult.Data as List<string>;
                        for (int i = 0; i < oCaseIdList.Count; i++)
                        {
                            // Keeps the UI responsive during the loop, which also lets exit
                            // requests and messages run here.
                            Application.DoEvents();
                            string sCaseId = oCaseIdList[i];
                            oResult.AddResult(AddDownloadList(true, sCaseId, RestFull.enDownloadFileFormat.Dicom));
                        }
                        IsAddDownloadList = false;
                    }
                    if (IsExitForm)
                    {
                        // Assigning again re-runs the setter, so an exit requested during the
                        // search stops downloading and restarts timClose after the loop has
                        // restarted timDowload.
                        IsExitForm = true;
                    }
                }
                else
                {
                    oResult.AddWarning("ServerRest is null","");
                }
            }
            catch (Exception ex)
            {
                oResult.AddError(ex);
            }
            return oResult;
        }
        #endregion

        #region Download List
        /// <summary>
        /// Trims and skips blank ids. When the old-film setting is on and the format is plain
        /// DICOM, related cases are also queued with the same flags; ORIGINAL and IMAGE requests
        /// therefore never pull related cases. Only failures are collected in the returned result.
        /// </summary>
        private CResult AddDownloadList(bool bAdd, string[] asCaseId, RestFull.enDownloadFileFormat eFormat, bool bAgain, bool bBegin, bool bFinal, bool bOpen)
        {
            CResult oResult = new CResult();
            for (int i = 0; i < asCaseId.Length; i++)
            {
                string sCaseId = asCaseId[i].Trim();
                if (sCaseId.Equals("") == false)
                {
                    CResult oCaseResult = AddDownloadList(bAdd, sCaseId, eFormat, bAgain, bBegin, bFinal, bOpen);
                    if (oCaseResult.IsSucceed)
                    {
                        if (GalmeMex.Properties.Settings.Default.DownloadOldFilm)
                        {
                            if (eFormat == RestFull.enDownloadFileFormat.Dicom)
                            {
                                oCaseResult = ServerRest.GetRelatedCaseList(Token, sCaseId);
                                if (oCaseResult.IsSucceed)
                                {
                                    if (oCaseResult.DataStyle == CResult.enDataStyle.StringList)
                                    {
                                        List<string> asRelatedCaseIdList = oCaseResult.Data as List<string>;
                                        for (int j = 0; j < asRelatedCaseIdList.Count; j++)
                                        {
                                            string sRelatedCaseId = asRelatedCaseIdList[j];
                                            CResult oRelatedResult = AddDownloadList(bAdd, sRelatedCaseId, eFormat, bAgain, bBegin, bFinal, bOpen);
                                            if (oRelatedResult.IsFailed)
                                            {
                                                oResult.AddResult(oRelatedResult);
                                            }
                                            oRelatedResult.Dispose();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        oResult.AddResult(oCaseResult);
                    }
                    oCaseResult.Dispose();
                }
            }
            return oResult;
        }

        /// <summary>
        /// Queues the case only when the content list comes back as StudyContents; any other data
        /// style returns success without queuing anything.
        /// </summary>
        private CResult AddDownloadList(bool bAdd, string sCaseId, RestFull.enDownloadFileFormat eFormat, bool bAgain, bool bBegin, bool bFinal, bool bOpen)
        {
            CResult oResult = ServerRest.GetContentIdList(Token, sCaseId);
            if (oResult.IsSucceed)
            {
                if (oResult.DataStyle == CResult.enDataStyle.StudyContents)
                {
                    StudyContentsClass oStudyContents = oResult.Data as StudyContentsClass;
                    AddDownloadList(bAdd, sCaseId, oStudyContents, eFormat, bAgain, bBegin, bFinal, bOpen);
                }
            }
            return oResult;
        }

        /// <summary>
        /// Same as the flagged overload, but with all four flags false.
        /// </summary>
        private CResult AddDownloadList(bool bAdd, string sCaseId, RestFull.enDownloadFileFormat eFormat)
        {
            CResult oResult = ServerRest.GetContentIdList(Token, sCaseId);
            if (oResult.IsSucceed)
            {
                if (oResult.DataStyle == CResult.enDataStyle.StudyContents)
                {
                    StudyContentsClass oStudyContents = oResult.Data as StudyContentsClass;
                    AddDownloadList(bAdd, sCaseId, oStudyContents, eFormat);
                }
            }
            return oResult;
        }

        private CResult AddDownloadList(bool bAdd, string sCaseId, StudyContentsClass oStudyContents, RestFull.enDownloadFileFormat eFormat)
        {
            return AddDownloadList(bAdd, sCaseId, oStudyContents, eFormat, false, false, false, false);
        }

        /// <summary>
        /// bAdd true calls DownloadList.Add and false calls AddFirst. CaseMaxCount grows only when
        /// the list reports the case as added, and the returned result is always empty.
        /// </summary>
        private CResult AddDownloadList(bool bAdd, string sCaseId, StudyContentsClass oStudyContents, RestFull.enDownloadFileFormat eFormat, bool bAgain, bool bBegin, bool bFinal, bool bOpen)
        {
            CResult oResult = new CResult();
            DownloadCaseClass oCase = new DownloadCaseClass(sCaseId, oStudyContents, eFormat, bAgain, bBegin, bFinal, bOpen);
            bool bAdded = false;
            if (bAdd)
            {
                bAdded = DownloadList.Add(oCase);
            }
            else
            {
                bAdded = DownloadList.AddFirst(oCase);
            }
            if (bAdded)
            {
                CaseMaxCount++;
            }
            return oResult;
        }
        #endregion

        private void ToolStrip_Click(object sender, EventArgs e)
        {
            // Shared by toolbar buttons and tray menu items; both "Start" entries carry Tag
            // "DOWNLOAD", so both toggle the same state.
            ToolStripItem oItem = sender as ToolStripItem;
            if (oItem!= null && oItem.Tag != null)
            {
                CResult oResult = SetCommand(oItem.Tag.ToString());
                LogClass.Write(oResult);
                oResult = null;
            }
        }

        #region CONTEXT MENU
        private void cmsNotify_Opening(object sender, CancelEventArgs e)
        {
            // The label names what the SHOW command will do next: restore when minimized, minimize
            // otherwise.
            if (WindowState == FormWindowState.Minimized)
            {
                cmsShow.Text = "Show";
            }
            else
            {
                cmsShow.Text = "Hide";
            }
        }
        #endregion

        private void ni_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            WindowState = FormWindowState.Normal;
        }

        private void FrmMain_ResizeEnd(object sender, EventArgs e)
        {
            // Hidden from the taskbar while minimized; the tray icon stays the way back.
            if (WindowState == FormWindowState.Minimized)
            {
                ShowInTaskbar = false;
            }
            else
            {
                ShowInTaskbar = true;
            }
        }

        private void FrmMain_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                ShowInTaskbar = false;
            }
            else
            {
                ShowInTaskbar = true;
            }
        }

        private void tbInfoCaseId_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 looks up the typed case id and shows its request id, expecting a JObject with a
            // "requestId" key when the style is DataTable.
            if (e.KeyCode == Keys.F5 && ServerRest != null)
            {
                string sCaseId = this.tbInfoCaseId.Text.Trim();

                CResult oResult = ServerRest.GetContentList(Token, sCaseId);
                if (oResult.IsSucceed)
                {
                    if (oResult.DataStyle == CResult.enDataStyle.DataTable)
                    {
                        JObject objTable = oResult.Data as JObject;
                        string sRequestId = objTable["requestId"].ToString();
                        this.tbInfoRequestId.Text = sRequestId;
                    }
                }
                else
                {
                    LogClass.Write(oResult);
                }
                oResult.Dispose();
            }
        }

        /// <summary>
        /// Loads the whole file into memory, then writes it with CreateNew, so an existing file
        /// makes the write fail and is recorded as an error. A file is deleted after a failure only
        /// if this call had opened its stream, so an existing file is never removed here.
        /// </summary>
        private CResult DownloadFile(string sUrl, string sFile)
        {
            CResult oResult = new CResult();

            WebClient oWeb = null;
            byte[] btFile;
            FileStream oFs = null;

            try
            {
                oWeb = new WebClient();
                btFile = oWeb.DownloadData(sUrl);
                try
                {
                    oFs = new FileStream(sFile, FileMode.CreateNew, FileAccess.Write,FileShare.ReadWrite);
                    oFs.Write(btFile, 0, btFile.Length);
                }
                catch (Exception exFs)
                {
                    oResult.AddError("DownloadContent-FileWrite", exFs.ToString());
                }
                finally
                {
                    if (oFs != null)
                    {
                        oFs.Close();
                        oFs.Dispose();
                    }
                }

            }
            catch (Exception exWeb)
            {
                oResult.AddError("DownloadContent-Web", exWeb.ToString());
            }
            finally
            {
                if (oWeb != null)
                {
                    oWeb.Dispose();
                }
            }
            if (oResult.IsFailed && oFs != null)
            {
                File.Delete(sFile);
            }

            return oResult;
        }

        /// <summary>
        /// Downloads one content unless its local file exists, and then updates the progress
        /// display and case alerts. On a re-download request the old file is deleted first,
        /// ignoring errors, and Refresh re-reads Exists. A file that is still present is skipped,
        /// but the UI, alerts and H2_ZV notice still run.
        /// </summary>
        private CResult DownloadContent(DownloadContentClass oContent)
        {
            CResult oResult = new CResult();

            string sCaseId = oContent.CaseId;
            string sContentId = oContent.ContentId;
            RestFull.enDownloadFileFormat eFormat = oContent.FileFormat;
            string sFile = ServerRest.GetLocalFilePath(eFormat,UserImagePath, sCaseId, sContentId);
            FileInfo oFileInfo = new FileInfo(sFile);
            if (oContent.IsAgainDownload)
            {
                if (oFileInfo.Exists)
                {
                    try
                    {
                        oFileInfo.Delete();
                    }
                    catch
                    {

                    }
                    oFileInfo.Refresh();
                }
            }
            if (oFileInfo.Exists==false)
            {
                if(oFileInfo.Directory.Exists == false)
                {
                    // Creates the case folder on first use, including after the age sweep removed
                    // it.
                    oFileInfo.Directory.Create();
                }
                string sUrl = ServerRest.GetFileUrl(eFormat,sContentId,Token);
                oResult = DownloadFile(sUrl, sFile);
                // Counted only when a fetch was attempted, whatever its outcome.
                DownloadCount++;
                if (oResult.IsSucceed)
                {
                    DownloadSucceedCount++;
                }
                else
                {
                    DownloadFailedCount++;
                }
            }

            if (oContent.IsFirstItem)
            {
                // The first content of a case marks that case as begun, which drives pbCase on the
                // next tick.
                CaseValCount += 1;
                tbCase.Text = string.Format("[{0:#,##0}/{1:#,##0}] {2} : {3}/{4}", pbCase.Value, pbCase.Maximum, sCaseId, oContent.PatientId,oContent.PatientName);
                tbCaseInfo.Text = string.Format("{0}  {1}  {2}/{3}  {4}  {5}  {6} {7}\r\n{8}\r\n{9}", oContent.PatientId, oContent.PatientName, oContent.PatientSex, oContent.PatientBirthDay, oContent.Modality,oContent.BodyPart, oContent.StudyDate, oContent.StudyTime, oContent.StudyUID,oContent.StudyDesc);
            }
            pbContent.Maximum = oContent.MaximumCount;
            // With MaximumCount 20 and CurrentCount 5, the bar shows 15 of 20.
            pbContent.Value = oContent.MaximumCount - oContent.CurrentCount;
            tbContent.Text = string.Format("[{0:#,##0}/{1:#,##0}] {2}", pbContent.Value, pbContent.Maximum, oContent.ContentId);
            sbarlDownload.Text = string.Format("{0:#,##0}", DownloadCount);
            sbarlSucceed.Text = string.Format("{0:#,##0}", DownloadSucceedCount);
            sbarlFailed.Text = string.Format("{0:#,##0}", DownloadFailedCount);
            // Repaints now; this also lets timers and WM_COPYDATA messages run while
            // IsRealDownloading is still true.
            Application.DoEvents();

            if(oContent.IsFirstItem)
            {
                if(oContent.IsBeginAlert)
                {
                    ni.ShowBalloonTip(1000, "Start Download", oContent.CaseId, ToolTipIcon.Info);
                }
            }

            if (oContent.IsLastItem)
            {
                if (oContent.IsFinalAlert)
                {
                    ni.ShowBalloonTip(3000, "Download complete", oContent.CaseId, ToolTipIcon.Info);
                }
                if (oContent.IsOpenFolder)
                {
                    // Opens the case folder in the shell.
                    Process.Start(oFileInfo.Directory.FullName);
                }
                // Tells H2_ZV the case is complete, for example "CASEID:123".
                TransmitZV("CASEID:" + sCaseId);
            }
            return oResult;
        }

        private void timDowload_Tick(object sender, EventArgs e)
        {
            // Stopped first so that a slow download cannot stack ticks of this 1 ms timer; it is
            // restarted only after a content is handled.
            timDowload.Stop();
            if (IsDownloading == false)
            {
                return;
            }

            CResult oResult = new CResult();

            // While cases are being added nothing happens, and the timer stays stopped until
            // IsAddDownloadList is cleared.
            if (IsAddDownloadList == false)
            {
                if (pbCase.Style == ProgressBarStyle.Marquee)
                {
                    // The first working tick only switches the bar styles and still downloads a
                    // content.
                    pbCase.Style = ProgressBarStyle.Blocks;
                    pbContent.Style = ProgressBarStyle.Continuous;
                }
                else
                {
                    if(CaseValCount>CaseMaxCount)
                    {
                        // Keeps Value within Maximum, which ProgressBar enforces: begun 12 with
                        // maximum 11 raises the maximum to 22.
                        CaseMaxCount = CaseValCount + 10;
                    }
                    pbCase.Maximum = CaseMaxCount;
                    pbCase.Value = CaseValCount;
                }

                // Null means the list is empty.
                DownloadContentClass oDownloadContent = DownloadList.GetDownloadContent();
                if (oDownloadContent != null)
                {
                    IsRealDownloading = true;
                    try
                    {
                        oResult = DownloadContent(oDownloadContent);
                    }
                    finally
                    {
                        // Cleared even if DownloadContent throws, so timClose is not blocked
                        // forever.
                        IsRealDownloading = false;
                    }

                    timDowload.Start();
                }
                else
                {
                    // Idle: the display goes back to marquee and the timer is not restarted; the
                    // loop resumes when IsDownloading is set true with work queued or
                    // IsAddDownloadList is cleared.
                    tbCase.Text = "";
                    tbCaseInfo.Text = "";
                    tbContent.Text = "";
                    tbContentInfo.Text = "";
                    pbCase.Maximum = 100;
                    pbCase.Value = 10;
                    pbContent.Maximum = 100;
                    pbContent.Value = 10;
                    pbCase.Style = ProgressBarStyle.Marquee;
                    pbContent.Style = ProgressBarStyle.Marquee;
                }
            }
            // Only failed results are logged; successes and the idle case write nothing.
            if (oResult.IsFailed)
            {
                LogClass.Write(oResult);
            }
            oResult.Dispose();
        }
    }
}
