/*
 * A user control with no logic of its own; its constructor only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for CheckForUpdatesActionButtons.xaml
    /// </summary>
    public partial class CheckForUpdatesActionButtons : UserControl
    {
        
        public CheckForUpdatesActionButtons()
        {
            InitializeComponent();
        }
    }
}
