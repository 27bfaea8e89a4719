/*
 * Holds the state of a scanner firmware or configuration update dialog and tells listeners when
 * selected parts of it change. The observed properties store the value in their setter and then
 * raise a matching EventHandler event with EventArgs.Empty; the other properties only store values
 * and raise nothing. Two System.Timers timers measure a reboot wait and an auto-configuration
 * wait. Each Start method builds a fresh timer, and either its Elapsed handler or the matching
 * Stop method ends it. Timeout events carry the serial number, plus the model for a reboot, read
 * at the moment the timer fires.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Timers;



namespace NGDialogs
{
    public class ScannerUpdateData
    {
        private const int REBOOT_TIMEOUT = 180000; //Three minutes

        /// <summary>
        /// Signature of ScanerAutoConfigTimeout; the handler receives only SerialNumber, read when
        /// the 2000 ms wait ends.
        /// </summary>
        public delegate void ScanerAutoConfigTimeoutDelegate(String SerailNumber);

        /// <summary>
        /// StopRebootTimer and the reboot timeout both reset this to false, but within this class
        /// only the IsRebooting setter can make it true.
        /// </summary>
        private bool _IsRebooting;

        public bool IsRebooting
        {
            get { return _IsRebooting; }
            set { _IsRebooting = value; }
        }

        public delegate void ScanerRebootTimeoutDelegate(String SerailNumber, String Model);



        private BitmapSource _HeaderImage;

        public BitmapSource HeaderImage
        {
            get { return _HeaderImage; }
            set 
            { 
                _HeaderImage = value;
                if (HeaderImageChanged != null)
                {
                    HeaderImageChanged(this, EventArgs.Empty);
                }
            }
        }


        
        private String _ScannerFamily;

        public String ScannerFamily
        {
            get { return _ScannerFamily; }
            set { _ScannerFamily = value; }
        }

        private String _ScannerModel;

        public String ScannerModel
        {
            get { return _ScannerModel; }
            set { _ScannerModel = value; }
        }

        /// <summary>
        /// Starts Collapsed, while _ShowFirmwareUpdateWarning, _ShowCancelButton and _ShowDetails
        /// start at default(Visibility), which is Visible.
        /// </summary>
        private Visibility _ShowProgressButtons = Visibility.Collapsed;

        public Visibility ShowProgressButtons
        {
            get { return _ShowProgressButtons; }
            set 
            { 
                _ShowProgressButtons = value; 
                // Keeps the warning opposite to the progress buttons: Visible hides the warning,
                // and both Hidden and Collapsed show it.
                if (value == Visibility.Visible)
                {
                    ShowFirmwareUpdateWarning = Visibility.Collapsed;
                }
                else
                {
                    ShowFirmwareUpdateWarning = Visibility.Visible;
                }
                // Raised after the warning has been updated, so ShowFirmwareUpdateWarningChanged
                // fires first and a listener here already sees the new warning value.
                if (ShowProgressButtonsChanged != null)
                    {
                        ShowProgressButtonsChanged(this, EventArgs.Empty);
                    }
            }
        }


        /// <summary>
        /// The ShowProgressButtons setter also writes this value. A direct assignment afterwards
        /// overrides that pairing until ShowProgressButtons is set again.
        /// </summary>
        private Visibility _ShowFirmwareUpdateWarning;

        public Visibility ShowFirmwareUpdateWarning
        {
            get { return _ShowFirmwareUpdateWarning; }
            set 
            { 
                _ShowFirmwareUpdateWarning = value;
                if (ShowFirmwareUpdateWarningChanged != null)
                {
                    ShowFirmwareUpdateWarningChanged(this, EventArgs.Empty);
                }
            }
        }


        private Visibility _ShowCancelButton;

        public Visibility ShowCancelButton
        {
            get { return _ShowCancelButton; }
            set 
            { 
                _ShowCancelButton = value;
                if (ShowCancelButtonChanged != null)
                {
                    ShowCancelButtonChanged(this, EventArgs.Empty);
                }
            }
        }

        private Visibility _ShowDetails;

        public Visibility ShowDetails
        {
            get { return _ShowDetails; }
            set 
            {
                _ShowDetails = value;
                if (ShowDetailsChanged != null)
                {
                    ShowDetailsChanged(this, EventArgs.Empty);
                }
            }
        }

        private Visibility _ShowConnectionError = Visibility.Collapsed;

        public Visibility ShowConnectionError
        {
            get { return _ShowConnectionError; }
            set { _ShowConnectionError = value;
            if (ShowConnectionErrorChanged != null)
            {
                ShowConnectionErrorChanged(this, EventArgs.Empty);
            }
            }
        }


        /// <summary>
        /// PlugInName, SerialNumber, ExistingFirmware and the other plain properties raise no
        /// change event, so listeners see new values only when they read them.
        /// </summary>
        private String _PlugInName;

        public String PlugInName
        {
            get { return _PlugInName; }
            set { _PlugInName = value; }
        }

        private String _SerialNumber;

        public String SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        private String _ExistingFirmware;

        public String ExistingFirmware
        {
            get { return _ExistingFirmware; }
            set { _ExistingFirmware = value; }
        }

        private String _NewFirmware;

        public String NewFirmware
        {
            get { return _NewFirmware; }
            set { 
                _NewFirmware = value;
                if (NewFirmwareChanged != null)
                {
                    NewFirmwareChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Starts as String.Empty rather than null, so string members can be called on it before
        /// any assignment; NewConfigurationUri starts the same way.
        /// </summary>
        private String _NewFirmwareUri = String.Empty;

        public String NewFirmwareUri
        {
            get { return _NewFirmwareUri; }
            set { _NewFirmwareUri = value; }
        }

        NGSolutionGlobals.ScannerPlugInVersion _PlugInVersion;

        public NGSolutionGlobals.ScannerPlugInVersion PlugInVersion
        {
            get { return _PlugInVersion; }
            set { _PlugInVersion = value; }
        }

        private String _NewConfigurationUri = String.Empty;

        public String NewConfigurationUri
        {
            get { return _NewConfigurationUri; }
            set { _NewConfigurationUri = value; }
        }

        private String _UpdateProgressMessage;

        public String UpdateProgressMessage
        {
            get { return _UpdateProgressMessage; }
            set { 
              _UpdateProgressMessage = value;
              if (UpdateProgressMessageChanged != null)
              {
                  UpdateProgressMessageChanged(this, EventArgs.Empty);
              }
            }
        }


        private String _TimeoutMessage;

        public String TimeoutMessage
        {
            get { return _TimeoutMessage; }
            set 
            { 
                _TimeoutMessage = value;

                if (TimeoutMessageChanged != null)
                {
                    TimeoutMessageChanged(this, EventArgs.Empty);
                }
            }
        }
        

        private int _UpdateProgressPercentage;

        public int UpdateProgressPercentage
        {
            get { return _UpdateProgressPercentage; }
            set 
            { 
                // Stored as given with no clamping, so a value outside 0 to 100 reaches listeners
                // unchanged.
                _UpdateProgressPercentage = value;

                if (UpdateProgressPercentageChanged != null)
                {
                    UpdateProgressPercentageChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Starts as "PLAY"; the setter accepts any string and checks it against no set of values.
        /// </summary>
        private String _BarberPoleState = "PLAY";

        public String BarberPoleState
        {
            get { return _BarberPoleState; }
            set 
            {
                _BarberPoleState = value;
                if (BarberPoleStateChanged != null)
                {
                    BarberPoleStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Defaults to License until a caller assigns another type; changing it raises no event.
        /// </summary>
        private NGSolutionGlobals.GlobalEnumerations.ConfigurationTypes _ConfigurationType = 
            NGSolutionGlobals.GlobalEnumerations.ConfigurationTypes.License;

        public NGSolutionGlobals.GlobalEnumerations.ConfigurationTypes ConfigurationType
        {
            get { return _ConfigurationType; }
            set { _ConfigurationType = value; }
        }



        /// <summary>
        /// Fills display fields with fixed sample values. HeaderImage and NewFirmware go through
        /// their setters, so their change events fire.
        /// </summary>
        private void CreateTestData()
        {
            HeaderImage = null;
            ExistingFirmware = "12345.44.66.0";
            NewFirmware = "221234.44.77.1";
            ScannerModel = "Test model";

        }

        #region reboot timer

        /// <summary>
        /// Null whenever no reboot wait is running; the Elapsed handler and StopRebootTimer both
        /// depend on that.
        /// </summary>
        private Timer _RebootTimer;

        /// <summary>
        /// Each call builds a new timer and overwrites _RebootTimer without stopping an earlier
        /// one, so StopRebootTimer reaches only the most recent timer. It does not set IsRebooting.
        /// </summary>
        public void StartRebootTimer()
        {
            _RebootTimer = new Timer(REBOOT_TIMEOUT);
            _RebootTimer.Elapsed += new ElapsedEventHandler(_RebootTimer_Elapsed);
            _RebootTimer.Enabled = true;
            _RebootTimer.Start();
        }

        public void StopRebootTimer()
        {
            // Does nothing when no timer exists. Otherwise it detaches the handler, releases the
            // timer and clears IsRebooting, so ending the wait early reports no timeout.
            if (_RebootTimer != null)
            {
                // A new delegate wrapping the same method compares equal to the one added in
                // StartRebootTimer, so this removes that subscription.
                _RebootTimer.Elapsed -= new ElapsedEventHandler(_RebootTimer_Elapsed);
                _RebootTimer.Close();
                _RebootTimer.Dispose();
                IsRebooting = false;
                _RebootTimer = null;
            }
        }

        public event ScanerRebootTimeoutDelegate ScanerRebootTimeout;

        void _RebootTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping the timer keeps it from firing again; System.Timers.Timer is periodic, so
            // without this the timeout would repeat every 180000 ms until StopRebootTimer runs.
            // This handler runs on a thread-pool thread, not the UI thread, so subscribers
            // touching WPF objects must marshal to the dispatcher. As with the auto-config timer,
            // an Elapsed call still queued after StopRebootTimer finds the field cleared.
            if (_RebootTimer != null)
            {
                _RebootTimer.Stop();
                IsRebooting = false;
                // SerialNumber and ScannerModel are read here, so the event reports the values the
                // properties hold when the three minutes end, not when the timer started.
                ScanerRebootTimeout(SerialNumber, ScannerModel);
            }
        }
        #endregion

        #region Auto configuration timeout
        private Timer _AutoConfigTimer;
        private const int AUTOCONFIG_TIMEOUT = 2000; //2000 milliseconds

        /// <summary>
        /// Builds a new 2000 ms timer on each call and replaces _AutoConfigTimer; unlike
        /// StartRebootTimer, its pair StopAutoConfigTimer changes no flag.
        /// </summary>
        public void StartAutoConfigTimer()
        {
            _AutoConfigTimer = new Timer(AUTOCONFIG_TIMEOUT);
            _AutoConfigTimer.Elapsed += new ElapsedEventHandler(_AutoConfigTimer_Elapsed);
            _AutoConfigTimer.Enabled = true;
            _AutoConfigTimer.Start();
        }

        /// <summary>
        /// Same teardown as StopRebootTimer without the IsRebooting change. With the field cleared,
        /// a late Elapsed call raises nothing.
        /// </summary>
        public void StopAutoConfigTimer()
        {
            if (_AutoConfigTimer != null)
            {
                _AutoConfigTimer.Elapsed -= new ElapsedEventHandler(_AutoConfigTimer_Elapsed);
                _AutoConfigTimer.Close();
                _AutoConfigTimer.Dispose();
                _AutoConfigTimer = null;
            }
        }

        public event ScanerAutoConfigTimeoutDelegate ScanerAutoConfigTimeout;

        /// <summary>
        /// Runs on a thread-pool thread. Stop makes the wait fire once rather than every 2000 ms,
        /// and the event passes SerialNumber as it stands at that moment.
        /// </summary>
        void _AutoConfigTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_AutoConfigTimer != null)
            {
                _AutoConfigTimer.Stop();
                ScanerAutoConfigTimeout(SerialNumber);
            }
        }


        #endregion

        #region change events

        /// <summary>
        /// Each event is raised synchronously by its property setter on whichever thread makes the
        /// assignment, so a setter called from a timer handler notifies listeners off the UI
        /// thread.
        /// </summary>
        public event EventHandler NewFirmwareChanged;
        public event EventHandler HeaderImageChanged;
        public event EventHandler UpdateProgressMessageChanged;
        public event EventHandler UpdateProgressPercentageChanged;
        public event EventHandler BarberPoleStateChanged;
        public event EventHandler ShowProgressButtonsChanged;
        public event EventHandler ShowFirmwareUpdateWarningChanged;
        public event EventHandler ShowCancelButtonChanged;
        public event EventHandler ShowDetailsChanged;
        public event EventHandler ShowConnectionErrorChanged;
        public event EventHandler TimeoutMessageChanged;

        #endregion
    }
}
