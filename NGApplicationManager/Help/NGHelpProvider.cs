using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using NGApplicationManager;

namespace NGHelp
{
    /// <summary>
    /// Keeps, for each tab of the main window, the screen it shows, so help opens on the right
    /// topic; the host sets CurrentTab when the user changes tabs.
    /// </summary>
    public static class NGHelpProvider
    {
        private static readonly object _StatesLock = new object();
        private static Dictionary<string, HelpScreenState> _TabScreenStates = new Dictionary<string, HelpScreenState>();
        private static string _CurrentTab = "Main";

        public static string CurrentTab
        {
            get { return _CurrentTab; }
            set { _CurrentTab = value; }
        }

        /// <summary>
        /// The screen state of the tab; Main for a tab none was set for.
        /// </summary>
        public static HelpScreenState GetTabScreenState(string tab)
        {
            lock (_StatesLock)
            {
                HelpScreenState state;
                return _TabScreenStates.TryGetValue(tab, out state) ? state : HelpScreenState.Main;
            }
        }

        public static void SetTabScreenState(string tab, HelpScreenState state)
        {
            lock (_StatesLock)
            {
                _TabScreenStates[tab] = state;
            }
        }

        /// <summary>
        /// Opens the main help's About page (Data/help/about.html by default) in the browser.
        /// </summary>
        public static void ShowMainHelpAbout()
        {
            string helpFolder = ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/help/location");
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(helpFolder, "about.html"));
            startInfo.UseShellExecute = true;
            Process.Start(startInfo);
        }
    }
}
