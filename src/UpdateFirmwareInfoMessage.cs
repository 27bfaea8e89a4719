/*
 * The code-behind only loads the XAML-defined layout of the firmware-update information message.
 */
using System.Windows;
using System.Windows.Controls;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for UpdateFirmwareInfoMessage.xaml
    /// </summary>
    public partial class UpdateFirmwareInfoMessage : UserControl
    {
        public UpdateFirmwareInfoMessage()
        {
            InitializeComponent();
        }
    }
}
