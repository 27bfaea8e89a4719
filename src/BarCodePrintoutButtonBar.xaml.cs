using System;
using System.Windows;
using System.Windows.Controls;

namespace NGDialogs
{
    public partial class BarCodePrintoutButtonBar : UserControl
    {
        #region Default class constructor
        
        //--------------------------------------------------------------------------------
        /// <summary>
        /// This class is a simple deriviation of the UserControl class
        /// and represents the button bar of the barcode printout dialog.
        /// </summary>
        //--------------------------------------------------------------------------------
        public BarCodePrintoutButtonBar()
        {
            InitializeComponent();

            GenerateEventHandlers();

            // Attaching an empty handler means LoadDialogTitleValue is never null, so the Loaded
            // handler can raise it without a check even when no listener has subscribed.
            LoadDialogTitleValue += (TitleValue) =>
                                   {
                                   };
        }


        #endregion

        #region Events
        //--------------------------------------------------------------------------------
        /// <summary>
        /// GenerateEventHandlers This function generates the event handlers for this dialog.
        /// </summary>
        //--------------------------------------------------------------------------------
        private void GenerateEventHandlers()
        {
            // WPF can raise Loaded more than once, each time the control is added to a visual
            // tree, so listeners may receive the title repeatedly.
            Loaded += this.BarCodePrintoutButtonBar_Loaded;
        }
        //--------------------------------------------------------------------------------
        /// <summary>
        /// BarCodePrintoutButtonBar_Loaded This function handles the load event of the
        /// button bar and fires the LoadDialogTitleValue event with the dialog title.
        /// </summary>
        /// <param name="sender">Object that caused the event</param>
        /// <param name="e">The even arguments</param>
        //--------------------------------------------------------------------------------
        private void BarCodePrintoutButtonBar_Loaded(object sender, RoutedEventArgs e)
        {
            LoadDialogTitleValue(DialogTitle);
        }
        /// <summary>
        /// DialogTitle
        /// </summary>
        private string DialogTitle = "";
        //--------------------------------------------------------------------------------
        /// <summary>
        /// LoadDialogTitleValueDelegate This delegate is used for the event that is
        /// fired with the dialog title when the button bar is loaded.
        /// </summary>
        //--------------------------------------------------------------------------------
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        /// <summary>
        /// LoadDialogTitleValue
        /// </summary>
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;

        //--------------------------------------------------------------------------------
        /// <summary>
        /// PrintReport This event handler is fired when the user clicks the print button
        /// </summary>
        //--------------------------------------------------------------------------------
        public delegate void PrintReportDelegate();
        /// <summary>
        /// PrintReport, SaveReport and CancelPrint are raised without a null check, so the hosting
        /// dialog must subscribe to each before its button can be clicked.
        /// </summary>
        public event PrintReportDelegate PrintReport;

        //--------------------------------------------------------------------------------
        /// <summary>
        /// SaveReport This event handler is fired when the user clicks the save button
        /// </summary>
        //--------------------------------------------------------------------------------
        public delegate void SaveReportDelegate();
        public event SaveReportDelegate SaveReport;

        //--------------------------------------------------------------------------------
        /// <summary>
        /// CancelPrint This event handler is fired when the user clicks the cancel button
        /// </summary>
        //--------------------------------------------------------------------------------
        public delegate void CancelPrintDelegate();
        public event CancelPrintDelegate CancelPrint;


        #endregion

        /// <summary>
        /// The button Click handlers are wired by name in the XAML, so renaming any of them needs
        /// the matching Click attribute changed too.
        /// </summary>
        private void btnPrintBarcodesPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintReport();
        }

        /// <summary>
        /// The XAML wires the Save button, btnSaveReport, to this handler.
        /// </summary>
        private void btnPrintBarcodesWord_Click(object sender, RoutedEventArgs e)
        {
            SaveReport();
        }

        private void btnPrintBarcodesCancel_Click(object sender, RoutedEventArgs e)
        {
            CancelPrint();
        }
    }
}
