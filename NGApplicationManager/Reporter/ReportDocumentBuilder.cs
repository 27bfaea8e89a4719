/*
 * Turns a ReportModel into a FixedDocument whose size and margins come from the print options.
 * Build fills one PageState with the paper size, the orientation and the margin box, all in units
 * of 96 per inch. It starts the first page and draws the header there, then walks the blocks in
 * order and hands each one to its drawer. Each drawer reads and advances the shared Y cursor.
 * Before drawing, a drawer calls Room or NewPage, and NewPage moves the cursor back to the top
 * margin and clears the barcode count. Content is placed at absolute FixedPage positions, so
 * heights are estimated, not measured.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using NGSolutionGlobals;

namespace NGReporter
{
    /// <summary>
    /// Draws a report's content on FixedDocument pages with the page settings, barcode size and
    /// header of the print options: header and title on the first page, then the blocks top to
    /// bottom, a new page when one is full or holds its number of barcodes.
    /// </summary>
    public static class ReportDocumentBuilder
    {
        /// <summary>
        /// WPF units per inch: a margin in inches is multiplied by this, so the 0.75 inch default
        /// becomes 72 units.
        /// </summary>
        private const double DPI = 96;
        private const double DEFAULT_MARGIN = 0.75;
        private const double ROW_HEIGHT = 18;
        private const double TEXT_LINE_HEIGHT = 18;
        private const double CAPTION_HEIGHT = 18;
        private const double BLOCK_GAP = 12;
        private const double HEADER_IMAGE_HEIGHT = 48;

        /// <summary>
        /// Drawing cursor shared by all drawers. Left, Right, Top and Bottom are absolute
        /// coordinates of the printable box, not margin widths. Y is the next free height, and
        /// Barcodes counts the barcodes on the current page.
        /// </summary>
        private class PageState
        {
            public FixedDocument Document;
            public FixedPage Page;
            public double Width;
            public double Height;
            public double Left;
            public double Top;
            public double Right;
            public double Bottom;
            public double Y;
            public int Barcodes;
        }

        public static FixedDocument Build(ReportModel model, NGPrint options)
        {
            PageState state = new PageState();
            state.Document = new FixedDocument();

            Size paper = PaperSize(options.PageSize);
            // Landscape swaps the sides, so Letter becomes 1056 by 816 units.
            state.Width = options.Landscape ? paper.Height : paper.Width;
            state.Height = options.Landscape ? paper.Width : paper.Height;
            state.Left = ReportDef.MarginInches(options.LeftMargin, ReportDef.MarginType.LEFT, DEFAULT_MARGIN) * DPI;
            // Right is measured from the left edge: on portrait Letter with default margins it is
            // 816 - 72 = 744, leaving 672 units of text width.
            state.Right = state.Width - ReportDef.MarginInches(options.RightMargin, ReportDef.MarginType.RIGHT, DEFAULT_MARGIN) * DPI;
            state.Top = ReportDef.MarginInches(options.TopMargin, ReportDef.MarginType.TOP, DEFAULT_MARGIN) * DPI;
            state.Bottom = state.Height - ReportDef.MarginInches(options.BottomMargin, ReportDef.MarginType.BOTTOM, DEFAULT_MARGIN) * DPI;
            state.Document.DocumentPaginator.PageSize = new Size(state.Width, state.Height);

            // A page must exist before DrawHeader adds children to it; the header appears on the
            // first page only.
            NewPage(state);
            DrawHeader(state, model, options);

            foreach (ReportBlock block in model.Blocks)
            {
                switch (block.Kind)
                {
                    case ReportBlockKind.Text:
                        // The height is estimated before drawing so that Room can break the page
                        // first; Y then advances by the estimate, whatever the wrapped text really
                        // takes.
                        double height = TextHeight(block.Text, state.Right - state.Left);
                        Room(state, height);
                        TextBlock line = AddText(state, block.Text, 12, FontWeights.Normal, state.Left, state.Y, state.Right - state.Left);
                        line.TextWrapping = TextWrapping.Wrap;
                        state.Y += height;
                        break;
                    case ReportBlockKind.Table:
                        DrawTable(state, block);
                        break;
                    case ReportBlockKind.Barcode:
                        DrawBarcode(state, block.Barcode, options, model.BarcodesPerPage);
                        break;
                }
            }

            return state.Document;
        }

        /// <summary>
        /// Paper sizes at 96 per inch
        /// </summary>
        private static Size PaperSize(string pageSize)
        {
            // Any other name, null included, gives Letter; A4 becomes about 793.92 by 1122.24
            // units.
            switch (pageSize)
            {
                case "Legal": return new Size(8.5 * DPI, 14 * DPI);
                case "A4": return new Size(8.27 * DPI, 11.69 * DPI);
                default: return new Size(8.5 * DPI, 11 * DPI);
            }
        }

        /// <summary>
        /// Appends a blank page and points state.Page at it, so every later AddText or shape lands
        /// there.
        /// </summary>
        private static void NewPage(PageState state)
        {
            PageContent content = new PageContent();
            FixedPage page = new FixedPage();
            page.Background = Brushes.White;
            page.Width = state.Width;
            page.Height = state.Height;
            content.Child = page;
            state.Document.Pages.Add(content);

            state.Page = page;
            state.Y = state.Top;
            state.Barcodes = 0;
        }

        /// <summary>
        /// Starts a new page when the height left on this one is less than asked (and the page
        /// already holds something)
        /// </summary>
        private static void Room(PageState state, double height)
        {
            // The Y > Top test stops a block taller than the page from opening empty pages; such a
            // block is drawn past the bottom. Example: Bottom 984 on Letter, Y 970, height 18
            // gives 988 > 984, so a new page starts.
            if (state.Y + height > state.Bottom && state.Y > state.Top)
            {
                NewPage(state);
            }
        }

        private static void DrawHeader(PageState state, ReportModel model, NGPrint options)
        {
            double textWidth = state.Right - state.Left;
            ImageSource headerImage = options.HeaderImage;

            if (headerImage != null)
            {
                Image picture = new Image();
                picture.Source = headerImage;
                picture.Height = HEADER_IMAGE_HEIGHT;
                // Keeps the picture's aspect ratio at 48 units high: a 200 by 100 source is drawn
                // 96 wide. A zero source height gives a square.
                picture.Width = HEADER_IMAGE_HEIGHT * (headerImage.Height > 0 ? headerImage.Width / headerImage.Height : 1);
                FixedPage.SetLeft(picture, state.Right - picture.Width);
                FixedPage.SetTop(picture, state.Y);
                state.Page.Children.Add(picture);
                // The header text narrows by the picture plus a gap so it stops before the
                // right-aligned picture.
                textWidth -= picture.Width + BLOCK_GAP;
            }

            // Remembered so Y can be pushed below the picture when the text lines end higher.
            double top = state.Y;
            if (!string.IsNullOrEmpty(model.ConfigName))
            {
                AddText(state, model.ConfigName, 14, FontWeights.Normal, state.Left, state.Y, textWidth);
                // Fixed steps of 22, 32 and 16 follow the 14, 20 and 10 point sizes. With a config
                // name the text takes 70 units, more than the picture's 48; without it, both take
                // 48.
                state.Y += 22;
            }
            AddText(state, model.Title, 20, FontWeights.Bold, state.Left, state.Y, textWidth);
            state.Y += 32;
            // The build time from the local clock.
            AddText(state, DateTime.Now.ToString("yyyy-MM-dd HH:mm"), 10, FontWeights.Normal, state.Left, state.Y, textWidth);
            state.Y += 16;

            if (headerImage != null)
            {
                state.Y = Math.Max(state.Y, top + HEADER_IMAGE_HEIGHT);
            }

            Line rule = new Line();
            rule.X1 = state.Left;
            rule.X2 = state.Right;
            // The rule sits 4 units below the header, and the 12-unit gap after it sets where the
            // first block begins.
            rule.Y1 = state.Y + 4;
            rule.Y2 = state.Y + 4;
            rule.Stroke = Brushes.Black;
            rule.StrokeThickness = 1;
            state.Page.Children.Add(rule);
            state.Y += BLOCK_GAP;
        }

        private static TextBlock AddText(PageState state, string text, double size, FontWeight weight, double x, double y, double width)
        {
            TextBlock block = new TextBlock();
            block.Text = text;
            block.FontFamily = new FontFamily("Arial");
            block.FontSize = size;
            block.FontWeight = weight;
            // The width stays at least 1 unit, for instance when the header picture leaves no
            // room. Text that doesn't fit is cut with an ellipsis unless the caller turns on
            // wrapping, as Build does for text blocks.
            block.Width = Math.Max(1, width);
            block.TextTrimming = TextTrimming.CharacterEllipsis;
            FixedPage.SetLeft(block, x);
            FixedPage.SetTop(block, y);
            state.Page.Children.Add(block);
            return block;
        }

        /// <summary>
        /// Height of wrapped text, taking 6.5 units for a character of 12 point Arial
        /// </summary>
        private static double TextHeight(string text, double width)
        {
            // Example: a width of 672 gives 103 characters per line, and 250 characters give (250
            // + 102) / 103 = 3 lines, so 54 units. Empty or null text still counts as one line.
            int perLine = Math.Max(1, (int)(width / 6.5));
            int lines = Math.Max(1, ((text ?? string.Empty).Length + perLine - 1) / perLine);
            return lines * TEXT_LINE_HEIGHT;
        }

        private static void DrawTable(PageState state, ReportBlock block)
        {
            // The columns share the width evenly; Max(1) avoids a division by zero when there are
            // no columns.
            double columnWidth = (state.Right - state.Left) / Math.Max(1, block.Columns.Length);

            // Asks for room for the heading row plus one data row, so a heading is never left
            // alone at the foot of a page.
            Room(state, ROW_HEIGHT * 2);
            DrawRow(state, block.Columns, columnWidth, FontWeights.Bold);

            foreach (string[] row in block.Rows)
            {
                // Breaks whenever a row won't fit, with no first-row exception, then repeats the
                // heading row at the top of the new page.
                if (state.Y + ROW_HEIGHT > state.Bottom)
                {
                    NewPage(state);
                    DrawRow(state, block.Columns, columnWidth, FontWeights.Bold);
                }
                DrawRow(state, row, columnWidth, FontWeights.Normal);
            }
            state.Y += BLOCK_GAP;
        }

        private static void DrawRow(PageState state, string[] cells, double columnWidth, FontWeight weight)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                // Six units are held back so neighbouring cells keep a space. A row with fewer
                // cells than columns leaves the last columns blank.
                AddText(state, cells[i], 11, weight, state.Left + i * columnWidth, state.Y, columnWidth - 6);
            }
            state.Y += ROW_HEIGHT;

            // Only bold rows, which are headings, get the thin grey rule just above the next row.
            if (weight == FontWeights.Bold)
            {
                Line rule = new Line();
                rule.X1 = state.Left;
                rule.X2 = state.Right;
                rule.Y1 = state.Y - 1;
                rule.Y2 = state.Y - 1;
                rule.Stroke = Brushes.Gray;
                rule.StrokeThickness = 0.5;
                state.Page.Children.Add(rule);
            }
        }

        /// <summary>
        /// Module size in units and bar height of a linear barcode for the barcode format option
        /// </summary>
        private static void BarcodeSize(string format, bool linear, out double module, out double barHeight)
        {
            // The module is the number of units per bitmap pixel. A linear code takes barHeight as
            // its height, while a 2D code uses its pixel height times the module. Any name other
            // than Small or Large gets the middle size.
            switch (format)
            {
                case "Small":
                    module = linear ? 1.5 : 2;
                    barHeight = 40;
                    break;
                case "Large":
                    module = linear ? 3 : 4;
                    barHeight = 90;
                    break;
                default:
                    module = linear ? 2 : 3;
                    barHeight = 60;
                    break;
            }
        }

        private static void DrawBarcode(PageState state, ReportBarcode barcode, NGPrint options, int perPage)
        {
            // A text the symbology can't hold gives no picture: the barcode is drawn as its
            // caption alone.
            BitmapSource bitmap = Report.CreateBarcodeImage(barcode);
            bool linear = BarcodeEncoder.IsLinear(barcode.Format);

            double module;
            double barHeight;
            BarcodeSize(options.BarcodeFormat, linear, out module, out barHeight);

            // Example: a linear bitmap 120 pixels wide at module 2 is drawn 240 wide and 60 high.
            double width = bitmap == null ? 0 : bitmap.PixelWidth * module;
            double height = bitmap == null ? 0 : linear ? barHeight : bitmap.PixelHeight * module;
            double maxWidth = state.Right - state.Left;
            // A linear code keeps its bar height and only narrows. A 2D code scales both sides:
            // 300 pixels at module 3 gives 900, which on a 672-unit width becomes 672 by 672.
            if (width > maxWidth)
            {
                height = linear ? height : height * maxWidth / width;
                width = maxWidth;
            }

            double captionHeight = string.IsNullOrEmpty(barcode.Caption) ? 0 : CAPTION_HEIGHT;
            // The per-page limit is checked before Room. Every NewPage, including those started by
            // tables or Room, resets the count. Barcodes drawn as a caption alone still count.
            if (perPage > 0 && state.Barcodes == perPage)
            {
                NewPage(state);
            }
            Room(state, height + captionHeight);

            if (bitmap != null)
            {
                Image image = new Image();
                image.Source = bitmap;
                image.Width = width;
                image.Height = height;
                image.Stretch = Stretch.Fill;
                // Nearest-neighbour scaling keeps the module edges sharp when Fill stretches the
                // bitmap.
                RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.NearestNeighbor);
                FixedPage.SetLeft(image, state.Left + (maxWidth - width) / 2);
                FixedPage.SetTop(image, state.Y);
                state.Page.Children.Add(image);
            }
            state.Y += height;

            if (captionHeight > 0)
            {
                // The caption sits 2 units under the bars and is centred across the full text
                // width.
                TextBlock text = AddText(state, barcode.Caption, 11, FontWeights.Normal, state.Left, state.Y + 2, maxWidth);
                text.TextAlignment = TextAlignment.Center;
                state.Y += captionHeight;
            }

            state.Y += BLOCK_GAP;
            // The count goes up after drawing, so a page opened by Room or the limit check already
            // holds this barcode in its count.
            state.Barcodes++;
        }
    }
}
