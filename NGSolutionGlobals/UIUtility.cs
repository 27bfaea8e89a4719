using System.Globalization;
using System.Windows.Controls;
using System.Windows.Media;

namespace NGSolutionGlobals
{
    /// <summary>
    /// Small helpers for laying out text in the dialogs.
    /// </summary>
    public static class UIUtility
    {
        /// <summary>
        /// Tells whether the text of a TextBlock is wider than the block may grow (its Width, else
        /// its MaxWidth), measured in the given font, so the block shows it trimmed.
        /// </summary>
        public static bool IsTextTrimmed(TextBlock textBlock, FontFamily fontFamily)
        {
            double limit = double.IsNaN(textBlock.Width) ? textBlock.MaxWidth : textBlock.Width;
            FormattedText formattedText = new FormattedText(textBlock.Text ?? string.Empty, CultureInfo.CurrentCulture,
                textBlock.FlowDirection, new Typeface(fontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
                textBlock.FontSize, Brushes.Black, VisualTreeHelper.GetDpi(textBlock).PixelsPerDip);
            return formattedText.Width > limit;
        }
    }
}
