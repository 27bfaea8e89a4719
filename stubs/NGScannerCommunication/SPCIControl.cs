// Stand-in: this file is part of the stand-in for the scanners and their USB/serial link (a device these
// machines lack). It plays the scanners listed in scanners.xml beside it; see ScannerLink.cs.

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NGSolutionGlobals;

namespace NGScannerCommunication
{
    /// <summary>
    /// The serial (SPCI) link: read the scanner on a COM port and load a configuration into it. Progress and
    /// completion events come from a worker thread and carry the caller's UserState object itself.
    /// </summary>
    public class SPCIControl
    {
        public event ConfigureSPCIScannerProgressChangedEventHandler ConfigureScannerProgressChanged;
        public event SPCIAsyncCompletedEventHandler ConfigureScannerCompleted;

        private ScannerLink _Link;
        private ConfigurationReaderDelegate _ConfigurationReader;

        public SPCIControl()
        {
            this._Link = ScannerLink.Current;
        }

        /// <summary>
        /// Reads the configuration files ConfigureScannerAsync loads.
        /// </summary>
        public ConfigurationReaderDelegate ConfigurationReader
        {
            get { return this._ConfigurationReader; }
            set { this._ConfigurationReader = value; }
        }

        /// <summary>
        /// The data of the barcode a scanner reads to switch to the serial (SPCI) host mode.
        /// </summary>
        public string SerialModeBarcode
        {
            get { return this._Link.SerialModeBarcode; }
        }

        /// <summary>
        /// Asks the scanner on serial port COM{comPort} who it is. An empty port answers NoScannerFound and
        /// leaves scanner as it was.
        /// </summary>
        public SPCIStatus GetScanner(int comPort, ref SPCIScanner scanner)
        {
            ScannerDevice device = this._Link.FindSerialDevice(comPort);
            if (device == null)
            {
                return SPCIStatus.NoScannerFound;
            }
            lock (this._Link.SyncRoot)
            {
                scanner = new SPCIScanner();
                scanner.PortNumber = comPort;
                scanner.Model = device.Model;
                scanner.SerialNumber = device.SerialNumber;
                scanner.Firmware = device.Firmware;
            }
            return SPCIStatus.Success;
        }

        /// <summary>
        /// Sends parameter values to the scanner on scanner.PortNumber, one packet every packetInterval
        /// milliseconds: parameterValues when given, else those of the configuration file at configPath (whose
        /// name the scanner then keeps). permanent asks the scanner to keep them over a reboot, as the
        /// stand-in's scanners keep every value.
        /// </summary>
        public void ConfigureScannerAsync(object userState, SPCIScanner scanner, Dictionary<string, string> parameterValues, string configPath, bool permanent, int packetInterval)
        {
            ScannerLink.StartWorker(delegate()
            {
                ScannerDevice device = this._Link.FindSerialDevice(scanner.PortNumber);
                if (device == null)
                {
                    Complete(SPCIStatus.NoScannerFound, new IOException("No scanner answers on this port."), userState);
                    return;
                }
                string configName = null;
                Dictionary<string, string> values = parameterValues;
                if (values == null)
                {
                    if (string.IsNullOrEmpty(configPath) || !File.Exists(configPath))
                    {
                        Complete(SPCIStatus.FileNotFound, new FileNotFoundException("Configuration file not found.", configPath), userState);
                        return;
                    }
                    if (this._ConfigurationReader == null || !this._ConfigurationReader(configPath, out configName, out values))
                    {
                        Complete(SPCIStatus.TransactionFailed, new InvalidDataException("The configuration file cannot be read."), userState);
                        return;
                    }
                }

                int steps = 10;
                for (int step = 0; step <= steps; step++)
                {
                    if (this._Link.FindSerialDevice(scanner.PortNumber) == null)
                    {
                        Complete(SPCIStatus.TransactionFailed, new IOException("The scanner stopped answering."), userState);
                        return;
                    }
                    ConfigureSPCIScannerProgressChangedEventHandler progress = this.ConfigureScannerProgressChanged;
                    if (progress != null)
                    {
                        progress(this, new ConfigureSPCIScannerProgressChangedEventArgs(step * 100 / steps, userState));
                    }
                    if (step < steps)
                    {
                        Thread.Sleep(packetInterval);
                    }
                }

                lock (this._Link.SyncRoot)
                {
                    foreach (KeyValuePair<string, string> value in values)
                    {
                        device.Values[value.Key] = value.Value;
                    }
                    if (configName != null)
                    {
                        device.ConfigName = configName;
                    }
                }
                Complete(SPCIStatus.COMPLETE, null, userState);
            });
        }

        private void Complete(SPCIStatus status, Exception error, object userState)
        {
            SPCIAsyncCompletedEventHandler handler = this.ConfigureScannerCompleted;
            if (handler != null)
            {
                handler(this, new SPCIAsyncCompletedEventArgs(status, error, false, userState));
            }
        }
    }
}
