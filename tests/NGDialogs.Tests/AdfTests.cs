/*
 * Tests the plug-in store against the plug-ins shipped beside the test assembly in Data/plugins.
 * Each test gets its own temporary folder, because xUnit builds a new instance per test, and
 * Dispose deletes it. The store reads an appconfig.xml in that folder, so configurations the tests
 * save land there. The tests load the aster plug-in's ADF global data and set and read back an ADF
 * action's value for each data type. They check that clones are independent of the original, and
 * save and reload a DL date format through SaveScannerConfiguration and GetScanner(path).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NGApplicationManager;
using NGSolutionGlobals;
using Xunit;

namespace NGDialogs.Tests
{
    /// <summary>
    /// The ADF global data and the DL parsing lists of the shipped plug-ins (Data/plugins), the
    /// value of an ADF action, and a configuration's DL date format saved to and read from a
    /// temporary folder.
    /// </summary>
    public class AdfTests : IDisposable
    {
        private readonly string _Folder;
        private readonly PlugInStore _Store;

        public AdfTests()
        {
            // The "N" format gives 32 hex digits with no dashes, so parallel test instances never
            // share a folder.
            this._Folder = Path.Combine(Path.GetTempPath(), "adf-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this._Folder);
            string appConfig = Path.Combine(this._Folder, "appconfig.xml");
            // Configurations go under the temporary folder so the recursive delete in Dispose
            // removes every file the DL tests save; plug-ins come from the read-only shipped copy.
            File.WriteAllText(appConfig,
                "<appconfig><settings>" +
                "<file><configuration><location>" + Path.Combine(this._Folder, "configurations") + "</location><extension>.xml</extension></configuration></file>" +
                "<plugins><location>" + Path.Combine(AppContext.BaseDirectory, "Data", "plugins") + "</location></plugins>" +
                "</settings></appconfig>");
            this._Store = new PlugInStore(new Resources(appConfig));
        }

        public void Dispose()
        {
            Directory.Delete(this._Folder, true);
        }

        private ScannerPlugInVersion Aster()
        {
            // First throws when no plug-in is named "aster", so every test here depends on that
            // plug-in being shipped.
            return this._Store.PlugIns.First(p => p.PluginName == "aster").LatestPlugIn;
        }

        private ADFAction LibraryAction(string dataType)
        {
            ADFGlobalData data = this._Store.GetADFGlobalData(this.Aster());
            // Returns the library's own action. Tests that change a value call Clone first, except
            // the clone test, which changes the returned action on purpose.
            return data.ActionLibrary.ActionGroups.Values.SelectMany(g => g.ADFActions).First(a => a.DataType == dataType);
        }

        #region Loading
        [Fact]
        public void GetADFGlobalData_LoadsTheShippedActionLibrarySpecialKeysKeyCodesAndBarcodes()
        {
            ADFGlobalData data = this._Store.GetADFGlobalData(this.Aster());

            List<ADFAction> actions = data.ActionLibrary.ActionGroups.Values.SelectMany(g => g.ADFActions).ToList();
            // Distinct plus ordinal ordering makes the check independent of the library's order;
            // it proves each of the six data types has at least one action.
            Assert.Equal(new[] { "CHAR", "ENUM", "KEYCODE", "RANGE", "STRING", "STRING-PAIR" }, actions.Select(a => a.DataType).Distinct().OrderBy(t => t, StringComparer.Ordinal));
            Assert.All(data.ActionLibrary.ActionGroups, g => Assert.Equal(g.Key, g.Value.Name));
            // -1 is the unset value; the tests below show an empty CHAR and a null ENUM both going
            // back to it.
            Assert.All(actions, a => Assert.Equal(-1, a.CurrentValue));

            ADFAction removeSpaces = actions.First(a => a.DataType == "ENUM");
            // The values in list order: later assertions show "Leading spaces" is 1 and "Trailing
            // spaces" 2, leaving 0 for "All spaces".
            Assert.Equal(new[] { 0, 1, 2 }, removeSpaces.ActionValues.Values.Select(v => v.Value));
            Assert.Equal("Leading spaces", removeSpaces.ActionValues["Leading spaces"].Caption);

            ADFAction sendKey = actions.First(a => a.DataType == "KEYCODE");
            // Same, not Equal: the action's key-code list holds the very instances of the global
            // key-code groups.
            Assert.Same(data.KeyCodeGroups["Function Keys"].KeyCodes["F5"], sendKey.KeyCodeList["F5"]);
            // The code the action stores as its value when F5 is picked, as the KEYCODE case below
            // shows.
            Assert.Equal(5005, sendKey.KeyCodeList["F5"].KeyCodeASCII);
            Assert.Contains("Enter", sendKey.KeyCodeList.Keys);

            ADFAction pause = actions.First(a => a.Name == "Pause");
            Assert.Equal("RANGE", pause.DataType);
            Assert.Equal(1, pause.Min);
            Assert.Equal(99, pause.Max);
            Assert.Equal(1, pause.Stepper);
            Assert.Equal("x 0.1 s", pause.Measurement);

            // 33 special keys whose Value matches their list index, so SpecialKeys[9] is the key
            // with value 9.
            Assert.Equal(Enumerable.Range(0, 33), data.SpecialKeys.Select(k => k.Value));
            Assert.Equal("0x09", data.SpecialKeys[9].AsciiCodeHex);
            Assert.Equal("HT", data.SpecialKeys[9].Caption);
            Assert.Equal("Horizontal tab", data.SpecialKeys[9].Description);
            Assert.Equal("0x20", data.SpecialKeys[32].AsciiCodeHex);
            Assert.All(data.SpecialKeys, k => Assert.NotEqual(string.Empty, k.Description));

            Assert.Equal(new[] { "Control Characters", "Function Keys", "Special Keys" }, data.KeyCodeGroups.Values.Select(g => g.Name));
            // The key-code picker finds the current key by KeyCodeASCII alone, across all tabs.
            List<int> asciiCodes = data.KeyCodeGroups.Values.SelectMany(g => g.KeyCodes.Values).Select(k => k.KeyCodeASCII).ToList();
            // A repeated KeyCodeASCII would make the picker select the wrong key, so all codes
            // across the groups must differ.
            Assert.Equal(asciiCodes.Count, asciiCodes.Distinct().Count());

            Assert.Contains("QR Code", data.BarcodeTypes.Keys);
            Assert.Equal("Code 39", data.BarcodeTypes["Code 39"].Name);
        }

        #endregion

        #region Action values
        [Fact]
        public void ADFAction_ValuesAreSetAndReadBackForEachDataType()
        {
            string text;
            string text2;
            int number;

            // CHAR: "A" is stored as its character code 65. A special key is stored as its Value
            // (9), which reads back as a tab. String1WithEscape writes control characters as \x
            // plus two hex digits, and an empty string unsets the value back to -1.
            ADFAction character = this.LibraryAction("CHAR").Clone();
            Assert.False(character.GetCurrentValueAsObject(out text));
            character.SetCurrentValue("A");
            Assert.Equal(65, character.CurrentValue);
            Assert.True(character.GetCurrentValueAsObject(out text));
            Assert.Equal("A", text);
            ADFGlobalData data = this._Store.GetADFGlobalData(this.Aster());
            character.SetCurrentValue(data.SpecialKeys[9]);
            Assert.Equal(9, character.CurrentValue);
            Assert.True(character.GetCurrentValueAsObject(out text));
            Assert.Equal("\t", text);
            Assert.Equal("\\x09", character.String1WithEscape);
            character.SetCurrentValue("");
            Assert.Equal(-1, character.CurrentValue);

            // Printable characters stay as they are; only the tab (0x09) and the carriage return
            // (0x0D) are escaped.
            ADFAction str = this.LibraryAction("STRING").Clone();
            str.SetCurrentValue("A\tB\r");
            Assert.True(str.GetCurrentValueAsObject(out text));
            Assert.Equal("A\tB\r", text);
            Assert.Equal("A\\x09B\\x0D", str.String1WithEscape);

            ADFAction pair = this.LibraryAction("STRING-PAIR").Clone();
            // An empty second string still counts as a set value, so GetCurrentValueAsObject
            // returns true.
            pair.SetCurrentValue("x\u001D", "");
            Assert.True(pair.GetCurrentValueAsObject(out text, out text2));
            Assert.Equal("x\u001D", text);
            Assert.Equal("", text2);
            Assert.Equal("x\\x1D", pair.String1WithEscape);
            pair.SetCurrentValue("a", "b\n");
            Assert.Equal("b\\x0A", pair.String2WithEscape);

            ADFAction enumeration = this.LibraryAction("ENUM").Clone();
            // Any placeholder will do, since the ref argument is only overwritten once a value is
            // set.
            ADFActionValue value = new ADFActionValue(0, "blank");
            // False before any value is set.
            Assert.False(enumeration.GetCurrentValueAsObject(ref value));
            enumeration.SetCurrentValue(enumeration.ActionValues["Trailing spaces"]);
            Assert.Equal(2, enumeration.CurrentValue);
            Assert.True(enumeration.GetCurrentValueAsObject(ref value));
            // The read-back returns the same ActionValues instance that was set.
            Assert.Same(enumeration.ActionValues["Trailing spaces"], value);
            enumeration.SetCurrentValue((ADFActionValue)null);
            Assert.Equal(-1, enumeration.CurrentValue);

            ADFAction key = this.LibraryAction("KEYCODE").Clone();
            // A placeholder for the ref parameter; after the set it is replaced by the list's own
            // F5 instance.
            ADFKeyCode keyCode = new ADFKeyCode("", 0, 0, 0, "", 0);
            key.SetCurrentValue(key.KeyCodeList["F5"]);
            Assert.Equal(5005, key.CurrentValue);
            Assert.True(key.GetCurrentValueAsObject(ref keyCode));
            Assert.Same(key.KeyCodeList["F5"], keyCode);

            ADFAction range = this.LibraryAction("RANGE").Clone();
            // Unset RANGE returns false but still outputs Min, giving callers a usable starting
            // number.
            Assert.False(range.GetCurrentValueAsObject(out number));
            Assert.Equal(range.Min, number);
            range.SetCurrentValue(12);
            Assert.True(range.GetCurrentValueAsObject(out number));
            Assert.Equal(12, number);
        }

        [Fact]
        public void ADFAction_CloneIsLeftUnchangedWhenTheOriginalChanges()
        {
            ADFAction original = this.LibraryAction("STRING-PAIR");
            original.SetCurrentValue("find", "replace");
            // The copy is taken while the original holds "find"/"replace"; the changes after this
            // line test that the copy does not follow them.
            ADFAction copy = original.Clone();

            original.SetCurrentValue("other", "");
            original.IsCurrent = true;

            string find;
            string replace;
            copy.GetCurrentValueAsObject(out find, out replace);
            Assert.Equal("find", find);
            Assert.Equal("replace", replace);
            Assert.False(copy.IsCurrent);
            Assert.Equal(original.Name, copy.Name);

            ADFAction enumeration = this.LibraryAction("ENUM");
            enumeration.SetCurrentValue(enumeration.ActionValues["All spaces"]);
            // The clone copies the ActionValues collection too: removing "Trailing spaces" from
            // the original leaves the copy with 3 values, and its value stays 0 ("All spaces").
            ADFAction enumCopy = enumeration.Clone();
            enumeration.SetCurrentValue(enumeration.ActionValues["Leading spaces"]);
            enumeration.ActionValues.Remove("Trailing spaces");

            Assert.Equal(0, enumCopy.CurrentValue);
            Assert.Equal(3, enumCopy.ActionValues.Count);
            Assert.Equal(1, enumeration.CurrentValue);
        }
        #endregion

        #region DL date format
        [Fact]
        public void DLDateFormat_OfAConfigurationIsSavedAndReadBack()
        {
            Scanner saved = this._Store.GetScanner(this.Aster());
            saved.ConfigName = "DL lane";
            // Formats and separators are picked from the category's global lists by Name, so the
            // data must contain "YYMMDD" and "Space".
            saved.DLParsingParameterCat.DateFormat = saved.DLParsingParameterCat.GlobalData.DateFormats.First(f => f.Name == "YYMMDD");
            saved.DLParsingParameterCat.DateSeperator = saved.DLParsingParameterCat.GlobalData.DateSeperators.First(f => f.Name == "Space");

            // The returned path is read back as a new Scanner, so the assertions check what the
            // file holds, not the object in memory.
            string path = this._Store.SaveScannerConfiguration(saved);
            Scanner read = this._Store.GetScanner(path);

            Assert.Equal(GlobalEnumerations.ScannerObjectStates.Valid, read.State);
            Assert.Equal("YYMMDD", read.DLParsingParameterCat.DateFormat.Name);
            Assert.Equal("Space", read.DLParsingParameterCat.DateSeperator.Name);
            // The parameter values carry the format by name and the separator as its character:
            // "Space" is saved as " ".
            Assert.Equal("YYMMDD", read.GetParameterValues()["DL_DATE_FORMAT"]);
            Assert.Equal(" ", read.GetParameterValues()["DL_DATE_SEPARATOR"]);

            // "No Seperator" is the data's own spelling; saving the read configuration again shows
            // that a changed separator survives a second round trip without disturbing the format.
            read.DLParsingParameterCat.DateSeperator = read.DLParsingParameterCat.GlobalData.DateSeperators.First(f => f.Name == "No Seperator");
            Scanner again = this._Store.GetScanner(this._Store.SaveScannerConfiguration(read));

            Assert.Equal(GlobalEnumerations.ScannerObjectStates.Valid, again.State);
            Assert.Equal("No Seperator", again.DLParsingParameterCat.DateSeperator.Name);
            Assert.Equal("YYMMDD", again.DLParsingParameterCat.DateFormat.Name);
        }

        [Fact]
        public void DLDateFormat_FollowsTheParameterThatHoldsIt()
        {
            Scanner scanner = this._Store.GetScanner(this.Aster());

            // Setting only the DL_DATE_FORMAT parameter's value is enough: the category's
            // DateFormat is taken from that parameter.
            scanner.Parameters.Find(p => p.ParamID == "DL_DATE_FORMAT").Value = "DDMMYY";

            Assert.Equal("DDMMYY", scanner.DLParsingParameterCat.DateFormat.Name);
        }
        #endregion
    }
}
