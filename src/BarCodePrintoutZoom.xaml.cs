using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.IO.Pipes;
using NGApplicationManager;

namespace NGDialogs {
    public partial class BarCodePrintoutZoom : UserControl {
        public delegate void LoadDialogTitleValueDelegate(String TitleValue);

        /// <summary>
        /// The zoom level is a percentage, so 100 means actual size.
        /// </summary>
        public delegate void ZoomDelegate(Double percentage);

        private String DialogTitle = "Bar code print preview zoom";

        public BarCodePrintoutZoom() {
            InitializeComponent();
            GenerateEventHandlers();

            // The empty handler keeps the title event non-null when no host has subscribed.
            LoadDialogTitleValue += delegate {

            };
        }

        #region Event Procedures

        /// <summary>
        /// Subscribes to the control's load event.
        /// </summary>
        void GenerateEventHandlers() {
            this.Loaded += new System.Windows.RoutedEventHandler(BarCodePrintoutZoom_Loaded);
        }

        /// <summary>
        /// Handles the load event and passes the dialog title on.
        /// </summary>
        private void BarCodePrintoutZoom_Loaded(object sender, RoutedEventArgs e) {
            LoadDialogTitleValue(DialogTitle);
        }

        #endregion

        #region Delegates

        /// <summary> 
        /// Raised with the dialog title once the control has loaded.
        /// </summary>
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        /// <summary>
        /// Raised with the requested zoom percentage.
        /// </summary>
        public event ZoomDelegate Zoom;

        #endregion

        #region Utilities

        #endregion

        private void btnButtonZoom_Click(object sender, RoutedEventArgs e) {
            // The button always requests 100, so it resets to actual size instead of stepping the
            // zoom up or down.
            Zoom(100d);
        }
    }
}
