/*
 * A user control whose code only builds its XAML content; its left-button preview handler on the
 * outer border has an empty body.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class CascadedScannerItem : UserControl
    {
        public CascadedScannerItem()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        private void bdOuter_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
       }
    }
}
