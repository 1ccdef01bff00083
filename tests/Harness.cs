using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GalmeMex;
using H2.Radnet;
using Newtonsoft.Json.Linq;
using RadnetStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalmeMex.Tests
{
    /// <summary>Runs FrmMain as Program.Main does, and reaches into it as a person at the window would.</summary>
    internal static class App
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Runs the form until each step in turn returns true (steps run on the form's thread every 50 ms),
        /// then, once it is idle, presses the toolbar's Exit. Process.Start(folder) throws under Mono, and
        /// Mono lets an error in a timer's Tick leave Application.Run rather than raise ThreadException:
        /// that error is kept, the toolbar's Start is pressed again, as a person would, so that the queue
        /// goes on, and the form runs on.
        /// </summary>
        public static void Run(string[] asArgs, params Func<FrmMain, bool>[] aSteps)
        {
            FrmMain oForm = new FrmMain(asArgs);
            List<Exception> oErrors = new List<Exception>();
            int nStep = 0;
            Stopwatch oClock = Stopwatch.StartNew();
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 50 };
            oTimer.Tick += (s, e) =>
            {
                if (nStep < aSteps.Length && aSteps[nStep](oForm))
                {
                    nStep++;
                }
                else if (nStep == aSteps.Length && IsIdle(oForm))
                {
                    nStep++;
                    Click(oForm, "tbarbExit");
                }
                if (oClock.Elapsed > TimeSpan.FromSeconds(60))
                {
                    oTimer.Stop();
                    Application.ExitThread();
                }
            };
            ThreadExceptionEventHandler oHandler = (s, e) => oErrors.Add(e.Exception);
            Application.ThreadException += oHandler;
            try
            {
                oTimer.Start();
                while (oForm.IsDisposed == false && oTimer.Enabled)
                {
                    try
                    {
                        Application.Run(oForm);
                    }
                    catch (Win32Exception ex)
                    {
                        oErrors.Add(ex);
                        // Mono leaves a timer whose Tick threw marked busy, and never fires it again; Windows fires it on.
                        typeof(System.Windows.Forms.Timer).GetField("Busy", Private).SetValue(Get<System.Windows.Forms.Timer>(oForm, "timDowload"), false);
                        Click(oForm, "tbarbDownload");
                        Click(oForm, "tbarbDownload");
                    }
                }
            }
            finally
            {
                Application.ThreadException -= oHandler;
            }
            Assert.All(oErrors, ex => Assert.IsType<Win32Exception>(ex));
            Assert.True(nStep > aSteps.Length, "stopped waiting at step " + nStep);
            Assert.True(oTimer.Enabled, "the form did not close on Exit within a minute");
            oTimer.Dispose();
        }

        /// <summary>The start timer has switched downloading on, and no command is being run.</summary>
        public static bool IsIdle(FrmMain oForm)
        {
            return Get<System.Windows.Forms.Timer>(oForm, "timStart").Enabled == false && Get<bool>(oForm, "IsProcCopyData") == false;
        }

        public static T Get<T>(object oTarget, string sName)
        {
            FieldInfo oField = oTarget.GetType().GetField(sName, Private);
            return (T)(oField != null ? oField.GetValue(oTarget) : oTarget.GetType().GetProperty(sName, Private).GetValue(oTarget));
        }

        public static void Click(FrmMain oForm, string sItem)
        {
            Get<ToolStripItem>(oForm, sItem).PerformClick();
        }

        /// <summary>Calls a protected method, such as a control's OnKeyDown.</summary>
        public static void Call(object oTarget, string sMethod, params object[] aArgs)
        {
            oTarget.GetType().GetMethod(sMethod, Private).Invoke(oTarget, aArgs);
        }

        /// <summary>Hands FrmMain a WM_COPYDATA message built as WinCopyDataClass.TransmitData builds it.</summary>
        public static void Send(FrmMain oForm, string sText)
        {
            WinCopyDataStruct oCopyStruct = new WinCopyDataStruct { args0 = sText };
            IntPtr pData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinCopyDataStruct)));
            IntPtr pManage = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinCopyDataManage)));
            try
            {
                Marshal.StructureToPtr(oCopyStruct, pData, false);
                WinCopyDataManage oCopyManage = new WinCopyDataManage { cbData = Marshal.SizeOf(typeof(WinCopyDataStruct)), lpData = pData };
                Marshal.StructureToPtr(oCopyManage, pManage, false);
                Call(oForm, "DefWndProc", Message.Create(oForm.Handle, 0x004A, IntPtr.Zero, pManage));
            }
            finally
            {
                Marshal.FreeHGlobal(pManage);
                Marshal.FreeHGlobal(pData);
            }
        }

        public static void SetDownloadOldFilm(bool bValue)
        {
            object oSettings = typeof(FrmMain).Assembly.GetType("GalmeMex.Properties.Settings").GetProperty("Default").GetValue(null);
            oSettings.GetType().GetProperty("DownloadOldFilm").SetValue(oSettings, bValue);
        }
    }

    /// <summary>The program's log, as LogClass writes it.</summary>
    internal static class Log
    {
        private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GALMEMEX", DateTime.Now.ToString("yyyyMMdd") + ".log");

        public static long Mark()
        {
            return File.Exists(FilePath) ? new FileInfo(FilePath).Length : 0;
        }

        public static string Since(long nMark)
        {
            using (FileStream oStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                oStream.Position = nMark;
                return new StreamReader(oStream, Encoding.UTF8).ReadToEnd();
            }
        }
    }

    /// <summary>
    /// The stand-in Radnet server on a free loopback port, with this data: patient P1 has cases A1 (two
    /// contents) and A2, P2 has B1 (with an original and an image); X1 is not a status that the search
    /// asks for; M1's file is missing.
    /// </summary>
    internal static class Stub
    {
        public const string Token = "token-1";
        private static readonly Lazy<string> m_sUrl = new Lazy<string>(Start);
        public static string Url => m_sUrl.Value;

        public static string Command(string sCmd, string sImagePath, string sCaseIds)
        {
            return string.Join(",,", sCmd, Url, Url, Token, sImagePath, "7", sCaseIds);
        }

        public static string Login(string sImagePath, int nImageLifeDay = 7, string sToken = Token)
        {
            return string.Join(",,", "LOGIN", Url, Url, sToken, sImagePath, nImageLifeDay.ToString());
        }

        public static string NewFolder()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "galmemex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            return sFolder;
        }

        private static string Start()
        {
            string sData = NewFolder();
            JArray oCases = new JArray(
                Case(sData, "A1", "P1", "Completed", 2, "A1-1", "A1-2"),
                Case(sData, "A2", "P1", "Shared", 30, "A2-1"),
                Case(sData, "B1", "P2", "Confirmed", 1, "B1-1"),
                Case(sData, "X1", "P3", "Requested", 1, "X1-1"),
                Case(sData, "M1", "P4", "Requested", 1, "M1-1"));
            oCases[2]["contents"][0]["original"] = DataFile("original B1-1", sData);
            File.Delete(Path.Combine(sData, "dicom M1-1"));
            File.WriteAllText(Path.Combine(sData, "catalogue.json"), new JObject(new JProperty("cases", oCases)).ToString());

            TcpListener oFree = new TcpListener(IPAddress.Loopback, 0);
            oFree.Start();
            int nPort = ((IPEndPoint)oFree.LocalEndpoint).Port;
            oFree.Stop();
            new RadnetServer(nPort, sData, Token);
            return string.Format("http://127.0.0.1:{0}/", nPort);
        }

        private static JObject Case(string sData, string sCaseId, string sPatientId, string sStatus, int nDaysAgo, params string[] asContentIds)
        {
            JArray oContents = new JArray();
            foreach (string sContentId in asContentIds)
            {
                oContents.Add(new JObject(
                    new JProperty("contentId", sContentId),
                    new JProperty("dicom", DataFile("dicom " + sContentId, sData)),
                    new JProperty("image", DataFile("image " + sContentId, sData))));
            }
            return new JObject(
                new JProperty("caseId", sCaseId), new JProperty("requestId", "REQ-" + sCaseId),
                new JProperty("status", sStatus), new JProperty("completedDatetime", DateTime.Now.AddDays(-nDaysAgo)),
                new JProperty("patientId", sPatientId), new JProperty("patientName", "NAME^" + sPatientId),
                new JProperty("contents", oContents));
        }

        /// <summary>Writes a data file whose name is also its content.</summary>
        private static string DataFile(string sName, string sData)
        {
            File.WriteAllText(Path.Combine(sData, sName), sName);
            return sName;
        }
    }
}
