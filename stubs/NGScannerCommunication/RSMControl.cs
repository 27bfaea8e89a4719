// Stand-in: this file is part of the stand-in for the scanners and their USB/serial link (a device these
// machines lack). It plays the scanners listed in scanners.xml beside it; see ScannerLink.cs.

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using NGSolutionGlobals;

namespace NGScannerCommunication
{
    /// <summary>
    /// Gives a scanner of the link what the program knows of it (its plug-in), before the scanner is handed
    /// out. The application manager hands this to the link.
    /// </summary>
    public delegate void ScannerIdentifierDelegate(RSMScanner scanner);

    /// <summary>
    /// The USB (RSM) link: discovery, firmware update, configuration load, defaults and reboot. Progress and
    /// completion events come from worker threads and carry the caller's UserState object itself.
    /// </summary>
    public class RSMControl
    {
        #region Events
        public event RSMScannerDiscoveryEventHandler ScannersFound;
        public event RSMScannerDiscoveryEventHandler ScannersLost;
        public event UpdateFirmwareProgressChangedEventHandler UpdateFirmwareProgressChanged;
        public event RSMAsyncCompletedEventHandler UpdateFirmwareCompleted;
        public event ConfigureScannersProgressChangedEventHandler ConfigureScannersProgressChanged;
        public event RSMAsyncCompletedEventHandler ConfigureScannersCompleted;
        #endregion

        #region Fields
        private ScannerLink _Link;
        private ScannerIdentifierDelegate _ScannerIdentifier;
        private ConfigurationReaderDelegate _ConfigurationReader;

        /// <summary>
        /// UserState objects of the operations under way that CancelAsync has been asked to stop.
        /// </summary>
        private List<object> _CancelRequests = new List<object>();
        private List<object> _Pending = new List<object>();
        #endregion

        #region Initialize
        public RSMControl()
        {
            this._Link = ScannerLink.Current;
            this._Link.DevicesFound += new Action<ScannerDevice[]>(Link_DevicesFound);
            this._Link.DevicesLost += new Action<ScannerDevice[]>(Link_DevicesLost);
        }

        /// <summary>
        /// Called on every scanner before it is handed out.
        /// </summary>
        public ScannerIdentifierDelegate ScannerIdentifier
        {
            get { return this._ScannerIdentifier; }
            set { this._ScannerIdentifier = value; }
        }

        /// <summary>
        /// Reads the configuration files ConfigureScannersAsync loads.
        /// </summary>
        public ConfigurationReaderDelegate ConfigurationReader
        {
            get { return this._ConfigurationReader; }
            set { this._ConfigurationReader = value; }
        }
        #endregion

        #region Discovery
        /// <summary>
        /// The scanners attached now. Success with an empty list when there are none.
        /// </summary>
        public RSMStatus GetLocalScanners(out List<RSMScanner> scanners)
        {
            scanners = new List<RSMScanner>();
            foreach (ScannerDevice device in this._Link.GetUsbDevices())
            {
                scanners.Add(ToScanner(device));
            }
            return RSMStatus.Success;
        }

        /// <summary>
        /// Raises ScannersFound, from a worker thread, with the scanners attached now.
        /// </summary>
        public void GetLocalScannersAsync(object userState)
        {
            ScannerLink.StartWorker(delegate()
            {
                List<ScannerDevice> devices = this._Link.GetUsbDevices();
                if (devices.Count > 0)
                {
                    Link_DevicesFound(devices.ToArray());
                }
            });
        }

        private void Link_DevicesFound(ScannerDevice[] devices)
        {
            RSMScannerDiscoveryEventHandler handler = this.ScannersFound;
            RSMScanner[] scanners = ToUsbScanners(devices);
            if (handler != null && scanners.Length > 0)
            {
                handler(this, new RSMScannerDiscoveryArgs(scanners));
            }
        }

        private void Link_DevicesLost(ScannerDevice[] devices)
        {
            RSMScannerDiscoveryEventHandler handler = this.ScannersLost;
            RSMScanner[] scanners = ToUsbScanners(devices);
            if (handler != null && scanners.Length > 0)
            {
                handler(this, new RSMScannerDiscoveryArgs(scanners));
            }
        }

        private RSMScanner[] ToUsbScanners(ScannerDevice[] devices)
        {
            List<RSMScanner> scanners = new List<RSMScanner>();
            foreach (ScannerDevice device in devices)
            {
                if (device.IsUsb)
                {
                    scanners.Add(ToScanner(device));
                }
            }
            return scanners.ToArray();
        }

        /// <summary>
        /// A new RSMScanner holding what the scanner reports of itself.
        /// </summary>
        private RSMScanner ToScanner(ScannerDevice device)
        {
            RSMScanner scanner;
            lock (this._Link.SyncRoot)
            {
                scanner = new RSMScanner(device.SerialNumber, device.Model, IPAddress.None);
                scanner.Firmware = device.Firmware;
                scanner.ConfigName = device.ConfigName;
                scanner.IsRSM2 = device.IsRSM2;
                scanner.Id = device.Id;
                scanner.ParentScannerID = device.ParentId;
                scanner.ScannerType = GlobalEnumerations.ScannerCommunicationMode.USB;
            }
            if (this._ScannerIdentifier != null)
            {
                this._ScannerIdentifier(scanner);
            }
            return scanner;
        }

        private ScannerDevice FindDevice(RSMScanner scanner)
        {
            if (scanner == null)
            {
                return null;
            }
            return this._Link.FindUsbDevice(scanner.SerialNumber, scanner.Model);
        }
        #endregion

        #region Reading the scanner
        /// <summary>
        /// Reads the configuration name the scanner holds and whether it speaks RSM 2.
        /// </summary>
        public RSMStatus GetConfigName(RSMScanner scanner, out string configName, out bool isRSM2)
        {
            configName = null;
            isRSM2 = false;
            ScannerDevice device = FindDevice(scanner);
            if (device == null)
            {
                return RSMStatus.NoScannerFound;
            }
            lock (this._Link.SyncRoot)
            {
                configName = device.ConfigName;
                isRSM2 = device.IsRSM2;
            }
            return RSMStatus.Success;
        }

        /// <summary>
        /// Reads the scanner's firmware and its parameter values (parameter id to value).
        /// </summary>
        public RSMStatus GetParameterValues(RSMScanner scanner, out string firmware, out Dictionary<string, string> parameterValues)
        {
            firmware = null;
            parameterValues = null;
            ScannerDevice device = FindDevice(scanner);
            if (device == null)
            {
                return RSMStatus.NoScannerFound;
            }
            lock (this._Link.SyncRoot)
            {
                firmware = device.Firmware;
                parameterValues = new Dictionary<string, string>(device.Values);
            }
            return RSMStatus.Success;
        }

        /// <summary>
        /// Makes the scanner flash its light and beep, so the user can tell which one it is.
        /// </summary>
        public RSMStatus FlashBeep(RSMScanner scanner)
        {
            ScannerDevice device = FindDevice(scanner);
            if (device == null)
            {
                return RSMStatus.NoScannerFound;
            }
            lock (this._Link.SyncRoot)
            {
                device.FlashBeepCount++;
            }
            return RSMStatus.Success;
        }
        #endregion

        #region Firmware
        /// <summary>
        /// Sends a firmware image to the scanner. The scanner runs it after ActivateNewFirmware. An image of
        /// the firmware the scanner already runs completes with FirmwareResident.
        /// </summary>
        public void UpdateScannerFirmwareAsync(object userState, RSMScanner scanner, string firmwarePath)
        {
            lock (this._Pending)
            {
                this._Pending.Add(userState);
            }
            ScannerLink.StartWorker(delegate()
            {
                ScannerDevice device = FindDevice(scanner);
                if (device == null)
                {
                    CompleteFirmware(RSMStatus.NoScannerFound, new IOException("The scanner is not connected."), userState);
                    return;
                }
                if (string.IsNullOrEmpty(firmwarePath) || !File.Exists(firmwarePath))
                {
                    CompleteFirmware(RSMStatus.FileNotFound, new FileNotFoundException("Firmware image not found.", firmwarePath), userState);
                    return;
                }

                string imageFirmware = ScannerLink.ReadImageFirmware(firmwarePath);
                string currentFirmware;
                lock (this._Link.SyncRoot)
                {
                    currentFirmware = device.Firmware;
                }
                if (imageFirmware == currentFirmware)
                {
                    CompleteFirmware(RSMStatus.FirmwareResident, new InvalidOperationException("The scanner already runs this firmware."), userState);
                    return;
                }

                int steps = 20;
                for (int step = 0; step <= steps; step++)
                {
                    if (IsCancelRequested(userState))
                    {
                        CompleteFirmware(RSMStatus.CmdCancelled, null, userState);
                        return;
                    }
                    if (FindDevice(scanner) == null)
                    {
                        CompleteFirmware(RSMStatus.TransactionFailed, new IOException("The scanner went away during the transfer."), userState);
                        return;
                    }
                    UpdateFirmwareProgressChangedEventHandler progress = this.UpdateFirmwareProgressChanged;
                    if (progress != null)
                    {
                        progress(this, new UpdateFirmwareProgressChangedEventArgs(step * 100 / steps, userState));
                    }
                    if (step < steps)
                    {
                        Thread.Sleep(this._Link.StepDelay);
                    }
                }

                lock (this._Link.SyncRoot)
                {
                    device.PendingFirmware = imageFirmware;
                }
                CompleteFirmware(RSMStatus.Success, null, userState);
            });
        }

        private void CompleteFirmware(RSMStatus status, Exception error, object userState)
        {
            EndOperation(userState);
            RSMAsyncCompletedEventHandler handler = this.UpdateFirmwareCompleted;
            if (handler != null)
            {
                handler(this, new RSMAsyncCompletedEventArgs(status, error, status == RSMStatus.CmdCancelled, userState));
            }
        }

        /// <summary>
        /// Reboots the scanner into the firmware sent to it. It is lost, and found again running that firmware.
        /// </summary>
        public RSMStatus ActivateNewFirmware(RSMScanner scanner)
        {
            return Reboot(scanner);
        }

        /// <summary>
        /// Reboots the scanner: it is lost, and found again after a short delay.
        /// </summary>
        public RSMStatus RebootDevice(RSMScanner scanner)
        {
            return Reboot(scanner);
        }

        private RSMStatus Reboot(RSMScanner scanner)
        {
            ScannerDevice device = FindDevice(scanner);
            if (device == null)
            {
                return RSMStatus.NoScannerFound;
            }
            this._Link.Reboot(device);
            return RSMStatus.Success;
        }
        #endregion

        #region Configuration
        /// <summary>
        /// Loads a configuration file into the scanner: its parameter values and its name.
        /// </summary>
        public void ConfigureScannersAsync(object userState, RSMScanner scanner, string configPath)
        {
            lock (this._Pending)
            {
                this._Pending.Add(userState);
            }
            ScannerLink.StartWorker(delegate()
            {
                ScannerDevice device = FindDevice(scanner);
                if (device == null)
                {
                    CompleteConfiguration(RSMStatus.NoScannerFound, new IOException("The scanner is not connected."), userState);
                    return;
                }
                string configName;
                Dictionary<string, string> values;
                if (string.IsNullOrEmpty(configPath) || !File.Exists(configPath))
                {
                    CompleteConfiguration(RSMStatus.FileNotFound, new FileNotFoundException("Configuration file not found.", configPath), userState);
                    return;
                }
                if (this._ConfigurationReader == null || !this._ConfigurationReader(configPath, out configName, out values))
                {
                    CompleteConfiguration(RSMStatus.TransactionFailed, new InvalidDataException("The configuration file cannot be read."), userState);
                    return;
                }

                int steps = 10;
                for (int step = 0; step <= steps; step++)
                {
                    if (IsCancelRequested(userState))
                    {
                        CompleteConfiguration(RSMStatus.CmdCancelled, null, userState);
                        return;
                    }
                    if (FindDevice(scanner) == null)
                    {
                        CompleteConfiguration(RSMStatus.TransactionFailed, new IOException("The scanner went away during the load."), userState);
                        return;
                    }
                    ConfigureScannersProgressChangedEventHandler progress = this.ConfigureScannersProgressChanged;
                    if (progress != null)
                    {
                        progress(this, new ConfigureScannersProgressChangedEventArgs(RSMStatus.Success, step * 100 / steps, userState));
                    }
                    if (step < steps)
                    {
                        Thread.Sleep(this._Link.StepDelay);
                    }
                }

                lock (this._Link.SyncRoot)
                {
                    foreach (KeyValuePair<string, string> value in values)
                    {
                        device.Values[value.Key] = value.Value;
                    }
                    device.ConfigName = configName;
                }
                CompleteConfiguration(RSMStatus.Success, null, userState);
            });
        }

        private void CompleteConfiguration(RSMStatus status, Exception error, object userState)
        {
            EndOperation(userState);
            RSMAsyncCompletedEventHandler handler = this.ConfigureScannersCompleted;
            if (handler != null)
            {
                handler(this, new RSMAsyncCompletedEventArgs(status, error, status == RSMStatus.CmdCancelled, userState));
            }
        }

        /// <summary>
        /// Resets the scanner's parameters to its factory defaults; the scanner then reboots (lost, and found
        /// again after a short delay).
        /// </summary>
        public RSMStatus SetScannerDefaults(RSMScanner scanner, GlobalEnumerations.SetDefaultsTypes defaultsType)
        {
            ScannerDevice device = FindDevice(scanner);
            if (device == null)
            {
                return RSMStatus.NoScannerFound;
            }
            lock (this._Link.SyncRoot)
            {
                device.Values = new Dictionary<string, string>(device.Defaults);
                device.ConfigName = "Default";
            }
            this._Link.Reboot(device);
            return RSMStatus.Success;
        }
        #endregion

        #region Cancel
        /// <summary>
        /// Stops the operation started with this UserState; it completes with CmdCancelled. An operation
        /// already over, or an unknown UserState, is left alone.
        /// </summary>
        public void CancelAsync(object userState)
        {
            lock (this._Pending)
            {
                if (userState != null && ContainsReference(this._Pending, userState) && !ContainsReference(this._CancelRequests, userState))
                {
                    this._CancelRequests.Add(userState);
                }
            }
        }

        private bool IsCancelRequested(object userState)
        {
            lock (this._Pending)
            {
                return ContainsReference(this._CancelRequests, userState);
            }
        }

        private void EndOperation(object userState)
        {
            lock (this._Pending)
            {
                RemoveReference(this._Pending, userState);
                RemoveReference(this._CancelRequests, userState);
            }
        }

        /// <summary>
        /// UserStates are told apart by reference, as the callers compare them.
        /// </summary>
        private static bool ContainsReference(List<object> list, object item)
        {
            foreach (object entry in list)
            {
                if (object.ReferenceEquals(entry, item))
                {
                    return true;
                }
            }
            return false;
        }

        private static void RemoveReference(List<object> list, object item)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (object.ReferenceEquals(list[i], item))
                {
                    list.RemoveAt(i);
                    return;
                }
            }
        }
        #endregion
    }
}
