using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NGSolutionGlobals;

namespace NGReporter
{
    /// <summary>
    /// The report generator the print previews share: it draws a report's content on FixedDocument
    /// pages, keeps the last document and its content for printing and saving, and tells the
    /// previews through ReportGenCompleteEvent when a document is ready.
    /// </summary>
    public class Report
    {
        #region Delegates ---------------------------------------------------------------
        /// <summary>
        /// Raised when a report document has been generated; fixedDoc then holds it
        /// </summary>
        public event ReportGenEventHandler ReportGenCompleteEvent;
        #endregion ---------------------------------------------------------------

        #region Members ---------------------------------------------------------------
        private FixedDocument _fixedDoc;
        private ReportModel _LastModel;
        #endregion ---------------------------------------------------------------

        #region Ctor
        public Report()
        {
        }
        #endregion ---------------------------------------------------------------

        #region Properties
        /// <summary>
        /// The last generated document
        /// </summary>
        public FixedDocument fixedDoc
        {
            get { return this._fixedDoc; }
        }
        #endregion ---------------------------------------------------------------

        #region Methods
        /// <summary>
        /// One white Letter page (816 x 1056 at 96 per inch) reading "Generating Report Please
        /// Wait..." in Arial 24 at 0.75 inch from the top left corner
        /// </summary>
        public FixedDocument GenerateWaitMessageReport()
        {
            FixedDocument doc = new FixedDocument();
            doc.DocumentPaginator.PageSize = new Size(816, 1056);

            PageContent page = new PageContent();
            FixedPage fixedPage = new FixedPage();
            fixedPage.Background = Brushes.White;
            fixedPage.Width = 816;
            fixedPage.Height = 1056;

            page.Child = fixedPage;

            TextBlock msgTB = new TextBlock();
            msgTB.Text = "Generating Report Please Wait...";
            msgTB.FontSize = 24;
            msgTB.FontFamily = new FontFamily("Arial");
            FixedPage.SetLeft(msgTB, 72);
            FixedPage.SetTop(msgTB, 72);
            fixedPage.Children.Add(msgTB);

            doc.Pages.Add(page);

            return doc;
        }

        /// <summary>
        /// Draws the content on pages as the options set them, keeps document and content as the
        /// last report and raises ReportGenCompleteEvent
        /// </summary>
        public FixedDocument Generate(ReportModel model, NGPrint options)
        {
            FixedDocument doc = ReportDocumentBuilder.Build(model, options);

            this._fixedDoc = doc;
            this._LastModel = model;

            if (this.ReportGenCompleteEvent != null)
            {
                this.ReportGenCompleteEvent(this, new ReportEventArgs());
            }
            return doc;
        }

        /// <summary>
        /// Draws the content on pages as a document sequence, for the views that show it
        /// directly, and keeps it as the last report without raising ReportGenCompleteEvent
        /// </summary>
        public FixedDocumentSequence GenerateSequence(ReportModel model, NGPrint options)
        {
            FixedDocument doc = ReportDocumentBuilder.Build(model, options);

            FixedDocumentSequence sequence = new FixedDocumentSequence();
            DocumentReference reference = new DocumentReference();
            reference.SetDocument(doc);
            sequence.References.Add(reference);

            this._LastModel = model;
            return sequence;
        }

        /// <summary>
        /// Prints the last document through the print dialog
        /// </summary>
        public void Print()
        {
            if (this._fixedDoc == null)
            {
                return;
            }

            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                dialog.PrintDocument(this._fixedDoc.DocumentPaginator, this._LastModel == null ? "Report" : this._LastModel.Title);
            }
        }

        /// <summary>
        /// Writes the last report as RTF, its barcodes as PNG pictures
        /// </summary>
        public void SaveRtf(string path)
        {
            ReportRtfWriter.Save(this._LastModel, path);
        }

        /// <summary>
        /// Writes the last report as CSV, or as RTF when the path ends in .rtf
        /// </summary>
        public void SaveCsv(string path)
        {
            if (path.EndsWith(".rtf", StringComparison.OrdinalIgnoreCase))
            {
                ReportRtfWriter.Save(this._LastModel, path);
            }
            else
            {
                ReportCsvWriter.Save(this._LastModel, path);
            }
        }

        /// <summary>
        /// A barcode as a picture, one pixel per module (a linear barcode is one pixel high: show it
        /// stretched, without smoothing); null when the barcode can't be encoded
        /// </summary>
        public static BitmapSource CreateBarcodeImage(ReportBarcode barcode)
        {
            ZXing.Common.BitMatrix matrix = BarcodeEncoder.Encode(barcode);
            if (matrix == null)
            {
                return null;
            }

            byte[] pixels = new byte[matrix.Width * matrix.Height];
            for (int y = 0; y < matrix.Height; y++)
            {
                for (int x = 0; x < matrix.Width; x++)
                {
                    pixels[y * matrix.Width + x] = matrix[x, y] ? (byte)0 : (byte)255;
                }
            }

            BitmapSource image = BitmapSource.Create(matrix.Width, matrix.Height, 96, 96, PixelFormats.Gray8, null, pixels, matrix.Width);
            image.Freeze();
            return image;
        }
        #endregion ---------------------------------------------------------------
    }
}
