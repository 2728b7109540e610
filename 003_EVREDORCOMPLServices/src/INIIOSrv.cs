/*
 * Reads string values from an INI file through the Win32 profile-string API, behind a lazily
 * created singleton. The file path is rebuilt on every read from the running assembly's folder:
 * one level up, then into the CommonDirName folder, then IniFileName. GetCadAppVer and
 * GetRvtAppVer read fixed keys of the Version section, and GetInfo takes any section and key. All
 * of them return an empty string when the key, the file or the path cannot be read.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace EVREDOR.COM.PL.Services
{
    public class INIIOSrv
    {
        private static volatile INIIOSrv instance;
        private static object syncRoot = new Object();
        private static string IniFileName = "Teken.ini";
        private static string CommonDirName = "Common";

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string section, string key, string val,
           string filePath);
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def,
           StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// CodeBase is a file URI whose path is percent-escaped, so it is unescaped before taking
        /// the directory; %20, for example, becomes a space again.
        /// </summary>
        private string AssemblyDirectory
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                var uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return System.IO.Path.GetDirectoryName(path);
            }
        }
        public static INIIOSrv Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new INIIOSrv();
                    }
                }

                return instance;
            }
        }
        private INIIOSrv()
        {

        }
        public string GetCadAppVer()
        {
            string AppVer = string.Empty;
            AppVer = ReadValue("Version", "AutoCADProductVersion");
            return AppVer;
        }
        public string GetRvtAppVer()
        {
            string AppVer = string.Empty;
            AppVer = ReadValue("Version", "RevitProductVersion");
            return AppVer;
        }

        public string GetInfo(string section, string key)
        {
            string AppVer = string.Empty;
            AppVer = ReadValue(section, key);
            return AppVer;
        }

        /// <summary>
        /// Example: an assembly folder of D:\Root\Bin gives D:\Root\Common plus IniFileName. Only
        /// building the path can fail here, such as when the assembly folder has no parent; whether
        /// the file exists is not checked.
        /// </summary>
        private string GetIniFilePath()
        {
            string filepath = string.Empty;
            try
            {
                System.IO.DirectoryInfo appDir = new System.IO.DirectoryInfo(AssemblyDirectory);
                filepath = System.IO.Path.Combine(appDir.Parent.FullName, CommonDirName, IniFileName);
            }
            catch
            {
                throw new Exception("INI file not found");
            }
            return filepath;
        }

        private void WriteValue(string Section, string Key, string Value)
        {
            try
            {
                WritePrivateProfileString(Section, Key, Value, GetIniFilePath());
            }
            catch (Exception ex)

            {
                LogSrv.Instance.Log.Error(ex.Message ?? "");
            }
        }

        private string ReadValue(string Section, string Key)
        {
            string RetVal = string.Empty;
            try
            {
                // The buffer holds 255 characters including the terminating null, so longer values
                // come back cut to 254; a missing key or file yields the empty default.
                StringBuilder temp = new StringBuilder(255);
                int i = GetPrivateProfileString(Section, Key, "", temp, 255, GetIniFilePath());
                RetVal = temp.ToString();
            }
            catch (Exception ex)
            {
                LogSrv.Instance.Log.Error(ex.Message ?? "");
            }
            return RetVal;
        }
    }
}
