/*
 * Turns a tree of ParameterGroup and Parameter objects into pages of editor controls in an
 * NGMasterDetail, and remembers each editor so ResetToDefaults can set them all later. Each editor
 * keeps the value it last reported; when its control changes to a different value, ValueChanged
 * raises NGDynamicRoutedEventArgs with the parameter's ID, the new value and the previous one, and
 * the event bubbles up through the page. The parser only reads the Parameter objects and never
 * writes to them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace NGCompositeControls
{
    /// <summary>
    /// Builds an NGMasterDetail from a parameter tree: one page per ParameterGroup (nested groups get
    /// pages of their own) and one editor per Parameter. Each editor raises
    /// MasterDynamicEvents.PrimaryRoutedEvent when its value changes; the parameters themselves are
    /// left to the event's handler.
    /// </summary>
    public class NGDOMParser
    {
        /// <summary>
        /// An editor: the parameter it shows, the element that raises the event, the value it last
        /// reported and how to set its control.
        /// </summary>
        private class ParameterEditor
        {
            public Parameter Parameter;
            public FrameworkElement Element;
            public string Value;
            public Action<string> SetValue;
        }

        /// <summary>
        /// Grows with every editor this instance builds, across DOMParser calls, and is never
        /// cleared, so ResetToDefaults reaches all of them.
        /// </summary>
        private List<ParameterEditor> _Editors = new List<ParameterEditor>();

        public NGDOMParser()
        {
        }

        /// <summary>
        /// Adds a page for every group of items to the master/detail view.
        /// </summary>
        public void DOMParser(List<object> items, ref NGMasterDetail masterDetail)
        {
            foreach (object item in items)
            {
                // Only groups at the top level get pages; a Parameter found there is skipped.
                if (item is ParameterGroup)
                {
                    this.AddGroupPage(item as ParameterGroup, masterDetail);
                }
            }
        }

        /// <summary>
        /// Sets every editor to its parameter's default. Each editor whose value changes raises
        /// PrimaryRoutedEvent, so the reset is saved or undone like any other edit.
        /// </summary>
        public void ResetToDefaults()
        {
            foreach (ParameterEditor editor in this._Editors)
            {
                // SetValue changes the control, whose handler then passes the default through
                // ValueChanged; an editor already at its default raises nothing.
                editor.SetValue(editor.Parameter.DefaultValue);
            }
        }

        private void AddGroupPage(ParameterGroup group, NGMasterDetail masterDetail)
        {
            StackPanel page = new StackPanel();
            // The page is added before its items, so a group's page comes ahead of the pages of
            // its nested groups, in depth-first order.
            masterDetail.AddPage(group.Caption, page);

            foreach (object item in group.Items)
            {
                if (item is Parameter)
                {
                    page.Children.Add(this.CreateEditor(item as Parameter));
                }
                else if (item is ParameterGroup)
                {
                    this.AddGroupPage(item as ParameterGroup, masterDetail);
                }
            }
        }

        private FrameworkElement CreateEditor(Parameter parameter)
        {
            ParameterEditor editor = new ParameterEditor();
            editor.Parameter = parameter;
            editor.Value = parameter.CurrentValue;

            switch (parameter.Type)
            {
                case ParameterType.Boolean:
                {
                    CheckBox checkBox = new CheckBox();
                    checkBox.Content = parameter.Caption;
                    // Initial values are set before the handlers are attached, so building an
                    // editor raises no event.
                    checkBox.IsChecked = IsTrue(parameter.CurrentValue);
                    checkBox.Checked += delegate(object sender, RoutedEventArgs e) { this.ValueChanged(editor, "true"); };
                    checkBox.Unchecked += delegate(object sender, RoutedEventArgs e) { this.ValueChanged(editor, "false"); };
                    // IsTrue ignores case, so a stored "TRUE" shows checked, but the box always
                    // reports lowercase "true" or "false".
                    editor.SetValue = delegate(string value) { checkBox.IsChecked = IsTrue(value); };
                    editor.Element = checkBox;
                    break;
                }
                case ParameterType.Choice:
                {
                    ComboBox comboBox = new ComboBox();
                    comboBox.ItemsSource = parameter.Choices;
                    comboBox.SelectedItem = parameter.CurrentValue;
                    comboBox.SelectionChanged += delegate(object sender, SelectionChangedEventArgs e)
                    {
                        // A change that leaves nothing selected reports nothing.
                        if (comboBox.SelectedItem != null)
                        {
                            this.ValueChanged(editor, comboBox.SelectedItem as string);
                        }
                    };
                    editor.SetValue = delegate(string value) { comboBox.SelectedItem = value; };
                    editor.Element = comboBox;
                    break;
                }
                default:
                {
                    // Text and Integer; an Integer reports only whole numbers within its range
                    TextBox textBox = new TextBox();
                    textBox.Text = parameter.CurrentValue;
                    textBox.TextChanged += delegate(object sender, TextChangedEventArgs e)
                    {
                        int number;
                        // For an Integer, text that does not parse or lies outside
                        // Minimum..Maximum is not reported and the editor keeps its last value;
                        // with a range of 0..255, typing 300 reports nothing, and 007 reports 7
                        // because the parsed number is written back out.
                        if (parameter.Type != ParameterType.Integer)
                        {
                            this.ValueChanged(editor, textBox.Text);
                        }
                        else if (int.TryParse(textBox.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
                            && number >= parameter.Minimum && number <= parameter.Maximum)
                        {
                            this.ValueChanged(editor, number.ToString(CultureInfo.InvariantCulture));
                        }
                    };
                    editor.SetValue = delegate(string value) { textBox.Text = value; };
                    editor.Element = textBox;
                    break;
                }
            }

            this._Editors.Add(editor);

            FrameworkElement row = editor.Element;
            // A checkbox carries its own caption, so only the other editors get a caption above
            // them in a small panel.
            if (parameter.Type != ParameterType.Boolean)
            {
                StackPanel labelled = new StackPanel();
                labelled.Children.Add(new TextBlock() { Text = parameter.Caption, Margin = new Thickness(0, 0, 0, 2) });
                editor.Element.HorizontalAlignment = HorizontalAlignment.Left;
                editor.Element.MinWidth = 180;
                labelled.Children.Add(editor.Element);
                row = labelled;
            }
            row.Margin = new Thickness(0, 0, 0, 8);
            row.ToolTip = parameter.Description;
            return row;
        }

        private void ValueChanged(ParameterEditor editor, string newValue)
        {
            // Compared with the last reported value, not with the parameter, so the same value
            // arriving twice raises one event.
            if (newValue == editor.Value)
            {
                return;
            }

            string previousValue = editor.Value;
            editor.Value = newValue;
            // Raised on the control itself rather than on the labelled panel; a bubbling event
            // passes through the panel and the page on its way up.
            editor.Element.RaiseEvent(new NGDynamicRoutedEventArgs(editor.Parameter.ParamID, newValue, previousValue));
        }

        private static bool IsTrue(string value)
        {
            return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
