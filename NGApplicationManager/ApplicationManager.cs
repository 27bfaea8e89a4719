using System;
using System.IO;
using NGSolutionGlobals;

namespace NGApplicationManager
{
    /// <summary>
    /// The one application manager. The host creates it through GetManager() and sets MainWindowObject;
    /// the dialogs reach the settings, the preferences and the text files through it. Its other parts
    /// (plug-ins, scanners, reports, ...) are in the ApplicationManager.*.cs files beside this one.
    /// </summary>
    public partial class ApplicationManager
    {
        #region Private Fields
        private static readonly object _ManagerLock = new object();
        private static ApplicationManager _Manager;

        private object _MainWindowObject;
        private Resources _Resources;
        #endregion

        private ApplicationManager()
        {
            this._Resources = new Resources(Resources.DefaultAppConfigPath);
        }

        /// <summary>
        /// Returns the one manager, creating it on the first call.
        /// </summary>
        public static ApplicationManager GetManager()
        {
            lock (_ManagerLock)
            {
                if (_Manager == null)
                {
                    _Manager = new ApplicationManager();
                }
                return _Manager;
            }
        }

        #region Public Properties
        /// <summary>
        /// The host's main window, set by the host; the dialogs use it as their owner.
        /// </summary>
        public object MainWindowObject
        {
            get { return this._MainWindowObject; }
            set { this._MainWindowObject = value; }
        }

        /// <summary>
        /// The settings of appconfig.xml and the preferences.
        /// </summary>
        public Resources Resources
        {
            get { return this._Resources; }
        }
        #endregion

        /// <summary>
        /// Writes the text to the file (replacing it) and tells how it went.
        /// </summary>
        public GlobalEnumerations.IOReturnCodes SaveAsTextFile(string path, string content)
        {
            try
            {
                // Windows refuses a read-only file to everyone; elsewhere the owner or root could write it
                if (File.Exists(path) && (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0)
                {
                    return GlobalEnumerations.IOReturnCodes.File_AccessDenied;
                }

                File.WriteAllText(path, content);
                return GlobalEnumerations.IOReturnCodes.Success;
            }
            catch (DirectoryNotFoundException)
            {
                return GlobalEnumerations.IOReturnCodes.PathNotFound;
            }
            catch (FileNotFoundException)
            {
                return GlobalEnumerations.IOReturnCodes.FileNotFound;
            }
            catch (PathTooLongException)
            {
                return GlobalEnumerations.IOReturnCodes.File_InvalidName;
            }
            catch (UnauthorizedAccessException)
            {
                return GlobalEnumerations.IOReturnCodes.File_AccessDenied;
            }
            catch (ArgumentException)
            {
                // null, empty or invalid characters in the name
                return GlobalEnumerations.IOReturnCodes.File_InvalidName;
            }
            catch (NotSupportedException)
            {
                return GlobalEnumerations.IOReturnCodes.File_InvalidName;
            }
            catch (IOException)
            {
                return GlobalEnumerations.IOReturnCodes.Error;
            }
        }
    }

    /// <summary>
    /// The folders the reports and statistics are saved to, as appconfig.xml names them.
    /// </summary>
    public static class Paths
    {
        public static string ReportPath
        {
            get { return ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/folder/report/location"); }
        }

        public static string ActivityReportPath
        {
            get { return ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/folder/activity-report/location"); }
        }

        public static string DataViewReportPath
        {
            get { return ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/folder/dataview-report/location"); }
        }

        public static string StatisticsPath
        {
            get { return ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/folder/statistics/location"); }
        }
    }
}
