using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using ZXing;
using ZXing.Common;

namespace NGReporter
{
    /// <summary>
    /// Encodes report barcodes with ZXing.Net and writes them as PNG pictures. Holds no WPF type:
    /// the RTF writer and the tests use it as it is, the document builder draws its BitMatrix.
    /// </summary>
    public static class BarcodeEncoder
    {
        /// <summary>
        /// Quiet zone around a barcode, in modules
        /// </summary>
        public const int QUIET_ZONE = 4;

        /// <summary>
        /// Rows of a linear barcode's PNG picture, per module of scale
        /// </summary>
        public const int LINEAR_PNG_HEIGHT = 40;

        private static uint[] _CrcTable;

        /// <summary>
        /// True for the symbologies drawn as a row of bars (one matrix row)
        /// </summary>
        public static bool IsLinear(BarcodeFormat format)
        {
            return format != BarcodeFormat.QR_CODE &&
                   format != BarcodeFormat.DATA_MATRIX &&
                   format != BarcodeFormat.AZTEC &&
                   format != BarcodeFormat.PDF_417;
        }

        /// <summary>
        /// The barcode's modules, one matrix cell per module (a linear barcode has one row), or null
        /// when its symbology can't hold its text (empty, a character outside it, too much data)
        /// </summary>
        public static BitMatrix Encode(ReportBarcode barcode)
        {
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
            hints[EncodeHintType.MARGIN] = QUIET_ZONE;

            MultiFormatWriter writer = new MultiFormatWriter();
            try
            {
                return writer.encode(barcode.Data, barcode.Format, 0, 0, hints);
            }
            catch (Exception e) when (e is ArgumentException || e is WriterException)
            {
                return null;
            }
        }

        /// <summary>
        /// The barcode as a grayscale PNG picture: each module scale pixels wide, a linear barcode
        /// LINEAR_PNG_HEIGHT pixels per scale high; null when Encode gives no modules
        /// </summary>
        public static byte[] ToPng(ReportBarcode barcode, int scale, out int width, out int height)
        {
            BitMatrix matrix = Encode(barcode);
            if (matrix == null)
            {
                width = 0;
                height = 0;
                return null;
            }
            int rows = matrix.Height == 1 ? LINEAR_PNG_HEIGHT : matrix.Height;

            width = matrix.Width * scale;
            height = rows * scale;

            byte[] pixels = new byte[(width + 1) * height];
            int index = 0;
            for (int y = 0; y < height; y++)
            {
                int my = matrix.Height == 1 ? 0 : y / scale;
                pixels[index++] = 0; // filter: none
                for (int x = 0; x < width; x++)
                {
                    pixels[index++] = matrix[x / scale, my] ? (byte)0 : (byte)255;
                }
            }

            return WritePng(width, height, pixels);
        }

        /// <summary>
        /// Writes an 8-bit grayscale PNG from filtered scanlines
        /// </summary>
        private static byte[] WritePng(int width, int height, byte[] scanlines)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

            byte[] header = new byte[13];
            PutInt(header, 0, width);
            PutInt(header, 4, height);
            header[8] = 8;  // bit depth
            header[9] = 0;  // grayscale
            header[10] = 0; // deflate
            header[11] = 0; // adaptive filtering
            header[12] = 0; // no interlace
            WriteChunk(png, "IHDR", header);

            MemoryStream compressed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                zlib.Write(scanlines, 0, scanlines.Length);
            }
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);

            return png.ToArray();
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] length = new byte[4];
            PutInt(length, 0, data.Length);
            png.Write(length, 0, 4);

            byte[] typeAndData = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                typeAndData[i] = (byte)type[i];
            }
            Array.Copy(data, 0, typeAndData, 4, data.Length);
            png.Write(typeAndData, 0, typeAndData.Length);

            byte[] crc = new byte[4];
            PutInt(crc, 0, (int)Crc32(typeAndData));
            png.Write(crc, 0, 4);
        }

        private static void PutInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static uint Crc32(byte[] data)
        {
            if (_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                _CrcTable = table;
            }

            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc = _CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFF;
        }
    }
}
