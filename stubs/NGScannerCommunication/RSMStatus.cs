// Stand-in: this file is part of the stand-in for the scanners and their USB/serial link (a device these
// machines lack). It plays the scanners listed in scanners.xml beside it; see ScannerLink.cs.

namespace NGScannerCommunication
{
    /// <summary>
    /// Result of a call on the USB (RSM) link. RSM_OK is the name the firmware page reads for Success.
    /// </summary>
    public enum RSMStatus
    {
        Success,
        RSM_OK = Success,
        NoScannerFound,
        CmdCancelled,
        FirmwareResident,
        TransactionFailed,
        FileNotFound
    }

    /// <summary>
    /// Result of a call on the serial (SPCI) link. COMPLETE is the name the RS232 load reads for Success.
    /// </summary>
    public enum SPCIStatus
    {
        Success,
        COMPLETE = Success,
        NoScannerFound,
        TransactionFailed,
        FileNotFound
    }
}
