/*
 * A number box with up and down buttons on a two-column grid. Every change, whether from a button
 * or from text typed into the box, goes through the Value setter. The setter clamps the value to
 * LowerRange..UpperRange, rewrites the box text and raises ValueChanged only when the stored
 * number actually differs. Typed text is taken only on Enter or when the box loses focus; text
 * that doesn't parse is replaced by the current value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace XCodersSpinnerControl
{
    public delegate void ValueChangedEventHandler(object sender, double Value);

    /// <summary>
    /// A number box with up and down buttons. Value stays within LowerRange..UpperRange, the buttons
    /// step it by IncrememtAmount, and ValueChanged is raised whenever Value changes.
    /// </summary>
    public class Spinner : UserControl
    {
        /// <summary>
        /// Has no subscriber until the host adds one, so the Value setter checks it for null before
        /// raising it.
        /// </summary>
        public event ValueChangedEventHandler ValueChanged;

        #region Private Fields
        /// <summary>
        /// The defaults give a range of 0..100, a step of 1 and a start value of 0.
        /// </summary>
        private double _LowerRange = 0;
        private double _UpperRange = 100;
        private double _IncrememtAmount = 1;
        private double _Value = 0;
        private TextBox _ValueBox = new TextBox();
        #endregion

        public Spinner()
        {
            // Column 0 is 80 units wide and holds the text box across both rows; column 1 sizes to
            // the buttons, with up in row 0 and down in row 1.
            Grid layoutRoot = new Grid();
            layoutRoot.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(80) });
            layoutRoot.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            layoutRoot.RowDefinitions.Add(new RowDefinition());
            layoutRoot.RowDefinitions.Add(new RowDefinition());

            this._ValueBox.VerticalContentAlignment = VerticalAlignment.Center;
            // Typed text is committed on losing focus or on Enter, never on each keystroke.
            this._ValueBox.LostFocus += new RoutedEventHandler(ValueBox_LostFocus);
            this._ValueBox.KeyDown += new KeyEventHandler(ValueBox_KeyDown);
            Grid.SetRowSpan(this._ValueBox, 2);
            layoutRoot.Children.Add(this._ValueBox);

            RepeatButton upButton = new RepeatButton() { Content = "\u25B2", FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            // The step goes through Value, so holding the button at 99 with a step of 5 gives 100,
            // and further clicks leave it at 100 without raising ValueChanged.
            upButton.Click += delegate(object sender, RoutedEventArgs e) { this.Value = this._Value + this._IncrememtAmount; };
            Grid.SetColumn(upButton, 1);
            layoutRoot.Children.Add(upButton);

            RepeatButton downButton = new RepeatButton() { Content = "\u25BC", FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            downButton.Click += delegate(object sender, RoutedEventArgs e) { this.Value = this._Value - this._IncrememtAmount; };
            Grid.SetColumn(downButton, 1);
            Grid.SetRow(downButton, 1);
            layoutRoot.Children.Add(downButton);

            this.Content = layoutRoot;
            // Fills the box with the starting value, 0 unless a field default is changed.
            this.ShowValue();
        }

        #region Public Properties
        public double LowerRange
        {
            get { return this._LowerRange; }
            // Changing a bound does not move the current Value; the new bound applies from the
            // next set.
            set { this._LowerRange = value; }
        }

        public double UpperRange
        {
            get { return this._UpperRange; }
            set { this._UpperRange = value; }
        }

        public double IncrememtAmount
        {
            get { return this._IncrememtAmount; }
            set { this._IncrememtAmount = value; }
        }

        /// <summary>
        /// The value, kept within LowerRange..UpperRange.
        /// </summary>
        public double Value
        {
            get { return this._Value; }
            set
            {
                // Clamps below first, then above: with 0..100, 105 becomes Max(105,0)=105 and then
                // Min(105,100)=100. If LowerRange exceeds UpperRange, the result is always
                // UpperRange.
                double newValue = Math.Min(Math.Max(value, this._LowerRange), this._UpperRange);
                // Compared before storing so the event fires only on a real change.
                bool changed = newValue != this._Value;

                this._Value = newValue;
                // Runs even without a change, so typing 150 while Value is already 100 still puts
                // 100 back in the box.
                this.ShowValue();

                if (changed && this.ValueChanged != null)
                {
                    this.ValueChanged(this, newValue);
                }
            }
        }
        #endregion

        private void ShowValue()
        {
            this._ValueBox.Text = this._Value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A typed number becomes the value; anything else brings the value back.
        /// </summary>
        private void TakeTypedValue()
        {
            double typed;
            // Parsed with the current culture and Float style: a sign, a decimal point and an
            // exponent are accepted, but group separators are not.
            if (double.TryParse(this._ValueBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out typed))
            {
                this.Value = typed;
            }
            else
            {
                this.ShowValue();
            }
        }

        private void ValueBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.TakeTypedValue();
        }

        private void ValueBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.TakeTypedValue();
            }
        }
    }
}
