/*
 * Lays out a three-column grid: the caption list, a thin line, and a scrolling detail area that
 * stacks the page host above a filler border. Every page sits in the same single-cell grid, and
 * selecting a caption shows the page at that index and collapses the rest, so list index and page
 * index must stay in step, which AddPage keeps by adding both together. The setters adjust margin,
 * column width, filler height and line visibility after construction.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace NGCompositeControls
{
    /// <summary>
    /// A master/detail view: a list of page captions on the left, a vertical line, and the selected
    /// page on the right with a filler below it. Every page stays in the element tree (only the
    /// selected one is visible), so events raised on any page bubble up through this control.
    /// </summary>
    public class NGMasterDetail : UserControl
    {
        #region Private Fields
        private Grid _LayoutRoot = new Grid();
        private ColumnDefinition _LeftColumn = new ColumnDefinition();
        private ListBox _MasterList = new ListBox();
        private Rectangle _VerticalLine = new Rectangle();
        private Grid _PageHost = new Grid();
        private Border _BottomPageFiller = new Border();
        /// <summary>
        /// Same order as the captions in _MasterList; MasterList_SelectionChanged matches them by
        /// index.
        /// </summary>
        private List<UIElement> _Pages = new List<UIElement>();
        #endregion

        public NGMasterDetail()
        {
            this._LeftColumn.Width = new GridLength(160);
            this._LayoutRoot.ColumnDefinitions.Add(this._LeftColumn);
            // The middle column is sized to the line (1 pixel plus 6 on each side, 13 in all), and
            // the page column takes the rest.
            this._LayoutRoot.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            this._LayoutRoot.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            this._MasterList.SelectionChanged += new SelectionChangedEventHandler(MasterList_SelectionChanged);
            Grid.SetColumn(this._MasterList, 0);
            this._LayoutRoot.Children.Add(this._MasterList);

            this._VerticalLine.Width = 1;
            this._VerticalLine.Margin = new Thickness(6, 0, 6, 0);
            this._VerticalLine.Fill = SystemColors.ControlDarkBrush;
            Grid.SetColumn(this._VerticalLine, 1);
            this._LayoutRoot.Children.Add(this._VerticalLine);

            StackPanel detail = new StackPanel();
            detail.Children.Add(this._PageHost);
            // The filler sits below the page inside the scroller, so its height adds to the
            // scrollable extent.
            detail.Children.Add(this._BottomPageFiller);
            ScrollViewer scroller = new ScrollViewer();
            scroller.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            scroller.Content = detail;
            Grid.SetColumn(scroller, 2);
            this._LayoutRoot.Children.Add(scroller);

            this.Content = this._LayoutRoot;
        }

        /// <summary>
        /// Adds a page shown under the caption; the first page added is selected.
        /// </summary>
        public void AddPage(string caption, UIElement page)
        {
            // Collapsed rather than Hidden, so unselected pages take no space in the shared cell.
            page.Visibility = Visibility.Collapsed;
            this._Pages.Add(page);
            this._PageHost.Children.Add(page);
            this._MasterList.Items.Add(caption);

            if (this._MasterList.SelectedIndex < 0)
            {
                // Selecting the first page raises SelectionChanged, which makes it visible; later
                // pages stay collapsed until chosen.
                this._MasterList.SelectedIndex = 0;
            }
        }

        public void SetTopLeftMargin(double top, double left)
        {
            // Thickness takes left, top, right, bottom, so the arguments are swapped into that
            // order.
            this._LayoutRoot.Margin = new Thickness(left, top, 0, 0);
        }

        public void SetLeftColumnWidth(double width)
        {
            this._LeftColumn.Width = new GridLength(width);
        }

        public void SetBottomPageFillerHeight(double height)
        {
            this._BottomPageFiller.Height = height;
        }

        public void SetVerticalLineVisibility(Visibility visibility)
        {
            this._VerticalLine.Visibility = visibility;
        }

        private void MasterList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            for (int i = 0; i < this._Pages.Count; i++)
            {
                // When nothing is selected the index is -1 and every page collapses.
                this._Pages[i].Visibility = (i == this._MasterList.SelectedIndex) ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
