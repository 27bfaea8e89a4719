/*
 * Tests the resource settings, saving and reloading of preferences, the outcomes of
 * SaveAsTextFile, and the special-character map. Each test instance copies the shipped
 * appconfig.xml and preferences.xml into a fresh temporary folder. TemporaryResources builds a new
 * Resources over that copy each time it is called, so one built after a save shows what actually
 * reached the disk. The SaveAsTextFile tests go through the manager and write into the same
 * folder. Dispose clears file attributes before the recursive delete, because a read-only file
 * left behind by a test would otherwise block the delete.
 */
using System;
using System.IO;
using NGApplicationManager;
using NGCompositeControls;
using NGSolutionGlobals;
using Xunit;

namespace NGDialogs.Tests
{
    /// <summary>
    /// The settings of appconfig.xml, the preferences file, SaveAsTextFile's outcomes and the special
    /// text box's raw-to-caption mapping. Anything that writes works on copies of the shipped Data
    /// files in a temporary folder: a Resources loaded from there resolves every relative location
    /// under that folder.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private string _Folder;

        public SettingsTests()
        {
            this._Folder = Path.Combine(Path.GetTempPath(), "settings-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this._Folder);
            // The preferences file is taken from the shipped appconfig's folder and placed beside
            // the copied appconfig.
            File.Copy(Resources.DefaultAppConfigPath, Path.Combine(this._Folder, "appconfig.xml"));
            File.Copy(Path.Combine(Path.GetDirectoryName(Resources.DefaultAppConfigPath), "preferences.xml"), Path.Combine(this._Folder, "preferences.xml"));
        }

        public void Dispose()
        {
            foreach (string file in Directory.GetFiles(this._Folder, "*", SearchOption.AllDirectories))
            {
                // The read-only test leaves a read-only file behind. Resetting every file to
                // normal attributes lets the recursive delete remove it.
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(this._Folder, true);
        }

        private Resources TemporaryResources()
        {
            // Always a new instance, so a Resources built after a save reads the files again
            // instead of reusing loaded state.
            return new Resources(Path.Combine(this._Folder, "appconfig.xml"));
        }

        #region appconfig
        [Fact]
        public void GetSettingNode_ResolvesARelativeLocationUnderTheAppConfigFolder()
        {
            // The result is rooted and starts with the copy's folder followed by a separator,
            // which shows the location was resolved against the copied appconfig's folder and not
            // the shipped one.
            string location = this.TemporaryResources().GetSettingNode("/appconfig/settings/file/miscellaneous/location");

            Assert.True(Path.IsPathRooted(location));
            Assert.StartsWith(this._Folder + Path.DirectorySeparatorChar, location);
        }
        #endregion

        #region Preferences
        [Fact]
        public void Preferences_AChangeSavedIsThereAfterReloadingAndAResetSavesTheDefaults()
        {
            Resources resources = this.TemporaryResources();
            Assert.IsType<ParameterGroup>(resources.Preferences[0].Item);

            // Both values differ from their defaults; ShowQuickStart's default, for example, is
            // "true". Reading them back after a reload therefore proves the save wrote them.
            resources.PreferencesDictionary["ShowQuickStart"].SetCurrentValue("false");
            resources.PreferencesDictionary["RecentFilesCount"].SetCurrentValue("4");
            // PreferencesSave reports success as a bool, which the test for an unwritable folder
            // checks for false.
            Assert.True(resources.PreferencesSave());

            Resources reloaded = this.TemporaryResources();
            Assert.Equal("false", reloaded.PreferencesDictionary["ShowQuickStart"].CurrentValue);
            Assert.Equal("4", reloaded.PreferencesDictionary["RecentFilesCount"].CurrentValue);
            // what was not changed, and what the editors need, comes back as it was
            Assert.Equal("true", reloaded.PreferencesDictionary["ShowQuickStart"].DefaultValue);
            Assert.Equal(20, reloaded.PreferencesDictionary["RecentFilesCount"].Maximum);
            Assert.Equal(5, reloaded.PreferencesDictionary["Language"].Choices.Count);
            // The same parameter count after the save shows that saving dropped no parameter.
            Assert.Equal(resources.PreferencesDictionary.Count, reloaded.PreferencesDictionary.Count);

            // what a reset raises for each parameter, and Preferences writes: its default as the new value
            foreach (Parameter parameter in reloaded.PreferencesDictionary.Values)
            {
                parameter.SetCurrentValue(parameter.DefaultValue);
            }
            Assert.True(reloaded.PreferencesSave());

            // A third, fresh load checks that every parameter came back at its default, not only
            // the two that were changed.
            foreach (Parameter parameter in this.TemporaryResources().PreferencesDictionary.Values)
            {
                Assert.Equal(parameter.DefaultValue, parameter.CurrentValue);
            }
        }

        [Fact]
        public void PreferencesSave_TellsWhenTheFileCannotBeWritten()
        {
            Resources resources = this.TemporaryResources();
            resources.PreferencesDictionary["Language"].SetCurrentValue("Deutsch");
            // The folder is deleted after loading, so the save has nowhere to write.
            // PreferencesSave must return false rather than throw.
            Directory.Delete(this._Folder, true);

            Assert.False(resources.PreferencesSave());

            // The folder is recreated so that Dispose's recursive delete still finds it.
            Directory.CreateDirectory(this._Folder);
        }
        #endregion

        #region SaveAsTextFile
        [Fact]
        public void SaveAsTextFile_WritesTheText()
        {
            string path = Path.Combine(this._Folder, "Models.txt");

            // The text is written as given, including the newline between A and B, and the call
            // returns Success.
            Assert.Equal(GlobalEnumerations.IOReturnCodes.Success, ApplicationManager.GetManager().SaveAsTextFile(path, "A" + Environment.NewLine + "B"));
            Assert.Equal("A" + Environment.NewLine + "B", File.ReadAllText(path));
        }

        [Fact]
        public void SaveAsTextFile_TellsAMissingFolder()
        {
            // The "missing" subfolder is never created, so the result is Path_Not_Found, not a
            // thrown exception.
            string path = Path.Combine(this._Folder, "missing", "Models.txt");

            Assert.Equal(GlobalEnumerations.IOReturnCodes.Path_Not_Found, ApplicationManager.GetManager().SaveAsTextFile(path, "A"));
        }

        [Fact]
        public void SaveAsTextFile_TellsAReadOnlyFile()
        {
            string path = Path.Combine(this._Folder, "ReleaseNotes.txt");
            File.WriteAllText(path, "old");
            File.SetAttributes(path, FileAttributes.ReadOnly);

            // A read-only target gives File_AccessDenied, and the file keeps its old content.
            Assert.Equal(GlobalEnumerations.IOReturnCodes.File_AccessDenied, ApplicationManager.GetManager().SaveAsTextFile(path, "new"));
            Assert.Equal("old", File.ReadAllText(path));
        }

        [Fact]
        public void SaveAsTextFile_TellsAnEmptyName()
        {
            // An empty path is rejected as Bad_File_Name before anything is written.
            Assert.Equal(GlobalEnumerations.IOReturnCodes.Bad_File_Name, ApplicationManager.GetManager().SaveAsTextFile("", "A"));
        }
        #endregion

        #region Special characters
        [Fact]
        public void SpecialCharacterMap_ShowsControlCharactersByCaptionAndReadsThemBack()
        {
            SpecialCharacterMap map = new SpecialCharacterMap();

            // Each control character is shown as its caption in angle brackets, so CR and LF
            // become <CR><LF>, and ToRaw turns the captions back into the characters.
            Assert.Equal("ab<CR><LF>", map.ToDisplay("ab\r\n"));
            Assert.Equal("ab\r\n", map.ToRaw("ab<CR><LF>"));
        }

        [Fact]
        public void SpecialCharacterMap_KeepsTextThatOnlyLooksLikeACaption()
        {
            SpecialCharacterMap map = new SpecialCharacterMap();

            // The unknown tag <b> and the unclosed <CR are not captions, so ToRaw keeps them as
            // typed.
            Assert.Equal("<b>a<CR", map.ToRaw("<b>a<CR"));
        }

        [Fact]
        public void SpecialCharacterMap_UsesTheCaptionGivenInsteadOfTheAsciiName()
        {
            SpecialCharacterMap map = new SpecialCharacterMap();
            // After SetCaption, a tab is shown as <Tab> and read back from it. The ASCII name <HT>
            // is then no longer recognised and stays literal text.
            map.SetCaption('\t', "Tab");

            Assert.Equal("<Tab>", map.ToDisplay("\t"));
            Assert.Equal("\t<HT>", map.ToRaw("<Tab><HT>"));
        }

        [Fact]
        public void InsertCharacter_InsideACaptionGoesAfterIt()
        {
            SpecialCharacterMap map = new SpecialCharacterMap();
            int caret;

            // the caret sits between "<C" and "R>"
            string display = map.InsertCharacter("a<CR>b", 3, '\t', out caret);

            // Position 3 lies inside <CR>, so the tab is placed after the whole caption. "a<CR>"
            // is 5 characters, and the inserted <HT> adds 4 more, which puts the caret at 9.
            Assert.Equal("a<CR><HT>b", display);
            Assert.Equal(9, caret);
            Assert.Equal("a\r\tb", map.ToRaw(display));
        }
        #endregion
    }
}
