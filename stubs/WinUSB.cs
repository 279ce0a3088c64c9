// Stand-in for the USB spectrometer and its Windows WinUSB driver.
// The physical device and its driver cannot be had here: this class plays the device. It decodes
// each command frame written to the OUT pipe, runs the command on the device's state and prepares
// the reply the library reads back. The device's memory (information blocks, calibration
// coefficients, EEPROM and settings) is kept in a file between runs.
// Environment settings:
//   MELTAVO_STANDIN_DEVICES  number of attached devices (default 1; 0 means nothing plugged in)
//   MELTAVO_STANDIN_FILE     memory file of device 0 (default MELTAVO_standin.bin in the temp folder);
//                            device i > 0 uses this path with ".i" appended
using System;
using System.IO;
using System.Text;

namespace MELTAVO
{
    internal class WinUSB
    {
        // Pipe ids
        private const byte PIPE_OUT = 0x01;
        private const byte PIPE_IN_COMMAND = 0x81;
        private const byte PIPE_IN_SENSOR = 0x82;

        // Device memory layout (bytes)
        private const int OFS_SERIES = 0;           // 160: vendor, product, firmware, reserve, library
        private const int OFS_DEVICE = 160;         // 64: unit[8], sensor[16], serial[32], upper, lower
        private const int OFS_CALIB = 224;          // 2 x 48: six doubles per index
        private const int OFS_EEPROM = 320;         // 512: 256 words
        private const int OFS_INTEGRATION = 832;    // 4
        private const int OFS_GAIN = 836;           // 2 x 4: gain per mode
        private const int OFS_ADDELAY = 844;        // 2
        private const int OFS_SENSORINFO = 848;     // 4
        private const int MEMORY_SIZE = 852;

        public string m_devicePath;
        public int nDevnum;

        private int m_nIndex;
        private string m_strMemoryPath;
        private byte[] m_arybyMemory;
        private byte[] m_arybyReply;        // pending reply on the command IN pipe
        private int m_nCapturePolls;        // status polls left before a capture completes
        private int m_nImageBytes;          // firmware image bytes received
        private int m_nFirmPolls;           // firmware status polls answered

        public WinUSB(int index)
        {
            m_nIndex = index;
            nDevnum = index;
            m_devicePath = String.Format("\\\\?\\usb#standin#{0}", index);
        }

        /// <summary>
        /// Number of devices the stand-in reports as attached.
        /// </summary>
        internal static int DeviceCount()
        {
            int nCount;
            string strCount = Environment.GetEnvironmentVariable("MELTAVO_STANDIN_DEVICES");
            if (String.IsNullOrEmpty(strCount) || !Int32.TryParse(strCount, out nCount))
            {
                nCount = 1;
            }
            return Math.Max(0, Math.Min(nCount, 8));
        }

        public bool WinUSB_init()
        {
            string strPath = Environment.GetEnvironmentVariable("MELTAVO_STANDIN_FILE");
            if (String.IsNullOrEmpty(strPath))
            {
                strPath = Path.Combine(Path.GetTempPath(), "MELTAVO_standin.bin");
            }
            m_strMemoryPath = (m_nIndex == 0) ? strPath : strPath + "." + m_nIndex;

            m_arybyMemory = new byte[MEMORY_SIZE];
            if (File.Exists(m_strMemoryPath) && new FileInfo(m_strMemoryPath).Length == MEMORY_SIZE)
            {
                m_arybyMemory = File.ReadAllBytes(m_strMemoryPath);
            }
            else
            {
                InitMemory();
                SaveMemory();
            }
            m_arybyReply = null;
            return true;
        }

        public bool WinUSB_checkDevice()
        {
            return m_nIndex < DeviceCount();
        }

        public bool WinUSB_close()
        {
            m_arybyReply = null;
            return true;
        }

        public byte WinUSB_getBulkInPipeId(int index)
        {
            return (index == 0) ? PIPE_IN_COMMAND : PIPE_IN_SENSOR;
        }

        public byte WinUSB_getBulkOutPipeId(int index)
        {
            return PIPE_OUT;
        }

        public bool WinUSB_resetPipe(byte pipeId)
        {
            // The pending reply belongs to the command just written and is kept.
            return true;
        }

        /// <summary>
        /// The overlapped argument is ignored and every write completes before returning, whereas
        /// WinUsb_WritePipe given an OVERLAPPED structure may return while the transfer is still
        /// pending.
        /// </summary>
        public bool WinUSB_writePipe(byte pipeId, byte[] buffer, ref uint bytesToWrite, IntPtr overlapped)
        {
            if (pipeId != PIPE_OUT || !WinUSB_checkDevice() || m_arybyMemory == null || bytesToWrite < 8)
            {
                return false;
            }
            uint uiCommand = BitConverter.ToUInt32(buffer, 0);
            int nLength = (int)BitConverter.ToUInt32(buffer, 4);
            byte[] arybyPayload = new byte[Math.Max(0, Math.Min(nLength, (int)bytesToWrite - 8))];
            Array.Copy(buffer, 8, arybyPayload, 0, arybyPayload.Length);

            RunCommand(uiCommand, arybyPayload);
            return true;
        }

        public bool WinUSB_readPipe(byte pipeId, byte[] buffer, ref uint bytesToRead, IntPtr overlapped)
        {
            if (!WinUSB_checkDevice() || m_arybyMemory == null)
            {
                return false;
            }
            if (pipeId == PIPE_IN_SENSOR)
            {
                byte[] arybyFrame = MakeSpectrum();
                bytesToRead = (uint)Math.Min(bytesToRead, (uint)arybyFrame.Length);
                Array.Copy(arybyFrame, buffer, bytesToRead);
                return true;
            }
            if (pipeId != PIPE_IN_COMMAND || m_arybyReply == null)
            {
                return false;
            }
            bytesToRead = (uint)Math.Min(Math.Min(bytesToRead, (uint)buffer.Length), (uint)m_arybyReply.Length);
            Array.Copy(m_arybyReply, buffer, bytesToRead);
            m_arybyReply = null;
            return true;
        }

        /// <summary>
        /// Runs one command and prepares its reply.
        /// </summary>
        private void RunCommand(uint uiCommand, byte[] arybyPayload)
        {
            uint uiStatus = (uint)E_DEVICE_STS.COM_RESULT_SUCCESS;
            byte[] arybyData = new byte[0];
            int nOffset;

            switch ((E_COMMAND_LIST)uiCommand)
            {
                case E_COMMAND_LIST.COM_GET_SERIESE_INFO:
                    arybyData = ReadMemory(OFS_SERIES, 160);
                    break;
                case E_COMMAND_LIST.COM_SET_SERIESE_INFO:
                    uiStatus = WriteMemory(OFS_SERIES, arybyPayload, 0, 160);
                    break;
                case E_COMMAND_LIST.COM_GET_DEVICE_INFO:
                    arybyData = ReadMemory(OFS_DEVICE, 64);
                    break;
                case E_COMMAND_LIST.COM_SET_DEVICE_INFO:
                    uiStatus = WriteMemory(OFS_DEVICE, arybyPayload, 0, 64);
                    break;
                case E_COMMAND_LIST.COM_GET_CALIB_COEFFICIENT:
                    nOffset = CalibOffset(arybyPayload);
                    if (nOffset < 0)
                    {
                        uiStatus = (uint)E_DEVICE_STS.COM_RESULT_FAILED;
                        break;
                    }
                    arybyData = ReadMemory(nOffset, 48);
                    break;
                case E_COMMAND_LIST.COM_SET_CALIB_COEFFICIENT:
                    nOffset = CalibOffset(arybyPayload);
                    uiStatus = (nOffset < 0) ? (uint)E_DEVICE_STS.COM_RESULT_FAILED : WriteMemory(nOffset, arybyPayload, 4, 48);
                    break;
                case E_COMMAND_LIST.COM_GET_E2PROM:
                case E_COMMAND_LIST.COM_SET_E2PROM:
                    if (arybyPayload.Length < 8)
                    {
                        uiStatus = (uint)E_DEVICE_STS.COM_RESULT_FAILED;
                        break;
                    }
                    uint uiAddress = BitConverter.ToUInt32(arybyPayload, 0);
                    uint uiWords = BitConverter.ToUInt32(arybyPayload, 4);
                    if (uiAddress + uiWords > 256)
                    {
                        uiStatus = (uint)E_DEVICE_STS.COM_RESULT_FAILED;
                    }
                    else if ((E_COMMAND_LIST)uiCommand == E_COMMAND_LIST.COM_GET_E2PROM)
                    {
                        arybyData = ReadMemory(OFS_EEPROM + 2 * (int)uiAddress, 2 * (int)uiWords);
                    }
                    else
                    {
                        uiStatus = WriteMemory(OFS_EEPROM + 2 * (int)uiAddress, arybyPayload, 8, 2 * (int)uiWords);
                        arybyData = new byte[4];
                    }
                    break;
                case E_COMMAND_LIST.COM_GET_LONG_EXPO_TIME:
                    arybyData = ReadMemory(OFS_INTEGRATION, 4);
                    break;
                case E_COMMAND_LIST.COM_SET_LONG_EXPO_TIME:
                    uiStatus = WriteMemory(OFS_INTEGRATION, arybyPayload, 0, 4);
                    break;
                case E_COMMAND_LIST.COM_GET_SENSOR_INFO:
                    arybyData = ReadMemory(OFS_SENSORINFO, 4);
                    break;
                case E_COMMAND_LIST.COM_SET_SENSOR_INFO:
                    uiStatus = WriteMemory(OFS_SENSORINFO, arybyPayload, 4, 4);
                    break;
                case E_COMMAND_LIST.COM_GET_GAIN:
                    nOffset = GainOffset(arybyPayload);
                    if (nOffset < 0)
                    {
                        uiStatus = (uint)E_DEVICE_STS.COM_RESULT_FAILED;
                        break;
                    }
                    arybyData = ReadMemory(nOffset, 4);
                    break;
                case E_COMMAND_LIST.COM_SET_GAIN:
                    nOffset = GainOffset(arybyPayload);
                    uiStatus = (nOffset < 0) ? (uint)E_DEVICE_STS.COM_RESULT_FAILED : WriteMemory(nOffset, arybyPayload, 4, 4);
                    break;
                case E_COMMAND_LIST.COM_GET_AD_TIMING:
                    arybyData = ReadMemory(OFS_ADDELAY, 2);
                    break;
                case E_COMMAND_LIST.COM_SET_AD_TIMING:
                    uiStatus = WriteMemory(OFS_ADDELAY, arybyPayload, 0, 2);
                    break;
                case E_COMMAND_LIST.COM_START_CAPTURE:
                    m_nCapturePolls = 2;
                    break;
                case E_COMMAND_LIST.COM_GET_CAPTURE_STATUS:
                    if (m_nCapturePolls > 0)
                    {
                        m_nCapturePolls--;
                        uiStatus = (uint)E_DEVICE_STS.COM_RESULT_DATA_MEASURE_CONTINUE;
                    }
                    else
                    {
                        uiStatus = (uint)E_DEVICE_STS.COM_RESULT_DATA_ACQUIRED;
                    }
                    break;
                case E_COMMAND_LIST.COM_ABORT_CAPTURE:
                    m_nCapturePolls = 0;
                    break;
                case E_COMMAND_LIST.COM_SENT_EXEDATA_ST:
                    m_nImageBytes = 0;
                    m_arybyReply = BitConverter.GetBytes(uiStatus);
                    return;
                case E_COMMAND_LIST.COM_SENT_EXEDATA_DA:
                    m_nImageBytes += arybyPayload.Length;
                    m_arybyReply = BitConverter.GetBytes(uiStatus);
                    return;
                case E_COMMAND_LIST.COM_SENT_RW_SOFT_ST:
                case E_COMMAND_LIST.COM_SENT_RW_SOFT_DA:
                    m_arybyReply = BitConverter.GetBytes(uiStatus);
                    return;
                case E_COMMAND_LIST.COM_SENT_RW_SOFT_ED:
                    // The writer starts; nothing is answered.
                    m_nFirmPolls = 0;
                    m_arybyReply = null;
                    return;
                case 0:
                    m_arybyReply = MakeFirmStatus();
                    return;
                default:
                    uiStatus = (uint)E_DEVICE_STS.COM_RESULT_FAILED;
                    break;
            }

            // Reply: command, length, status, payload (little-endian)
            m_arybyReply = new byte[12 + arybyData.Length];
            Array.Copy(BitConverter.GetBytes(uiCommand), 0, m_arybyReply, 0, 4);
            Array.Copy(BitConverter.GetBytes((uint)arybyData.Length), 0, m_arybyReply, 4, 4);
            Array.Copy(BitConverter.GetBytes(uiStatus), 0, m_arybyReply, 8, 4);
            Array.Copy(arybyData, 0, m_arybyReply, 12, arybyData.Length);
        }

        /// <summary>
        /// Firmware status: preparing, then writing half of the image, then complete.
        /// </summary>
        private byte[] MakeFirmStatus()
        {
            ushort usState;
            ushort usProgress = 0;
            if (m_nFirmPolls == 0)
            {
                usState = 0x0000;
            }
            else if (m_nFirmPolls == 1)
            {
                usState = 0x0001;
                usProgress = (ushort)(m_nImageBytes / 256);
            }
            else
            {
                usState = 0xFFFF;
            }
            m_nFirmPolls++;

            byte[] arybyStatus = new byte[6];
            Array.Copy(BitConverter.GetBytes((ushort)0x55AA), 0, arybyStatus, 0, 2);
            Array.Copy(BitConverter.GetBytes(usState), 0, arybyStatus, 2, 2);
            Array.Copy(BitConverter.GetBytes(usProgress), 0, arybyStatus, 4, 2);
            return arybyStatus;
        }

        /// <summary>
        /// 256 pixels (LE16): a dark level plus a lamp line around pixel 128 whose height grows
        /// with the integration time and with the gain.
        /// </summary>
        private byte[] MakeSpectrum()
        {
            double dblTime = BitConverter.ToUInt32(m_arybyMemory, OFS_INTEGRATION);
            double dblGain = (BitConverter.ToUInt32(m_arybyMemory, OFS_GAIN) == 0) ? 20.0 : 60.0;
            byte[] arybyFrame = new byte[512];
            for (int i = 0; i < 256; ++i)
            {
                double dblLine = Math.Exp(-Math.Pow((i - 128) / 10.0, 2));
                double dblValue = 1000 + 2 * (i % 5) + dblTime * dblGain * (0.2 + dblLine);
                ushort usValue = (ushort)Math.Min(65535.0, Math.Round(dblValue));
                arybyFrame[2 * i] = (byte)(usValue & 0xFF);
                arybyFrame[2 * i + 1] = (byte)(usValue >> 8);
            }
            return arybyFrame;
        }

        private int CalibOffset(byte[] arybyPayload)
        {
            uint uiIndex = (arybyPayload.Length >= 4) ? BitConverter.ToUInt32(arybyPayload, 0) : 2;
            return (uiIndex < 2) ? OFS_CALIB + 48 * (int)uiIndex : -1;
        }

        private int GainOffset(byte[] arybyPayload)
        {
            uint uiMode = (arybyPayload.Length >= 4) ? BitConverter.ToUInt32(arybyPayload, 0) : 2;
            return (uiMode < 2) ? OFS_GAIN + 4 * (int)uiMode : -1;
        }

        private byte[] ReadMemory(int nOffset, int nLength)
        {
            byte[] arybyData = new byte[nLength];
            Array.Copy(m_arybyMemory, nOffset, arybyData, 0, nLength);
            return arybyData;
        }

        /// <summary>
        /// Stores nLength bytes of the payload from nSource and saves the memory file.
        /// </summary>
        private uint WriteMemory(int nOffset, byte[] arybyPayload, int nSource, int nLength)
        {
            if (arybyPayload.Length < nSource + nLength)
            {
                return (uint)E_DEVICE_STS.COM_RESULT_FAILED;
            }
            Array.Copy(arybyPayload, nSource, m_arybyMemory, nOffset, nLength);
            SaveMemory();
            return (uint)E_DEVICE_STS.COM_RESULT_SUCCESS;
        }

        private void SaveMemory()
        {
            try
            {
                File.WriteAllBytes(m_strMemoryPath, m_arybyMemory);
            }
            catch (IOException)
            {
                // The device keeps working from its RAM copy.
            }
        }

        /// <summary>
        /// Neutral contents of a new device.
        /// </summary>
        private void InitMemory()
        {
            PutString(OFS_SERIES, "Stand-in", 32);
            PutString(OFS_SERIES + 32, "USB Spectrometer", 32);
            PutString(OFS_SERIES + 64, "1.00", 32);
            PutString(OFS_DEVICE, "SPM256", 8);
            PutString(OFS_DEVICE + 8, "CMOS 256ch", 16);
            PutString(OFS_DEVICE + 24, String.Format("SI{0:D7}", 1 + m_nIndex), 32);
            Array.Copy(BitConverter.GetBytes(750u), 0, m_arybyMemory, OFS_DEVICE + 56, 4);
            Array.Copy(BitConverter.GetBytes(300u), 0, m_arybyMemory, OFS_DEVICE + 60, 4);

            // Pixel 1..256 onto 300..750 nm
            double dblSlope = 450.0 / 255.0;
            for (int nIndex = 0; nIndex < 2; ++nIndex)
            {
                Array.Copy(BitConverter.GetBytes(300.0 - dblSlope), 0, m_arybyMemory, OFS_CALIB + 48 * nIndex, 8);
                Array.Copy(BitConverter.GetBytes(dblSlope), 0, m_arybyMemory, OFS_CALIB + 48 * nIndex + 8, 8);
            }
            Array.Copy(BitConverter.GetBytes(100u), 0, m_arybyMemory, OFS_INTEGRATION, 4);
        }

        private void PutString(int nOffset, string str, int nLength)
        {
            byte[] arybyText = Encoding.ASCII.GetBytes(str);
            Array.Copy(arybyText, 0, m_arybyMemory, nOffset, Math.Min(nLength, arybyText.Length));
        }
    }
}
