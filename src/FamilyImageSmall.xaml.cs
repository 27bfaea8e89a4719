/*
 * A user control with no behaviour of its own beyond building the content defined in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;
using System.Windows.Threading;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for FamilyImageSmall.xaml
    /// </summary>
    public partial class FamilyImageSmall : UserControl
    {
        public FamilyImageSmall()
        {
            InitializeComponent();

        }
    }
}
