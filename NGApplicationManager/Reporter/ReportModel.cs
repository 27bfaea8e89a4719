using System.Collections.Generic;

namespace NGReporter
{
    /// <summary>
    /// What a block of a report holds
    /// </summary>
    public enum ReportBlockKind
    {
        Text,
        Table,
        Barcode
    }

    /// <summary>
    /// One barcode of a report: the text it encodes, its symbology and its caption
    /// </summary>
    public class ReportBarcode
    {
        private string _Caption = string.Empty;
        private string _Data = string.Empty;
        private ZXing.BarcodeFormat _Format = ZXing.BarcodeFormat.CODE_128;

        public ReportBarcode(string caption, string data, ZXing.BarcodeFormat format)
        {
            this._Caption = caption;
            this._Data = data;
            this._Format = format;
        }

        /// <summary>
        /// The text printed with the barcode
        /// </summary>
        public string Caption
        {
            get { return this._Caption; }
            set { this._Caption = value; }
        }

        /// <summary>
        /// The text the barcode encodes
        /// </summary>
        public string Data
        {
            get { return this._Data; }
            set { this._Data = value; }
        }

        /// <summary>
        /// The symbology
        /// </summary>
        public ZXing.BarcodeFormat Format
        {
            get { return this._Format; }
            set { this._Format = value; }
        }
    }

    /// <summary>
    /// One block of a report, laid out top to bottom: a heading, a line of text, a table or a barcode
    /// </summary>
    public class ReportBlock
    {
        private ReportBlockKind _Kind;
        private string _Text = string.Empty;
        private string[] _Columns;
        private List<string[]> _Rows;
        private ReportBarcode _Barcode;

        public ReportBlock(ReportBlockKind kind)
        {
            this._Kind = kind;
        }

        public static ReportBlock Line(string text)
        {
            ReportBlock block = new ReportBlock(ReportBlockKind.Text);
            block.Text = text;
            return block;
        }

        public static ReportBlock Table(string[] columns, List<string[]> rows)
        {
            ReportBlock block = new ReportBlock(ReportBlockKind.Table);
            block.Columns = columns;
            block.Rows = rows;
            return block;
        }

        public static ReportBlock ForBarcode(ReportBarcode barcode)
        {
            ReportBlock block = new ReportBlock(ReportBlockKind.Barcode);
            block.Barcode = barcode;
            return block;
        }

        public ReportBlockKind Kind
        {
            get { return this._Kind; }
        }

        /// <summary>
        /// The text of a heading or a line
        /// </summary>
        public string Text
        {
            get { return this._Text; }
            set { this._Text = value; }
        }

        /// <summary>
        /// The column titles of a table
        /// </summary>
        public string[] Columns
        {
            get { return this._Columns; }
            set { this._Columns = value; }
        }

        /// <summary>
        /// The rows of a table, one cell per column
        /// </summary>
        public List<string[]> Rows
        {
            get { return this._Rows; }
            set { this._Rows = value; }
        }

        /// <summary>
        /// The barcode of a barcode block
        /// </summary>
        public ReportBarcode Barcode
        {
            get { return this._Barcode; }
            set { this._Barcode = value; }
        }
    }

    /// <summary>
    /// The content of a report, free of any page or WPF type: the document builder draws it on
    /// pages, the RTF and CSV writers write it to files.
    /// </summary>
    public class ReportModel
    {
        private string _Title = string.Empty;
        private string _ConfigName = string.Empty;
        private List<ReportBlock> _Blocks = new List<ReportBlock>();
        private int _BarcodesPerPage = 0;

        public ReportModel(string title, string configName)
        {
            this._Title = title;
            this._ConfigName = configName;
        }

        /// <summary>
        /// The report's title
        /// </summary>
        public string Title
        {
            get { return this._Title; }
            set { this._Title = value; }
        }

        /// <summary>
        /// The name printed in the header (plug-in or configuration), may be empty
        /// </summary>
        public string ConfigName
        {
            get { return this._ConfigName; }
            set { this._ConfigName = value; }
        }

        public List<ReportBlock> Blocks
        {
            get { return this._Blocks; }
        }

        /// <summary>
        /// Most barcodes on one page, 0 for no limit
        /// </summary>
        public int BarcodesPerPage
        {
            get { return this._BarcodesPerPage; }
            set { this._BarcodesPerPage = value; }
        }
    }
}
