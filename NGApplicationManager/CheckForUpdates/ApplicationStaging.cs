using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using NGApplicationManager;

namespace NGCheckForUpdates
{
    /// <summary>
    /// The application package the updater downloaded, unpacked into the staging folder, Updates
    /// under the folder of the settings (Resources.BaseFolder), with staged.xml naming its version
    /// and program. ApplicationManager.RestartForAppComponentUpgrade starts that program.
    /// </summary>
    public static class ApplicationStaging
    {
        #region Members
        private const string StagingFolderName = "Updates";
        private const string ApplicationFolderName = "application";
        private const string StagedFile = "staged.xml";
        #endregion

        /// <summary>
        /// The staging folder of the settings given; the updater also keeps its downloads there.
        /// </summary>
        public static string StagingFolder(Resources resources)
        {
            return Path.Combine(resources.BaseFolder, StagingFolderName);
        }

        /// <summary>
        /// The program of the staged application, or null when no application is staged.
        /// </summary>
        public static string StagedProgram(Resources resources)
        {
            string stagedFile = Path.Combine(StagingFolder(resources), StagedFile);
            if (!File.Exists(stagedFile))
            {
                return null;
            }
            XmlDocument document = new XmlDocument();
            document.Load(stagedFile);
            return Path.Combine(StagingFolder(resources), document.DocumentElement.GetAttribute("program"));
        }

        /// <summary>
        /// Unpacks the package in place of the application staged before and returns the path of its
        /// program. Throws UpdateInstallException when the package is not a zip holding the program
        /// or cannot be written.
        /// </summary>
        internal static string Stage(string package, UpdateApplicationEntry entry, Resources resources)
        {
            string staging = StagingFolder(resources);
            string folder = Path.Combine(staging, ApplicationFolderName);
            string stagedFile = Path.Combine(staging, StagedFile);
            try
            {
                if (File.Exists(stagedFile))
                {
                    File.Delete(stagedFile);
                }
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
                ZipFile.ExtractToDirectory(package, folder);

                string program = Path.GetFullPath(Path.Combine(folder, entry.Program));
                if (!program.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(program))
                {
                    throw new UpdateInstallException("The application package holds no " + entry.Program + ".", null);
                }

                XmlDocument document = new XmlDocument();
                document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
                XmlElement root = document.CreateElement("staged");
                root.SetAttribute("version", entry.Version.ToString());
                root.SetAttribute("program", Path.GetRelativePath(staging, program));
                document.AppendChild(root);
                document.Save(stagedFile);
                return program;
            }
            catch (InvalidDataException e)
            {
                throw new UpdateInstallException("The application package is not a zip file.", e);
            }
            catch (IOException e)
            {
                throw new UpdateInstallException("The application cannot be staged: " + e.Message, e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new UpdateInstallException("The application cannot be staged: " + e.Message, e);
            }
        }
    }
}
