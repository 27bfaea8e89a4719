/*
 * Code-behind for a WPF user control whose only work is loading its XAML-defined content through
 * InitializeComponent in the constructor, with no state or handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using NGSolutionGlobals;
using NGApplicationManager;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for OptionsNetworkSettings.xaml
    /// </summary>
    public partial class OptionsNetworkSettings : System.Windows.Controls.UserControl
    {
        #region Public methods
        public OptionsNetworkSettings()
        {
            this.InitializeComponent();
        } 
        #endregion
    }
}
