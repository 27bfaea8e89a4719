/*
 * Lets the user edit four page margins and checks each one through ReportDef.ValidateMargins. Each
 * margin text box has a matching string field. Gaining focus copies the box's text into that
 * field. Leaving the box, pressing Enter in it, or clicking Refresh passes three things to
 * ValidateMargins: the current text, the saved value and the margin side. The returned string is
 * then written back into the box. Once loaded, the control raises LoadDialogTitleValue with its
 * fixed title so a host can show it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.IO.Pipes;
using NGApplicationManager;
using NGReporter;

namespace NGDialogs {
    public partial class BarCodePrintoutPageLayout : UserControl {
        public delegate void LoadDialogTitleValueDelegate(String TitleValue);

        /// <summary>
        /// Left margin text as last captured, by the constructor or when the box gained focus; it
        /// is passed to ValidateMargins alongside the new text, and the other three fields do the
        /// same for their sides.
        /// </summary>
        private String LeftMargin = "";
        private String RightMargin = "";
        private String TopMargin = "";
        private String BottomMargin = "";
        private String DialogTitle = "Bar code print page layout";

        public BarCodePrintoutPageLayout() {
            InitializeComponent();
            GenerateEventHandlers();

            // The empty handler cannot be removed from outside, so the event is never null and the
            // Loaded handler can raise it without a check even when no host subscribes.
            LoadDialogTitleValue += delegate {

            };

            // Must run after InitializeComponent, since the text boxes exist only then; this
            // snapshot is the saved value for any box validated before it has ever gained focus.
            LeftMargin = tbxPrintoutsPageLayoutMarginsLeftValue.Text;
            RightMargin = tbxPrintoutsPageLayoutMarginsRightValue.Text;
            TopMargin = tbxPrintoutsPageLayoutMarginsTopValue.Text;
            BottomMargin = tbxPrintoutsPageLayoutMarginsBottomValue.Text;
        }

        #region Event Procedures

        /// <summary>
        /// Subscribes to the control's load event.
        /// </summary>
        void GenerateEventHandlers() {
            this.Loaded += new System.Windows.RoutedEventHandler(BarCodePrintoutPageLayout_Loaded);
        }

        /// <summary>
        /// Handles the load event and passes the dialog title on.
        /// </summary>
        private void BarCodePrintoutPageLayout_Loaded(object sender, RoutedEventArgs e) {
            // Runs on every Loaded event, which WPF can raise more than once if the control leaves
            // and re-enters the visual tree.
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

        #endregion

        private void tbxPrintoutsPageLayoutMarginsLeftValue_LostFocus(object sender, RoutedEventArgs e) {
            // Example: the box held "10" when it gained focus, so LeftMargin is "10"; after the
            // user types "abc", leaving the box calls ValidateMargins("abc", "10", LEFT) and the
            // returned string replaces "abc".
            tbxPrintoutsPageLayoutMarginsLeftValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsLeftValue.Text, LeftMargin, ReportDef.MarginType.LEFT);
        }

        private void tbxPrintoutsPageLayoutMarginsRightValue_LostFocus(object sender, RoutedEventArgs e) {
            tbxPrintoutsPageLayoutMarginsRightValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsRightValue.Text, RightMargin, ReportDef.MarginType.RIGHT);
        }

        private void tbxPrintoutsPageLayoutMarginsTopValue_LostFocus(object sender, RoutedEventArgs e) {
            tbxPrintoutsPageLayoutMarginsTopValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsTopValue.Text, TopMargin, ReportDef.MarginType.TOP);
        }

        private void tbxPrintoutsPageLayoutMarginsBottomValue_LostFocus(object sender, RoutedEventArgs e) {
            tbxPrintoutsPageLayoutMarginsBottomValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsBottomValue.Text, BottomMargin, ReportDef.MarginType.BOTTOM);
        }

        private void tbxPrintoutsPageLayoutMarginsLeftValue_GotFocus(object sender, RoutedEventArgs e) {
            // Captures the text on entry so validation of this edit gets the value the box held
            // before it, not an older snapshot.
            LeftMargin = tbxPrintoutsPageLayoutMarginsLeftValue.Text;
        }

        private void tbxPrintoutsPageLayoutMarginsRightValue_GotFocus(object sender, RoutedEventArgs e) {
            RightMargin = tbxPrintoutsPageLayoutMarginsRightValue.Text;
        }

        private void tbxPrintoutsPageLayoutMarginsTopValue_GotFocus(object sender, RoutedEventArgs e) {
            TopMargin = tbxPrintoutsPageLayoutMarginsTopValue.Text;
        }

        private void tbxPrintoutsPageLayoutMarginsBottomValue_GotFocus(object sender, RoutedEventArgs e) {
            BottomMargin = tbxPrintoutsPageLayoutMarginsBottomValue.Text;
        }

        private void tbxPrintoutsPageLayoutMarginsLeftValue_TextChanged(object sender, TextChangedEventArgs e) {

        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e) {
            // Checks all four boxes in one pass; a box that never gained focus is checked against
            // the constructor's snapshot.
            tbxPrintoutsPageLayoutMarginsLeftValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsLeftValue.Text, LeftMargin, ReportDef.MarginType.LEFT);
            tbxPrintoutsPageLayoutMarginsRightValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsRightValue.Text, RightMargin, ReportDef.MarginType.RIGHT);
            tbxPrintoutsPageLayoutMarginsTopValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsTopValue.Text, TopMargin, ReportDef.MarginType.TOP);
            tbxPrintoutsPageLayoutMarginsBottomValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsBottomValue.Text, BottomMargin, ReportDef.MarginType.BOTTOM);
        }

        private void tbxPrintoutsPageLayoutMarginsLeftValue_KeyUp(object sender, KeyEventArgs e) {
            // Only Enter is handled here; other keys pass through with no validation.
            if (e.Key == Key.Enter) {
                tbxPrintoutsPageLayoutMarginsLeftValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsLeftValue.Text, LeftMargin, ReportDef.MarginType.LEFT);

                // A synthetic Tab key-down sent through the input manager lets WPF keyboard
                // navigation move focus onward as a real Tab would; if focus moves, this box's
                // LostFocus handler validates the text again with the same saved value.
                KeyEventArgs k = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Tab) {
                    RoutedEvent = Keyboard.KeyDownEvent
                };

                InputManager.Current.ProcessInput(k);
            }
        }

        private void tbxPrintoutsPageLayoutMarginsRightValue_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Enter) {
                tbxPrintoutsPageLayoutMarginsRightValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsRightValue.Text, RightMargin, ReportDef.MarginType.RIGHT);

                KeyEventArgs k = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Tab) {
                    RoutedEvent = Keyboard.KeyDownEvent
                };

                InputManager.Current.ProcessInput(k);
            }
        }

        private void tbxPrintoutsPageLayoutMarginsTopValue_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Enter) {
                tbxPrintoutsPageLayoutMarginsTopValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsTopValue.Text, TopMargin, ReportDef.MarginType.TOP);

                KeyEventArgs k = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Tab) {
                    RoutedEvent = Keyboard.KeyDownEvent
                };

                InputManager.Current.ProcessInput(k);
            }
        }

        private void tbxPrintoutsPageLayoutMarginsBottomValue_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.Enter) {
                // Same Enter handling as the left box, applied to the bottom margin.
                tbxPrintoutsPageLayoutMarginsBottomValue.Text = ReportDef.ValidateMargins(tbxPrintoutsPageLayoutMarginsBottomValue.Text, BottomMargin, ReportDef.MarginType.BOTTOM);

                KeyEventArgs k = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Tab) {
                    RoutedEvent = Keyboard.KeyDownEvent
                };

                InputManager.Current.ProcessInput(k);
            }
        }
    }
}
