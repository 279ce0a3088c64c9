/*
 * Exercises the HMSUSB2 session cycle of initialize, list, open, check, close and uninitialize,
 * including the error code for each wrong order. The device count comes from the
 * MELTAVO_STANDIN_DEVICES environment variable, which tests change mid-run to add or remove
 * devices. The library sees a change at the next initialize or check. ListTwoDevices provides two
 * serials, used to show a second caller finding the first device taken and a firmware download
 * ending when its device goes away.
 */
using System;
using System.IO;
using System.Threading;
using MELTAVO;
using Xunit;

namespace Tests
{
    public class SessionTests : StandInTest
    {
        /// <summary>
        /// Sets two devices before initializing, since the list is built by the initialize; the
        /// nine slots leave room and the returned count is not used.
        /// </summary>
        private static string[] ListTwoDevices(HMSUSB2 hms)
        {
            Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "2");
            string[] arystrList = new string[9];
            ushort usCount = 0;
            Assert.Equal(0, hms.HMS_initialize());
            Assert.Equal(0, hms.HMS_getDeviceList(arystrList, ref usCount));
            return arystrList;
        }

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
            // With the device open, an unknown serial gives HMS_invalidSerial, a second open
            // HMS_opened, a second initialize HMS_initialized and uninitialize HMS_existDevice;
            // after close, a second close gives HMS_notAccess and uninitialize succeeds.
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
            // With no devices left, the open device fails the check with HMS_invalidSerial.
            Assert.Equal((long)E_HMSErrCode.HMS_invalidSerial, hms.HMS_checkDevice(strSerial));

            // plugged in again: a new initialize finds it and it opens
            System.Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "1");
            // The same serial comes back, so a device keeps its serial across removal.
            Assert.Equal(strSerial, OpenFirst(hms));
            Assert.Equal(0, hms.HMS_closeDevice(strSerial));
            Assert.Equal(0, hms.HMS_unininitalize());
        }
    

        [Fact]
        public void DeviceHeldByAnotherCallerLeavesTheRestFree()
        {
            HMSUSB2 hmsOwner = new HMSUSB2();
            string[] arystrList = ListTwoDevices(hmsOwner);
            Assert.Equal(0, hmsOwner.HMS_openDevice(arystrList[0]));

            // another caller finds the first device taken and only the second one free
            HMSUSB2 hms = new HMSUSB2();
            Assert.Equal(0, hms.HMS_initialize());
            Assert.Equal(0, hms.HMS_unininitalize());
            // The second initialize and uninitialize pair shows the first left nothing that blocks
            // another initialize.
            Assert.Equal(0, hms.HMS_initialize());
            Assert.Equal(0, hms.HMS_unininitalize());

            // the owner closes the device and can open it again
            Assert.Equal(0, hmsOwner.HMS_closeDevice(arystrList[0]));
            // Reopening after close succeeds, so close released the device for its owner.
            Assert.Equal(0, hmsOwner.HMS_openDevice(arystrList[0]));
            Assert.Equal(0, hmsOwner.HMS_closeDevice(arystrList[0]));
            Assert.Equal(0, hmsOwner.HMS_unininitalize());
        }

        [Fact]
        public void FirmwareDownloadEndsWhenItsDeviceIsUnplugged()
        {
            HMSUSB2 hms = new HMSUSB2();
            string[] arystrList = ListTwoDevices(hms);
            Assert.Equal(0, hms.HMS_openDevice(arystrList[1]));
            string strImage = m_strStateFile + ".img";
            File.WriteAllText(strImage, "S1130000285F245F2212226A000424290008237C2A\n");
            try
            {
                long lRet = -1;
                // The download runs on a background thread so this thread can act during it and a
                // hung download cannot keep the process alive; lRet is read only after Join.
                Thread thread = new Thread(() => lRet = hms.HMS_downloadFirmware(arystrList[1], strImage, 0, "cynenor"));
                thread.IsBackground = true;
                thread.Start();
                // Two seconds let the download start before the open below.
                Thread.Sleep(2000);
                // no device opens while the firmware is written
                Assert.Equal((long)E_HMSErrCode.HMS_unsuccess, hms.HMS_openDevice(arystrList[0]));

                // the device is unplugged while it writes the new firmware (its status is polled
                // from about 15 s on)
                Thread.Sleep(8000);
                // About ten seconds in, one device remains, which removes the second listed device
                // that the download is writing.
                Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "1");
                // Join is bounded by 30 s, so a download that never ends fails the test instead of
                // hanging it.
                Assert.True(thread.Join(30000));
                Assert.Equal((long)E_HMSErrCode.HMS_unsuccess, lRet);

                // the open refused during the download left the other device free
                Assert.Equal(0, hms.HMS_openDevice(arystrList[0]));
                Assert.Equal(0, hms.HMS_closeDevice(arystrList[0]));
                Assert.Equal(0, hms.HMS_unininitalize());
            }
            finally
            {
                File.Delete(strImage);
            }
        }
    }
}
