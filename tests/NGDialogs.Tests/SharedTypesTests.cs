using System.Net;
using NGSolutionGlobals;
using Xunit;

namespace NGDialogs.Tests
{
    public class SharedTypesTests
    {
        [Fact]
        public void ActivityRecordedOnACloneStaysWhenTheScannerChangesLater()
        {
            RSMScanner scanner = new RSMScanner("S1001", "DS4608", IPAddress.None);
            scanner.Activity = "Discovered";
            RSMScanner recorded = scanner.Clone();

            scanner.Activity = "Upload complete";
            scanner.Firmware = "PAAFNS00-002-R01";

            Assert.Equal("Discovered", recorded.Activity);
            Assert.Equal(string.Empty, recorded.Firmware);
            Assert.Equal("S1001", recorded.SerialNumber);
        }
    }
}
