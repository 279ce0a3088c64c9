using System;
using System.Diagnostics;
using MELTAVO;

namespace VelviRa
{
    /// <summary>
    /// VelviRa's link to one spectrometer through the MELTAVO library: keeps the serial number of
    /// the first listed device and calls the matching HMS_* function for it.
    /// </summary>
    public class CommUSB
    {
        // Calibration coefficient set used by the application
        private const long D_CALIBRATION_INDEX = 0;

        private HMSUSB2 m_pHMSUSB2;
        private string m_strSerial;

        public CommUSB()
        {
            m_pHMSUSB2 = new HMSUSB2();
            m_strSerial = "";
        }

        public bool Initialize()
        {
            return m_pHMSUSB2.HMS_initialize() == 0;
        }

        public long Uninitialize()
        {
            return m_pHMSUSB2.HMS_unininitalize();
        }

        /// <summary>
        /// Lists the attached devices and keeps the first serial; false when none is attached.
        /// </summary>
        public bool GetDeviceList()
        {
            String[] arystrList = new String[VelviRaDef.D_MAX_DEVICE_COUNT];
            UInt16 usNumber = 0;
            if (m_pHMSUSB2.HMS_getDeviceList(arystrList, ref usNumber) != 0 || usNumber < 1)
            {
                return false;
            }
            m_strSerial = arystrList[0];
            return true;
        }

        public bool OpenDevice()
        {
            return m_pHMSUSB2.HMS_openDevice(m_strSerial) == 0;
        }

        public long CloseDevice()
        {
            return m_pHMSUSB2.HMS_closeDevice(m_strSerial);
        }

        public long CheckDevice()
        {
            return m_pHMSUSB2.HMS_checkDevice(m_strSerial);
        }

        public long GetCalibrationCoefficient(ref double[] arydblCoeff)
        {
            return m_pHMSUSB2.HMS_getCalibrationCoefficient(m_strSerial, D_CALIBRATION_INDEX, arydblCoeff);
        }

        public long SetCalibrationCoefficient(double[] arydblCoeff)
        {
            return m_pHMSUSB2.HMS_setCalibrationCoefficient(m_strSerial, D_CALIBRATION_INDEX, arydblCoeff);
        }

        public long GetIntegrationTime(ref ulong ulIntegrationTime)
        {
            return m_pHMSUSB2.HMS_getIntegrationTime(m_strSerial, ref ulIntegrationTime);
        }

        public long GetGain(ref ulong ulGain)
        {
            return m_pHMSUSB2.HMS_getGain(m_strSerial, 0, ref ulGain);
        }

        public long SetGain(ulong ulGain)
        {
            return m_pHMSUSB2.HMS_setGain(m_strSerial, 0, ulGain);
        }

        public long GetDeviceInformation(ref CDeviceInformation pDeviceInfo)
        {
            return m_pHMSUSB2.HMS_getDeviceInformation(m_strSerial, ref pDeviceInfo);
        }

        public long GetSeriesInformation(ref CSeriesInformation pSeriesInfo)
        {
            return m_pHMSUSB2.HMS_getSeriseInformation(m_strSerial, ref pSeriesInfo);
        }

        /// <summary>
        /// One acquisition into the caller's array; 0 on success, else the library's error code.
        /// </summary>
        public long GetSensorData(ulong ulIntegrationTime, ref ushort[] aryusData)
        {
            return m_pHMSUSB2.HMS_getSensorData(m_strSerial, ulIntegrationTime, ref aryusData);
        }

        /// <summary>
        /// File version of the device library; needs no open device.
        /// </summary>
        public string GetDLLVersion()
        {
            try
            {
                return FileVersionInfo.GetVersionInfo(typeof(HMSUSB2).Assembly.Location).FileVersion ?? VelviRaDef.D_VERSION_DEFAULT;
            }
            catch (Exception)
            {
                return VelviRaDef.D_VERSION_DEFAULT;
            }
        }
    }
}
