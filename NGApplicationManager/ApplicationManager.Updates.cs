using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using NGCheckForUpdates;

namespace NGApplicationManager
{
    /// <summary>
    /// The application's own update: the updater (NGCheckForUpdates.CheckForUpdatesData) stages the
    /// newer application's package; the restart starts it.
    /// </summary>
    public partial class ApplicationManager
    {
        /// <summary>
        /// Starts the staged application and closes this one. Throws InvalidOperationException when
        /// no application is staged.
        /// </summary>
        public void RestartForAppComponentUpgrade()
        {
            string program = ApplicationStaging.StagedProgram(this.Resources);
            if (program == null)
            {
                throw new InvalidOperationException("No application is staged.");
            }
            ProcessStartInfo start = new ProcessStartInfo(program);
            start.WorkingDirectory = Path.GetDirectoryName(program);
            start.UseShellExecute = false;
            Process.Start(start);

            Application.Current.Shutdown();
        }
    }
}
