/*
 * The outer print-options panel announces its title once loaded and, through AdjustLayout, shows
 * or hides five child option panels (type, format, layout, page layout and pairing) to suit a
 * report type. AdjustLayout changes only Visibility. Each handled case sets all five values, so
 * calling it again with another type fully replaces the previous arrangement.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class BarCodePrintoutOptionContent : UserControl
    {
        #region DClaration
        string DialogTitle = "Print options";
        #endregion
        #region Events
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);
        public event LoadDialogTitleValueDelegate LoadDialogTitleValue;
        #endregion
        #region Construction
        public BarCodePrintoutOptionContent()
        {
            InitializeComponent();
            GenerateEventHandlers();

            // The empty handler keeps LoadDialogTitleValue non-null, so the call in the Loaded
            // handler works even when no other handler is attached.
            LoadDialogTitleValue += delegate(string TitleValue) { };
        }
        #endregion
        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(BarCodePrintoutOptionContent_Loaded);
        }

        /// <summary>
        /// Every listed case writes all five Visibility values rather than only the ones that
        /// differ, so the result does not depend on an earlier call. A report type with no case
        /// here leaves each panel as it was. Collapsed, unlike Hidden, also gives up the panel's
        /// space, so the visible panels close up. Page layout is visible in every listed case.
        /// </summary>
        public void AdjustLayout(NGSolutionGlobals.GlobalEnumerations.ReportTypes BarcodeReportType)
        {

            switch (BarcodeReportType)
            {
                // BarcodeSingle1AcrossR shows type, format, layout and page layout and hides
                // pairing. It is the only listed case that shows the type and layout panels.
                case NGSolutionGlobals.GlobalEnumerations.ReportTypes.BarcodeSingle1AcrossR:
                    {
                        this.ucOptionType.Visibility = Visibility.Visible;
                        this.ucOptionFormat.Visibility = Visibility.Visible;
                        this.ucOptionLayout.Visibility = Visibility.Visible;
                        this.ucOptionPageLayout.Visibility = Visibility.Visible;
                        this.ucPairingLayout.Visibility = Visibility.Collapsed;
                        break;
                    }
                // AssemblyFormNote, InterviewFormNote, BarcodeLabel107UpGreyLarge and
                // BarcodeLabel4020011ROld all produce the same outcome: only the page layout panel
                // stays visible.
                case NGSolutionGlobals.GlobalEnumerations.ReportTypes.AssemblyFormNote:
                    {
                        this.ucOptionType.Visibility = Visibility.Collapsed;
                        this.ucOptionFormat.Visibility = Visibility.Collapsed;
                        this.ucOptionLayout.Visibility = Visibility.Collapsed;
                        this.ucOptionPageLayout.Visibility = Visibility.Visible;
                        this.ucPairingLayout.Visibility = Visibility.Collapsed;
                        break;
                    }

                case NGSolutionGlobals.GlobalEnumerations.ReportTypes.InterviewFormNote:
                    {
                        this.ucOptionType.Visibility = Visibility.Collapsed;
                        this.ucOptionFormat.Visibility = Visibility.Collapsed;
                        this.ucOptionLayout.Visibility = Visibility.Collapsed;
                        this.ucOptionPageLayout.Visibility = Visibility.Visible;
                        this.ucPairingLayout.Visibility = Visibility.Collapsed;
                        break;
                    }
                case NGSolutionGlobals.GlobalEnumerations.ReportTypes.BarcodeLabel107UpGreyLarge:
                    {
                        this.ucOptionType.Visibility = Visibility.Collapsed;
                        this.ucOptionFormat.Visibility = Visibility.Collapsed;
                        this.ucOptionLayout.Visibility = Visibility.Collapsed;
                        this.ucOptionPageLayout.Visibility = Visibility.Visible;
                        this.ucPairingLayout.Visibility = Visibility.Collapsed;
                        break;
                    }
                case NGSolutionGlobals.GlobalEnumerations.ReportTypes.BarcodeLabel4020011ROld:
                    {
                        this.ucOptionType.Visibility = Visibility.Collapsed;
                        this.ucOptionFormat.Visibility = Visibility.Collapsed;
                        this.ucOptionLayout.Visibility = Visibility.Collapsed;
                        this.ucOptionPageLayout.Visibility = Visibility.Visible;
                        this.ucPairingLayout.Visibility = Visibility.Collapsed;
                        break;
                    }

                // BarcodeSingle2AcrossR shows format, page layout and pairing. It is the only
                // listed case that makes the pairing panel visible.
                case NGSolutionGlobals.GlobalEnumerations.ReportTypes.BarcodeSingle2AcrossR:
                    {
                        this.ucOptionType.Visibility = Visibility.Collapsed;
                        this.ucOptionFormat.Visibility = Visibility.Visible;
                        this.ucOptionLayout.Visibility = Visibility.Collapsed;
                        this.ucOptionPageLayout.Visibility = Visibility.Visible;
                        this.ucPairingLayout.Visibility = Visibility.Visible;
                        break;
                    }
            }
        }

        #region Events
        private void BarCodePrintoutOptionContent_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again after the control is unloaded and reloaded, and each time the
            // title is sent to subscribers again.
            LoadDialogTitleValue(DialogTitle);
        }
        #endregion
    }
    }
