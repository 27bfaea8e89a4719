/*
 * A navigation bar that turns four button clicks into the MoveFirst, MovePrevious, MoveNext and
 * MoveLast events, and raises LoadDialogTitleValue with its fixed title once loaded. The control
 * keeps no page position of its own; whichever host subscribes decides what each move does.
 */
using NGApplicationManager;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.IO.Pipes;

namespace NGDialogs {
    public partial class BarCodePrintoutPageNavigation : UserControl {
        public delegate void LoadDialogTitleValueDelegate(String TitleValue);

        public delegate void MoveFirstDelegate();
        public delegate void MovePreviousDelegate();
        public delegate void MoveNextDelegate();
        public delegate void MoveLastDelegate();

        private String DialogTitle = "Bar code print page navigation";

        public BarCodePrintoutPageNavigation() {
            InitializeComponent();
            GenerateEventHandlers();

            // The empty handler keeps LoadDialogTitleValue non-null, so the Loaded handler can
            // raise it unconditionally.
            LoadDialogTitleValue += delegate {

            };
        }

        #region Event Procedures

        /// <summary>
        /// Subscribes to the control's load event.
        /// </summary>
        void GenerateEventHandlers() {
            this.Loaded += new System.Windows.RoutedEventHandler(BarCodePrintoutPageNavigation_Loaded);
        }

        /// <summary>
        /// Handles the load event and passes the dialog title on.
        /// </summary>
        private void BarCodePrintoutPageNavigation_Loaded(object sender, RoutedEventArgs e) {
            LoadDialogTitleValue(DialogTitle);
        }

        #endregion

        #region Delegates

        /// <summary> 
        /// Raised with the dialog title once the control has loaded.
        /// </summary>
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        /// <summary>
        /// Unlike LoadDialogTitleValue, these four events get no default handler, so a host must
        /// subscribe to each before its button is clicked; raising one with no subscriber throws
        /// NullReferenceException.
        /// </summary>
        public event MoveFirstDelegate MoveFirst;
        public event MovePreviousDelegate MovePrevious;
        public event MoveNextDelegate MoveNext;
        public event MoveLastDelegate MoveLast;
        #endregion

        #region Utilities

        #endregion


        /// <summary>
        /// Each click handler raises its event with no arguments, so no page number or state
        /// travels with the request.
        /// </summary>
        private void btnFirst_Click(object sender, RoutedEventArgs e) {
            MoveFirst();
        }

        private void btnPrevious_Click(object sender, RoutedEventArgs e) {
            MovePrevious();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e) {
            MoveNext();
        }

        private void btnLast_Click(object sender, RoutedEventArgs e) {
            MoveLast();
        }
    }
}
