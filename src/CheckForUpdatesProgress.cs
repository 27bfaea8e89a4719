/*
 * Code-behind that only loads the progress control's markup. Its progress bar and text blocks are
 * given values from outside through bindings.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

#endregion

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for CheckForUpdatesProgress.xaml
    /// </summary>
    public partial class CheckForUpdatesProgress : UserControl
    {
        public CheckForUpdatesProgress()
        {
            // This call creates the named elements from the markup, so they exist once the
            // constructor returns.
            InitializeComponent();
        }

        private void pbC4U_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }
    }
}
