/*
 * Sets up log4net once, on first use of Instance, and exposes the logger named Log. The private
 * constructor attaches two appenders to the root of the default repository: a size-rolling text
 * file in a Logs folder beside the assembly, and a capped in-memory list. It also sets the root to
 * log every level, and Log writes to both appenders by inheriting them from the root.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using System;
using System.IO;
using System.Reflection;

namespace EVREDOR.COM.PL.Services
{
    public class LogSrv
    {
        #region Instance
        private static volatile LogSrv instance;
        private static object syncRoot = new Object();
        #endregion

        #region Variables
        /// <summary>
        /// The field initializer runs before the constructor body, so the logger exists before the
        /// appenders are attached and picks them up through the root.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger("Log");
        public ILog Log
        {
            get { return log; }
        }
        #endregion

        #region Public Properties
        public static LogSrv Instance
        {
            get
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new LogSrv(GetLogFileName());
                    }

                }

                return instance;
            }
        }

        /// <summary>
        /// Supplies the base name only; the instance overload below adds the .txt extension and the
        /// Logs folder path.
        /// </summary>
        private static string GetLogFileName()
        {
            string fileName = string.Empty;
            fileName = string.Format("AppLog");
            return fileName;
        }

        #endregion

        private LogSrv(string name)
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository();

            var patternLayout = new PatternLayout();
            patternLayout.ConversionPattern = "[%date] [%-5level] - %message%newline";
            patternLayout.ActivateOptions();

            var roller = new RollingFileAppender();
            roller.AppendToFile = true;
            roller.File = GetLogFileName(name);
            roller.Layout = patternLayout;
            // With size rolling at 1GB and five backups, disk use tops out near 6GB: the active
            // file, kept under its fixed name, plus five numbered copies.
            roller.MaxSizeRollBackups = 5;
            roller.MaximumFileSize = "1GB";
            roller.RollingStyle = RollingFileAppender.RollingMode.Size;
            roller.StaticLogFileName = true;
            roller.ActivateOptions();
            hierarchy.Root.AddAppender(roller);

            var memory = new BoundedMemoryAppender();
            memory.ActivateOptions();
            // The memory appender keeps at most BoundedMemoryAppender.MaxEvents events.
            hierarchy.Root.AddAppender(memory);

            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;
        }
        /// <summary>
        /// Memory appender that starts again from empty once it holds MaxEvents events, so a
        /// long-running process does not keep every event.
        /// </summary>
        private class BoundedMemoryAppender : MemoryAppender
        {
            private const int MaxEvents = 1000;

            protected override void Append(LoggingEvent loggingEvent)
            {
                // Example: with 1000 events held, the next Append clears the list and stores only
                // the new event, leaving a count of 1.
                if (m_eventsList.Count >= MaxEvents) Clear();
                base.Append(loggingEvent);
            }
        }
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
        /// <summary>
        /// Creates the Logs folder if it is absent so the appender can open its file; for the name
        /// AppLog the result is the assembly folder plus Logs\AppLog.txt.
        /// </summary>
        private string GetLogFileName(string fileName)
        {
            string RC = string.Empty;
            string LogDirectory = "Logs";
            string FileName = string.Format("{0}.txt", fileName);
            string FilePath = Path.Combine(AssemblyDirectory, LogDirectory);
            DirectoryInfo FileInfo = new DirectoryInfo(FilePath);
            if (FileInfo.Exists == false) FileInfo.Create();
            RC = System.IO.Path.Combine(FilePath, FileName);
            return RC;
        }
    }
}
