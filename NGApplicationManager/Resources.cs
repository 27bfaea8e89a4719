using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using NGCompositeControls;

namespace NGApplicationManager
{
    /// <summary>
    /// The settings of appconfig.xml and the preferences file it names.
    /// A "location" setting is a folder (or file); a relative one resolves against BaseFolder, the
    /// folder of the appconfig file in use. Tests point every location at a temporary folder by
    /// loading a copy of appconfig.xml placed there.
    /// </summary>
    public class Resources
    {
        #region Private Fields
        private string _AppConfigPath;
        private XmlDocument _AppConfig;
        private ParameterDocument _PreferencesDocument;
        private Dictionary<string, Parameter> _PreferencesDictionary;
        #endregion

        public Resources(string appConfigPath)
        {
            this.Load(appConfigPath);
        }

        /// <summary>
        /// appconfig.xml as shipped, in Data beside the assembly.
        /// </summary>
        public static string DefaultAppConfigPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Data", "appconfig.xml"); }
        }

        /// <summary>
        /// Reads the settings from the appconfig file given; the preferences are read again on
        /// their next use.
        /// </summary>
        public void Load(string appConfigPath)
        {
            XmlDocument appConfig = new XmlDocument();
            appConfig.Load(appConfigPath);

            this._AppConfigPath = Path.GetFullPath(appConfigPath);
            this._AppConfig = appConfig;
            this._PreferencesDocument = null;
            this._PreferencesDictionary = null;
        }

        #region Public Properties
        /// <summary>
        /// The folder relative locations resolve against: the folder of the appconfig file.
        /// </summary>
        public string BaseFolder
        {
            get { return Path.GetDirectoryName(this._AppConfigPath); }
        }

        /// <summary>
        /// The preferences document's entries; [0].Item is the root ParameterGroup.
        /// </summary>
        public List<ParameterItem> Preferences
        {
            get
            {
                this.LoadPreferences();
                return this._PreferencesDocument.Items;
            }
        }

        /// <summary>
        /// Every parameter of the preferences, by ParamID; they are the objects of the tree.
        /// </summary>
        public Dictionary<string, Parameter> PreferencesDictionary
        {
            get
            {
                this.LoadPreferences();
                return this._PreferencesDictionary;
            }
        }
        #endregion

        /// <summary>
        /// Returns the text of the node the XPath selects, or null when there is none. A relative
        /// "location" comes back as a full path under BaseFolder.
        /// </summary>
        public string GetSettingNode(string xpath)
        {
            XmlNode node = this._AppConfig.SelectSingleNode(xpath);
            if (node == null)
            {
                return null;
            }

            string text = node.InnerText;
            if (node.LocalName == "location" && !Path.IsPathRooted(text))
            {
                text = Path.GetFullPath(Path.Combine(this.BaseFolder, text));
            }
            return text;
        }

        /// <summary>
        /// Writes the current values of the preferences back to the preferences file; false when
        /// the file could not be written.
        /// </summary>
        public bool PreferencesSave()
        {
            this.LoadPreferences();

            MemoryStream stream = new MemoryStream();
            new XmlSerializer(typeof(ParameterDocument)).Serialize(stream, this._PreferencesDocument);

            try
            {
                File.WriteAllBytes(this.PreferencesPath, stream.ToArray());
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private string PreferencesPath
        {
            get { return this.GetSettingNode("/appconfig/settings/preferences/location"); }
        }

        private void LoadPreferences()
        {
            if (this._PreferencesDocument != null)
            {
                return;
            }

            ParameterDocument document;
            using (FileStream stream = File.OpenRead(this.PreferencesPath))
            {
                document = (ParameterDocument)new XmlSerializer(typeof(ParameterDocument)).Deserialize(stream);
            }

            Dictionary<string, Parameter> dictionary = new Dictionary<string, Parameter>();
            foreach (ParameterItem item in document.Items)
            {
                this.AddParameters(item.Item, dictionary);
            }

            this._PreferencesDocument = document;
            this._PreferencesDictionary = dictionary;
        }

        private void AddParameters(object item, Dictionary<string, Parameter> dictionary)
        {
            if (item is Parameter)
            {
                dictionary.Add((item as Parameter).ParamID, item as Parameter);
            }
            else if (item is ParameterGroup)
            {
                foreach (object child in (item as ParameterGroup).Items)
                {
                    this.AddParameters(child, dictionary);
                }
            }
        }
    }
}
