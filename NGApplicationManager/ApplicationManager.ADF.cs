using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using NGSolutionGlobals;

namespace NGApplicationManager
{
    /// <summary>
    /// The ADF data of the plug-ins, which a host needs to build an ADFRule and open the ADF
    /// pickers.
    /// </summary>
    public partial class ApplicationManager
    {
        /// <summary>
        /// See PlugInStore.GetADFGlobalData.
        /// </summary>
        public ADFGlobalData GetADFGlobalData(ScannerPlugInVersion pluginVersion)
        {
            return this.PlugInStore.GetADFGlobalData(pluginVersion);
        }
    }

    /// <summary>
    /// The ADF global data and the DL parsing lists of the installed plug-ins, read from the
    /// sections adf and dlParsing of each plug-in file. Every version of a plug-in shares its
    /// plug-in's data; the data is read again whenever the plug-ins are.
    /// </summary>
    public partial class PlugInStore
    {
        #region ADF and DL parsing Members
        private List<ScannerPlugIn> _DataReadForPlugIns;
        private Dictionary<string, ADFGlobalData> _ADFGlobalData = new Dictionary<string, ADFGlobalData>();
        private Dictionary<string, DLParsingGlobalData> _DLParsingGlobalData = new Dictionary<string, DLParsingGlobalData>();
        #endregion

        #region ADF and DL parsing data
        /// <summary>
        /// The ADF global data of the plug-in the version belongs to: one object, shared by every
        /// rule written against the plug-in. Null when the plug-in is not installed or its file
        /// cannot be read.
        /// </summary>
        public ADFGlobalData GetADFGlobalData(ScannerPlugInVersion pluginVersion)
        {
            ADFGlobalData data = null;
            if (pluginVersion != null)
            {
                lock (this._PluginLock)
                {
                    this.ReadPlugInData();
                    this._ADFGlobalData.TryGetValue(pluginVersion.PluginName, out data);
                }
            }
            return data;
        }

        /// <summary>
        /// The date formats and date separators of the plug-in the version belongs to; empty lists
        /// when the plug-in has none.
        /// </summary>
        public DLParsingGlobalData GetDLParsingGlobalData(ScannerPlugInVersion pluginVersion)
        {
            DLParsingGlobalData data = null;
            if (pluginVersion != null)
            {
                lock (this._PluginLock)
                {
                    this.ReadPlugInData();
                    this._DLParsingGlobalData.TryGetValue(pluginVersion.PluginName, out data);
                }
            }
            return data ?? new DLParsingGlobalData();
        }

        /// <summary>
        /// Reads the data of every plug-in file of the plug-in folder, unless it was read with the
        /// plug-ins PlugIns holds now. A file that cannot be read is left out, as ReadPlugIns
        /// leaves it out. Called under _PluginLock.
        /// </summary>
        private void ReadPlugInData()
        {
            List<ScannerPlugIn> plugins = this.PlugIns;
            if (plugins == this._DataReadForPlugIns)
            {
                return;
            }
            this._ADFGlobalData = new Dictionary<string, ADFGlobalData>();
            this._DLParsingGlobalData = new Dictionary<string, DLParsingGlobalData>();
            this._DataReadForPlugIns = plugins;
            if (string.IsNullOrEmpty(this._PluginFolder) || !Directory.Exists(this._PluginFolder))
            {
                return;
            }

            foreach (string file in Directory.GetFiles(this._PluginFolder, PluginFilePattern))
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(file);
                    XmlElement root = document.DocumentElement;
                    if (root.Name != "plugin" || root.GetAttribute("name").Length == 0)
                    {
                        continue;
                    }
                    ADFGlobalData adf = ReadADFGlobalData(root);
                    DLParsingGlobalData dl = ReadDLParsingGlobalData(root);
                    this._ADFGlobalData[root.GetAttribute("name")] = adf;
                    this._DLParsingGlobalData[root.GetAttribute("name")] = dl;
                }
                catch (XmlException)
                {
                }
                catch (IOException)
                {
                }
                catch (ArgumentException)
                {
                }
            }
        }

        /// <summary>
        /// The section adf: the key-code groups, the action library (a KEYCODE action offers the
        /// key codes of the groups its keyCodes elements name), the special keys and the barcode
        /// types, each in the file's order.
        /// </summary>
        private static ADFGlobalData ReadADFGlobalData(XmlElement root)
        {
            ADFGlobalData data = new ADFGlobalData();

            foreach (XmlElement element in root.SelectNodes("adf/keyCodeGroups/group"))
            {
                ADFKeyCodeGroup group = new ADFKeyCodeGroup(element.GetAttribute("name"));
                foreach (XmlElement code in element.SelectNodes("keyCode"))
                {
                    ADFKeyCode keyCode = new ADFKeyCode(code.GetAttribute("name"), Number(code, "ascii"), 0, 0, string.Empty, 0);
                    group.KeyCodes.Add(keyCode.Name, keyCode);
                }
                data.KeyCodeGroups.Add(group.Name, group);
            }

            foreach (XmlElement element in root.SelectNodes("adf/actionLibrary/group"))
            {
                ADFActionGroup group = new ADFActionGroup(element.GetAttribute("name"));
                foreach (XmlElement actionElement in element.SelectNodes("action"))
                {
                    ADFAction action = new ADFAction(actionElement.GetAttribute("name"), actionElement.GetAttribute("optionTitle"), actionElement.GetAttribute("dataType"));
                    if (actionElement.HasAttribute("min"))
                    {
                        action.Min = Number(actionElement, "min");
                    }
                    if (actionElement.HasAttribute("max"))
                    {
                        action.Max = Number(actionElement, "max");
                    }
                    if (actionElement.HasAttribute("stepper"))
                    {
                        action.Stepper = Number(actionElement, "stepper");
                    }
                    action.Measurement = actionElement.GetAttribute("measurement");
                    foreach (XmlElement valueElement in actionElement.SelectNodes("value"))
                    {
                        ADFActionValue value = new ADFActionValue(Number(valueElement, "value"), valueElement.GetAttribute("caption"));
                        value.Description = valueElement.GetAttribute("description");
                        action.ActionValues.Add(value.Caption, value);
                    }
                    foreach (XmlElement keyCodes in actionElement.SelectNodes("keyCodes"))
                    {
                        ADFKeyCodeGroup keyCodeGroup;
                        if (!data.KeyCodeGroups.TryGetValue(keyCodes.GetAttribute("group"), out keyCodeGroup))
                        {
                            throw new XmlException("No key-code group " + keyCodes.GetAttribute("group"));
                        }
                        foreach (ADFKeyCode keyCode in keyCodeGroup.KeyCodes.Values)
                        {
                            action.KeyCodeList.Add(keyCode.Name, keyCode);
                        }
                    }
                    group.ADFActions.Add(action);
                }
                data.ActionLibrary.ActionGroups.Add(group.Name, group);
            }

            foreach (XmlElement element in root.SelectNodes("adf/specialKeys/key"))
            {
                ADFActionValue key = new ADFActionValue(Number(element, "value"), element.GetAttribute("caption"));
                key.Description = element.GetAttribute("description");
                data.SpecialKeys.Add(key);
            }

            foreach (XmlElement element in root.SelectNodes("adf/barcodeTypes/barcode"))
            {
                data.BarcodeTypes.Add(element.GetAttribute("name"), new ADFBarcode(element.GetAttribute("name")));
            }
            return data;
        }

        /// <summary>
        /// The section dlParsing: the date formats and the date separators, each field naming the
        /// parameter that holds the choice.
        /// </summary>
        private static DLParsingGlobalData ReadDLParsingGlobalData(XmlElement root)
        {
            DLParsingGlobalData data = new DLParsingGlobalData();
            foreach (XmlElement element in root.SelectNodes("dlParsing/dateFormats/field"))
            {
                data.DateFormats.Add(ReadDLParsingField(element, GlobalEnumerations.DLFieldTypes.DateFormat));
            }
            foreach (XmlElement element in root.SelectNodes("dlParsing/dateSeperators/field"))
            {
                data.DateSeperators.Add(ReadDLParsingField(element, GlobalEnumerations.DLFieldTypes.Separator));
            }
            return data;
        }

        private static DLParsingField ReadDLParsingField(XmlElement element, GlobalEnumerations.DLFieldTypes fieldType)
        {
            return new DLParsingField(element.GetAttribute("name"), element.GetAttribute("value"), string.Empty, element.GetAttribute("parameter"), fieldType);
        }

        private static int Number(XmlElement element, string attribute)
        {
            int number;
            if (!int.TryParse(element.GetAttribute(attribute), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                throw new XmlException("Not a number: " + attribute + " of " + element.Name);
            }
            return number;
        }
        #endregion
    }
}
