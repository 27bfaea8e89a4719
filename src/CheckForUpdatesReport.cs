/*
 * Code-behind for the update report. Releasing the left mouse button on the new-plug-in or
 * updated-plug-in entries shows the matching details list.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for CheckForUpdatesReport.xaml
    /// </summary>
    public partial class CheckForUpdatesReport : UserControl
    {
        public CheckForUpdatesReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This handler only shows the list. Nothing here hides it again, so it stays visible once
        /// opened.
        /// </summary>
        private void NewPlugins_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            lvC4UReportAddedDetails.Visibility = Visibility.Visible;
        }

        private void UpdatedPlugins_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            lvC4UReportUpdatedDetails.Visibility = Visibility.Visible;
        }
    }
}
