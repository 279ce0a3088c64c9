/*
 * Drives the HMSUSB2 calls against a device opened once per test and checks each value that is
 * written, read back or refused. Every test shares m_hms and m_strSerial. The constructor sets
 * them up through the base class's OpenFirst and Dispose tears them down, so each call only needs
 * the serial. Setters that take a key are tried first with a wrong one, which must give
 * HMS_invalidValue, and then with the accepted one. Range limits are pinned by exact error codes,
 * and the firmware test also checks how the download shares and releases its image file.
 */
using System;
using System.IO;
using MELTAVO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each HMS_* call through CamDevice, the wire frames and the stand-in.
    /// </summary>
    public class LibraryCallTests : StandInTest
    {
        /// <summary>
        /// Held as a long so every comparison uses the numeric code the calls return rather than
        /// the enum value itself.
        /// </summary>
        private const long INVALID_VALUE = (long)E_HMSErrCode.HMS_invalidValue;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own library object and
        /// its own opened device.
        /// </summary>
        private readonly HMSUSB2 m_hms = new HMSUSB2();
        private readonly string m_strSerial;

        public LibraryCallTests()
        {
            // The serial returned here is the handle every call in these tests passes; opening
            // happens before any test body runs.
            m_strSerial = OpenFirst(m_hms);
        }

        /// <summary>
        /// Closes the device before uninitializing, since uninitializing with a device still open
        /// gives HMS_existDevice (see SessionErrorPaths); the base class is disposed last.
        /// </summary>
        public override void Dispose()
        {
            m_hms.HMS_closeDevice(m_strSerial);
            m_hms.HMS_unininitalize();
            base.Dispose();
        }

        [Fact]
        public void SeriesInformationReadsBackWhatWasWritten()
        {
            CSeriesInformation pInfo = new CSeriesInformation();
            pInfo.m_strVender = "Vendor";
            pInfo.m_strProduct = "Product";
            pInfo.m_strFirmware = "2.01";
            // A wrong key gives HMS_invalidValue; the same structure is then written with the
            // accepted key.
            Assert.Equal(INVALID_VALUE, m_hms.HMS_setSeriseInformation(m_strSerial, pInfo, "wrong"));
            Assert.Equal(0, m_hms.HMS_setSeriseInformation(m_strSerial, pInfo, "cynenor"));

            CSeriesInformation pRead = new CSeriesInformation();
            Assert.Equal(0, m_hms.HMS_getSeriseInformation(m_strSerial, ref pRead));
            // Read-back strings are trimmed of trailing NUL characters, so the checks hold whether
            // or not the fields come back padded.
            Assert.Equal("Vendor", pRead.m_strVender.TrimEnd('\0'));
            Assert.Equal("Product", pRead.m_strProduct.TrimEnd('\0'));
            Assert.Equal("2.01", pRead.m_strFirmware.TrimEnd('\0'));

            // The LabVIEW form takes each field as its own string; new values are used so the read
            // below can only match this second write, and driver and library are passed empty.
            Assert.Equal(0, m_hms.HMS_setSeriseInformationForLabVIEW(m_strSerial, "V2", "P2", "3.00", "", "", "cynenor"));
            string strVender = "", strProduct = "", strFirmware = "", strDriver = "", strLibrary = "";
            Assert.Equal(0, m_hms.HMS_getSeriseInformationForLabVIEW(m_strSerial, ref strVender, ref strProduct, ref strFirmware, ref strDriver, ref strLibrary));
            Assert.Equal("V2", strVender.TrimEnd('\0'));
            Assert.Equal("3.00", strFirmware.TrimEnd('\0'));
            // The library version is compared without trimming and stays 1.0.0 although an empty
            // string was written for it.
            Assert.Equal("1.0.0", strLibrary);
        }

        [Fact]
        public void DeviceInformationReadsBackWhatWasWritten()
        {
            CDeviceInformation pInfo = new CDeviceInformation();
            pInfo.m_strUnit = "UNIT";
            pInfo.m_strSensor = "SENSOR";
            pInfo.m_strSerial = "AB123";
            pInfo.m_lUpperWavelength = 900;
            pInfo.m_lLowerWavelongth = 200;
            Assert.Equal(INVALID_VALUE, m_hms.HMS_setDeviceInformation(m_strSerial, pInfo, "wrong"));
            Assert.Equal(0, m_hms.HMS_setDeviceInformation(m_strSerial, pInfo, "cynenor"));

            CDeviceInformation pRead = new CDeviceInformation();
            Assert.Equal(0, m_hms.HMS_getDeviceInformation(m_strSerial, ref pRead));
            Assert.Equal("UNIT", pRead.m_strUnit.TrimEnd('\0'));
            Assert.Equal("SENSOR", pRead.m_strSensor.TrimEnd('\0'));
            Assert.Equal("AB123", pRead.m_strSerial.TrimEnd('\0'));
            Assert.Equal(900, pRead.m_lUpperWavelength);
            Assert.Equal(200, pRead.m_lLowerWavelongth);

            // The values differ from the first write, so matching reads prove the LabVIEW setter
            // reached the device.
            Assert.Equal(0, m_hms.HMS_setDeviceInformationForLabVIEW(m_strSerial, "U2", "S2", "CD456", 800, 350, "cynenor"));
            string strUnit = "", strSensor = "", strDeviceSerial = "";
            long lUpper = 0, lLower = 0;
            Assert.Equal(0, m_hms.HMS_getDeviceInformationForLabVIEW(m_strSerial, ref strUnit, ref strSensor, ref strDeviceSerial, ref lUpper, ref lLower));
            Assert.Equal("CD456", strDeviceSerial.TrimEnd('\0'));
            Assert.Equal(800, lUpper);
            Assert.Equal(350, lLower);
        }

        [Fact]
        public void CalibrationCoefficientsPerIndex()
        {
            // Signs and magnitudes from 1e-10 to about 1e5 are mixed, and the array comparison is
            // exact, so the round trip must carry each double without loss.
            double[] arydblWrite = { 1.5, -2.25e-3, Math.PI, 1e-10, -7, 123456.789 };
            Assert.Equal(0, m_hms.HMS_setCalibrationCoefficient(m_strSerial, 1, arydblWrite));
            double[] arydblRead = new double[6];
            Assert.Equal(0, m_hms.HMS_getCalibrationCoefficient(m_strSerial, 1, arydblRead));
            Assert.Equal(arydblWrite, arydblRead);

            // index 0 keeps the device's own pixel-to-wavelength coefficients
            Assert.Equal(0, m_hms.HMS_getCalibrationCoefficient(m_strSerial, 0, arydblRead));
            // Only the sum of the first two coefficients is checked, so the test holds whatever
            // the remaining terms are.
            Assert.InRange(arydblRead[0] + arydblRead[1], 299.0, 301.0);

            // Indices 0 and 1 succeed; 2 on read and -1 on write both give HMS_invalidValue.
            Assert.Equal(INVALID_VALUE, m_hms.HMS_getCalibrationCoefficient(m_strSerial, 2, arydblRead));
            Assert.Equal(INVALID_VALUE, m_hms.HMS_setCalibrationCoefficient(m_strSerial, -1, arydblWrite));
        }

        [Fact]
        public void EepromReadsBackAndChecksItsLimits()
        {
            byte[] arybyWrite = { 1, 2, 3, 4, 5, 6 };
            byte[] arybyRead = new byte[6];
            // The comparison below covers all six bytes of a zeroed buffer, so a length of 3 must
            // carry the whole six-byte buffer both ways.
            Assert.Equal(0, m_hms.HMS_writeEepromUserArea(m_strSerial, 10, arybyWrite, 3));
            Assert.Equal(0, m_hms.HMS_readEepromUserArea(m_strSerial, 10, arybyRead, 3));
            Assert.Equal(arybyWrite, arybyRead);

            // Address 68 is refused as an address and a zero length as a length; at 66 the address
            // passes but three units run past the end, so the code is HMS_overArea instead.
            Assert.Equal((long)E_HMSErrCode.HMS_invalidAddress, m_hms.HMS_readEepromUserArea(m_strSerial, 68, arybyRead, 1));
            Assert.Equal((long)E_HMSErrCode.HMS_invalidLength, m_hms.HMS_writeEepromUserArea(m_strSerial, 0, arybyWrite, 0));
            Assert.Equal((long)E_HMSErrCode.HMS_overArea, m_hms.HMS_readEepromUserArea(m_strSerial, 66, arybyRead, 3));

            // the full EEPROM shares the store: the user area is its start
            byte[] arybyFull = new byte[6];
            // The full-EEPROM calls take a key; with the accepted one, address 10 returns what the
            // user-area write put there.
            Assert.Equal(INVALID_VALUE, m_hms.HMS_readEeprom(m_strSerial, 10, arybyFull, 3, "wrong"));
            Assert.Equal(0, m_hms.HMS_readEeprom(m_strSerial, 10, arybyFull, 3, "cynenor"));
            Assert.Equal(arybyWrite, arybyFull);
            // On the full area a three-unit access at 253 still fits while one at 254 gives
            // HMS_overArea, so 253 is the last start for this length.
            Assert.Equal(0, m_hms.HMS_writeEeprom(m_strSerial, 253, arybyWrite, 3, "cynenor"));
            Assert.Equal(0, m_hms.HMS_readEeprom(m_strSerial, 253, arybyFull, 3, "cynenor"));
            Assert.Equal(arybyWrite, arybyFull);
            Assert.Equal((long)E_HMSErrCode.HMS_overArea, m_hms.HMS_writeEeprom(m_strSerial, 254, arybyWrite, 3, "cynenor"));
        }

        [Fact]
        public void SensorDataFollowsTheIntegrationTime()
        {
            ulong ulTime = 0;
            // A freshly opened device reports an integration time of 100.
            Assert.Equal(0, m_hms.HMS_getIntegrationTime(m_strSerial, ref ulTime));
            Assert.Equal(100UL, ulTime);
            ushort[] aryusData = new ushort[256];
            // The time argument goes with each read; index 128 must stand above index 0 for the
            // comparisons below to mean anything.
            Assert.Equal(0, m_hms.HMS_getSensorData(m_strSerial, 100, ref aryusData));
            ushort usPeak100 = aryusData[128];
            Assert.True(usPeak100 > aryusData[0]);

            // a new time is sent to the device, clamped to 5..10000
            Assert.Equal(0, m_hms.HMS_getSensorData(m_strSerial, 200, ref aryusData));
            // Doubling the time to 200 raises the middle sample.
            Assert.True(aryusData[128] > usPeak100);
            // A time of 1 is stored as 5 and a time of 20000 as 10000, as the reads of the
            // integration time show.
            Assert.Equal(0, m_hms.HMS_getSensorData(m_strSerial, 1, ref aryusData));
            Assert.Equal(0, m_hms.HMS_getIntegrationTime(m_strSerial, ref ulTime));
            Assert.Equal(5UL, ulTime);
            Assert.Equal(0, m_hms.HMS_getSensorData(m_strSerial, 20000, ref aryusData));
            Assert.Equal(0, m_hms.HMS_getIntegrationTime(m_strSerial, ref ulTime));
            Assert.Equal(10000UL, ulTime);
            // At the longest time the middle sample reaches 65535, the largest value a ushort
            // holds.
            Assert.Equal(65535, aryusData[128]);

            Assert.Equal(0, m_hms.HMS_stopSensorData(m_strSerial));
        }

        [Fact]
        public void GainReachesTheSpectrum()
        {
            ushort[] aryusLow = new ushort[256];
            ushort[] aryusHigh = new ushort[256];
            // Starts at 9 so that reading 0 proves the call wrote the value.
            ulong ulGain = 9;
            Assert.Equal(0, m_hms.HMS_getGain(m_strSerial, 0, ref ulGain));
            Assert.Equal(0UL, ulGain);
            Assert.Equal(0, m_hms.HMS_getSensorData(m_strSerial, 100, ref aryusLow));

            Assert.Equal(0, m_hms.HMS_setGain(m_strSerial, 0, 1));
            Assert.Equal(0, m_hms.HMS_getGain(m_strSerial, 0, ref ulGain));
            Assert.Equal(1UL, ulGain);
            Assert.Equal(0, m_hms.HMS_getSensorData(m_strSerial, 100, ref aryusHigh));
            // Gain 1 gives a higher middle sample than gain 0 at the same time of 100.
            Assert.True(aryusHigh[128] > aryusLow[128]);

            // Gain index 2 and gain value 2 are both refused, for set and for get.
            Assert.Equal(INVALID_VALUE, m_hms.HMS_setGain(m_strSerial, 2, 0));
            Assert.Equal(INVALID_VALUE, m_hms.HMS_setGain(m_strSerial, 0, 2));
            Assert.Equal(INVALID_VALUE, m_hms.HMS_getGain(m_strSerial, 2, ref ulGain));
        }

        [Fact]
        public void ADDelaySensorInfoAndRetryCount()
        {
            ushort usDelay = 0;
            // 0x1234 is set and read back; both calls need the key, and a wrong one gives
            // HMS_invalidValue.
            Assert.Equal(INVALID_VALUE, m_hms.HMS_setADDelay(m_strSerial, 0x1234, "wrong"));
            Assert.Equal(0, m_hms.HMS_setADDelay(m_strSerial, 0x1234, "cynenor"));
            Assert.Equal(INVALID_VALUE, m_hms.HMS_getADDelay(m_strSerial, ref usDelay, "wrong"));
            Assert.Equal(0, m_hms.HMS_getADDelay(m_strSerial, ref usDelay, "cynenor"));
            Assert.Equal(0x1234, usDelay);

            ulong ulData = 0;
            // Sensor info accepts index 0 here; index 1 is refused for set and get.
            Assert.Equal(0, m_hms.HMS_setSensorInfo(m_strSerial, 0, 77));
            Assert.Equal(0, m_hms.HMS_getSensorInfo(m_strSerial, 0, ref ulData));
            Assert.Equal(77UL, ulData);
            Assert.Equal(INVALID_VALUE, m_hms.HMS_setSensorInfo(m_strSerial, 1, 77));
            Assert.Equal(INVALID_VALUE, m_hms.HMS_getSensorInfo(m_strSerial, 1, ref ulData));

            // The retry count takes no serial; 10 is accepted and 11 refused, and a wrong key
            // gives the same HMS_invalidValue.
            Assert.Equal(0, m_hms.HMS_setRetryCount(10, "cynenor"));
            Assert.Equal(INVALID_VALUE, m_hms.HMS_setRetryCount(11, "cynenor"));
            Assert.Equal(INVALID_VALUE, m_hms.HMS_setRetryCount(0, "wrong"));
        }

        [Fact]
        public void FirmwareDownloadRunsToCompletion()
        {
            // Image files sit beside the base class's state file and are deleted in the finally
            // block whatever the result.
            string strImage = m_strStateFile + ".img";
            File.WriteAllText(strImage,
                "S00600004844521B\n" +
                "S1130000285F245F2212226A000424290008237C2A\n" +
                "S11300100002000800082629001853812341001813\n" +
                "S9030000FC\n");
            string strBad = m_strStateFile + ".bad.img";
            // the record's address lies past the 512 KiB image
            File.WriteAllText(strBad, "S1130000285F245F2212226A000424290008237C2A\nS30900080000010203EF\n");
            try
            {
                // Mode 1, a missing file and an image with a bad record all give HMS_invalidMode,
                // so these faults share one code.
                Assert.Equal((long)E_HMSErrCode.HMS_invalidMode, m_hms.HMS_downloadFirmware(m_strSerial, strImage, 1, "cynenor"));
                Assert.Equal((long)E_HMSErrCode.HMS_invalidMode, m_hms.HMS_downloadFirmware(m_strSerial, strImage + ".none", 0, "cynenor"));
                Assert.Equal((long)E_HMSErrCode.HMS_invalidMode, m_hms.HMS_downloadFirmware(m_strSerial, strBad, 0, "cynenor"));
                // another reader holds the image open for reading
                using (new FileStream(strImage, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The other handle allows only reading, so the download succeeds only if it
                    // opens the image for reading alone and shares read access.
                    Assert.Equal(0, m_hms.HMS_downloadFirmware(m_strSerial, strImage, 0, "cynenor"));
                }
                // the download has let go of the file
                File.Open(strImage, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            }
            finally
            {
                File.Delete(strImage);
                File.Delete(strBad);
            }
        }
    }
}
