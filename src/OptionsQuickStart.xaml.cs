/*
 * WPF user control code-behind that only loads the content defined in its XAML through
 * InitializeComponent; it keeps no fields and handles no events.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for OptionsQuickStart.xaml
    /// </summary>
    public partial class OptionsQuickStart : System.Windows.Controls.UserControl
    {
        #region public methods
        public OptionsQuickStart()
        {
            this.InitializeComponent();            
        } 
        #endregion

    }
}
