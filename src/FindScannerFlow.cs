/*
 * Holds the settings for one scanner search: the scanner, the find mode, the scanner context, and
 * configuration and firmware file strings. It has no logic of its own. Each property reads or
 * writes its backing field directly, so the code that creates an instance fills it in and passes
 * it along.
 */
using System.Windows;
using System.Windows.Controls;

using NGScannerCommunication;
using NGApplicationManager;
using NGSolutionGlobals;

namespace NGDialogs
{
    public class FindScannerFlow
    {
        /// <summary>
        /// Null until assigned through ScannerObject, because nothing in this class creates a
        /// scanner.
        /// </summary>
        private Scanner _ScannerObject;
        /// <summary>
        /// Mode and context hold their enum's default value until they are set.
        /// </summary>
        private GlobalEnumerations.FindScannerMode _Mode;
        private GlobalEnumerations.ScannerContext _Conntext;
        /// <summary>
        /// Both file strings start empty rather than null, so reading them before assignment gives
        /// an empty string.
        /// </summary>
        private string _ConfigurationFile = string.Empty;
        private string _FirmwareFile = string.Empty;

        public FindScannerFlow()
        {

        }
        public string ConfigurationFile
        {
            get
            {
                return _ConfigurationFile;
            }
            set
            {
                _ConfigurationFile = value;
            }
        }

        public string FirmwareFile
        {
            get
            {
                return _FirmwareFile;
            }
            set
            {
                _FirmwareFile = value;
            }
        }

        public Scanner ScannerObject
        {
            get
            {
                return _ScannerObject;
            }
            set
            {
                _ScannerObject = value;
            }
        }
        public GlobalEnumerations.FindScannerMode Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
            }
        }

        public GlobalEnumerations.ScannerContext Conntext
        {
            get
            {
                return _Conntext;
            }
            set
            {
                _Conntext = value;
            }
        }
    }


}
