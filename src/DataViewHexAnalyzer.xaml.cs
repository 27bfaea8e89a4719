/*
 * Shows an integer array as two parallel wrap panels, one cell per value, with hex digits in one
 * panel and a printable character or dot in the other, and lets the user highlight values by
 * clicking or dragging. SetData builds both panels in the same order, so the cell at a given child
 * index in either panel stands for the same array element, and each cell's Tag holds that index.
 * The mouse handlers use the Tag to color the matching cell in both panels, Clear resets every
 * cell to white, and Close raises the dialogs routed event asking the host to close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using NGSolutionGlobals;

namespace NGDialogs
{
    public partial class DataViewHexAnalyzer : UserControl
    {
        /// <summary>
        /// One brush instance is shared by every highlighted cell in both panels.
        /// </summary>
        private Brush _ByteHighlighColorBrush = new SolidColorBrush(Color.FromRgb(0xA2,0xD0,0x44));
        public DataViewHexAnalyzer()
        {
            InitializeComponent();
        }


        public void SetData(int[] data)
        {
            // Both panels are emptied before the null check, so a null array leaves them empty
            // while the size text keeps its previous value.
            this.wpHexValues.Children.Clear();
            this.wpTextValues.Children.Clear();
            if (data != null)
            {
                this.spnSize.Inlines.Clear();
                this.spnSize.Inlines.Add(data.Length.ToString());

                for (int i = 0; i < data.Length; i++)
                {
                    // Hex and text cells are added in the same loop, which keeps the two panels
                    // index-aligned for the highlight and clear handlers.
                    this.wpHexValues.Children.Add(this.CreateHexTag(data[i],i));
                    this.wpTextValues.Children.Add(this.CreateTextTag(data[i], i));
                }
            }
        }
        private Border CreateTextTag(int i, int index)
        {
            Border bd = new Border();
            bd.BorderBrush = Brushes.White;
            bd.Background = Brushes.White;
            bd.BorderThickness = new Thickness(1.0);
            bd.Height = 18.0d;
            bd.Width = 13.0d;
            bd.Tag = index;

            TextBlock tbkText = new TextBlock();
            tbkText.Text = "";
            // Values 0 to 32 and 127 to 255 are shown as a dot; any other value is cast to a char,
            // so 65 shows "A".
            if ((i >= 0 && i <= 32) || (i >= 127 && i <= 255))
            {
                tbkText.Text += "." ;
            }
            else
            {
                tbkText .Text += ((char)i).ToString();
            }


            tbkText.Tag = index;
            tbkText.FontSize = 12.0d;
            tbkText.FontFamily = new FontFamily("Courier New");
            tbkText.Background = Brushes.Transparent;
            tbkText.Margin = new Thickness(1.0, 1.0, 1.0, 1.0);
            tbkText.Focusable = false;
            bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bd.Child = tbkText;
            bd.MouseDown += new MouseButtonEventHandler(hexItem_MouseDown);
            bd.MouseMove += new MouseEventHandler(bd_MouseMove);
            return bd;
        }

        private Border CreateHexTag(int i,int index)
        {
            Border bd = new Border();
            bd.BorderBrush = Brushes.White;
            bd.Background = Brushes.White;
            bd.BorderThickness = new Thickness(1.0);
            bd.Margin = new Thickness(0.0,0.0,1.0,0.0);
            bd.Height = 18.0d;
            bd.Width = 16.0d;
            bd.Tag = index;

            TextBlock tbkText = new TextBlock();
            // X2 gives at least two uppercase hex digits, so 10 shows "0A" and 255 shows "FF".
            tbkText.Text = i.ToString("X2");
            tbkText.Tag = index;
            tbkText.FontSize = 10.0d;
            tbkText.Background = Brushes.Transparent;
            tbkText.Margin = new Thickness(1.0,1.0,1.0,1.0);
            tbkText.Focusable = false;
            bd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            bd.Child = tbkText;
            bd.MouseDown += new MouseButtonEventHandler(hexItem_MouseDown);
            bd.MouseMove += new MouseEventHandler(bd_MouseMove);
            return bd;

        }

        void hexItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            int index=-1;
            
            // Only a Border sender yields an index; for anything else the index stays -1 and
            // nothing is highlighted.
            if (sender.GetType().ToString().EndsWith("Border"))
            {
                index = (int)(sender as Border).Tag;
            }

            // The same index colors both panels, so clicking either the hex or the text cell
            // highlights the pair.
            if (index >= 0 )
            {
                (this.wpHexValues.Children[index] as Border).Background = this._ByteHighlighColorBrush;
                (this.wpTextValues.Children[index] as Border).Background = this._ByteHighlighColorBrush;
            }
        }

        void bd_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging with the left button held highlights each cell the pointer passes over,
            // extending a click into a range.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                int index = -1;

                if (sender.GetType().ToString().EndsWith("Border"))
                {
                    index = (int)(sender as Border).Tag;
                }

                if (index >= 0)
                {
                    (this.wpHexValues.Children[index] as Border).Background = this._ByteHighlighColorBrush;
                    (this.wpTextValues.Children[index] as Border).Background = this._ByteHighlighColorBrush;
                }
            }
        }


        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The dialog type is Unknown and the action is CloseDialog; no return object is
            // passed.
            this.RaiseNGDialogRoutedEvent(new NGDialogsRoutedEventSource(GlobalEnumerations.LoadDialogType.Unknown, GlobalEnumerations.ConfigDialogAction.CloseDialog, null));
        }

        private void RaiseNGDialogRoutedEvent(NGDialogsRoutedEventSource EventSource)
        {
            NGDialogsRoutedEventArgs args = new NGDialogsRoutedEventArgs();
            args.NGDialogReturnObject = EventSource;
            args.RoutedEvent = NGDialogsRoutedEvents.NGDialogsRoutedEvent;
            this.RaiseEvent(args);
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // The loop is bounded by the hex panel's count and relies on the text panel holding
            // the same number of cells.
            for (int i = 0; i < this.wpHexValues.Children.Count; i++)
            {
                    (this.wpHexValues.Children[i] as Border).Background = Brushes.White;
                    (this.wpTextValues.Children[i] as Border).Background = Brushes.White;
            }
        }
    }
}
