using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;



namespace NGDialogs
{
    public partial class BarCodePrintoutConfigOptionBarcodeLayout : UserControl
    {
        /// <summary>
        /// Lets the host receive the title this panel wants shown.
        /// </summary>
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);

        private string DialogTitle = "Bar code layout print options";

        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;

        public BarCodePrintoutConfigOptionBarcodeLayout()
        {
            InitializeComponent();
            GenerateEventHandlers();

            /// This is set because by definition this event should never be null
            LoadDialogTitleValue += delegate(string TitleValue) {};
        }

        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(BarCodePrintoutConfigOptionBarcodeLayout_Loaded);
        }

        /// <summary>
        /// Raised on Loaded, so the host gets the title only after the panel is in the tree. A host
        /// that subscribes later misses it.
        /// </summary>
        private void BarCodePrintoutConfigOptionBarcodeLayout_Loaded(object sender, RoutedEventArgs e)
        {
            // when the control loads trigger the event to notify owning controls that the title is to be send.
            LoadDialogTitleValue(DialogTitle);
       }
    }
}
