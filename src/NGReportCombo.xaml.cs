using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for NGReportCombo.xaml
    /// </summary>
    public partial class NGReportCombo : UserControl
    {
        #region Construction
        /// <summary>
        /// The options menu of a print preview. It inherits the preview's NGPrint as DataContext;
        /// the host shows or hides the menus and options that apply to its report.
        /// </summary>
        public NGReportCombo()
        {
            InitializeComponent();
            CreateBinder();
        }
        #endregion

        /// <summary>
        /// Binds the controls inside the option panels two-way to the NGPrint properties. The
        /// paths have no Source, so they resolve against the DataContext this control inherits.
        /// </summary>
        private void CreateBinder()
        {
            // Configuration summary
            this.Bind(ucConfigOptionLayout.chkPrintBarcodesConfigLayoutChangedFromDefaults, ToggleButton.IsCheckedProperty, "SummaryChangedFromDefaults");
            this.Bind(ucConfigOptionLayout.chkAllParameters, ToggleButton.IsCheckedProperty, "SummaryAllParameters");

            // Barcode format
            this.BindList(ucOptionType.cmbPrintBarcodesTypeValue, "BarcodeTypes", "BarcodeType");
            this.BindList(ucOptionFormat.cmbPrintBarcodesFormatFormValue, "BarcodeFormats", "BarcodeFormat");
            this.Bind(ucOptionLayout.chkPrintBarcodesLayoutCaptions, ToggleButton.IsCheckedProperty, "Captions");
            this.Bind(ucOptionLayout.chkPrintBarcodesLayoutChangedFromDefaults, ToggleButton.IsCheckedProperty, "ChangedFromDefaults");
            this.Bind(ucOptionLayout.chkPrintBarcodesLayoutStartWithReset, ToggleButton.IsCheckedProperty, "BarcodeLayoutResetToDefaults");
            this.BindList(ucOptionLayout.cmbPrintBarcodesLayoutPerPageValue, "BarcodesPerPageList", "BarcodesPerPage");

            // Page setup
            this.BindList(ucPageLayout2.tbkPrintoutsPageLayoutSizeValue, "PageSizes", "PageSize");
            this.Bind(ucPageLayout2.rbPrintoutsPageLayoutOrientationValuePortrait, ToggleButton.IsCheckedProperty, "Portrait");
            this.Bind(ucPageLayout2.rbPrintoutsPageLayoutOrientationValueLandscape, ToggleButton.IsCheckedProperty, "Landscape");
            this.Bind(ucPageLayout2.tbxPrintoutsPageLayoutMarginsLeftValue, TextBox.TextProperty, "LeftMargin");
            this.Bind(ucPageLayout2.tbxPrintoutsPageLayoutMarginsRightValue, TextBox.TextProperty, "RightMargin");
            this.Bind(ucPageLayout2.tbxPrintoutsPageLayoutMarginsTopValue, TextBox.TextProperty, "TopMargin");
            this.Bind(ucPageLayout2.tbxPrintoutsPageLayoutMarginsBottomValue, TextBox.TextProperty, "BottomMargin");
        }

        private void Bind(FrameworkElement Target, DependencyProperty Property, string PropertyName)
        {
            Binding binding = new Binding(PropertyName);
            binding.Mode = BindingMode.TwoWay;
            Target.SetBinding(Property, binding);
        }

        /// <summary>
        /// The items come from a read-only list of the binder; the choice goes back two-way.
        /// </summary>
        private void BindList(ComboBox Target, string ListName, string PropertyName)
        {
            Binding items = new Binding(ListName);
            items.Mode = BindingMode.OneWay;
            Target.SetBinding(ItemsControl.ItemsSourceProperty, items);
            this.Bind(Target, Selector.SelectedItemProperty, PropertyName);
        }
    }
}
