/*
 * A user control whose code does nothing beyond building its XAML layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGDialogs
{
    public partial class CheckForUpdatesIntro : UserControl
    {
        public CheckForUpdatesIntro()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
