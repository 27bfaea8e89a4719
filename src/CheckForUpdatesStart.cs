#region Using directives

using System.Windows.Controls;

#endregion

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for CheckForUpdatesStart.xaml
    /// </summary>
    public partial class CheckForUpdatesStart : UserControl
    {
        /// <summary>
        /// First step of the updater: a static panel shown while the check runs.
        /// </summary>
        public CheckForUpdatesStart()
        {
            InitializeComponent();
        }
    }
}
