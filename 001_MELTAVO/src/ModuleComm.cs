/*
 * Converts fixed device records to and from char arrays that the transfer code treats as byte
 * buffers, alongside protocol constants. CAMERA_COMM_FORMAT builds the outgoing frame that
 * CamDevice.SendRequest writes, and CAMERA_COMM_FORMAT_RES parses the 12-entry reply header that
 * CamDevice.RecvResponse reads. The remaining nested classes are fixed-size records, each with a
 * GetSize. Every converter goes through ChngType and swallows exceptions, so a short or null
 * buffer leaves fields partly set instead of failing. The private constructor means only the
 * constants, the enum and the nested classes are used.
 */
using System;
using System.Linq;

namespace MELTAVO
{
    class ModuleComm
    {
        #region Define

        /// <summary>
        /// Negative result codes, distinct from the non-negative E_HMSErrCode values.
        /// </summary>
        public const int ERR_OUT_OF_RANGE = -2;
        public const int ERR_FEATURE_NOT_AVAILABLE = -12;
        public const int ERR_INSUFFICIENT_MEMORY = -11;
        public const int ERR_UNSUPPORTED_EVENT_ID = -8;

        public const string STR_MODELNAME = "C9260";
        public const string STR_FPS_MODELNAME = "C9732";

        public const int SIZE_MODEL_NAME = 10;
        public const uint SFILE_START_ADDRESS = 0x020000u;
        public const uint SFILE_START_ADDRESS_30000 = 0x030000u;
        public const uint SFILE_END_ADDRESS = 0x07FFFFu;

        public const uint SFILE_VERSION_ADDRESS = 0x010172u;

        /// <summary>
        /// SFILE_MAX_SIZE (0x080000) equals SFILE_END_ADDRESS + 1.
        /// </summary>
        public const uint SFILE_MAX_SIZE = 0x080000u;

        /// <summary>
        /// Each status value is 0x80 plus a different multiple of 0x100, from 0x080 up to 0x580.
        /// </summary>
        public const uint IMAGE_STATUS_ENDOFFRAME = 0x80u;
        public const uint IMAGE_STATUS_ABOART = 0x180u;
        public const uint IMAGE_STATUS_DATAOK = 0x280u;
        public const uint IMAGE_STATUS_DATAPEND = 0x380u;
        public const uint IMAGE_STATUS_READOUT_TIME = 0x480u;
        public const uint IMAGE_STATUS_LOST_OF_FRAME = 0x580u;

        /// <summary>
        /// Entry count of each char array in CAMERA_DEVICEID_FORMAT.
        /// </summary>
        public const int DEVICE_ID_STRING_LEN = 32;

        #endregion

        private ModuleComm()
        {
        }

        #region Devicecomm

        /// <summary>
        /// Numbered from 0 in declaration order, so COM_GET_CAPTURE_STATUS here is 50, not the 0x12
        /// of E_COMMAND_LIST. The transfer entries restart at 0x1000, with COM_SENT_RW_SOFT_DA
        /// implicitly 0x1001, and COM_GET_BOOT_VER is 0x2000.
        /// </summary>
        public enum DeviceComm : uint
        {
            COM_INIT_BOARD,
            COM_GET_MODULE_INFO,
            COM_GET_SPECTRO_INFO,
            COM_GET_MODULE_PROPERTY,
            COM_GET_DATAPOS_PROPERTY,
            COM_GET_DATACOUNT_PROPERTY,
            COM_GET_DATATRANSMIT_PROPERTY,
            COM_GET_DATATRIGGEROFFSET_PROPERTY,
            COM_GET_EXPOSURE_PROPERTY,
            COM_GET_GAIN_PROPERTY,
            COM_GET_ADOFFSET_PROPERTY,
            COM_GET_COOLING_PROPERTY,
            COM_GET_WAVELENGTH_PROPERTY,
            COM_GET_IMAGE_SIZE,
            COM_GET_READOUT_TIME,
            COM_GET_CAPTURE_MODE,
            COM_SET_CAPTURE_MODE,
            COM_GET_DATA_POS,
            COM_SET_DATA_POS,
            COM_GET_DATA_COUNT,
            COM_SET_DATA_COUNT,
            COM_GET_DATA_TRANSMIT,
            COM_SET_DATA_TRANSMIT,
            COM_GET_DATA_TRIGGER_OFFSET,
            COM_SET_DATA_TRIGGER_OFFSET,
            COM_GET_EXPOSURE_TIME,
            COM_SET_EXPOSURE_TIME,
            COM_GET_EXPOSURE_CYCLE,
            COM_SET_EXPOSURE_CYCLE,
            COM_GET_TRIGGER_MODE,
            COM_SET_TRIGGER_MODE,
            COM_GET_TRIGGER_POLARITY,
            COM_SET_TRIGGER_POLARITY,
            COM_GET_TRIGGER_OUTPUT,
            COM_SET_TRIGGER_OUTPUT,
            COM_GET_BINNING_SUB,
            COM_SET_BINNING_SUB,
            COM_GET_GAIN,
            COM_SET_GAIN,
            COM_GET_AD_OFFSET,
            COM_SET_AD_OFFSET,
            COM_GET_CALIB_COEFFICIENT,
            COM_GET_COOLING_TEMP,
            COM_SET_COOLING_TEMP,
            COM_GET_COOLING_STATUS,
            COM_SET_COLING_STATUS,
            COM_GET_CURRENT_TEMP,
            COM_START_CAPTURE,
            COM_FIRE_TRIGGER,
            COM_ABORT_CAPTURE,
            COM_GET_CAPTURE_STATUS,
            COM_GET_E2PROM,
            COM_SET_E2PROM,
            COM_GET_PORT_ERROR,
            COM_SET_PORT_SETTING,
            COM_SENT_STRING,
            COM_REC_STRING,
            COM_FLUSH_PORT,
            COM_REBOOT,
            COM_SET_CALIB_COEFFICIENT,
            COM_GET_E2PROM_SIZE,
            COM_GET_STATUS_REQUEST,
            COM_GET_DEFECTIVE_PIXEL,
            COM_GET_GET_STATUS_DATA,
            COM_GET_SHOTDOWN_PELTIER,
            COM_SENT_RW_SOFT_ST=0x1000,
            COM_SENT_RW_SOFT_DA,
            COM_SENT_RW_SOFT_ED=0x1002,
            COM_SENT_EXEDATA_ST=0x1003,
            COM_SENT_EXEDATA_DA=0x1004,
            COM_GET_BOOT_VER=0x2000,
        }
        #endregion

        #region Cameramodule

        /// <summary>
        /// A 6-entry record of three 16-bit fields at offsets 0, 2 and 4. Unlike the comm frames,
        /// its fields are not byte-reversed.
        /// </summary>
        public class CAMERA_READOUT_TIME
        {
            public ushort wSTATUS;
            public ushort wTimeH;
            public ushort wTimeL;

            /// <summary>
            /// Decodes each 2-entry slice with ChngType.AryCharToShort. Input shorter than 6
            /// entries throws partway and keeps the fields decoded before that point.
            /// </summary>
            public void SetArrayChar(char[] data)
            {
                try
                {
                    char[] conData = new char[2];
                    Array.Copy(data, 0, conData, 0, 2);
                    this.wSTATUS = ChngType.AryCharToShort(conData);

                    Array.Copy(data, 2, conData, 0, 2);
                    this.wTimeH = ChngType.AryCharToShort(conData);

                    Array.Copy(data, 4, conData, 0, 2);
                    this.wTimeL = ChngType.AryCharToShort(conData);

                }
                catch (System.Exception)
                {
                }
            }

            /// <summary>
            /// data must already hold at least 6 entries. Only its contents are written, and the
            /// reference itself is never replaced.
            /// </summary>
            public void GetArrayChar(ref char[] data)
            {
                try
                {
                    char[] conData = new char[2];

                    conData = ChngType.ShortToAryChar(this.wSTATUS);
                    Array.Copy(conData, 0, data, 0, 2);

                    conData = ChngType.ShortToAryChar(this.wTimeH);
                    Array.Copy(conData, 0, data, 2, 2);

                    conData = ChngType.ShortToAryChar(this.wTimeL);
                    Array.Copy(conData, 0, data, 4, 2);
                }
                catch (System.Exception)
                {
                }


            }

            public static int GetSize()
            {
                return 6;
            }
        }

        #endregion

        #region Communicateionformat

        /// <summary>
        /// Outgoing frame: 4 entries of command, 4 of length, then byData. The caller must size the
        /// output buffer to 8 + byData.Length, as SendRequest does.
        /// </summary>
        public class CAMERA_COMM_FORMAT   // Camera Communicate outer format
        {
            public long dwCommand;           // dwCammand     
            public long dwLen;               // dwLen         
            public Char[] byData;            // header

            // Set Array
            public void SetArrayChar(Char[] data)
            {
                // byData must already be allocated, since its length fixes how many payload
                // entries are read from offset 8. A null byData throws before any field is set.
                try
                {
                    char[] conData = new char[4 + byData.Length];

                    Array.Copy(data, 0, conData, 0, 4);

                    // Each field is reversed before it is decoded, as GetArrayChar reversed it
                    // when it was written.
                    Array.Reverse(conData, 0, 4);
                    this.dwCommand = (long)ChngType.AryCharToLong(conData);

                    Array.Copy(data, 4, conData, 0, 4);
                    Array.Reverse(conData, 0, 4);
                    this.dwLen = (long)ChngType.AryCharToLong(conData);

                    Array.Copy(data, 8, this.byData, 0, this.byData.Length);

                }
                catch (System.Exception)
                {
                }
            }

            /// Get Array 
            public void GetArrayChar(Char[] data)
            {
                // Release command datas
                try
                {
                    // byData must be non-null here too: if it is null, the method throws at once
                    // and data is left unchanged.
                    char[] conData = new char[4 + byData.Length];

                    conData = ChngType.LongToAryChar((ulong)this.dwCommand);
              
                    // The whole converted array is reversed, and its first four entries after the
                    // reversal become the field on the wire.
                    Array.Reverse(conData, 0, conData.Length);
                    Array.Copy(conData, 0, data, 0, 4);

                    conData = ChngType.LongToAryChar((ulong)this.dwLen);

                    Array.Reverse(conData, 0, conData.Length);
                    Array.Copy(conData, 0, data, 4, 4);
                    // The payload follows the header at offset 8.
                    Array.Copy(this.byData, 0, data, 8, this.byData.Length);
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reply layout: command, length and status, 4 entries each and each reversed before
        /// decoding, then byData from offset 12.
        /// </summary>
        public class CAMERA_COMM_FORMAT_RES   // Camera Communicate inner format
        {
            public long dwCommand;           // command
            public long dwLen;               // length
            public long lStatus;          // Camera Status
            public Char[] byData;            // header

            // Set Array
            public void SetArrayChar(Char[] data)
            {
                try
                {
                    // conData always has at least 4 entries, so each Math.Min below yields 4.
                    // byData must be sized beforehand, as RecvResponse does, because it sets how
                    // many payload entries are copied.
                    char[] conData = new char[4 + byData.Length];

                    Array.Copy(data, 0, conData, 0, 4);

                    Array.Reverse(conData, 0, Math.Min(conData.Length, 4));
                    this.dwCommand = (long)ChngType.AryCharToLong(conData);

                    Array.Copy(data, 4, conData, 0, 4);

                    Array.Reverse(conData, 0, Math.Min(conData.Length, 4));
                    this.dwLen = (long)ChngType.AryCharToLong(conData);

                    Array.Copy(data, 8, conData, 0, 4);

                    Array.Reverse(conData, 0, Math.Min(conData.Length, 4));
                    this.lStatus = (long)ChngType.AryCharToLong(conData);

                    // If data holds fewer than 12 + byData.Length entries, this copy throws before
                    // copying and the exception is swallowed. The three header fields are then set
                    // while byData keeps its earlier contents.
                    Array.Copy(data, 12, this.byData, 0, this.byData.Length);

                }
                catch (System.Exception)
                {
                }
            }
        }

        #endregion

        #region Capturedata
        /// <summary>
        /// A 12-entry record of six 16-bit fields in declaration order at offsets 0, 2 and so on up
        /// to 10, converted the same way as CAMERA_READOUT_TIME, without byte reversal.
        /// </summary>
        public class CAMERA_BINNING
        {
            public ushort wBinX;
            public ushort wBinY;
            public ushort wPosX;
            public ushort wPosY;
            public ushort wSizeX;
            public ushort wSizeY;

            /// <summary>
            /// data must hold at least 12 entries. A shorter array throws midway and keeps the
            /// fields decoded so far.
            /// </summary>
            public void SetArrayChar(char[] data)
            {
                try
                {
                    char[] conData = new char[2];

                    Array.Copy(data, 0, conData, 0, 2);
                    this.wBinX = ChngType.AryCharToShort(conData);

                    Array.Copy(data, 2, conData, 0, 2);
                    this.wBinY = ChngType.AryCharToShort(conData);

                    Array.Copy(data, 4, conData, 0, 2);
                    this.wPosX = ChngType.AryCharToShort(conData);

                    Array.Copy(data, 6, conData, 0, 2);
                    this.wPosY = ChngType.AryCharToShort(conData);

                    Array.Copy(data, 8, conData, 0, 2);
                    this.wSizeX = ChngType.AryCharToShort(conData);

                    Array.Copy(data, 10, conData, 0, 2);
                    this.wSizeY = ChngType.AryCharToShort(conData);

                }
                catch (System.Exception)
                {
                }
            }

            /// <summary>
            /// data must hold at least 12 entries. A shorter buffer throws midway and keeps the
            /// entries already written.
            /// </summary>
            public void GetArrayChar(ref char[] data)
            {
                try
                {
                    char[] conData = new char[2];

                    conData = ChngType.ShortToAryChar(this.wBinX);
                    Array.Copy(conData, 0, data, 0, 2);

                    conData = ChngType.ShortToAryChar(this.wBinY);
                    Array.Copy(conData, 0, data, 2, 2);

                    conData = ChngType.ShortToAryChar(this.wPosX);
                    Array.Copy(conData, 0, data, 4, 2);

                    conData = ChngType.ShortToAryChar(this.wPosY);
                    Array.Copy(conData, 0, data, 6, 2);

                    conData = ChngType.ShortToAryChar(this.wSizeX);
                    Array.Copy(conData, 0, data, 8, 2);

                    conData = ChngType.ShortToAryChar(this.wSizeY);
                    Array.Copy(conData, 0, data, 10, 2);

                }
                catch (System.Exception)
                {
                }
            }

            /// <summary>
            /// Returns 12, the buffer entries SetArrayChar and GetArrayChar touch (six 16-bit
            /// fields).
            /// </summary>
            public static int GetSize()
            {
                return 12;
            }

        }
        #endregion

        #region unitid

        /// <summary>
        /// Four fixed 32-entry char arrays allocated by the constructor, zero-filled until written.
        /// GetSize returns their total, 4 × 32 = 128.
        /// </summary>
        public class CAMERA_DEVICEID_FORMAT         // module letter
        {
            public Char[] stCompany;                                            // company  
            public Char[] stModel;                                              // model
            public Char[] stFirmVersion;                                        // firmware version
            public Char[] stSerial;                                             // serial

            public CAMERA_DEVICEID_FORMAT()
            {
                this.stCompany = new char[DEVICE_ID_STRING_LEN];
                this.stModel = new char[DEVICE_ID_STRING_LEN];
                this.stFirmVersion = new char[DEVICE_ID_STRING_LEN];
                this.stSerial = new char[DEVICE_ID_STRING_LEN];
            }

            public static int GetSize()
            {
                return 128;
            }
        }
        #endregion device
    }

}
