/*
 * Loads and keeps the program's client, status, settings and version records, each stored as a
 * data file in DataIO.WorkingFolder, and writes defaults back when a read fails. The client record
 * is also kept in step with the registry through WinRegSrv: a record without a uid is taken from
 * the registry, and one with a uid is copied to it. When the client has no email, activation
 * request XML files under a fixed list of folders are scanned, and the first readable one fills in
 * the contact fields before file and registry are saved. Each loader and scanner exists twice: an
 * instance method acting on the AppClient property, and a static "2" variant acting on a passed-in
 * client, which the static Instance getter uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using EVREDOR.COM.PL.Models;
using EVREDOR.COM.PL.Utils;

namespace EVREDOR.COM.PL.Services
{
    /// <summary>
    /// Singleton service holding client, settings, status and version data; each file is read from
    /// DataIO.WorkingFolder and replaced by defaults when reading fails, except a client that has
    /// its uid.
    /// </summary>
    public class AppDataSrv : BaseM
    {
        /// <summary>
        /// Each value is also a case label in TryLoadData's switch, so two equal values would not
        /// compile, and any name outside these four is ignored there.
        /// </summary>
        public const string APP_SETTINGS_FILE_NAME = "client.data";
        public const string APP_CLIENT_FILE_NAME = "info.data";
        public const string APP_STATUS_FILE_NAME = "status.data";
        public const string APP_VERSION_FILE_NAME = "version.data";

        private static volatile AppDataSrv instance;
        private static object syncRoot = new Object();
        public static AppDataSrv Instance
        {
            get
            {
                // The lock covers the reload as well as the creation, so other threads calling
                // Instance wait while a reload scans folders or writes files.
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new AppDataSrv();
                    }

                    // Runs on every access, inside the lock: while ClientEmail stays empty, each
                    // call of Instance reloads client data and may rescan the activation folders
                    // and rewrite the file and registry.
                    if (string.IsNullOrEmpty(instance._AppClient.ClientEmail) == true)
                    {
                        // The write goes through ref straight into the field, so this reload
                        // raises no AppClient change notification. On the first call it runs right
                        // after the constructor's own client load whenever that load left
                        // ClientEmail empty.
                        TryLoadAppClientData<AppClientM>(APP_CLIENT_FILE_NAME, ref instance._AppClient);
                    }
                }
                return instance;
            }
        }
        #region Variables
        /// <summary>
        /// Each setter stores the value and notifies only when the new value differs under !=, so
        /// assigning the same object again raises nothing.
        /// </summary>
        private AppSettingsM _AppSettings;
        public AppSettingsM AppSettings
        {
            get { return _AppSettings; }
            set
            {
                if (this._AppSettings != value)
                {
                    this._AppSettings = value;
                    this.Notify("AppSettings");
                }
            }
        }
        private AppClientM _AppClient;
        public AppClientM AppClient
        {
            get { return _AppClient; }
            set
            {
                if (this._AppClient != value)
                {
                    this._AppClient = value;
                    this.Notify("AppClient");
                }
            }
        }

        private AppStatusM _AppStatus;
        public AppStatusM AppStatus
        {
            get { return _AppStatus; }
            set
            {
                if (this._AppStatus != value)
                {
                    this._AppStatus = value;
                    this.Notify("AppStatus");
                }
            }
        }

        private AppVersionM _AppVersion;
        public AppVersionM AppVersion
        {
            get { return _AppVersion; }
            set
            {
                if (this._AppVersion != value)
                {
                    this._AppVersion = value;
                    this.Notify("AppVersion");
                }
            }
        }
        #endregion

        /// <summary>
        /// Each construction reads the client and status files and may write the registry, so any
        /// object built outside Instance repeats that work.
        /// </summary>
        public AppDataSrv()
        {
            LoadAllData();
        }
        /// <summary>
        /// Loads only the client and status files; AppSettings and AppVersion stay null until
        /// TryLoadData is called with their file names or the properties are set.
        /// </summary>
        private void LoadAllData()
        {

            TryLoadData<AppClientM>(APP_CLIENT_FILE_NAME);
            TryLoadData<AppStatusM>(APP_STATUS_FILE_NAME);
        }

        /// <summary>
        /// T only decides the type passed to DataIO.Write when the client is saved; the read always
        /// uses AppClientM. The order matters: the file is read first, then the registry either
        /// replaces a uid-less record or receives a copy of one that has a uid, and only then is
        /// the email checked. Example: a file with a uid and an empty email is copied to the
        /// registry and the folders are scanned. If a request is found, its email and names are
        /// saved to both file and registry.
        /// </summary>
        private static void TryLoadAppClientData<T>(string fileName, ref AppClientM AppClient)
        {
            string path = string.Empty;
            try
            {
                path = Path.Combine(DataIO.WorkingFolder, fileName);
                FileInfo fileInfo = new FileInfo(path);
                // A missing file gives an empty record, which then has no uid and so is taken from
                // the registry.
                if (fileInfo.Exists) AppClient = DataIO.Read<AppClientM>(path);
                else AppClient = new AppClientM();

                if (string.IsNullOrEmpty(AppClient.ClientUid))
                {
                    AppClient = WinRegSrv.Instance.LoadAppClient();
                }
                else
                {
                    WinRegSrv.Instance.SaveAppClient(AppClient);
                }

                // Saving runs even when no activation file is found, so file and registry are
                // rewritten with an empty email and the next Instance access repeats this step.
                if (string.IsNullOrEmpty(AppClient.ClientEmail))
                {
                    UpdateByRegisterData2(AppClient);
                    SaveData2<T>(AppClient, fileName);
                    WinRegSrv.Instance.SaveAppClient(AppClient);
                }
            }
            catch (Exception ex)
            {
                // A failure, such as a registry or folder scan error, keeps a client that has its
                // uid; only a client without one is replaced by defaults in file and registry.
                LogSrv.Instance.Log.Error(string.Format("Load Data from {0}, {1}", path, ex.Message));
                if (AppClient == null || string.IsNullOrEmpty(AppClient.ClientUid))
                {
                    AppClient = new AppClientM();
                    AppClient.SetDefault();
                    SaveData2<T>(AppClient, fileName);
                    WinRegSrv.Instance.SaveAppClient(AppClient);
                    LogSrv.Instance.Log.Info(string.Format("Create a new default data file on path: {0}", path));
                }
            }
        }

        /// <summary>
        /// Dispatches on fileName, not on T: T is only the type handed to DataIO.Write when
        /// defaults or the client are saved, so callers pass the record type that matches the name,
        /// as LoadAllData does. For settings, status and version, any read failure, including a
        /// missing file, replaces the record with SetDefault values and writes it back.
        /// </summary>
        public void TryLoadData<T>(string fileName)
        {
            try
            {
                // Declared outside the cases so the catch blocks can log it; if Path.Combine
                // throws, for example on a null working folder, the message shows an empty path.
                string path = string.Empty;
                switch (fileName)
                {
                    case APP_SETTINGS_FILE_NAME:
                        try
                        {

                            path = Path.Combine(DataIO.WorkingFolder, fileName);
                            AppSettings = DataIO.Read<AppSettingsM>(path);
                        }
                        catch (Exception ex)
                        {
                            AppSettings = new AppSettingsM();
                            AppSettings.SetDefault();
                            SaveData<T>(AppSettings, fileName);
                            LogSrv.Instance.Log.Error(string.Format("Load Data from {0}, {1}", path, ex.Message));
                            LogSrv.Instance.Log.Info(string.Format("Create a new default data file on path: {0}", path));
                        }

                        break;
                    // Same steps as TryLoadAppClientData, but through the AppClient property, so
                    // each replacement raises a change notification, and the scan uses the
                    // instance methods.
                    case APP_CLIENT_FILE_NAME:
                        try
                        {
                            path = Path.Combine(DataIO.WorkingFolder, fileName);
                            FileInfo fileInfo = new FileInfo(path);
                            if (fileInfo.Exists) AppClient = DataIO.Read<AppClientM>(path);
                            else AppClient = new AppClientM();

                            if (string.IsNullOrEmpty(AppClient.ClientUid))
                            {
                                AppClient = WinRegSrv.Instance.LoadAppClient();
                            }
                            else
                            {
                                WinRegSrv.Instance.SaveAppClient(AppClient);
                            }

                            if (string.IsNullOrEmpty(AppClient.ClientEmail))
                            {
                                // Fills in the object currently held by AppClient, which is the
                                // object saved on the next two lines.
                                UpdateByRegisterData();
                                SaveData<T>(AppClient, fileName);
                                WinRegSrv.Instance.SaveAppClient(AppClient);
                            }
                        }
                        catch (Exception ex)
                        {
                            // As in TryLoadAppClientData, a client that has its uid is kept.
                            LogSrv.Instance.Log.Error(string.Format("Load Data from {0}, {1}", path, ex.Message));
                            if (AppClient == null || string.IsNullOrEmpty(AppClient.ClientUid))
                            {
                                AppClient = new AppClientM();
                                AppClient.SetDefault();
                                SaveData<T>(AppClient, fileName);
                                WinRegSrv.Instance.SaveAppClient(AppClient);
                                LogSrv.Instance.Log.Info(string.Format("Create a new default data file on path: {0}", path));
                            }
                        }
                        break;
                    case APP_STATUS_FILE_NAME:
                        try
                        {
                            path = Path.Combine(DataIO.WorkingFolder, fileName);
                            AppStatus = DataIO.Read<AppStatusM>(path);
                        }
                        catch (Exception ex)
                        {
                            AppStatus = new AppStatusM();
                            AppStatus.SetDefault();
                            SaveData<T>(AppStatus, fileName);
                            LogSrv.Instance.Log.Error(string.Format("Load Data from {0}, {1}", path, ex.Message));
                            LogSrv.Instance.Log.Info(string.Format("Create a new default data file on path: {0}", path));
                        }
                        break;
                    case APP_VERSION_FILE_NAME:
                        try
                        {
                            path = Path.Combine(DataIO.WorkingFolder, fileName);
                            AppVersion = DataIO.Read<AppVersionM>(path);
                        }
                        catch (Exception ex)
                        {
                            AppVersion = new AppVersionM();
                            AppVersion.SetDefault();
                            SaveData<T>(AppVersion, fileName);
                            LogSrv.Instance.Log.Error(string.Format("Load Data from {0}, {1}", path, ex.Message));
                            LogSrv.Instance.Log.Info(string.Format("Create a new default data file on path: {0}", path));
                        }
                        break;
                    // An unknown name does nothing, leaving all records as they were.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches what escapes the inner catch blocks, such as an exception from
                // SetDefault or from the registry save inside them, so it is logged instead of
                // reaching the caller.
                LogSrv.Instance.Log.Error(string.Format("Load Data error {0}", ex.Message));
            }
        }

        /// <summary>
        /// SaveData2 and SaveData behave alike: the target is WorkingFolder plus fileName, and T is
        /// the type given to DataIO.Write. A failure is shown in a message box and logged, not
        /// thrown, so callers carry on, for example with the registry save that follows.
        /// </summary>
        public static void SaveData2<T>(object obj, string fileName)
        {
            try
            {
                DataIO.Write<T>(obj, Path.Combine(DataIO.WorkingFolder, fileName));
            }
            catch (Exception ex)
            {
                DlgSrv.ShowMessage(ex.Message);
                LogSrv.Instance.Log.Error(ex.Message ?? "");
            }
        }
        public void SaveData<T>(object obj, string fileName)
        {
            try
            {
                DataIO.Write<T>(obj, Path.Combine(DataIO.WorkingFolder, fileName));
            }
            catch (Exception ex)
            {
                DlgSrv.ShowMessage(ex.Message);
                LogSrv.Instance.Log.Error(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Folders are searched recursively in list order for files matching the pattern. Only the
        /// first request that parses is used, so the earliest listed folder holding a readable file
        /// wins; within one folder the order is whatever Directory.GetFiles returns. With no
        /// readable file, the client is left unchanged.
        /// </summary>
        public static void UpdateByRegisterData2(AppClientM AppClient)
        {
            List<string> myDirs = new List<string>()
            {
                @"C:\TekenPLUS\2021\Common\",
                @"C:\TekenPLUS\2020\Common\",
                @"C:\MagicTEAM\Common 2016\",
                @"C:\MagicTEAM\Common 2017\",
                @"C:\MagicTEAM\Common 2018\",
                @"C:\MagicTEAM\Common 2019\"
            };
            List<string> foundFile = AppDataSrv.FindFiles2(myDirs, "*.0.0.0.xml");
            List<ActivationRequest> requests = GetActivationReqests2(foundFile);

            if (requests.Count > 0)
            {
                ActivationRequest request = requests.First();
                AppClient.ClientEmail = request.CustomerEmail;
                AppClient.CompanyName = request.CompanyName;
                AppClient.FirstName = request.CustomerFirstName;
                AppClient.LastName= request.CustomerLastName;
                AppClient.Phone= request.CustomerPhoneNumber;
            }
        }
        /// <summary>
        /// Instance counterpart of UpdateByRegisterData2: the contact fields are copied onto the
        /// object held by AppClient without replacing it, so the AppClient setter does not run.
        /// </summary>
        public void UpdateByRegisterData()
        {
            List<string> myDirs = new List<string>()
            {
                @"C:\TekenPLUS\2021\Common\",
                @"C:\TekenPLUS\2020\Common\",
                @"C:\MagicTEAM\Common 2016\",
                @"C:\MagicTEAM\Common 2017\",
                @"C:\MagicTEAM\Common 2018\",
                @"C:\MagicTEAM\Common 2019\"
            };
            List<string> foundFile = FindFiles(myDirs, "*.0.0.0.xml");
            List<ActivationRequest> requests = GetActivationReqests(foundFile);

            if (requests.Count > 0)
            {
                ActivationRequest request = requests.First();
                AppClient.ClientEmail = request.CustomerEmail;
                AppClient.CompanyName = request.CompanyName;
                AppClient.FirstName = request.CustomerFirstName;
                AppClient.LastName = request.CustomerLastName;
                AppClient.Phone = request.CustomerPhoneNumber;
            }
        }
        /// <summary>
        /// Concatenates each folder's matches in list order; an empty folder list gives an empty
        /// result.
        /// </summary>
        static List<string> FindFiles2(List<string> pathList, string pattern)
        {
            List<string> files = new List<string>();
            foreach (var path in pathList)
            {
                List<string> paths = FindFiles2(path, pattern);
                files.AddRange(paths);
            }
            return files;
        }
        List<string> FindFiles(List<string> pathList, string pattern)
        {
            List<string> files = new List<string>();
            foreach (var path in pathList)
            {
                List<string> paths = FindFiles(path, pattern);
                files.AddRange(paths);
            }
            return files;
        }

        /// <summary>
        /// A missing folder yields an empty list. An existing folder is searched with all its
        /// subfolders, and errors such as denied access are not caught here but propagate to the
        /// caller.
        /// </summary>
        static List<string> FindFiles2(string path, string pattern)
        {
            List<string> files = new List<string>();
            DirectoryInfo directory = new DirectoryInfo(path);
            if (directory.Exists)
            {
                var tempFiles = Directory.GetFiles(path, pattern, SearchOption.AllDirectories);

                files = tempFiles.ToList<string>();
            }

            return files;
        }

        List<string> FindFiles(string path, string pattern)
        {
            List<string> files = new List<string>();
            DirectoryInfo directory = new DirectoryInfo(path);
            if (directory.Exists)
            {
                var tempFiles = Directory.GetFiles(path, pattern, SearchOption.AllDirectories);

                files = tempFiles.ToList<string>();
            }

            return files;
        }
        /// <summary>
        /// Each file is read on its own: one that fails to parse is logged and skipped, so the
        /// result holds only readable requests in path order, and is empty for an empty list.
        /// </summary>
        public static List<ActivationRequest> GetActivationReqests2(List<string> paths)
        {
            List<ActivationRequest> requests = new List<ActivationRequest>();
            foreach (string path in paths)
            {
                try
                {
                    ActivationRequest request = ActivationRequest.ReadXML(path);
                    requests.Add(request);
                }
                catch (Exception ex)
                {
                    LogSrv.Instance.Log.Error("Read Activation request from " + path + ", " + ex.Message);
                }
            }
            return requests;
        }
        public List<ActivationRequest> GetActivationReqests(List<string> paths)
        {
            List<ActivationRequest> requests = new List<ActivationRequest>();
            foreach (string path in paths)
            {
                try
                {
                    ActivationRequest request = ActivationRequest.ReadXML(path);
                    requests.Add(request);
                }
                catch (Exception ex)
                {
                    LogSrv.Instance.Log.Error("Read Activation request from " + path + ", " + ex.Message);
                }
            }
            return requests;
        }

    }
}
