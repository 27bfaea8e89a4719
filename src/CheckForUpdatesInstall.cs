#region Using directives

using System.Windows.Controls;

#endregion

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for CheckForUpdatesInstall.xaml
    /// </summary>
    public partial class CheckForUpdatesInstall : UserControl
    {
        /// <summary>
        /// Holds one progress panel for the plug-ins and one for the utility; CheckForUpdates binds
        /// their bar and texts to its data binder.
        /// </summary>
        public CheckForUpdatesInstall()
        {
            InitializeComponent();
        }
    }
}
