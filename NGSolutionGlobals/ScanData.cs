namespace NGSolutionGlobals
{
    /// <summary>
    /// The data of one scan, as the raw values the scanner sent
    /// </summary>
    public class ScanData
    {
        private int[] _RawData;

        public ScanData(int[] rawData)
        {
            this._RawData = rawData;
        }

        /// <summary>
        /// Returns the raw values, one per byte received
        /// </summary>
        public int[] GetRawData()
        {
            return this._RawData;
        }
    }
}
