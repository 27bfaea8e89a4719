/*
 * A user control that passes its fixed title string to the LoadDialogTitleValue subscribers once
 * WPF has loaded it. The constructor hooks the Loaded event and attaches an empty handler, so the
 * event always has at least one handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class BarCodePrintoutHeader : UserControl
    {
        #region DClaration
        string DialogTitle = "Bar code print out header";
        #endregion
        #region Events
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        #endregion

        #region Construction
        public BarCodePrintoutHeader()
        {
            InitializeComponent();
            GenerateEventHandlers();

            // The empty handler keeps the event non-null, so the unchecked call in the Loaded
            // handler does not throw a NullReferenceException when no one else subscribes.
            LoadDialogTitleValue += delegate(string TitleValue) { };
        }
        #endregion

        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(BarCodePrintoutHeader_Loaded);
        }
        private void BarCodePrintoutHeader_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on Loaded rather than in the constructor, so handlers that the owner
            // attaches after construction still receive the title.
            LoadDialogTitleValue(DialogTitle);
        }
    }
}
