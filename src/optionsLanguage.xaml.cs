/*
 * Code-behind for a WPF user control whose constructor only loads the XAML-defined content with
 * InitializeComponent; it holds no state or handlers of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using NGSolutionGlobals;
using NGApplicationManager;
using System.Windows.Annotations;


namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for optionsLanguage.xaml
    /// </summary>
    public partial class optionsLanguage : System.Windows.Controls.UserControl
    {
        #region public methods
        public optionsLanguage()
        {
            this.InitializeComponent();
        } 
        #endregion
    }
}
