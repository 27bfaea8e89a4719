/*
 * A user control that forwards a click on its update button to the handlers subscribed to its
 * argument-free UpdatePairingBarcode event.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace NGDialogs
{
    /// <summary>
    /// Interaction logic for BarCodePairing.xaml
    /// </summary>
    public partial class BarCodePairing : UserControl
    {
        public delegate void UpdatePairingBarcodeDelegate();
        private UpdatePairingBarcodeDelegate _updatePair;

        public BarCodePairing()
        {
            InitializeComponent();
        }

        public event UpdatePairingBarcodeDelegate UpdatePairingBarcode
        {
            // Synchronized locks the instance during add and remove, so concurrent subscriptions
            // can't overwrite each other's change to the combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._updatePair += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._updatePair -= value;
            }
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Invokes every subscribed handler in the order they were added.
            this._updatePair();
        }
    }
}
