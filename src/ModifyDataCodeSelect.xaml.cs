/*
 * Lets the user pick the barcode types a rule applies to by moving list items between a
 * choose-from list and a chosen list. SetRule fills both lists: Init puts each known type into one
 * list or the other by whether the rule already selects it, then hooks the enabled-change handler
 * and sorts both lists by text. The single and all-item move handlers shift the same ListBoxItem
 * objects between the lists and enable Save. Save and Cancel unhook that handler and raise the
 * shared dialog routed event, and Save passes the chosen names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using NGSolutionGlobals;

namespace NGDialogs
{
    public partial class ModifyDataCodeSelect : UserControl
    {
        /// <summary>
        /// Stays null until SetRule. Init reads its global types and selected barcodes without
        /// checking for null.
        /// </summary>
        private ADFRule _Rule = null;
        
        public ModifyDataCodeSelect()
        {
            // Required to initialize variables
            InitializeComponent();
            GenerateEventHandlers();
        }

        private void GenerateEventHandlers()
        {
            this.Loaded += new RoutedEventHandler(ModifyDataCodeSelect_Loaded);
        }

        /// <summary>
        /// Empty, so nothing is filled on load; the lists are filled only when SetRule runs.
        /// </summary>
        private void ModifyDataCodeSelect_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btnMDCodeSelectCancel_Click(object sender, RoutedEventArgs e)
        {
            // Undoes the subscription that Init adds before the close event is raised.
            lvCodeSelectChooseFrom.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(lvCodeSelectChooseFrom_IsEnabledChanged);
            RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.Modify_Data_Text_Code_Select, GlobalEnumerations.ConfigDialogAction.Close, null));
        }

        private void btnMDCodeSelectSave_Click(object sender, RoutedEventArgs e)
        {
            // Supplies the dialog result as the names of the chosen code types.
            List<string>l_Result = new List<string>();
            
            // When the specific option is not checked, the result list stays empty, so Save passes
            // an empty list rather than null.
            if(optMDCodeSelectSpecific.IsChecked == true)
            {
                for(int i = 0; i < lvCodeSelectChosen.Items.Count; i++)
                {
                    // The content is the type name that Init set, so the result holds ADFBarcode
                    // names as strings.
                    l_Result.Add((lvCodeSelectChosen.Items[i] as ListBoxItem).Content.ToString());
                }
            }
            lvCodeSelectChooseFrom.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(lvCodeSelectChooseFrom_IsEnabledChanged);
            RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.Modify_Data_Text_Code_Select, GlobalEnumerations.ConfigDialogAction.Save, l_Result));
        }

        private void btnCodeSelectAdd_Click(object sender, RoutedEventArgs e)
        {
           ListBoxItem TempLBI = null;

            // Takes SelectedItem on each pass and relies on removal dropping that item from the
            // selection, so the loop ends once nothing is left selected. For example, three
            // selected items take three passes.
            while (lvCodeSelectChooseFrom.SelectedItems.Count > 0)
            {
                TempLBI = (ListBoxItem)lvCodeSelectChooseFrom.SelectedItem;
                lvCodeSelectChooseFrom.Items.Remove(TempLBI);
                lvCodeSelectChosen.Items.Add(TempLBI);
            }
            // The selection is now empty, so Add is turned off until the selection handler turns
            // it on again.
            btnCodeSelectAdd.IsEnabled = false;
            // Refresh applies the Content sort again, so moved items appear in name order.
            lvCodeSelectChosen.Items.Refresh();
            btnMDCodeSelectSave.IsEnabled = true;
        }

        private void btnCodeSelectRemove_Click(object sender, RoutedEventArgs e)
        {
            ListBoxItem TempLBI = null;

            while (lvCodeSelectChosen.SelectedItems.Count > 0)
            {
                TempLBI = (ListBoxItem)lvCodeSelectChosen.SelectedItem;
                lvCodeSelectChosen.Items.Remove(TempLBI);
                lvCodeSelectChooseFrom.Items.Add(TempLBI);
            }
            btnCodeSelectRemove.IsEnabled = false;
            lvCodeSelectChooseFrom.Items.Refresh();
            btnMDCodeSelectSave.IsEnabled = true;
        }

        private void btnCodeSelectAddAll_Click(object sender, RoutedEventArgs e)
        {
            ListBoxItem TempLBI = null;

            // Selecting everything lets the same drain loop move every item.
            lvCodeSelectChooseFrom.SelectAll();
            while (lvCodeSelectChooseFrom.SelectedItems.Count > 0)
            {
                TempLBI = (ListBoxItem)lvCodeSelectChooseFrom.SelectedItem;
                lvCodeSelectChooseFrom.Items.Remove(TempLBI);
                lvCodeSelectChosen.Items.Add(TempLBI);
            }
            lvCodeSelectChosen.Items.Refresh();
            btnCodeSelectRemoveAll.IsEnabled = true;
            btnMDCodeSelectSave.IsEnabled = true;
        }

        private void btnCodeSelectRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            ListBoxItem TempLBI = null;

            // Selecting everything lets the same drain loop move every item back.
            lvCodeSelectChosen.SelectAll();
            while (lvCodeSelectChosen.SelectedItems.Count > 0)
            {
                TempLBI = (ListBoxItem)lvCodeSelectChosen.SelectedItem;
                lvCodeSelectChosen.Items.Remove(TempLBI);
                lvCodeSelectChooseFrom.Items.Add(TempLBI);
            }
            lvCodeSelectChooseFrom.Items.Refresh();
            btnMDCodeSelectSave.IsEnabled = true;
        }

        private void lvCodeSelectChooseFrom_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Moves whatever is currently selected, the same way the Add button does.
            btnCodeSelectAdd_Click(sender, e);
            btnCodeSelectRemoveAll.IsEnabled = true;
        }

        private void lvCodeSelectChosen_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            btnCodeSelectRemove_Click(sender, e);
        }

        private void CodeType_Select(object sender, RoutedEventArgs e)
        {
            // Events that arrive before the control has loaded change nothing here. Setup done
            // before loading depends on Init enabling the list grid itself.
            if (this.IsLoaded)
            {
                // Only the specific option enables the list grid. Any other choice disables it.
                if (optMDCodeSelectSpecific.IsChecked == true)
                {
                    gdModifyDataCodeSelectList.IsEnabled = true;
                }
                else
                    gdModifyDataCodeSelectList.IsEnabled = false;

                //Disable the save button while there are no items in the Chosen list.
                if (lvCodeSelectChosen.Items.Count == 0)
                {
                    btnMDCodeSelectSave.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Raises the NGDialogRoutedEvent.
        /// </summary>
        /// <param name="EventSource">The return data and signature of an NGDialog's routed event.</param>
        private void RaiseNGDialogRoutedEvent(NGDialogsRoutedEventSource EventSource)
        {
            // Wraps the dialog type, the action and the result data in the shared routed event and
            // raises it from this control.
            NGDialogsRoutedEventArgs RoutedEventArgs = new NGDialogsRoutedEventArgs();
            RoutedEventArgs.NGDialogReturnObject = EventSource;
            RoutedEventArgs.RoutedEvent = NGDialogsRoutedEvents.NGDialogsRoutedEvent;
            this.RaiseEvent(RoutedEventArgs);
        }

        /// <summary>
        /// Initializes the dialog controls
        /// </summary>
        private void Init()
        {
            ListBoxItem TempLBItem;

            // Each global type gets a new ListBoxItem whose content is its name, placed in exactly
            // one of the two lists.
            foreach (ADFBarcode Type in _Rule.GlobalData.BarcodeTypes.Values)
            {
                TempLBItem = new ListBoxItem();
                TempLBItem.Content = Type.Name;
                // If the rule selects more barcodes than exist globally, every type goes to
                // choose-from. For example, 5 global types and 6 selected put all 5 in choose-from
                // and leave chosen empty.
                if (_Rule.SelectedBarcodes.Count <= _Rule.GlobalData.BarcodeTypes.Count)
                {                    
                    // Membership uses the default equality of List<T>.IndexOf for ADFBarcode.
                    if (_Rule.SelectedBarcodes.IndexOf(Type) >= 0)
                    {
                        lvCodeSelectChosen.Items.Add(TempLBItem);
                    }
                    else
                    {
                        lvCodeSelectChooseFrom.Items.Add(TempLBItem);
                    }
                }
                else
                {
                    lvCodeSelectChooseFrom.Items.Add(TempLBItem);
                }
                TempLBItem = null;
            }

            // If anything was preselected, switch to the specific option and enable the list grid
            // and Remove all; otherwise these controls keep their XAML state.
            if (lvCodeSelectChosen.Items.Count > 0)
            {
                optMDCodeSelectSpecific.IsChecked = true;
                gdModifyDataCodeSelectList.IsEnabled = true;
                btnCodeSelectRemoveAll.IsEnabled = true;
            }

            // Subscribed once the lists are filled and removed on Save or Cancel. Each SetRule
            // call adds one more subscription.
            lvCodeSelectChooseFrom.IsEnabledChanged += new DependencyPropertyChangedEventHandler(lvCodeSelectChooseFrom_IsEnabledChanged);
            AddSortDescriptions();
        }

        private void AddSortDescriptions()
        {
            // Sorts both lists in ascending order by ListBoxItem Content, which is the type name.
            SortDescription TempSD = new SortDescription("Content", ListSortDirection.Ascending);

            // Clearing first keeps repeated calls from stacking duplicate sort descriptions.
            lvCodeSelectChooseFrom.Items.SortDescriptions.Clear();
            lvCodeSelectChosen.Items.SortDescriptions.Clear();
            lvCodeSelectChooseFrom.Items.SortDescriptions.Add(TempSD);
            lvCodeSelectChosen.Items.SortDescriptions.Add(TempSD);
            lvCodeSelectChooseFrom.Items.Refresh();
            lvCodeSelectChosen.Items.Refresh();
        }

        /// <summary>
        /// Passes a rule to this user control
        /// </summary>
        /// <param name="rule"></param>
        public void SetRule(ADFRule rule)
        {
            // Init adds items without clearing the lists, so a second SetRule call adds every type
            // again.
            _Rule = rule;
            Init(); // When passing the rule, initialize this user control.
        }

        private void lvCodeSelectChooseFrom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Enables Add whenever the list holds any items, not only when one is selected.
            if (lvCodeSelectChooseFrom.Items.Count > 0)
            {
                btnCodeSelectAdd.IsEnabled = true;
                return;
            }
            btnCodeSelectAdd.IsEnabled = false;
        }

        private void lvCodeSelectChosen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Remove and Remove all follow whether the chosen list has any items, not whether one
            // is selected.
            if (lvCodeSelectChosen.Items.Count > 0)
            {
                btnCodeSelectRemove.IsEnabled = true;
                btnCodeSelectRemoveAll.IsEnabled = true;
                return;
            }
            btnCodeSelectRemove.IsEnabled = false;
            btnCodeSelectRemoveAll.IsEnabled = false;
        }

        /// <summary>
        /// Any change in the choose-from list's enabled state, on or off, enables Save.
        /// </summary>
        private void lvCodeSelectChooseFrom_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            btnMDCodeSelectSave.IsEnabled = true;
        }
    }
}
