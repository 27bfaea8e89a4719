/*
 * Hosts a preview of a FixedDocument and raises LoadDialogTitleValue with its fixed title once
 * loaded. GenReport does not set the document itself; it queues UpdateReportUI on the control's
 * dispatcher, which assigns fDoc to dw.Document.
 */
using System;
using System.IO.Compression;
using System.IO.Pipes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Threading;

namespace NGDialogs {
    public partial class BarCodePrintoutPreviewDisplay : UserControl {
        public delegate void LoadDialogTitleValueDelegate(String TitleValue);
        /// <summary>
        /// Signature used to hand UpdateReportUI and its document argument to
        /// Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void UpdateUI(FixedDocument fDoc);

        private String DialogTitle = "Bar code print page preview";
        /// <summary>
        /// The document that GenReport passes on; it is created with the control and this class
        /// never reassigns it.
        /// </summary>
        private System.Windows.Documents.FixedDocument fDoc = new System.Windows.Documents.FixedDocument();

        public BarCodePrintoutPreviewDisplay() {
            InitializeComponent();
            GenerateEventHandlers();

            LoadDialogTitleValue += delegate {

            };
        }

        #region Event Procedures

        /// <summary>
        /// Subscribes to the control's load event.
        /// </summary>
        void GenerateEventHandlers() {
            this.Loaded += new System.Windows.RoutedEventHandler(BarCodePrintoutPreviewDisplay_Loaded);
        }

        /// <summary>
        /// Handles the load event and passes the dialog title on.
        /// </summary>
        private void BarCodePrintoutPreviewDisplay_Loaded(object sender, RoutedEventArgs e) {
            LoadDialogTitleValue(DialogTitle);
        }

        #endregion

        #region Delegates

        /// <summary> 
        /// Raised with the dialog title once the control has loaded.
        /// </summary>
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        #endregion

        #region Utilities

        public void GenReport() {
            // BeginInvoke returns at once, and the assignment runs later on the UI thread at
            // Normal priority, so GenReport may be called from another thread.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new UpdateUI(UpdateReportUI), fDoc);
        }

        private void UpdateReportUI(FixedDocument fixedDoc) {
            dw.Document = fixedDoc;
        }

        #endregion
    }
}
