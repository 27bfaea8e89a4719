/*
 * Lets the user pick a key code from tabbed lists, one list per key code group, and returns it
 * through NGDialogsRoutedEvent as a Submit or Cancel of ADF_EDIT_KEY_CODES. The owner calls
 * SetGlobalData first, because LoadData reads the groups from it, then SetMode to extend the title
 * and SetCurrentKeyCode to fill the lists and preselect the current code. A double click in a list
 * or the Insert button submits the active tab's selected code. Header styling shows the active
 * tab's title in white and hides the bars on either side of it.
 */
namespace NGDialogs
{
    using Microsoft.Win32;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using NGApplicationManager;
    using NGSolutionGlobals;
    using System.Windows.Controls.Primitives;

    public partial class ModifyDataPrefixSuffixCodes : UserControl
    {
        /// <summary>
        /// Source of the groups walked by LoadData; null until SetGlobalData is called.
        /// </summary>
        private ADFGlobalData _GlobalData;

        private string _KeyCode = string.Empty;

        public ModifyDataPrefixSuffixCodes()
        {
            this.InitializeComponent();
        }

        public void SetGlobalData(ADFGlobalData data)
        {
            this._GlobalData = data;
        }

        public void SetMode(GlobalEnumerations.CodeListType ListType)
        {
            // Appends to the existing title, so each call adds another suffix; a list type not
            // handled here leaves the title unchanged.
            switch (ListType)
            {
                case GlobalEnumerations.CodeListType.Prefix:
                    this.tbkDialogTitle.Text += " " + this.tbkDialogTitle1.Text;
                    break;

                case GlobalEnumerations.CodeListType.Suffix:
                    this.tbkDialogTitle.Text += " " + this.tbkDialogTitle2.Text;
                    break;

                case GlobalEnumerations.CodeListType.ClearEntry:
                    this.tbkDialogTitle.Text += " " + this.tbkDialogTitle3.Text;
                    break;
            }
        }

        public void SetCurrentKeyCode(string KeyCode)
        {
            this._KeyCode = KeyCode;
            this.LoadData();
        }

        private void LoadData()
        {
            // Pairs tabs with groups by name: each group whose upper-cased name equals the tab's
            // upper-cased header text fills that tab's list, so the match ignores case and a tab
            // with no matching group stays empty.
            for (int i = 0; i < this.tabCharacterCodes.Items.Count; i++)
            {
                // Relies on each header being a WrapPanel whose first child is the title
                // TextBlock; its second child is the bar that the styling code hides and shows.
                String Localized = ((((TabItem)this.tabCharacterCodes.Items[i]).Header as WrapPanel).Children[0] as TextBlock).Text.ToUpper();

                foreach (ADFKeyCodeGroup g in this._GlobalData.KeyCodeGroups.Values)
                {
                    // For a matching group the codes are added in the order KeyCodes.Values yields
                    // them, and only afterwards is the tab's list subscribed to
                    // KeyCodeSelectedExit, so a tab without a matching group gets no double-click
                    // handler.
                    if (g.Name.ToUpper().Equals(Localized))
                    {
                        foreach (ADFKeyCode c in g.KeyCodes.Values)
                        {
                            // The current code is found only if the text given to
                            // SetCurrentKeyCode equals the code's ToString() output exactly.
                            if (this._KeyCode.Equals(c.KeyCodeASCII.ToString()))
                            {// add key to the list box, and select it
                                (((TabItem)this.tabCharacterCodes.Items[i]).Content as ModifyDataPrefixSuffixCodeList).AddKeyCode(c, true);
                                ((TabItem)this.tabCharacterCodes.Items[i]).IsSelected = true;
                                (((this.tabCharacterCodes.Items[this.tabCharacterCodes.SelectedIndex] as TabItem).Header as WrapPanel).Children[0] as TextBlock).Foreground = System.Windows.Media.Brushes.White;
                                // Applies here the same bar hiding as the tab selection handler,
                                // which does nothing while the control is not yet loaded: for the
                                // last tab only the previous tab's bar is hidden, for the first
                                // only its own, otherwise both.
                                if (this.tabCharacterCodes.SelectedIndex == this.tabCharacterCodes.Items.Count - 1)
                                {
                                    ((this.tabCharacterCodes.Items[this.tabCharacterCodes.SelectedIndex - 1] as TabItem).Header as WrapPanel).Children[1].Visibility = Visibility.Hidden;
                                }
                                else
                                {
                                    if (this.tabCharacterCodes.SelectedIndex == 0)
                                    {
                                        ((this.tabCharacterCodes.Items[this.tabCharacterCodes.SelectedIndex] as TabItem).Header as WrapPanel).Children[1].Visibility = Visibility.Hidden;
                                    }
                                    else
                                    {
                                        ((this.tabCharacterCodes.Items[this.tabCharacterCodes.SelectedIndex] as TabItem).Header as WrapPanel).Children[1].Visibility = Visibility.Hidden;
                                        ((this.tabCharacterCodes.Items[this.tabCharacterCodes.SelectedIndex - 1] as TabItem).Header as WrapPanel).Children[1].Visibility = Visibility.Hidden;
                                    }

                                }
                            }
                            else
                            {
                                (((TabItem)this.tabCharacterCodes.Items[i]).Content as ModifyDataPrefixSuffixCodeList).AddKeyCode(c, false);
                            }
                        }

                        (((TabItem)this.tabCharacterCodes.Items[i]).Content as ModifyDataPrefixSuffixCodeList).KeyCodeSelectedExit += new ModifyDataPrefixSuffixCodeList.KeyCodeSelectedExitDelegate(ModifyDataPrefixSuffixCodes_KeyCodeSelectedExit);
                    }
                }
            }
        }

        private void ModifyDataPrefixSuffixCodes_KeyCodeSelectedExit()
        {
            // Reads the pick from the active tab's list; with no selection, nothing is raised.
            ADFKeyCode selectedKeyCode = (((TabItem)this.tabCharacterCodes.SelectedItem).Content as ModifyDataPrefixSuffixCodeList).KeyCode;

            if (null != selectedKeyCode)
            {
                this.RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.ADF_EDIT_KEY_CODES, GlobalEnumerations.ConfigDialogAction.Submit, selectedKeyCode));
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // A cancel carries no key code, so the return object's payload is null.
            this.RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.ADF_EDIT_KEY_CODES, GlobalEnumerations.ConfigDialogAction.Cancel, null));
        }

        private void btnInsert_Click(object sender, RoutedEventArgs e)
        {
            ADFKeyCode selectedKeyCode = (((TabItem)this.tabCharacterCodes.SelectedItem).Content as ModifyDataPrefixSuffixCodeList).KeyCode;

            // Unlike a double click, Insert with no selection still answers, as a Cancel with no
            // code.
            if (null != selectedKeyCode)
            {
                this.RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.ADF_EDIT_KEY_CODES, GlobalEnumerations.ConfigDialogAction.Submit, selectedKeyCode));
            }
            else
            {
                this.RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.ADF_EDIT_KEY_CODES, GlobalEnumerations.ConfigDialogAction.Cancel, null));
            }
        }

        private void tabCharacterCodes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections made before the control is loaded, such as those made by LoadData, are
            // styled there instead of here.
            if (this.IsLoaded)
            {
                if (this.tabCharacterCodes.SelectedIndex >= 0)
                {
                    // Resets every tab to the unselected look first, so only the newly active tab
                    // is restyled below.
                    this.ShowAllBars();
                    // Insert is enabled only when the active tab's list already has a selection.
                    if ((((TabItem)this.tabCharacterCodes.SelectedItem).Content as ModifyDataPrefixSuffixCodeList).KeyCode != null)
                    {
                        this.SetInsertButtonMode(true);
                    }
                    else
                    {
                        this.SetInsertButtonMode(false);
                    }
                    (((this.tabCharacterCodes.Items[this.tabCharacterCodes.SelectedIndex] as TabItem).Header as WrapPanel).Children[0] as TextBlock).Foreground = System.Windows.Media.Brushes.White;
                    // With four tabs and index 2 active, ShowAllBars has shown bars 0 to 2, then
                    // bars 2 and 1 are hidden, clearing both sides of tab 2; index 0 hides only
                    // bar 0, and index 3, the last, hides only bar 2.
                    if (this.tabCharacterCodes.SelectedIndex == 0)
                    {
                        ((this.tabCharacterCodes.Items[0] as TabItem).Header as WrapPanel).Children[1].Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        if (this.tabCharacterCodes.SelectedIndex == this.tabCharacterCodes.Items.Count - 1)
                        {
                            ((this.tabCharacterCodes.Items[this.tabCharacterCodes.SelectedIndex - 1] as TabItem).Header as WrapPanel).Children[1].Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            ((this.tabCharacterCodes.Items[this.tabCharacterCodes.SelectedIndex] as TabItem).Header as WrapPanel).Children[1].Visibility = Visibility.Hidden;
                            ((this.tabCharacterCodes.Items[this.tabCharacterCodes.SelectedIndex - 1] as TabItem).Header as WrapPanel).Children[1].Visibility = Visibility.Hidden;
                        }
                    }
                }
            }
        }

        private void ShowAllBars()
        {
            int i = 0;
            // Stops before the last tab, so the last tab's bar is left as it is and only its title
            // colour is reset after the loop, where i equals the last index.
            for (i = 0; i < this.tabCharacterCodes.Items.Count - 1; i++)
            {
                ((this.tabCharacterCodes.Items[i] as TabItem).Header as WrapPanel).Children[1].Visibility = Visibility.Visible;
                (((this.tabCharacterCodes.Items[i] as TabItem).Header as WrapPanel).Children[0] as TextBlock).Foreground = System.Windows.Media.Brushes.DodgerBlue;
            }
            (((this.tabCharacterCodes.Items[i] as TabItem).Header as WrapPanel).Children[0] as TextBlock).Foreground = System.Windows.Media.Brushes.DodgerBlue;
        }

        private void SetInsertButtonMode(bool IsEnabled)
        {
            this.btnInsert.IsEnabled = IsEnabled;
        }

        private void KeCodeList_ItemSelected()
        {
            this.SetInsertButtonMode(true);
        }

        #region Dialog data manipulation

        /// <summary>
        /// Wraps the dialog result in the arguments and raises NGDialogsRoutedEvent from this
        /// control, passing the load type, action and selected code to the element that handles it.
        /// </summary>
        private void RaiseNGDialogRoutedEvent(NGDialogsRoutedEventSource EventSource)
        {
            NGDialogsRoutedEventArgs dialogArgs = new NGDialogsRoutedEventArgs();
            dialogArgs.NGDialogReturnObject = EventSource;
            dialogArgs.RoutedEvent = NGDialogsRoutedEvents.NGDialogsRoutedEvent;
            this.RaiseEvent(dialogArgs);
        }

        #endregion Dialog data manipulation
    }
}
