/*
 * Turns a report model into CSV or RTF text and saves it to a file. Both writers walk the model's
 * blocks in order and handle text, table and barcode blocks. The CSV writer puts each block on
 * lines of its own; the RTF writer lays tables out as evenly split rows, draws each barcode as a
 * PNG picture from BarcodeEncoder, and breaks the page after a set number of barcodes. Every piece
 * of model text goes through the writer's own escaping: Quote for CSV, Escape for RTF.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace NGReporter
{
    /// <summary>
    /// Writes a report as CSV text: the title, then each block (a table as its column titles and
    /// rows, a barcode as its caption and text)
    /// </summary>
    public static class ReportCsvWriter
    {
        public static string ToCsv(ReportModel model)
        {
            StringBuilder csv = new StringBuilder();
            // The title is always the first line; the config name follows only when it is
            // non-empty.
            AppendLine(csv, new string[] { model.Title });
            if (!string.IsNullOrEmpty(model.ConfigName))
            {
                AppendLine(csv, new string[] { model.ConfigName });
            }

            foreach (ReportBlock block in model.Blocks)
            {
                switch (block.Kind)
                {
                    case ReportBlockKind.Text:
                        AppendLine(csv, new string[] { block.Text });
                        break;
                    case ReportBlockKind.Table:
                        // A blank line sets each table apart from what comes before it, then the
                        // column titles come as the first row.
                        csv.Append("\r\n");
                        AppendLine(csv, block.Columns);
                        foreach (string[] row in block.Rows)
                        {
                            AppendLine(csv, row);
                        }
                        break;
                    case ReportBlockKind.Barcode:
                        // A barcode becomes one line of two cells, caption then encoded text, with
                        // no image.
                        AppendLine(csv, new string[] { block.Barcode.Caption, block.Barcode.Data });
                        break;
                }
            }
            return csv.ToString();
        }

        public static void Save(ReportModel model, string path)
        {
            // UTF8Encoding(true) writes a byte order mark ahead of the text.
            File.WriteAllText(path, ToCsv(model), new UTF8Encoding(true));
        }

        private static void AppendLine(StringBuilder csv, string[] cells)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                if (i > 0)
                {
                    csv.Append(',');
                }
                csv.Append(Quote(cells[i]));
            }
            csv.Append("\r\n");
        }

        /// <summary>
        /// A cell as CSV writes it: quoted, with its quotes doubled, when it holds a comma, a quote
        /// or a line break
        /// </summary>
        public static string Quote(string cell)
        {
            if (cell == null)
            {
                return string.Empty;
            }
            // Example: a,b is written as "a,b" and 5" as "5""" while plain text comes back
            // unchanged; a null cell becomes an empty one.
            if (cell.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
            {
                return "\"" + cell.Replace("\"", "\"\"") + "\"";
            }
            return cell;
        }
    }

    /// <summary>
    /// Writes a report as RTF text, each barcode embedded as a PNG picture
    /// </summary>
    public static class ReportRtfWriter
    {
        /// <summary>
        /// Twips per pixel at 96 pixels per inch
        /// </summary>
        private const int TWIPS_PER_PIXEL = 15;

        /// <summary>
        /// Width of the text on a Letter page with 0.75 inch margins, in twips
        /// </summary>
        private const int TEXT_WIDTH = 10080;

        public static string ToRtf(ReportModel model)
        {
            StringBuilder rtf = new StringBuilder();
            // The header declares ANSI text with Arial as the one font in the table, and 1080-twip
            // margins give 0.75 inch on each side, matching TEXT_WIDTH.
            rtf.Append("{\\rtf1\\ansi\\ansicpg1252\\deff0{\\fonttbl{\\f0\\fswiss Arial;}}\r\n");
            rtf.Append("\\margl1080\\margr1080\\margt1080\\margb1080\r\n");

            if (!string.IsNullOrEmpty(model.ConfigName))
            {
                rtf.Append("{\\pard\\fs24 ").Append(Escape(model.ConfigName)).Append("\\par}\r\n");
            }
            rtf.Append("{\\pard\\b\\fs32 ").Append(Escape(model.Title)).Append("\\par}\r\n");

            // onPage counts barcodes since the last page break; text and table blocks do not reset
            // it.
            int onPage = 0;
            foreach (ReportBlock block in model.Blocks)
            {
                switch (block.Kind)
                {
                    case ReportBlockKind.Text:
                        rtf.Append("{\\pard\\fs20 ").Append(Escape(block.Text)).Append("\\par}\r\n");
                        break;
                    case ReportBlockKind.Table:
                        AppendRow(rtf, block.Columns, true);
                        foreach (string[] row in block.Rows)
                        {
                            AppendRow(rtf, row, false);
                        }
                        rtf.Append("\\pard\\par\r\n");
                        break;
                    case ReportBlockKind.Barcode:
                        // With BarcodesPerPage 10, barcodes one to ten share a page and a break
                        // goes in just before the eleventh; zero or a negative count means no
                        // breaks at all.
                        if (model.BarcodesPerPage > 0 && onPage == model.BarcodesPerPage)
                        {
                            rtf.Append("\\page\r\n");
                            onPage = 0;
                        }
                        AppendBarcode(rtf, block.Barcode);
                        onPage++;
                        break;
                }
            }

            rtf.Append("}");
            return rtf.ToString();
        }

        public static void Save(ReportModel model, string path)
        {
            File.WriteAllText(path, ToRtf(model), Encoding.ASCII);
        }

        private static void AppendRow(StringBuilder rtf, string[] cells, bool header)
        {
            rtf.Append("\\trowd\\trgaph108");
            // Columns share the text width evenly; with three cells each is 3360 twips, so the
            // right edges fall at 3360, 6720 and 10080. Math.Max keeps an empty row from dividing
            // by zero.
            int width = TEXT_WIDTH / Math.Max(1, cells.Length);
            for (int i = 1; i <= cells.Length; i++)
            {
                rtf.Append("\\cellx").Append((width * i).ToString(CultureInfo.InvariantCulture));
            }
            rtf.Append("\r\n\\pard\\intbl\\fs20");
            foreach (string cell in cells)
            {
                rtf.Append(header ? "{\\b " : "{").Append(Escape(cell)).Append("}\\cell");
            }
            rtf.Append("\\row\r\n");
        }

        private static void AppendBarcode(StringBuilder rtf, ReportBarcode barcode)
        {
            int width;
            int height;
            int scale = BarcodeEncoder.IsLinear(barcode.Format) ? 2 : 3;
            byte[] png = BarcodeEncoder.ToPng(barcode, scale, out width, out height);

            // A text the symbology can't hold gives no picture: the barcode is written as its
            // caption alone.
            if (png != null)
            {
                rtf.Append("{\\pard\\qc{\\pict\\pngblip");
                // \picw and \pich carry the size ToPng reports; the goal sizes print it at 15
                // twips a pixel, so a 300 by 80 picture becomes 4500 by 1200 twips, about 3.1 by
                // 0.8 inches.
                rtf.Append("\\picw").Append(width.ToString(CultureInfo.InvariantCulture));
                rtf.Append("\\pich").Append(height.ToString(CultureInfo.InvariantCulture));
                rtf.Append("\\picwgoal").Append((width * TWIPS_PER_PIXEL).ToString(CultureInfo.InvariantCulture));
                rtf.Append("\\pichgoal").Append((height * TWIPS_PER_PIXEL).ToString(CultureInfo.InvariantCulture));
                rtf.Append("\r\n");
                // Each byte becomes two lowercase hex digits, with a line break after every 64
                // bytes, so no line runs past 128 digits.
                for (int i = 0; i < png.Length; i++)
                {
                    rtf.Append(png[i].ToString("x2", CultureInfo.InvariantCulture));
                    if (i % 64 == 63)
                    {
                        rtf.Append("\r\n");
                    }
                }
                rtf.Append("}\\par}\r\n");
            }

            if (!string.IsNullOrEmpty(barcode.Caption))
            {
                rtf.Append("{\\pard\\qc\\fs20 ").Append(Escape(barcode.Caption)).Append("\\par}\r\n");
            }
            // An empty paragraph leaves space after each barcode.
            rtf.Append("{\\pard\\par}\r\n");
        }

        /// <summary>
        /// Text as RTF writes it: backslash and braces escaped, line breaks as \line, other than
        /// ASCII as \u
        /// </summary>
        public static string Escape(string text)
        {
            StringBuilder escaped = new StringBuilder();
            // Carriage returns are dropped first, so a CRLF pair yields a single \line.
            foreach (char c in (text ?? string.Empty).Replace("\r", string.Empty))
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    escaped.Append('\\').Append(c);
                }
                else if (c == '\n')
                {
                    escaped.Append("\\line ");
                }
                else if (c > 127)
                {
                    escaped.Append("\\u").Append(((int)(short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
                }
                else
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }
    }
}
