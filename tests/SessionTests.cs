using MELTAVO;
using Xunit;

namespace Tests
{
    public class SessionTests : StandInTest
    {
        [Fact]
        public void OpenCheckCloseAndUninitialize()
        {
            HMSUSB2 hms = new HMSUSB2();
            string strSerial = OpenFirst(hms);
            Assert.StartsWith("SI0000001", strSerial);
            Assert.Equal(0, hms.HMS_checkDevice(strSerial));
            Assert.Equal(0, hms.HMS_closeDevice(strSerial));
            Assert.Equal(0, hms.HMS_unininitalize());
        }

        [Fact]
        public void SessionErrorPaths()
        {
            HMSUSB2 hms = new HMSUSB2();
            string strSerial = OpenFirst(hms);
            Assert.Equal((long)E_HMSErrCode.HMS_invalidSerial, hms.HMS_openDevice("NOSUCHSERIAL"));
            Assert.Equal((long)E_HMSErrCode.HMS_opened, hms.HMS_openDevice(strSerial));
            Assert.Equal((long)E_HMSErrCode.HMS_initialized, hms.HMS_initialize());
            Assert.Equal((long)E_HMSErrCode.HMS_existDevice, hms.HMS_unininitalize());
            Assert.Equal(0, hms.HMS_closeDevice(strSerial));
            Assert.Equal((long)E_HMSErrCode.HMS_notAccess, hms.HMS_closeDevice(strSerial));
            Assert.Equal(0, hms.HMS_unininitalize());
        }

        [Fact]
        public void RemovedDeviceFailsTheCheck()
        {
            // the second device is unplugged while open; its slot is dropped
            System.Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "2");
            HMSUSB2 hms = new HMSUSB2();
            string[] arystrList = new string[9];
            ushort usCount = 0;
            Assert.Equal(0, hms.HMS_initialize());
            Assert.Equal(0, hms.HMS_getDeviceList(arystrList, ref usCount));
            Assert.Equal(2, usCount);
            Assert.Equal(0, hms.HMS_openDevice(arystrList[1]));
            System.Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "1");
            Assert.Equal((long)E_HMSErrCode.HMS_invalidSerial, hms.HMS_checkDevice(arystrList[1]));
            Assert.Equal(0, hms.HMS_checkDevice(arystrList[0]));
        }
    }
}
