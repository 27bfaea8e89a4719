using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace NGDialogs
{
    /*
     * Manages visibility state for the command buttons in the Find Scanner user control - -
     * Enables binding the state of the buttons in Find Scanner Buttons.
     */
    public class ButtonState : INotifyPropertyChanged
    {

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Methods

        /// <summary>
        /// The string passed in must match the property name exactly, or the XAML bindings on that
        /// property never refresh. Setters call this on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public void NotifyPropertyChanges(string PropertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Every button visibility starts Collapsed and both enable flags start true, so before any
        /// Show call only Discovered Scanners and Cancel are visible and clickable.
        /// </summary>
        private Visibility _ActivityReportVisibility = Visibility.Collapsed;
        public Visibility ActivityReportVisibility
        {
            get { return _ActivityReportVisibility; }
            set
            {
                _ActivityReportVisibility = value;
                NotifyPropertyChanges("ActivityReportVisibility");
            }
        }

        private Visibility _LoadMore = Visibility.Collapsed;
        public Visibility LoadMore
        {
            get { return _LoadMore; }
            set
            {
                _LoadMore = value;
                NotifyPropertyChanges("LoadMore");
            }
        }

        private Visibility _Retry = Visibility.Collapsed;
        public Visibility Retry
        {
            get { return _Retry; }
            set
            {
                _Retry = value;
                NotifyPropertyChanges("Retry");
            }
        }

        private Visibility _RetryRS232 = Visibility.Collapsed;
        public Visibility RetryRS232
        {
            get { return _RetryRS232; }
            set
            {
                _RetryRS232 = value;
                NotifyPropertyChanges("RetryRS232");
            }
        }

        private Visibility _RS232Continue = Visibility.Collapsed;
        public Visibility RS232Continue
        {
            get { return _RS232Continue; }
            set
            {
                _RS232Continue = value;
                NotifyPropertyChanges("RS232Continue");
            }

        }
        private Visibility _RS232Activity = Visibility.Collapsed;
        public Visibility RS232Activity
        {
            get { return _RS232Activity; }
            set
            {
                _RS232Activity = value;
                NotifyPropertyChanges("RS232Activity");
            }
        }

        private Visibility _RS232LoadAnother = Visibility.Collapsed;
        public Visibility RS232LoadAnother
        {
            get { return _RS232LoadAnother; }
            set
            {
                _RS232LoadAnother = value;
                NotifyPropertyChanges("RS232LoadAnother");
            }
        }

        private Visibility _FirmwareUpdateAnother = Visibility.Collapsed;
        public Visibility FirmwareUpdateAnother
        {
            get { return _FirmwareUpdateAnother; }
            set
            {
                _FirmwareUpdateAnother = value;
                NotifyPropertyChanges("FirmwareUpdateAnother");
            }
        }

        private bool _IsCancelEnabled = true;
        public bool IsCancelEnabled
        {
            get
            {
                return this._IsCancelEnabled;
            }
            set
            {
                this._IsCancelEnabled = value;
                NotifyPropertyChanges("IsCancelEnabled");
            }
        }

        private bool _IsDSLEnabled = true;
        public bool IsDSLEnabled
        {
            get
            {
                return this._IsDSLEnabled;
            }
            set
            {
                this._IsDSLEnabled = value;
                NotifyPropertyChanges("IsDSLEnabled");
            }
        }
        #endregion
    }

    /// <summary>
    /// Interaction logic for FindScannerButtons.xaml
    /// </summary>
    public partial class FindScannerButtons : UserControl
    {

        #region Private Fields

        /// <summary>
        /// One state object per control; the buttons in the XAML bind to it through the DataContext
        /// of gdLayoutRoot.
        /// </summary>
        private ButtonState _ButtonState = new ButtonState();
        /*
         * Command buttons events:
         * 
         */
        #region Events

        public delegate void CancelDelegate();
        /// <summary>
        /// Each click handler raises its event without a null check, so the host has to subscribe
        /// to every event whose button it can show or enable.
        /// </summary>
        public event CancelDelegate Cancel;

        public delegate void ShowDSLDelegate();
        public event ShowDSLDelegate ShowDSL;

        public delegate void RetryUSBDelegate();
        public event RetryUSBDelegate RetryUSB;

        public delegate void RetryRS232Delegate();
        public event RetryRS232Delegate RetryRS232;

        public delegate void LoadMoreDelegate();
        public event LoadMoreDelegate LoadMore;

        public delegate void OpenRS232ScannerDelegate();
        public event OpenRS232ScannerDelegate OpenRS232Scanner;

        public delegate void RS232ActivityReportDelegate();
        public event RS232ActivityReportDelegate RS232ActivityReport;

        public delegate void LoadAnotherDelegate();
        public event LoadAnotherDelegate LoadAnother;

        public delegate void UpdateAnotherDelegate();
        public event UpdateAnotherDelegate UpdateAnother;

        public delegate void PrintActivityReportDelegate();
        public event PrintActivityReportDelegate PrintActivityReport;
       
        #endregion

        #endregion

       #region Constructor
       public FindScannerButtons()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which is what assigns gdLayoutRoot.
            CreateBinder();
        }

        #endregion
        #region Private Methods
        private void CreateBinder()
        {
            // Set on the grid rather than on the control itself, so a DataContext given to this
            // control by its host does not replace the button bindings.
            gdLayoutRoot.DataContext = _ButtonState;
        }
        
        #region Events Handler --
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Cancel();
        }

        private void btnDiscoveredScannerList_Click(object sender, RoutedEventArgs e)
        {
            this.ShowDSL();
        }

        private void btnRetryUSB_Click(object sender, RoutedEventArgs e)
        {
            // Hidden before the event is raised so that a handler calling ShowRetryUSBButton
            // again, when no scanner turns up, is not undone afterwards.
            this._ButtonState.Retry = Visibility.Collapsed;
            this.RetryUSB();
        }

        private void btnRetryRS232_Click(object sender, RoutedEventArgs e)
        {
            this._ButtonState.RetryRS232 = Visibility.Collapsed;
            this.RetryRS232();
        }

        private void btnLoadMore_Click(object sender, RoutedEventArgs e)
        {
            // Load More and the activity report button are hidden together, undoing
            // ShowLoadMoreButton, before the host starts the next round.
            this._ButtonState.LoadMore = Visibility.Collapsed;
            this._ButtonState.ActivityReportVisibility = Visibility.Collapsed;
            this.LoadMore();
        }

        private void btnRS232Continue_Click(object sender, RoutedEventArgs e)
        {
            this.OpenRS232Scanner();
        }

        private void btnRS232Activity_Click(object sender, RoutedEventArgs e)
        {
            // This button and btnActivityReport share the label "Activity Report" but raise
            // different events: RS232ActivityReport here, PrintActivityReport there.
            this.RS232ActivityReport();
        }

        private void btnRS232LoadAnother_Click(object sender, RoutedEventArgs e)
        {
            this.LoadAnother();
        }

        private void btnUpdateAnother_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors ShowUpdateAnother: both buttons it showed are hidden before the host is
            // told.
            this._ButtonState.FirmwareUpdateAnother = Visibility.Collapsed;
            this._ButtonState.ActivityReportVisibility = Visibility.Collapsed;
            this.UpdateAnother();
        }

        #endregion
        #endregion

        #region Public Methods

        /*
         * This method makes sure that the TRY button is rendered on the UI.
         * The purpose this method is to re-enable the user to retry in case
         * there is no scanner detected over the USB.
         */
        public void ShowRetryUSBButton()
        {
            this._ButtonState.Retry = Visibility.Visible;
        }
        /*
         * Hides the retry button from the UI.
         */
        public void HideRetryUSBButton()
        {
            this._ButtonState.Retry = Visibility.Collapsed;
        }

        /*
         * Disables the cancel and discovered scanner list buttons while the
         * find scanner process is executing.
         */
        public void SwitchUIToLoadingMode()
        {
            // Only these two flags change; the visibility of every other button is left as it is.
            this._ButtonState.IsCancelEnabled = false;
            this._ButtonState.IsDSLEnabled = false;
        }

        /*
         * Enables the cancel and discovered scanner list buttons again - the
         * initial state where the process is not executing.
         */
        public void SwitchUIToDefaultMode()
        {
            this._ButtonState.IsCancelEnabled = true;
            this._ButtonState.IsDSLEnabled = true;
        }

        /* 
         * This method is called after we have completed the find scanner process
         * and have matched scanners found with the configurations. After the user
         * have reviewed the list of dsicovereced scanners and configuriration files 
         * updated. We want him to either load more scanners or quit so that
         * the update work can be done and review.
         */
        public void ShowLoadMoreButton()
        {
            // The activity report button is shown together with Load More; btnLoadMore_Click hides
            // both again.
            this._ButtonState.LoadMore = Visibility.Visible;
            this._ButtonState.ActivityReportVisibility = Visibility.Visible;
        }

        /*
         * This is a ui button display state.
         */
        public void ShowRS232ContinueButton()
        {
            this._ButtonState.RS232Continue = Visibility.Visible;
        }

        /* Hides the other serial port buttons and shows only the
         * retry button.
         */
        public void ShowRS232RetryButton()
        {
            // The other serial port buttons are collapsed first, leaving Retry as the only one of
            // them visible; btnRetryRS232_Click hides it again.
            this._ButtonState.RS232Activity = Visibility.Collapsed;
            this._ButtonState.RS232LoadAnother = Visibility.Collapsed;
            this._ButtonState.RS232Continue = Visibility.Collapsed;
            this._ButtonState.RetryRS232 = Visibility.Visible;
        }

        /*
         * This is a ui button display state.
         */
        public void HideRS232ContinueButton()
        {
            this._ButtonState.RS232Continue = Visibility.Collapsed;
        }
        /*
         * This is a ui button display state.
         */
        public void ShowRS232ActivityButton()
        {
            this._ButtonState.RS232Activity = Visibility.Visible;
        }
        /*
         * This is a ui button display state.
         */
        public void HideRS232ActivityButton()
        {
            this._ButtonState.RS232Activity = Visibility.Collapsed;
        }
        /*
         * This is a ui button display state.
         */
        public void ShowRS232LoadAnotherButton()
        {
            this._ButtonState.RS232LoadAnother = Visibility.Visible;
        }
        /*
         * This is a ui button display state.
         */
        public void HideRS232LoadAnotherButton()
        {
            this._ButtonState.RS232LoadAnother = Visibility.Collapsed;
        }

        public void ShowUpdateAnother()
        {
            this._ButtonState.FirmwareUpdateAnother = Visibility.Visible;
            this._ButtonState.ActivityReportVisibility = Visibility.Visible;
            // Also re-enables Cancel and Discovered Scanners, so callers need not follow this with
            // SwitchUIToDefaultMode.
            SwitchUIToDefaultMode();
        }
        #endregion

        private void btnActivityReport_Click(object sender, RoutedEventArgs e)
        {
            this.PrintActivityReport();
        }



    }
}
