// Stand-in: this file is part of the stand-in for the scanners and their USB/serial link (a device these
// machines lack). It plays the scanners listed in a data file (scanners.xml in the program's folder, or the file
// named by ScannerLink.DataFile / the NG_SCANNERS_FILE environment variable). Each scanner keeps its firmware,
// configuration name and parameter values; firmware updates, configuration loads and defaults change them, and
// reboots lose the scanner and find it again after the file's rebootDelay.

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;

namespace NGScannerCommunication
{
    /// <summary>
    /// Reads a configuration file of the program: its name and its parameter values (id to value). The
    /// application manager hands this to the link, which does not know the program's file format.
    /// </summary>
    public delegate bool ConfigurationReaderDelegate(string configPath, out string configName, out Dictionary<string, string> parameterValues);

    /// <summary>
    /// The scanners the stand-in plays, loaded from its data file, shared by RSMControl (USB) and SPCIControl
    /// (serial).
    /// </summary>
    public class ScannerLink
    {
        #region Data file
        private static string _DataFile;
        private static ScannerLink _Current;
        private static readonly object _CurrentLock = new object();

        /// <summary>
        /// The data file the link plays. Defaults to the NG_SCANNERS_FILE environment variable, else
        /// scanners.xml in the program's folder (the build copies it there). Set it before the first
        /// control is created, or call Load.
        /// </summary>
        public static string DataFile
        {
            get
            {
                if (_DataFile == null)
                {
                    string fromEnvironment = Environment.GetEnvironmentVariable("NG_SCANNERS_FILE");
                    if (!string.IsNullOrEmpty(fromEnvironment))
                    {
                        _DataFile = fromEnvironment;
                    }
                    else
                    {
                        _DataFile = Path.Combine(AppContext.BaseDirectory, "scanners.xml");
                    }
                }
                return _DataFile;
            }
            set { _DataFile = value; }
        }

        /// <summary>
        /// The link every control uses; it reads DataFile the first time it is asked for.
        /// </summary>
        public static ScannerLink Current
        {
            get
            {
                lock (_CurrentLock)
                {
                    if (_Current == null)
                    {
                        _Current = new ScannerLink();
                        _Current.ReadDataFile(DataFile);
                    }
                    return _Current;
                }
            }
        }

        /// <summary>
        /// Plays the scanners of another data file from now on, in place of the ones played so far.
        /// </summary>
        public static void Load(string dataFile)
        {
            DataFile = dataFile;
            Current.ReadDataFile(dataFile);
        }
        #endregion

        #region Scanners
        private List<ScannerDevice> _Devices = new List<ScannerDevice>();
        private int _RebootDelay = 1500;
        private int _StepDelay = 100;
        private string _SerialModeBarcode = string.Empty;
        private int _Generation;
        internal readonly object SyncRoot = new object();

        internal event Action<ScannerDevice[]> DevicesFound;
        internal event Action<ScannerDevice[]> DevicesLost;

        /// <summary>
        /// The data of the barcode that switches the scanners to the serial (SPCI) host mode.
        /// </summary>
        public string SerialModeBarcode
        {
            get { return this._SerialModeBarcode; }
        }

        /// <summary>
        /// Milliseconds between two progress steps of a transfer.
        /// </summary>
        public int StepDelay
        {
            get { return this._StepDelay; }
        }

        private void ReadDataFile(string dataFile)
        {
            XmlDocument document = new XmlDocument();
            document.Load(dataFile);
            XmlElement root = document.DocumentElement;

            List<ScannerDevice> devices = new List<ScannerDevice>();
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node is XmlElement && node.Name == "scanner")
                {
                    ReadDevice((XmlElement)node, 0, devices);
                }
            }

            int generation;
            lock (this.SyncRoot)
            {
                this._RebootDelay = ReadInt(root, "rebootDelay", 1500);
                this._StepDelay = ReadInt(root, "stepDelay", 100);
                this._SerialModeBarcode = root.GetAttribute("serialModeBarcode");
                this._Devices = devices;
                this._Generation++;
                generation = this._Generation;
            }

            // Scanners the file plugs in later arrive after their delay, unless another file was loaded by then.
            foreach (ScannerDevice device in devices)
            {
                if (!device.Attached)
                {
                    ScannerDevice arriving = device;
                    StartWorker(delegate()
                    {
                        Thread.Sleep(arriving.ArrivesAfter);
                        ScannerDevice[] family;
                        lock (this.SyncRoot)
                        {
                            if (generation != this._Generation)
                            {
                                return;
                            }
                            arriving.Attached = true;
                            family = GetFamily(arriving);
                        }
                        RaiseFound(family);
                    });
                }
            }
        }

        private static void ReadDevice(XmlElement element, int parentId, List<ScannerDevice> devices)
        {
            ScannerDevice device = new ScannerDevice();
            device.Id = ReadInt(element, "id", devices.Count + 1);
            device.ParentId = parentId;
            device.Model = element.GetAttribute("model");
            device.SerialNumber = element.GetAttribute("serial");
            device.Firmware = element.GetAttribute("firmware");
            device.ConfigName = element.GetAttribute("configName");
            device.IsRSM2 = element.GetAttribute("rsm2") == "true";
            device.Connection = element.HasAttribute("connection") ? element.GetAttribute("connection") : "USB";
            device.ArrivesAfter = ReadInt(element, "arrivesAfter", 0);
            device.Attached = device.ArrivesAfter <= 0;
            devices.Add(device);

            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                {
                    continue;
                }
                if (child.Name == "parameter")
                {
                    string id = child.GetAttribute("id");
                    string value = child.GetAttribute("value");
                    device.Values[id] = value;
                    device.Defaults[id] = child.HasAttribute("default") ? child.GetAttribute("default") : value;
                }
                else if (child.Name == "scanner")
                {
                    // A cascaded scanner: it reaches the host through the scanner it sits under.
                    if (!child.HasAttribute("connection"))
                    {
                        child.SetAttribute("connection", device.Connection);
                    }
                    ReadDevice(child, device.Id, devices);
                }
            }
        }

        private static int ReadInt(XmlElement element, string name, int fallback)
        {
            if (element.HasAttribute(name))
            {
                return Convert.ToInt32(element.GetAttribute(name));
            }
            return fallback;
        }

        /// <summary>
        /// The attached scanners on the USB link, a cascaded scanner after the one it sits under.
        /// </summary>
        internal List<ScannerDevice> GetUsbDevices()
        {
            List<ScannerDevice> found = new List<ScannerDevice>();
            lock (this.SyncRoot)
            {
                foreach (ScannerDevice device in this._Devices)
                {
                    if (device.Attached && device.IsUsb && IsParentAttached(device))
                    {
                        found.Add(device);
                    }
                }
            }
            return found;
        }

        private bool IsParentAttached(ScannerDevice device)
        {
            if (device.ParentId == 0)
            {
                return true;
            }
            foreach (ScannerDevice parent in this._Devices)
            {
                if (parent.Id == device.ParentId)
                {
                    return parent.Attached && IsParentAttached(parent);
                }
            }
            return false;
        }

        /// <summary>
        /// The attached USB scanner with this serial number and model, or null.
        /// </summary>
        internal ScannerDevice FindUsbDevice(string serialNumber, string model)
        {
            foreach (ScannerDevice device in GetUsbDevices())
            {
                if (device.SerialNumber == serialNumber && device.Model == model)
                {
                    return device;
                }
            }
            return null;
        }

        /// <summary>
        /// The attached serial scanner on port COM{port}, or null: an empty port. A USB scanner answers no
        /// serial port.
        /// </summary>
        internal ScannerDevice FindSerialDevice(int port)
        {
            lock (this.SyncRoot)
            {
                foreach (ScannerDevice device in this._Devices)
                {
                    if (device.Attached && !device.IsUsb && device.SerialPort == port)
                    {
                        return device;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The scanner goes away, and after RebootDelay comes back, running its new firmware if one was
        /// transferred. The scanners cascaded under it go and come with it.
        /// </summary>
        internal void Reboot(ScannerDevice device)
        {
            StartWorker(delegate()
            {
                ScannerDevice[] family;
                lock (this.SyncRoot)
                {
                    if (!device.Attached)
                    {
                        return;
                    }
                    family = GetFamily(device);
                    device.Attached = false;
                }
                RaiseLost(family);

                Thread.Sleep(this._RebootDelay);

                lock (this.SyncRoot)
                {
                    if (device.PendingFirmware != null)
                    {
                        device.Firmware = device.PendingFirmware;
                        device.PendingFirmware = null;
                    }
                    device.Attached = true;
                }
                RaiseFound(family);
            });
        }

        /// <summary>
        /// An attached scanner and the scanners cascaded under it, or the scanner alone when it is not on
        /// the USB link.
        /// </summary>
        private ScannerDevice[] GetFamily(ScannerDevice device)
        {
            List<ScannerDevice> family = new List<ScannerDevice>();
            foreach (ScannerDevice member in GetUsbDevices())
            {
                if (member == device || IsCascadedUnder(member, device))
                {
                    family.Add(member);
                }
            }
            if (family.Count == 0)
            {
                family.Add(device);
            }
            return family.ToArray();
        }

        private bool IsCascadedUnder(ScannerDevice member, ScannerDevice device)
        {
            while (member.ParentId != 0)
            {
                if (member.ParentId == device.Id)
                {
                    return true;
                }
                ScannerDevice parent = null;
                foreach (ScannerDevice candidate in this._Devices)
                {
                    if (candidate.Id == member.ParentId)
                    {
                        parent = candidate;
                    }
                }
                if (parent == null)
                {
                    return false;
                }
                member = parent;
            }
            return false;
        }

        private void RaiseFound(params ScannerDevice[] devices)
        {
            Action<ScannerDevice[]> handler = this.DevicesFound;
            if (handler != null)
            {
                handler(devices);
            }
        }

        private void RaiseLost(params ScannerDevice[] devices)
        {
            Action<ScannerDevice[]> handler = this.DevicesLost;
            if (handler != null)
            {
                handler(devices);
            }
        }

        /// <summary>
        /// Runs work on a worker thread of its own, as the link's events come from one.
        /// </summary>
        internal static void StartWorker(ThreadStart work)
        {
            Thread worker = new Thread(work);
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// The firmware an image file holds: its first line names it.
        /// </summary>
        internal static string ReadImageFirmware(string imagePath)
        {
            using (StreamReader reader = new StreamReader(imagePath))
            {
                string line = reader.ReadLine();
                return line == null ? string.Empty : line.Trim();
            }
        }
        #endregion
    }

    /// <summary>
    /// One scanner the link plays, and its state.
    /// </summary>
    internal class ScannerDevice
    {
        public int Id;
        public int ParentId;
        public string Model;
        public string SerialNumber;
        public string Firmware;
        public string PendingFirmware;
        public string ConfigName;
        public bool IsRSM2;
        public string Connection;
        public int ArrivesAfter;
        public bool Attached;
        public int FlashBeepCount;
        public Dictionary<string, string> Values = new Dictionary<string, string>();
        public Dictionary<string, string> Defaults = new Dictionary<string, string>();

        public bool IsUsb
        {
            get { return this.Connection == "USB"; }
        }

        /// <summary>
        /// The number of the COM port the scanner sits on, or -1 for a USB scanner.
        /// </summary>
        public int SerialPort
        {
            get
            {
                if (this.Connection != null && this.Connection.StartsWith("COM"))
                {
                    return Convert.ToInt32(this.Connection.Substring(3));
                }
                return -1;
            }
        }
    }
}
