/*
 * Lists key codes in a ListBox bound to a private collection and reports picks through two
 * parameterless events: KeyCodeSelected on any selection change and KeyCodeSelectedExit on a
 * double click. Owners fill it with AddKeyCode and read the current pick through KeyCode, which is
 * null when nothing is selected.
 */
namespace NGDialogs
{
    using Microsoft.Win32;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using NGSolutionGlobals;

    public partial class ModifyDataPrefixSuffixCodeList : UserControl
    {
        public delegate void KeyCodeSelectedDelegate();
        public event KeyCodeSelectedDelegate KeyCodeSelected;
        public delegate void KeyCodeSelectedExitDelegate();
        public event KeyCodeSelectedExitDelegate KeyCodeSelectedExit;

        /// <summary>
        /// Bound once as ItemsSource in CreateBinder, so each code added here appears in the list
        /// in insertion order.
        /// </summary>
        private ObservableCollection<ADFKeyCode> _KeyCodes = new ObservableCollection<ADFKeyCode>();

        public ModifyDataPrefixSuffixCodeList()
        {
            this.InitializeComponent();

            // Empty handlers keep both events non-null so SelectionChanged and a double click can
            // invoke them without a check, also in a tab whose list no owner listens to.
            this.KeyCodeSelected += delegate() { return; };
            this.KeyCodeSelectedExit += delegate() { return; };

            this.CreateBinder();
        }

        public void AddKeyCode(ADFKeyCode code, bool IsSelected)
        {
            this._KeyCodes.Add(code);

            if (IsSelected)
            {
                // The new code is the last item, so this selects it, which fires SelectionChanged
                // and therefore KeyCodeSelected; when several codes are added as selected, the
                // last one added stays selected.
                this.lsKeyCodes.SelectedIndex = this.lsKeyCodes.Items.Count - 1;
            }
        }

        private void CreateBinder()
        {
            this.lsKeyCodes.ItemsSource = this._KeyCodes;
        }

        public ADFKeyCode KeyCode
        {
            get
            {
                // SelectedIndex is -1 with no selection, giving null; the as cast also yields null
                // if the item is not an ADFKeyCode.
                if (this.lsKeyCodes.SelectedIndex > -1)
                {
                    return this.lsKeyCodes.SelectedItem as ADFKeyCode;
                }
                else
                {
                    return null;
                }
            }
        }

        private void lsKeyCodes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.KeyCodeSelected();
       }

        private void lsKeyCodes_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Raised whether or not an item is under the mouse or selected, so KeyCode may still
            // be null when listeners read it.
            this.KeyCodeSelectedExit();
        }
    }
}
