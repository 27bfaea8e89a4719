using System.IO;
using Microsoft.Win32;

namespace NGSolutionGlobals
{
    /// <summary>
    /// The file dialogs the program opens: each starts in the folder given (made if missing), with the
    /// default name, extension and filter given, and returns null when the user cancels.
    /// </summary>
    public static class NGCommonDialogs
    {
        /// <summary>
        /// Asks where to save a text file.
        /// </summary>
        public static string SaveTexFile(string initialDirectory, string defaultFileName, string defaultExtension, string filter)
        {
            return ShowSaveDialog(initialDirectory, defaultFileName, defaultExtension, filter);
        }

        /// <summary>
        /// Asks where to save a list of scanner models.
        /// </summary>
        public static string SaveModelList(string initialDirectory, string defaultFileName, string defaultExtension, string filter)
        {
            return ShowSaveDialog(initialDirectory, defaultFileName, defaultExtension, filter);
        }

        /// <summary>
        /// Asks where to save a report.
        /// </summary>
        public static string SaveReport(string initialDirectory, string defaultFileName, string defaultExtension, string filter)
        {
            return ShowSaveDialog(initialDirectory, defaultFileName, defaultExtension, filter);
        }

        /// <summary>
        /// Asks for one configuration file, or several when multiSelect is set.
        /// </summary>
        public static string[] OpenConfiguration(string initialDirectory, string filter, bool multiSelect)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = PrepareFolder(initialDirectory);
            dialog.Filter = filter;
            dialog.Multiselect = multiSelect;
            dialog.CheckFileExists = true;

            if (dialog.ShowDialog() == true)
            {
                return dialog.FileNames;
            }
            return null;
        }

        private static string ShowSaveDialog(string initialDirectory, string defaultFileName, string defaultExtension, string filter)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = PrepareFolder(initialDirectory);
            dialog.FileName = defaultFileName;
            dialog.DefaultExt = defaultExtension;
            dialog.AddExtension = true;
            dialog.Filter = filter;
            dialog.OverwritePrompt = true;

            if (dialog.ShowDialog() == true)
            {
                return dialog.FileName;
            }
            return null;
        }

        /// <summary>
        /// Makes the folder when it is missing, so the dialog opens in it.
        /// </summary>
        private static string PrepareFolder(string folder)
        {
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }
    }
}
