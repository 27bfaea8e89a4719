/*
 * A report-type option panel whose only behaviour here is to send its title string to
 * LoadDialogTitleValue subscribers after WPF loads the control. The empty handler attached in the
 * constructor means the call in the Loaded handler works even when nothing else has subscribed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class BarCodePrintoutOptionType : UserControl
    {
        #region DClaration
        string DialogTitle = "TODO: Do the dialog titles";
        #endregion

        #region Events
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        #endregion

        #region Construction
        public BarCodePrintoutOptionType()
        {
            InitializeComponent();
            GenerateEventHandlers();

            LoadDialogTitleValue += delegate(string TitleValue) { };
        }
        #endregion

        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(BarCodePrintoutOptionType_Loaded);
        }

         private void BarCodePrintoutOptionType_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on every Loaded event, so a control that is unloaded and shown again
            // reports its title again.
            LoadDialogTitleValue(DialogTitle);
        }
    }
}
