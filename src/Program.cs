/*
 * Starts the main form when no other process with the same name is running. Otherwise it forwards
 * the first command-line argument to a window through WinCopyDataClass and exits. Failures while
 * forwarding are logged through a CResult instead of being thrown.
 */
using System;
using System.Windows.Forms;
using H2.Radnet;

namespace GalmeMex
{
    static class Program
    {
        /// <summary>
        /// 애플리케이션의 주 진입점입니다.
        /// </summary>
        [STAThread]
        private static void Main(params string[] asArgs)
        {
            if (asArgs.Length != 0)
                LogClass.Write("Main", CConvert.ToString(asArgs, ","));

            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            var processs = System.Diagnostics.Process.GetProcessesByName(currentProcess.ProcessName);

            // A count of exactly one means only this process is running; Application.Run below
            // blocks until FrmMain closes.
            if (processs.Length.Equals(1))
            {
                // The list is replaced by processes named with the .vshost suffix, so the check
                // after the form closes tests that list.
                processs = System.Diagnostics.Process.GetProcessesByName(currentProcess.ProcessName + ".vshost");

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FrmMain(asArgs));
            }

            if (processs.Length > 1)
            {
                try
                {
                    // A missing or blank first argument leaves nothing to forward.
                    if (asArgs.Length != 0 && asArgs[0].Trim() != "")
                    {
                        for (var i = 0; i < processs.Length; i++)
                        {
                            if (processs[i].Id.Equals(currentProcess.Id) == false)
                            {
                                // The target window is found by a title equal to the process name,
                                // once for each other process found.
                                var hwnd = WinCopyDataClass.FindWindow(null, currentProcess.ProcessName);
                                WinCopyDataClass.TransmitData(hwnd, false, asArgs[0]);
                                LogClass.Write("TransmitData", asArgs[0]);
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    var cr = new CResult();
                    cr.AddError("Program error", ex.ToString());
                    LogClass.Write(cr);
                    cr.Dispose();
                }

                Application.Exit();
            }

            currentProcess.Dispose();
        }
    }
}
