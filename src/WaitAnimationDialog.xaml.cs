using System.Windows;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for WaitAnimationDialog.xaml
    /// </summary>
    public partial class WaitAnimationDialog : Window
    {
        /// <summary>
        /// A modal please-wait window with no buttons. The code that shows it with ShowDialog closes
        /// it again, from a dispatcher callback once the work it waits for is done.
        /// </summary>
        public WaitAnimationDialog()
        {
            InitializeComponent();
        }
    }
}
