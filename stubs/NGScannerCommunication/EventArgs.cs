// Stand-in: this file is part of the stand-in for the scanners and their USB/serial link (a device these
// machines lack). It plays the scanners listed in scanners.xml beside it; see ScannerLink.cs.

using System;
using System.ComponentModel;
using NGSolutionGlobals;

namespace NGScannerCommunication
{
    public delegate void RSMScannerDiscoveryEventHandler(object sender, RSMScannerDiscoveryArgs e);
    public delegate void RSMAsyncCompletedEventHandler(object sender, RSMAsyncCompletedEventArgs e);
    public delegate void ConfigureScannersProgressChangedEventHandler(object sender, ConfigureScannersProgressChangedEventArgs e);
    public delegate void UpdateFirmwareProgressChangedEventHandler(object sender, UpdateFirmwareProgressChangedEventArgs e);
    public delegate void SPCIAsyncCompletedEventHandler(object sender, SPCIAsyncCompletedEventArgs e);
    public delegate void ConfigureSPCIScannerProgressChangedEventHandler(object sender, ConfigureSPCIScannerProgressChangedEventArgs e);

    /// <summary>
    /// The scanners that appeared (ScannersFound) or went away (ScannersLost).
    /// </summary>
    public class RSMScannerDiscoveryArgs : EventArgs
    {
        private RSMScanner[] _Scanners;

        public RSMScannerDiscoveryArgs(RSMScanner[] scanners)
        {
            this._Scanners = scanners;
        }

        public RSMScanner[] Scanners
        {
            get { return this._Scanners; }
        }
    }

    /// <summary>
    /// End of an asynchronous USB operation. UserState is the object the caller passed, not a copy.
    /// </summary>
    public class RSMAsyncCompletedEventArgs : AsyncCompletedEventArgs
    {
        private RSMStatus _Status;

        public RSMAsyncCompletedEventArgs(RSMStatus status, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this._Status = status;
        }

        public RSMStatus Status
        {
            get { return this._Status; }
        }
    }

    public class ConfigureScannersProgressChangedEventArgs : ProgressChangedEventArgs
    {
        private RSMStatus _Status;

        public ConfigureScannersProgressChangedEventArgs(RSMStatus status, int progressPercentage, object userState)
            : base(progressPercentage, userState)
        {
            this._Status = status;
        }

        public RSMStatus Status
        {
            get { return this._Status; }
        }
    }

    public class UpdateFirmwareProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public UpdateFirmwareProgressChangedEventArgs(int progressPercentage, object userState)
            : base(progressPercentage, userState)
        {
        }
    }

    /// <summary>
    /// End of an asynchronous serial operation. UserState is the object the caller passed, not a copy.
    /// </summary>
    public class SPCIAsyncCompletedEventArgs : AsyncCompletedEventArgs
    {
        private SPCIStatus _Status;

        public SPCIAsyncCompletedEventArgs(SPCIStatus status, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            this._Status = status;
        }

        public SPCIStatus Status
        {
            get { return this._Status; }
        }
    }

    public class ConfigureSPCIScannerProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public ConfigureSPCIScannerProgressChangedEventArgs(int progressPercentage, object userState)
            : base(progressPercentage, userState)
        {
        }
    }
}
