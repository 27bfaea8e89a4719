using System.Globalization;

namespace NGReporter
{
    /// <summary>
    /// Page definitions shared by the report previews: the margin rules the page layout boxes
    /// are checked against. Holds no WPF type, so the rules can be reached without WPF.
    /// </summary>
    public class ReportDef
    {
        /// <summary>
        /// The side of the page a margin belongs to
        /// </summary>
        public enum MarginType
        {
            LEFT,
            RIGHT,
            TOP,
            BOTTOM
        }

        /// <summary>
        /// Largest left or right margin, in inches (a Letter page is 8.5 inches wide)
        /// </summary>
        public const double MAX_SIDE_MARGIN = 3.0;

        /// <summary>
        /// Largest top or bottom margin, in inches (a Letter page is 11 inches high)
        /// </summary>
        public const double MAX_TOP_BOTTOM_MARGIN = 4.0;

        /// <summary>
        /// Checks a margin typed into a page layout box. A number of inches from 0 up to the
        /// largest margin of that side is kept, written plainly ("0.5" for ".50"); anything else
        /// gives back the previous text.
        /// </summary>
        /// <param name="typed">the text in the box</param>
        /// <param name="previous">the text the box held before it was edited</param>
        /// <param name="side">the side of the page</param>
        /// <returns>the text the box keeps</returns>
        public static string ValidateMargins(string typed, string previous, MarginType side)
        {
            double value;

            if (typed == null ||
                !double.TryParse(typed.Trim(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out value))
            {
                return previous;
            }

            double max = (side == MarginType.LEFT || side == MarginType.RIGHT) ? MAX_SIDE_MARGIN : MAX_TOP_BOTTOM_MARGIN;

            if (value < 0 || value > max)
            {
                return previous;
            }

            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The margin in inches that a page layout box holds, or the fallback when the text is
        /// not a valid margin of that side
        /// </summary>
        public static double MarginInches(string text, MarginType side, double fallback)
        {
            string kept = ValidateMargins(text, null, side);

            if (kept == null)
            {
                return fallback;
            }

            return double.Parse(kept, CultureInfo.InvariantCulture);
        }
    }
}
