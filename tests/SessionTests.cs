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
        public void RemovedDeviceFailsTheCheckAndOpensAgainOnceBack()
        {
            HMSUSB2 hms = new HMSUSB2();
            string strSerial = OpenFirst(hms);
            System.Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "0");
            Assert.Equal((long)E_HMSErrCode.HMS_invalidSerial, hms.HMS_checkDevice(strSerial));

            // plugged in again: a new initialize finds it and it opens
            System.Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "1");
            Assert.Equal(strSerial, OpenFirst(hms));
            Assert.Equal(0, hms.HMS_closeDevice(strSerial));
            Assert.Equal(0, hms.HMS_unininitalize());
        }
    }
}
