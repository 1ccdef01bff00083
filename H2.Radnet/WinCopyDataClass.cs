/*
 * Sends a string to another program's window with the WM_COPYDATA message. TransmitData copies the
 * text into a fixed-size Unicode struct in unmanaged memory, points a COPYDATASTRUCT at it and
 * sends it. The send either waits for as long as it takes, or gives up on a hung window after
 * three seconds. The memory is freed once the send returns, whether or not it succeeded.
 * FindWindow is public so that callers can find the target handle by class or window name.
 */
using System;
using System.Runtime.InteropServices;

namespace H2.Radnet
{
    /// <summary>COPYDATASTRUCT: lpData points at a WinCopyDataStruct.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WinCopyDataManage
    {
        public IntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }

    /// <summary>The text that WM_COPYDATA carries, held inline.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct WinCopyDataStruct
    {
        /// <summary>
        /// The text is held inline in a buffer of 4096 characters, so the struct is always 8192
        /// bytes. Longer text is cut short so that the closing null still fits.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4096)]
        public string args0;
    }

    /// <summary>
    /// Sends text to another program's window with WM_COPYDATA (user32; Windows only).
    /// </summary>
    public static class WinCopyDataClass
    {
        private const int WM_COPYDATA = 0x004A;
        private const uint SMTO_ABORTIFHUNG = 0x0002;
        private const uint SEND_TIMEOUT = 3000;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int nMsg, IntPtr wParam, ref WinCopyDataManage lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessageTimeout(IntPtr hWnd, int nMsg, IntPtr wParam, ref WinCopyDataManage lParam, uint fuFlags, uint uTimeout, out IntPtr lpdwResult);

        /// <param name="bWait">true: wait for the window however long it takes; false: give up on a hung window after SEND_TIMEOUT ms.</param>
        public static void TransmitData(IntPtr hWnd, bool bWait, string sText)
        {
            WinCopyDataStruct oCopyStruct = new WinCopyDataStruct();
            oCopyStruct.args0 = sText;
            int nSize = Marshal.SizeOf(typeof(WinCopyDataStruct));
            IntPtr pData = Marshal.AllocHGlobal(nSize);
            try
            {
                // The last argument is false because pData was just allocated and holds no earlier
                // struct to release.
                Marshal.StructureToPtr(oCopyStruct, pData, false);
                WinCopyDataManage oCopyManage = new WinCopyDataManage();
                // cbData is the size of the whole struct, not the length of the text, so the
                // receiver always gets the full buffer. dwData stays zero.
                oCopyManage.cbData = nSize;
                oCopyManage.lpData = pData;
                if (bWait)
                {
                    SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref oCopyManage);
                }
                else
                {
                    IntPtr pReply;
                    // The return value and the reply are not read, so a timeout gives the caller
                    // no sign.
                    SendMessageTimeout(hWnd, WM_COPYDATA, IntPtr.Zero, ref oCopyManage, SMTO_ABORTIFHUNG, SEND_TIMEOUT, out pReply);
                }
            }
            finally
            {
                // Both send calls are synchronous, and the buffer is needed only while the send is
                // in progress, so it can be freed here.
                Marshal.FreeHGlobal(pData);
            }
        }
    }
}
