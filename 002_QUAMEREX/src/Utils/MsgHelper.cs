/*
 * Sends a text message through an external TMessengerEntry assembly and writes text into a
 * window's status bar. SendClientMsg gets the assembly path from GetTmessengerPath, which reads a
 * per-version AdrMap.config through ReadAdrMapEntry and ReadConfigLines. It then loads the
 * assembly and calls its static SendClientMsg(string) by reflection. Every failure on that path,
 * from a missing config file to a missing type, is swallowed, so sending is best-effort.
 * SetStatusText works through two user32 calls and does nothing when no status bar child is found.
 */
using Autodesk.Revit.UI;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using QUAMEREX.SL;
using EVREDOR.COM.PL.Services;

namespace QUAMEREX.Utils
{
    public static class MsgHelper
    {
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int SetWindowText(IntPtr hWnd, string text);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowTitle);

        public static void SendClientMsg(string msg)
        {
            string filePath = "";
            try
            {
                // The config path depends on the Revit version that INIIOSrv reports.
                filePath = GetTmessengerPath(INIIOSrv.Instance.GetRvtAppVer());

                var loadAsm = Assembly.LoadFrom(filePath);

                Type type = loadAsm.GetType("TMessenger.TmessengerEntry");
                var method = type.GetMethod("SendClientMsg", new Type[] { typeof(string) });
                // The target is null because the invoked method is static.
                method.Invoke(null, [msg]);
            }
            catch (Exception)
            {
            }
        }

        public static string GetTmessengerPath(string version)
        {
            string values = ReadAdrMapEntry(version);
            DirectoryInfo directory = new DirectoryInfo(values);
            string tmagentFilePath = string.Empty;
            // Goes up one level from the configured folder, then into Common\TMessenger. For
            // example, a config line of D:\Tools\Agent gives
            // D:\Tools\Common\TMessenger\TMessengerEntry.dll.
            tmagentFilePath = Path.Combine(directory.Parent.FullName, "Common", @"TMessenger\TMessengerEntry.dll");
            return tmagentFilePath;
        }

        private static string ReadAdrMapEntry(string version)
        {
            string result = string.Empty;

            string path = @"C:\tcadconfig\TMessenger\" + version + @"\AdrMap.config";
            List<string> prdVersionCollection = ReadConfigLines(path);
            // Only a file with exactly one line is accepted. Zero or several lines give an empty
            // string, which makes the DirectoryInfo in GetTmessengerPath throw.
            if (prdVersionCollection.Count == 1)
            {
                string itemList = prdVersionCollection[0];
                result = itemList;
            }

            return result;
        }

        private static List<string> ReadConfigLines(string path)
        {
            List<string> result = new List<string>();

            // A missing file throws here. Inside SendClientMsg that exception is swallowed, but
            // direct callers of GetTmessengerPath receive it.
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);

            result = lines.ToList();

            return result;
        }

        public static void SetStatusText(IntPtr mainWindow, string text)
        {
            // Looks only at direct children of mainWindow that have the common-controls status bar
            // class.
            IntPtr hWndStatus = FindWindowEx(mainWindow, IntPtr.Zero, "msctls_statusbar32", "");
            if (hWndStatus != IntPtr.Zero)
            {
                SetWindowText(hWndStatus, text);
            }
        }
    }
}
