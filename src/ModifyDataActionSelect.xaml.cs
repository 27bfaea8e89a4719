/*
 * A WPF user control that lets the user pick an action from a tree of action groups and enter that
 * action's value. SetRule fills the tree's binder from the rule's action library and builds the
 * special-character button map. SetAction switches to edit mode, puts a copy of the edited action
 * into the library and expands its group. Selecting an action in the tree clones it into
 * _CurrentAction and shows the one input control that matches its DataType, preloaded with its
 * current value. From then on, the value handlers write every edit into both the clone and the
 * tree item. The save buttons validate and raise NGDialogsRoutedEvent with a clone of the working
 * action and a ConfigDialogAction code. Cancel raises the event with no action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using NGCompositeControls;
using NGSolutionGlobals;
using NGApplicationManager ;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using XCodersSpinnerControl;
using System.Windows.Data;
namespace NGDialogs
{
    /// <summary>
    /// ModifyDataActionSelect.xaml allows the user to select the protocol action and specify the required inputs
    /// Extends UserControl
    /// </summary>
    public partial class ModifyDataActionSelect : System.Windows.Controls.UserControl
    {
        #region Fields
        public delegate void LoadDialogTitleValueDelegate(string TitleValue);

        /// <summary>
        /// Index of the first child of spMDActionValueForm that DisplayActionSelectValueInput
        /// hides. Children before this index keep their visibility when a new action is shown,
        /// while Restart and the group branch of the tree handler hide all children from index 0.
        /// </summary>
        private const int INPUT_VALUE_CONTROL_INDEX = 2;

        /// <summary>
        /// Set by SetRule. It supplies the action library for the tree and the special keys for
        /// both the button map and the special-character combo box.
        /// </summary>
        private ADFRule _CurrentRule;
        /// <summary>
        /// Working clone of the action selected in the tree. It stays null until an action is
        /// selected, and both save handlers return without raising anything while it is null.
        /// </summary>
        private ADFAction _CurrentAction;
        /// <summary>
        /// Action handed to SetAction. Only its Name is read, by Init and FindAction, to locate its
        /// entry in the library groups.
        /// </summary>
        private ADFAction _Action;
        /// <summary>
        /// True after SetAction. It selects the Edit variants of the save codes, and Save and Add
        /// clears it so later saves from the reset form are reported as new adds.
        /// </summary>
        private bool _IsEdit;

        //Target of a Special Character picked from the map (STRING, FIND or REPLACE)
        private string _SpecialCharacterTarget = string.Empty;

        #endregion

        #region Construction and Initialization

        /// <summary>
        /// Default constructor for ModifyDataActionSelect
        /// </summary>
        public ModifyDataActionSelect()
        {
            InitializeComponent();
            GenerateEventHandlers();
        } //End ModifyDataActionSelect Constructor


        private void CreateBinder()
        {
            // FindResource throws if the key is missing. The two as-casts yield null if the
            // resource holds another type.
            ObjectDataProvider provider = FindResource("ADFActionBINDERS") as ObjectDataProvider;
            ADFActionBINDER binder = provider.ObjectInstance as ADFActionBINDER;

            // Clearing first drops the groups of any rule set earlier, so repeated SetRule calls
            // do not stack groups.
            binder.Clear();

            // The groups added here are the same objects held by the rule's action library.
            // Expansion and IsCurrent marks set during an earlier use would therefore still be on
            // them without the resets below.
            foreach (ADFActionGroup grp in this._CurrentRule.GlobalData.ActionLibrary.ActionGroups.Values)
            {
                grp.IsExpanded = false;

                foreach (ADFAction act in grp.ADFActions)
                {
                    act.IsCurrent = false;
                }

                binder.Add(grp);
            }

            // Built here rather than in the constructor because the map reads _CurrentRule, which
            // is only known once SetRule runs.
            InitSpecialCharactersMap();
        } //End CreateBinder

        private void GenerateEventHandlers()
        {
            this.Loaded += new System.Windows.RoutedEventHandler(ActionSelectActionsTree_Loaded);
        }
        #endregion

        #region Action Value Initialize Methods

        /// <summary>
        /// Goes through the action's special characters and adds them to the map.
        /// </summary>
        private void InitSpecialCharactersMap()
        {
            // Cleared so that calling SetRule again replaces the buttons instead of appending a
            // second set.
            this.spSpecialCharacters.Children.Clear();

            Button cbtn;

            foreach (ADFActionValue value in _CurrentRule.GlobalData.SpecialKeys)
            {
                cbtn = new Button();
                cbtn.Width = 180;
                // The caption shows the key's hex code followed by its caption text, and the
                // tooltip carries the longer description.
                cbtn.Content = value.AsciiCodeHex.ToString() + " " + value.Caption;
                cbtn.ToolTip = value.Description;
                // The Tag carries the ADFActionValue so btnKey_Click can read the character back
                // from the clicked button.
                cbtn.Tag = value;
                cbtn.Click += new System.Windows.RoutedEventHandler(btnKey_Click);
                cbtn.Style = FindResource("ADFActionSpecialCharKey") as System.Windows.Style;
                spSpecialCharacters.Children.Add(cbtn);

                cbtn = null;
            }
        }

        private void btnKey_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reads back the value stored in the button's Tag. A null value skips the insert but
            // still closes the map.
            ADFActionValue value = (sender as System.Windows.Controls.Button).Tag as ADFActionValue;

            if (value != null)
            {
                char[] chrData = new char[1];

                chrData[0] = (char)value.Value;

                // Routing by target: "STRING" goes to the single-string box and "FIND" to the
                // primary box. Anything else, including "REPLACE" and an empty target, goes to the
                // secondary box.
                if (_SpecialCharacterTarget.Equals("STRING"))
                {
                    this.stbMDActionValue.InsertSpecialChracter(chrData[0], value.Caption, value.Description);
                   
                    // Focus returns to the box that just received the character so typing can
                    // continue there.
                    Keyboard.Focus(this.stbMDActionValue);
                }
                else if (_SpecialCharacterTarget.Equals("FIND"))
                {
                    this.stbMDActionValuePrimary.InsertSpecialChracter(chrData[0], value.Caption, value.Description);
                    
                    Keyboard.Focus(this.stbMDActionValuePrimary);
                }
                else
                {
                    this.stbMDActionValueSecondary.InsertSpecialChracter(chrData[0], value.Caption, value.Description);
                    
                    Keyboard.Focus(this.stbMDActionValueSecondary);
                }
            }

          
            // The map is hidden after every key click, so each pick needs the map to be opened
            // again.
            this.bdSpecialCharacters.Visibility = Visibility.Hidden; 
        }

        private void SetStringTextValue(ref System.Windows.Controls.TextBox TextFeild, string StringToInsert)
        {
            // Inserts StringToInsert at the caret. Example: text "abcd" with the caret at 2 and
            // "X" to insert gives "ab" + "X" + "cd" = "abXcd". An empty box simply takes the
            // inserted string.
            if (TextFeild.Text.Length > 0)
            {
                TextFeild.Text = TextFeild.Text.Substring(0, TextFeild.CaretIndex) +
                StringToInsert +
                TextFeild.Text.Substring(TextFeild.CaretIndex, TextFeild.Text.Length - TextFeild.CaretIndex);
            }
            else
                TextFeild.Text = StringToInsert;

        }

        /// <summary>
        /// Sets the starting values for the ADFActionValue String-Pair.
        /// </summary>
        private void InitStringPair()
        {
            spStringPair.Visibility = System.Windows.Visibility.Visible; 

            string str1, str2; 

            // The bool result decides between showing the stored pair and blanking both boxes.
            // Blanking keeps the previous action's text from staying in the boxes.
            if (_CurrentAction.GetCurrentValueAsObject(out str1, out str2))
            {
                stbMDActionValuePrimary.RawData = str1; 
                stbMDActionValueSecondary.RawData = str2; 
            }
            else
            {
                stbMDActionValuePrimary.RawData = "";
                stbMDActionValueSecondary.RawData = ""; 
            } 
        } // End InitStringPair

        /// <summary>
        /// Sets the starting values for the ADFActionValue ComboBox.
        /// </summary>
        private void InitComboBox()
        {
            // Placeholder passed by ref. It is only used as the selection when
            // GetCurrentValueAsObject returns true.
            ADFActionValue value = new ADFActionValue(0, "blank");
            // Read before the list is re-bound: re-binding drops the previous action's selection,
            // and that SelectionChanged stores "no value" into this action.
            bool HasValue = _CurrentAction.GetCurrentValueAsObject(ref value);

            cbmMDActionValue.Visibility = System.Windows.Visibility.Visible; 

            Binding bind = new Binding();
            // The list shows the values of the action's ActionValues collection, bound one-way, so
            // the combo box never writes back to that collection.
            bind.Source = _CurrentAction.ActionValues.Values;
            bind.Mode = BindingMode.OneWay;
            cbmMDActionValue.SetBinding(ComboBox.ItemsSourceProperty, bind);

            // With no stored value the combo box keeps whatever selection the re-binding left.
            if (HasValue)
            {
                cbmMDActionValue.SelectedItem = value;
            } 

            bind = null; 
        } //End InitComboBox

        /// <summary>
        /// Sets the starting value for the ADFKeyCode ComboBox.
        /// </summary>
        private void InitKeyCodeList()
        {
            // Placeholder key passed by ref. It is used only when the action reports a stored key
            // code.
            ADFKeyCode key = new ADFKeyCode("", 0, 0, 0, "", 0);
            // Read before the list is re-bound, as in InitComboBox.
            bool HasValue = _CurrentAction.GetCurrentValueAsObject(ref key);

            cbmMDActionValueKeyCodeList.Visibility = System.Windows.Visibility.Visible; 

            Binding bind = new Binding();
            // Binds to the values of the action's KeyCodeList, one-way, as InitComboBox does for
            // ActionValues.
            bind.Source = _CurrentAction.KeyCodeList.Values;
            bind.Mode = BindingMode.OneWay;
            cbmMDActionValueKeyCodeList.SetBinding(ComboBox.ItemsSourceProperty, bind);

            if (HasValue)
            {
                cbmMDActionValueKeyCodeList.SelectedItem = key;
            } 

            bind = null; 
        } // End InitKeyCodeList

        /// <summary>
        /// Sets the starting value for the ADFActionValue List Box.
        /// </summary>
        private void InitListBox()
        {
            lstMDActionValue.Visibility = System.Windows.Visibility.Visible; 

            Binding bind = new Binding();
            bind.Source = _CurrentAction.ActionValues;
            bind.Mode = BindingMode.OneWay;
            lstMDActionValue.SetBinding(ListBox.ItemsSourceProperty, bind);
            lstMDActionValue.SelectedItem = _CurrentAction.CurrentValue.ToString(); ;

            bind = null;
        }

        private void InitSpinner()
        {
            spnMDActionValue.Visibility = System.Windows.Visibility.Visible;
            // The spinner's range and step come straight from the action's Min, Max and Stepper.
            spnMDActionValue.LowerRange = _CurrentAction.Min;
            spnMDActionValue.UpperRange = _CurrentAction.Max;
            spnMDActionValue.IncrememtAmount = _CurrentAction.Stepper;

            tbkInlineHelp.Visibility = Visibility.Visible;
            // The inline help text shows the action's Measurement beside the spinner.
            tbkInlineHelp.Text = _CurrentAction.Measurement;

            int nValue;
            // The bool result is ignored. Because the parameter is out, nValue is always assigned,
            // so the spinner shows whatever the method assigns even when no value is stored.
            _CurrentAction.GetCurrentValueAsObject(out nValue);

            spnMDActionValue.Value = nValue;
        }


        /// <summary>
        /// Reset the dialog for a new Action.
        /// </summary>
        private void Restart()
        {
            // Refresh re-reads the tree's items so values written into tree items by the handlers
            // are picked up before the form is reset.
            treeAction.Items.Refresh();

            // Every child from index 0 is hidden, unlike DisplayActionSelectValueInput, which
            // starts at INPUT_VALUE_CONTROL_INDEX.
            for (int i = 0; i < this.spMDActionValueForm.Children.Count; i++)
            {
                this.spMDActionValueForm.Children[i].Visibility = System.Windows.Visibility.Hidden;
            }

            // Restart leaves _CurrentAction and the tree selection as they were. Only the input
            // controls, the two save buttons and the no-action label change.
            btnMDActionSelectDialogSaveAndClose.IsEnabled = false;
            btnMDActionSelectDialogSaveAndAdd.IsEnabled = false;
            tbkNoActionLabel.Visibility = Visibility.Visible;
        } // End Restart

        #endregion

        #region Event Handlers




        private void ActionSelectActionsTree_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            
        }

        private void treeAction_SelectedItemChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            string thisType = String.Empty;
            // Any open special-character map is closed on each selection change, so a pick cannot
            // land in the previous action's box.
            this.bdSpecialCharacters.Visibility = Visibility.Hidden;

            if (treeAction.SelectedItem != null)
            {
                // GetType().ToString() gives the full name of the runtime type. Only an exact
                // ADFAction matches, and a group or a derived type takes the else branch.
                thisType = treeAction.SelectedItem.GetType().ToString();

                if (thisType == "NGSolutionGlobals.ADFAction")
                {
                    // The clone becomes the working copy. The value handlers then write every
                    // change into both this clone and the selected tree item.
                    _CurrentAction = ((NGSolutionGlobals.ADFAction)treeAction.SelectedItem).Clone();
                    this.tbkNoActionLabel.Visibility = Visibility.Hidden;
                    this.tbkMDActionValueLabel.Visibility = Visibility.Visible;
                    btnMDActionSelectDialogSaveAndClose.IsEnabled = true;
                    btnMDActionSelectDialogSaveAndAdd.IsEnabled = true;
                    DisplayActionSelectValueInput();
                }
                else
                {
                    // A group was selected. The input controls are hidden and saving is disabled,
                    // while _CurrentAction keeps the last action that was chosen.
                    for (int i = 0; i < this.spMDActionValueForm.Children.Count; i++ )
                    {
                        this.spMDActionValueForm.Children[i].Visibility = System.Windows.Visibility.Hidden; 
                    }
                    btnMDActionSelectDialogSaveAndClose.IsEnabled = false;
                    btnMDActionSelectDialogSaveAndAdd.IsEnabled = false;

                    this.tbkNoActionLabel.Visibility = Visibility.Visible;
                }

            }
        }

        #endregion

        #region Display Action Method


        private void DisplayActionSelectValueInput()
        {
            // Guard for a call made before any action has been selected.
            if (_CurrentAction == null)
            {
                return;
            }

            tbkMDActionValueLabel.Text = _CurrentAction.OptionTitle;

            for (int i = INPUT_VALUE_CONTROL_INDEX; i < this.spMDActionValueForm.Children.Count; i++)
            {
                this.spMDActionValueForm.Children[i].Visibility = System.Windows.Visibility.Hidden;
            }

            // Matching is exact and case-sensitive. A DataType outside these six strings leaves
            // every input control hidden and shows only the label.
            switch (_CurrentAction.DataType)
            {
                case "CHAR":
                    InitTextBoxForChar();
                    break; 
                case "STRING":
                    InitTextBoxForString();
                    break;
                case "STRING-PAIR":
                    InitStringPair();
                    break;
                case "ENUM":
                    InitComboBox();
                    break;
                case "KEYCODE":
                    InitKeyCodeList();
                    break;
                case "RANGE":
                    InitSpinner();
                    break;
                default:
                    break;
            }

        }

        private void InitTextBoxForString()
        {
            // The single-string input is shown and then preloaded with the stored string, or
            // blanked when none is stored.
            spnString.Visibility = System.Windows.Visibility.Visible; 

            string str1; 

            if (this._CurrentAction.GetCurrentValueAsObject(out str1))
            {
                this.stbMDActionValue.RawData = str1 ; 
             
            }
            else
            {
                this.stbMDActionValue.RawData = "";
            } 
        } //End InitTextBoxForString

        private void InitTextBoxForChar()
        {
            spnChar.Visibility = System.Windows.Visibility.Visible;

            // Binds and preselects the special-character combo box before the char value is read,
            // so the index search below runs over a filled list.
            InitSpecialCharacters(); 

            string str1; 

            if (!this._CurrentAction.GetCurrentValueAsObject(out str1))
            {
                str1 = "";
            }

            // The first character decides the mode. Example: a stored "A" is code 65, so it is
            // shown in the text box with rdChar checked, while a stored tab is code 9, which is 32
            // or below, so rdSpecial is checked and the combo box is searched for the key with
            // Value 9.
            if (str1.ToCharArray().Length > 0)
            {
                int value = str1.ToCharArray()[0];

                this.tbxMDActionValue.Text = "";

                if (value >= 0 && value <= 32)
                {
                    this.rdSpecial.IsChecked = true;
                    this.cbmMDActionValueSpecialCharacters.IsEnabled = true;

                    // Linear search by the key's Value. If no key matches, the selection made by
                    // InitSpecialCharacters stays.
                    for (int i = 0; i < cbmMDActionValueSpecialCharacters.Items.Count; i++)
                    {
                        if ((cbmMDActionValueSpecialCharacters.Items[i] as ADFActionValue).Value == value)
                        {
                            cbmMDActionValueSpecialCharacters.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else
                {
                    this.rdChar.IsChecked = true;
                    this.tbxMDActionValue.Text = str1;
                }
            }
            else
            {
                // No stored character: the form starts in plain-character mode with an empty box.
                this.rdChar.IsChecked = true;
                this.tbxMDActionValue.Text = "";
            }
        } //End InitTextBoxForChar

        private void InitSpecialCharacters()
        {
            ADFActionValue value = new ADFActionValue(0, "blank");

            this.cbmMDActionValueSpecialCharacters.Visibility = System.Windows.Visibility.Visible;

            Binding bind = new Binding();
            // The list is the rule's SpecialKeys, the same collection used for the button map.
            bind.Source = _CurrentRule.GlobalData.SpecialKeys;
            bind.Mode = BindingMode.OneWay;
            cbmMDActionValueSpecialCharacters.SetBinding(ComboBox.ItemsSourceProperty, bind);

            // The stored value, if any, becomes the combo box selection.
            if (_CurrentAction.GetCurrentValueAsObject(ref value))
            {
                cbmMDActionValueSpecialCharacters.SelectedItem = value;
            }

            bind = null;
        } //End InitSpecialCharacters

        #endregion

        #region Validation Methods

        /// <summary>
        /// Returns whether or not the specified ADFAction is valid.  If the Action's
        /// value is null or an empty string, then the Action will not be valid.
        /// </summary>
        /// <returns>Returns <see langword="true"/> if the Action is valid, 
        /// returns <see langword="false"/> if the Action is not valid</returns>
        private bool IsValidInput()
        {
            // A CHAR action fails if its CurrentValue is -1, or if plain-character mode is on and
            // the box holds only whitespace. Example: rdChar checked with text "  " trims to ""
            // and shows the CHAR error.
            if (_CurrentAction.DataType.ToUpper() == "CHAR")
            {
                if (_CurrentAction.CurrentValue == -1 || (this.rdChar.IsChecked == true && this.tbxMDActionValue.Text.Trim() == ""))
                {
                    ShowCharValidationError();
                    return false;
                } //end if
            } //end if

            // Unlike the switch in DisplayActionSelectValueInput, these type checks compare
            // upper-cased text.
            if ((_CurrentAction.DataType.ToUpper() == "STRING") ||
                (_CurrentAction.DataType.ToUpper() == "STRING-PAIR"))
            {
                // Only the first string is checked, so a STRING-PAIR passes with an empty second
                // string. Every other DataType is always valid.
                if (_CurrentAction.String1WithEscape.Trim() == string.Empty)
                {
                    ShowStringValidationError();
                    return false;
                } //end if
            } //end if

            return true;
        } //End IsValidInput



        private void ShowStringValidationError()
        {
            MessageDialog StringDialogError = new MessageDialog();
            // Shows the MT116_NoSelection message with "STRING" as its argument.
            StringDialogError.SetMessageDialogType(NGSolutionGlobals.GlobalEnumerations.MessageDialogType.MT116_NoSelection, "STRING");
            // The dialog is owned by the application's main window as returned by the application
            // manager.
            StringDialogError.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            // ShowDialog is modal, so the save handler resumes only after the user closes the
            // message, and then returns false.
            StringDialogError.ShowDialog();

            StringDialogError = null;
        } //End ShowStringValidationError

        private void ShowCharValidationError()
        {

            MessageDialog CharDialogError = new MessageDialog();
            // Same message type as the string error, with "CHAR" as its argument.
            CharDialogError.SetMessageDialogType(NGSolutionGlobals.GlobalEnumerations.MessageDialogType.MT116_NoSelection, "CHAR");
            CharDialogError.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            CharDialogError.ShowDialog();
  
            CharDialogError = null;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Wraps the source in NGDialogsRoutedEventArgs and raises NGDialogsRoutedEvent on this
        /// control. Handlers registered for that event receive the LoadDialogType, the
        /// ConfigDialogAction and the action payload.
        /// </summary>
        private void RaiseNGDialogRoutedEvent(NGDialogsRoutedEventSource EventSource)
        {
            NGDialogsRoutedEventArgs args = new NGDialogsRoutedEventArgs();
            args.NGDialogReturnObject = EventSource;
            args.RoutedEvent = NGDialogsRoutedEvents.NGDialogsRoutedEvent;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Initializes the Action Library tree to the current ADFAction's ActionGroup and action.
        /// </summary>
        private void Init()
        {

            int i;

            // The foreach casts every tree item to ADFActionGroup, so the tree must already hold
            // its groups when SetAction calls this.
            foreach (ADFActionGroup actiongroup in treeAction.Items)
            {
                // Every entry in the group whose Name equals the edited action's name is replaced,
                // not only the first.
                for (i = 0; i < actiongroup.ADFActions.Count; i++)
                {
                    if (actiongroup.ADFActions[i].Name.Equals(_Action.Name))
                    {
                        // A copy of the edited action goes into the shared library, so the value
                        // handlers' writes to the tree item leave the rule's own action as it was
                        // until Save hands out the working copy.
                        actiongroup.ADFActions[i] = _Action.Clone();
                    }
                }

                // The scan stops at the first group that contains the action. Later groups are
                // neither searched nor expanded.
                if (FindAction(actiongroup))
                {
                    actiongroup.IsExpanded = true;
                    break;
                }
            } //next actiongroup
        } //End Init

        /// <summary>
        /// Finds the instance of the Action version that will remain in the management 
        /// system after all edits have been black-boarded.
        /// </summary>
        /// <param name="actiongroup">ActionGroup to search for the Action</param>
        /// <returns>True if the action was found (it is then marked IsCurrent), otherwise false</returns>
        private bool FindAction(ADFActionGroup actiongroup)
        {
            // Names are compared with string.Equals, which is ordinal and case-sensitive.
            for (int i = 0; i < actiongroup.ADFActions.Count; i++)
            {
                if (actiongroup.ADFActions[i].Name.Equals(_Action.Name))
                {
                    // IsCurrent is set here on the library entry itself, whatever Clone carried
                    // over from the action passed to SetAction.
                    actiongroup.ADFActions[i].IsCurrent = true;
                    return true;
                }
            }
            
            return false; 
        }

        #endregion

        #region Value Change Events

        private void tbxMDActionValue_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
             // The text is written to the working clone and the selected tree item, and the
             // tooltip then shows the tree item's escaped form of the string.
             if (_CurrentAction != null)
            {
                _CurrentAction.SetCurrentValue((sender as System.Windows.Controls.TextBox).Text);
                (treeAction.SelectedItem as ADFAction).SetCurrentValue((sender as System.Windows.Controls.TextBox).Text);
                (sender as System.Windows.Controls.TextBox).ToolTip = (treeAction.SelectedItem as ADFAction).String1WithEscape;
            }
        }

        private void stbMDActionValue_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
             if (_CurrentAction != null)
            {
                // RawData is stored rather than Text, and the tooltip shows the escaped form of
                // the stored string.
                _CurrentAction.SetCurrentValue(stbMDActionValue.RawData);
                (treeAction.SelectedItem as ADFAction).SetCurrentValue(stbMDActionValue.RawData);
                stbMDActionValue.ToolTip = (treeAction.SelectedItem as ADFAction).String1WithEscape;
            } 
        }

        private void stbMDActionValuePrimary_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (_CurrentAction != null)
            {
                // Both boxes are stored together through the two-argument SetCurrentValue, so an
                // edit to either box saves the whole pair. This tooltip shows the first string.
                _CurrentAction.SetCurrentValue(stbMDActionValuePrimary.RawData, stbMDActionValueSecondary.RawData);
                (treeAction.SelectedItem as ADFAction).SetCurrentValue(stbMDActionValuePrimary.RawData, stbMDActionValueSecondary.RawData);
                stbMDActionValuePrimary.ToolTip = (treeAction.SelectedItem as ADFAction).String1WithEscape; 
            }
        }

        private void stbMDActionValueSecondary_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (_CurrentAction != null)
            {
                // Same pair store as the primary handler, but this tooltip shows the second
                // string's escaped form.
                _CurrentAction.SetCurrentValue(stbMDActionValuePrimary.RawData, stbMDActionValueSecondary.RawData);
                (treeAction.SelectedItem as ADFAction).SetCurrentValue(stbMDActionValuePrimary.RawData, stbMDActionValueSecondary.RawData);
                stbMDActionValueSecondary.ToolTip = (treeAction.SelectedItem as ADFAction).String2WithEscape;
            } 
        }

        private void spnMDActionValue_Changed(object sender, double Value)
        {
            if (_CurrentAction != null)
            {
                // The spinner's double is cast to int, which truncates toward zero. Example: 3.7
                // is stored as 3.
                _CurrentAction.SetCurrentValue((int)spnMDActionValue.Value);
                (treeAction.SelectedItem as ADFAction).SetCurrentValue((int)spnMDActionValue.Value);
            } 
        }

        private void cbmMDActionValue_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_CurrentAction != null)
            {
                // The selection is stored as an ADFActionValue, and a null selection is passed
                // through as null.
                _CurrentAction.SetCurrentValue((sender as System.Windows.Controls.ComboBox).SelectedItem as ADFActionValue);
                (treeAction.SelectedItem as ADFAction).SetCurrentValue((sender as System.Windows.Controls.ComboBox).SelectedItem as ADFActionValue);
            }
        }

        private void cbmMDActionValueKeyCodeList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Stores the selected key code in the clone and in the tree item. A null selection is
            // passed through as null.
            _CurrentAction.SetCurrentValue((sender as System.Windows.Controls.ComboBox).SelectedItem as ADFKeyCode);
            (treeAction.SelectedItem as ADFAction).SetCurrentValue((sender as System.Windows.Controls.ComboBox).SelectedItem as ADFKeyCode);
        }

        private void cbmMDActionValueSpecialCharacters_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Stores the chosen special key in both copies, then shows its description as the
            // tooltip.
            _CurrentAction.SetCurrentValue((sender as System.Windows.Controls.ComboBox).SelectedItem as ADFActionValue);
            (treeAction.SelectedItem as ADFAction).SetCurrentValue((sender as System.Windows.Controls.ComboBox).SelectedItem as ADFActionValue);
            // The selection is empty when the list is rebound to another rule's special keys.
            (sender as System.Windows.Controls.ComboBox).ToolTip = ((sender as System.Windows.Controls.ComboBox).SelectedItem as ADFActionValue)?.Description;
        }

        private void lstMDActionValue_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Stores the list box's selected ADFActionValue in both the clone and the tree item.
            _CurrentAction.SetCurrentValue((sender as System.Windows.Controls.ListBox).SelectedItem as ADFActionValue);
            (treeAction.SelectedItem as ADFAction).SetCurrentValue((sender as System.Windows.Controls.ListBox).SelectedItem as ADFActionValue);
        }

        private void rdChar_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The IsLoaded check ignores Checked events raised while the control is still being
            // built, before any action exists.
            if (this.IsLoaded)
            {
                this.tbxMDActionValue.IsEnabled = true;
                this.cbmMDActionValueSpecialCharacters.IsEnabled = false;
                // Switching to plain-character mode stores the box's current text, dropping any
                // special key chosen before.
                _CurrentAction.SetCurrentValue(tbxMDActionValue.Text);
                (treeAction.SelectedItem as ADFAction).SetCurrentValue(tbxMDActionValue.Text);
            }
        }

        private void rdSpecial_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.IsLoaded)
            {
                this.tbxMDActionValue.IsEnabled = false;
                this.cbmMDActionValueSpecialCharacters.IsEnabled = true;

                // The existing combo box selection is kept. With nothing selected, the first
                // special key is selected and stored.
                if (this.cbmMDActionValueSpecialCharacters.Items.Count > 0 && this.cbmMDActionValueSpecialCharacters.SelectedItem != null)
                {
                    _CurrentAction.SetCurrentValue(cbmMDActionValueSpecialCharacters.SelectedItem as ADFActionValue);
                }
                else
                {
                    this.cbmMDActionValueSpecialCharacters.SelectedIndex = 0; 
                    _CurrentAction.SetCurrentValue(cbmMDActionValueSpecialCharacters.SelectedItem as ADFActionValue);
                }
            }
        }
        #endregion

        #region Public Methods (Setup and Init)

        /// <summary>
        /// Edit mode: the action is marked current and Init puts a copy of it into the library
        /// groups and expands its group. Init neither selects the tree item nor sets
        /// _CurrentAction, so saving waits for a tree selection.
        /// </summary>
        public void SetAction(ADFAction action)
        {
            _IsEdit = true;
            action.IsCurrent = true;
            _Action = action;
            Init();
        }

        /// <summary>
        /// Calling SetRule after SetAction would reset the library groups' IsExpanded flags and
        /// their actions' IsCurrent flags, undoing the marks Init set.
        /// </summary>
        public void SetRule(ADFRule rule)
        {
            _CurrentRule = rule;
            CreateBinder();
        }


        #endregion 

        #region Special Characters Handlers

        private void btnFindSpecial_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each of the three special buttons toggles the map. If the map is already open, any
            // of them closes it and clears the target. Example: with the map opened by FIND,
            // clicking the REPLACE button closes it instead of retargeting it.
            if (bdSpecialCharacters.Visibility == System.Windows.Visibility.Visible)
            {
                bdSpecialCharacters.Visibility = System.Windows.Visibility.Hidden;
                _SpecialCharacterTarget = "";
            }
            else
            {
                bdSpecialCharacters.Visibility = System.Windows.Visibility.Visible;
                _SpecialCharacterTarget = "FIND";

            }
        }

        private void btnReplaceSpecial_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (bdSpecialCharacters.Visibility == System.Windows.Visibility.Visible)
            {
                bdSpecialCharacters.Visibility = System.Windows.Visibility.Hidden;
                _SpecialCharacterTarget = "";
            }
            else
            {
                bdSpecialCharacters.Visibility = System.Windows.Visibility.Visible;
                _SpecialCharacterTarget = "REPLACE";

            }
        }

        private void btnStringSpecial_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (bdSpecialCharacters.Visibility == System.Windows.Visibility.Visible)
            {
                bdSpecialCharacters.Visibility = System.Windows.Visibility.Hidden;
                _SpecialCharacterTarget = "";
            }
            else
            {
                bdSpecialCharacters.Visibility = System.Windows.Visibility.Visible;
                _SpecialCharacterTarget = "STRING";

            }
        }

      

        /// <summary>
        /// Mouse-downs on the surrounding layout only hide the map. _SpecialCharacterTarget keeps
        /// its last value until one of the special buttons sets it again.
        /// </summary>
        private void gdLayoutRoot_Click(object sender, MouseButtonEventArgs e)
        {
            this.bdSpecialCharacters.Visibility = Visibility.Hidden; 
        }

        private void spMDActionSelectListCol_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.bdSpecialCharacters.Visibility = Visibility.Hidden; 
        }

        private void spMDActionSelectValueCol_Click(object sender, MouseButtonEventArgs e)
        {
            this.bdSpecialCharacters.Visibility = Visibility.Hidden; 
        }

        private void gdMDActionSelectFormRow_Click(object sender, MouseButtonEventArgs e)
        {
            this.bdSpecialCharacters.Visibility = Visibility.Hidden; 
        }

        private void ActionSelectValueInputGird_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.bdSpecialCharacters.Visibility = Visibility.Hidden; 
        }

        private void btnCloseSpecialKeys_Click(object sender, RoutedEventArgs e)
        {
            bdSpecialCharacters.Visibility = Visibility.Hidden; 
        }

        #endregion

        #region BUTTON CLICKS

        #region btnMDActionSelectDialogCancel_Click Event Handler
        /// <summary>
        /// User has Clicked the Cancel Button - Close the Dialog Form - Sends a Cancel NGDialogsRoutedEvent
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Events of the EventArg</param>
        private void btnMDActionSelectDialogCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            // Cancel skips validation and sends a null action.
            RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(NGSolutionGlobals.GlobalEnumerations.LoadDialogType.ModifyDataActionSelect,
                                                                    GlobalEnumerations.ConfigDialogAction.Cancel,
                                                                    null)); 
        }
        #endregion

        #region btnMDActionSelectDialogSaveAndClose_Click Event Handler
        /// <summary>
        /// User has Clicked the Save and Close Button - Send the Action to the Tab and close the form.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Events of the EventArg</param>
        private void btnMDActionSelectDialogSaveAndClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_CurrentAction == null)
                return;

            // A failed check has already shown its modal message, so the handler just stops.
            if (!IsValidInput())
                return;

            // _IsEdit is left unchanged here, unlike in Save and Add.
            if (_IsEdit)
            {
                // The payload is a clone of the working action, not _CurrentAction itself.
                RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.ModifyDataActionSelect,
                                                                        GlobalEnumerations.ConfigDialogAction.SaveAndCloseEdit,
                                                                            _CurrentAction.Clone()));
            }
            else
            {
                RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.ModifyDataActionSelect,
                                                                    GlobalEnumerations.ConfigDialogAction.SaveAndClose,
                                                                        _CurrentAction.Clone()));
            }

            return;
            
        }
        #endregion

        #region btnMDActionSelectDialogSaveAndAdd_Click Event Handler
        /// <summary>
        /// User has Clicked the Save and Add Button - Send the Action to the Tab and reset the form for a new Action.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Events of the EventArg</param>
        private void btnMDActionSelectDialogSaveAndAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The map is hidden before the checks, so it closes even when saving fails.
            this.bdSpecialCharacters.Visibility = Visibility.Hidden;

            if (_CurrentAction == null)
                return;

            if (!IsValidInput())
                return;

            if (_IsEdit)
            {
                // Cleared before the event is raised, so any later save from the reset form uses
                // the non-edit codes.
                _IsEdit = false;
                RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.ModifyDataActionSelect,
                                                                        GlobalEnumerations.ConfigDialogAction.SaveAndAddEdit,
                                                                            _CurrentAction.Clone()));
            }
            else
            {
                RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.ModifyDataActionSelect,
                                                                            GlobalEnumerations.ConfigDialogAction.SaveAndAdd,
                                                                                _CurrentAction.Clone()));
            }

         
            // The form is reset only after a valid save. A failed check returns before this point
            // and leaves the form as it was.
            Restart();
        }
        #endregion

        #endregion

    } //End ModifyDataActionSelect Class
} //End NGDialogs Namespace
