/*
 * Drives up to eight USB devices through WinUSB and gives callers an API keyed by serial number,
 * where each public HMS_ method hands its arguments to a private worker and returns an Int64
 * status. HMS_initialize enumerates the devices into eight slots and reads each device's serial
 * from its device information. Later serial-based calls map that serial back to a slot with
 * ChangeSerialToDeviceNo, which first drops slots whose device no longer answers. Most workers
 * refuse while a firmware update or a capture is running; otherwise they repeat a CamDevice
 * SendRequest/RecvResponse pair up to m_ulRetryCount extra times and turn the last result into a
 * status with GetErrorCode. A named mutex per slot is taken in HMS_openDevice and released in
 * HMS_closeDevice, and HMS_unininitalize refuses until every device is closed and idle.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Reflection;

namespace MELTAVO
{
    /// <summary>
    /// 共通クラス
    /// </summary>
    public class HMSUSB2
    {
        /// <summary>
        /// 送受信状態
        /// </summary>
        private enum eCommState
        {
            /// <summary>
            /// The retry loops store these values in the same Int64 variable that later holds
            /// device error codes. A failed SendRequest leaves SEND_ERROR and ends the loop at
            /// once.
            /// </summary>
            SEND_ERROR = 0,
            /// <summary>
            /// A successful send stores SEND_SUCCESS only until RecvResponse overwrites the
            /// variable with its own result.
            /// </summary>
            SEND_SUCCESS = 1,
            /// <summary>
            /// RecvResponse returning this value is the only case that starts another attempt. Any
            /// other value ends the loop and goes to the CamDevice's GetErrorCode.
            /// </summary>
            RECV_RETRY = 2
        }

        /// <summary>
        /// Eight slots indexed by the enumeration index that AddCamDevice passes to new WinUSB(i).
        /// The same index builds the mutex name "HMSUSB2 n" and is what ChangeSerialToDeviceNo
        /// returns. A null slot means no device at that index.
        /// </summary>
        private CamDevice[] m_aryCamDevice;  // CamDeviceクラス
        /// <summary>
        /// Counts the slots whose device information was read during AddCamDevice, and drops by one
        /// for each device that UpdateDeviceState removes. Initialize reads a value of 1 or more as
        /// already initialized, and Uninitialize reads 0 as not initialized.
        /// </summary>
        private int m_nConnectCamCount;      // DEVICE COUNT
        private Int64[] g_alSerialNo; // Serial Number
        private Int64[] g_alDeviceNo; // Device Number
        /// <summary>
        /// Set for the whole of DownloadFirmware and shared by all slots. While it is set, every
        /// serial-based command returns ERROR_CN_FALSE for every device, not only for the one being
        /// updated.
        /// </summary>
        private bool m_bFirmUpdate;  // 更新中フラグ
        /// <summary>
        /// Extra attempts allowed after the first whenever RecvResponse returns RECV_RETRY. Each
        /// loop tests m_ulRetryCount &gt;= uiRetryCount after incrementing, so 3 allows 4 attempts
        /// and 0 allows 1. It is one value for all devices, changed through SetRetryCount within
        /// 0..10.
        /// </summary>
        private UInt64 m_ulRetryCount;  // リトライ回数

        /// <summary>
        /// Initialize
        /// </summary>
        public HMSUSB2()
        {
            // 初期化
            try
            {
                // The slots start null. AddCamDevice fills them, and DeleteObject empties them
                // again.
                m_aryCamDevice = new CamDevice[8];
            }
            catch (Exception)
            {
                return;
            }

            // A count of 0 is what lets the first HMS_initialize run.
            m_nConnectCamCount = 0;
            m_bFirmUpdate = false;
            g_alSerialNo = new Int64[8];
            g_alDeviceNo = new Int64[8];
            // With this default, a command whose device keeps asking for a retry is tried four
            // times before GetErrorCode sees the last result.
            m_ulRetryCount = 3;
        }

        /// <summary>
        /// Destroy HMSUSB2
        /// </summary>
        ~HMSUSB2()
        {
            int i;

            // オブジェクト解放
            i = 0;
            // Only the slot references are dropped here. WinUSB handles are closed by
            // DeleteObject, and device mutexes by CloseDevice or UpdateDeviceState.
            for (i = 0; i < 8; ++i)
            {
                if (m_aryCamDevice[i] != null)
                {
                    m_aryCamDevice[i] = null;
                }
            }
        }

        /// <summary>
        /// USB関連初期化を行う。
        /// Initializes Connect USB Camera
        /// </summary>
        /// <returns></returns>
        public Int64 HMS_initialize()
        {
            // A second call while any device is counted returns ERROR_CN_DEVICE_ALREADY_INIT.
            // HMS_unininitalize must come first to enumerate again.
            return Initialize();
        }

        /// <summary>
        /// 関数HMS_initializeで初期化したUSB関連の終了処理を行う。
        /// Stops to use HMSUSB2
        /// </summary>
        /// <returns></returns>
        public Int64 HMS_unininitalize()
        {
            // Returns ERROR_CN_DEVICE_OPEN while any slot is open and ERROR_CN_DEVICE_CAPTURED
            // while one is capturing. Devices must therefore be stopped and closed before
            // shutdown.
            return Uninitialize();
        }

        /// <summary>
        /// 接続されているカメラのシリアルナンバーを取得する。
        /// Gets the serial numbers of the cameras connected to the PC
        /// </summary>
        /// <param name="arystrList">シリアルナンバーが設定される配列[out]</param>
        /// <param name="usNumber">接続されているカメラ数[out]</param>
        /// <returns></returns>
        public Int64 HMS_getDeviceList(String[] arystrList, ref UInt16 usNumber)
        {
            // arystrList needs at least eight elements even with one device, because each serial
            // is written at its slot index.
            return GetDeviceList(arystrList, ref usNumber);
        }

        /// <summary>
        /// デバイスを使用できるようにする。
        /// Enables use of specified device
        /// </summary>
        /// <param name="strSerial">device serial no.</param>       
        /// <returns></returns> 
        public Int64 HMS_openDevice(String strSerial)
        {
            // The mutex taken here stays owned by the calling thread. HMS_closeDevice must later
            // run on that same thread to release it.
            return OpenDevice(strSerial);
        }

        /// <summary>
        /// HMS_openDeviceで使用できるようにしたデバイスを閉じて、
        /// 使用できないようにする。
        /// Disables use of specified device
        /// </summary>
        /// <param name="strSerial">device serial no.</param> 
        /// <returns></returns>
        public Int64 HMS_closeDevice(String strSerial)
        {
            // Refuses a device that is still capturing. Call HMS_stopSensorData first.
            return CloseDevice(strSerial);
        }

        /// <summary>
        /// 指定デバイスの状態を取得する。
        /// Checks the current state of the specified device
        /// </summary> 
        /// <param name="strSerial">device serial no.</param>       
        /// <returns></returns>
        public Int64 HMS_checkDevice(String strSerial)
        {
            // Succeeds only when the device answers and also reports a nonzero integration time.
            return CheckDevice(strSerial);
        }

        /// <summary>
        /// シリーズ情報を取得する。
        /// Returns the series information for the device in question.
        /// </summary> 
        /// <param name="strSerial">device serial no.</param>  
        /// <param name="pSeriesInformation">シリーズ情報[out]</param>
        /// <returns></returns>
        public Int64 HMS_getSeriseInformation(String strSerial, ref CSeriesInformation pSeriesInformation)
        {
            // pSeriesInformation must be a non-null object that the worker fills in. A null
            // argument returns ERROR_CN_FALSE without contacting the device.
            return GetSeriseInformation(strSerial, ref pSeriesInformation);
        }

        /// <summary>
        /// シリーズ情報を取得する。(LabVIEW用 関数)
        /// Returns the series information for the device in question. (Function for LabVIEW)
        /// </summary> 
        /// <param name="strSerial">device serial no.</param>          
        /// <param name="strVender">Vender</param> 
        /// <param name="strProduct">Product</param> 
        /// <param name="strFirmware">Firmware version</param> 
        /// <param name="strDriver">Reserve</param> 
        /// <param name="strLibrary">Driver version</param> 
        /// <returns></returns>
        public Int64 HMS_getSeriseInformationForLabVIEW(String strSerial, ref String strVender, ref String strProduct, ref String strFirmware, ref String strDriver, ref String strLibrary)
        {
            Int64 lRetVal;

            // The status starts as ERROR_CN_FALSE, so every early exit below reports a plain
            // failure.
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;

            CSeriesInformation pSeriesInformation;

            try
            {
                // The five ref strings are outputs but must be non-null on entry. Null gives
                // ERROR_CN_FALSE before any device traffic. After a failed read they keep the
                // caller's values.
                if (strVender == null || strProduct == null || strFirmware == null || strDriver == null || strLibrary == null)
                {
                    return (Int64)eErrorNumber.ERROR_CN_FALSE;
                }

                // A fresh object is filled here and only copied out on success, so partial data
                // never reaches the ref strings.
                pSeriesInformation = new CSeriesInformation();

                lRetVal = GetSeriseInformation(strSerial, ref pSeriesInformation);

                if(lRetVal == CommonInfo.HMS_SUCCESS)
                {
                    // The three device strings are copied exactly as read, 32 characters each with
                    // any padding, because GetSeriseInformation does no trimming.
                    strVender = pSeriesInformation.m_strVender;
                    strProduct = pSeriesInformation.m_strProduct;
                    strFirmware = pSeriesInformation.m_strFirmware;
                    // strDriver receives m_strReserve, which GetSeriseInformation sets to an empty
                    // string. strLibrary receives this assembly's product version rather than a
                    // value read from the device.
                    strDriver = pSeriesInformation.m_strReserve;
                    strLibrary = pSeriesInformation.m_strLibrary;
                }                
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // Holds the worker's status unchanged, including ERROR_CN_NO_DEVICENAME or
            // ERROR_CN_DEVICE_CAPTURED.
            return lRetVal;
        }

        /// <summary>
        /// シリーズ情報を設定する。
        /// Sets the series information for the spec device in question.
        /// </summary>         
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="pSeriesInformation">シリーズ情報[in]</param> 
        /// <param name="strCheck">"cynenor"を指定[in]</param> 
        /// <returns></returns>
        public Int64 HMS_setSeriseInformation(String strSerial, CSeriesInformation pSeriesInformation, String strCheck)
        {
            // strCheck must equal "cynenor" exactly, case included, or the worker returns
            // ERROR_CN_PARAM_ERROR without sending.
            return SetSeriseInformation(strSerial, pSeriesInformation, strCheck);
        }

        /// <summary>
        /// シリーズ情報を設定する。(LabVIEW用 関数)
        /// Sets the series information for the spec device in question. (Function for LabVIEW)
        /// </summary>         
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="strVender">Vender</param> 
        /// <param name="strProduct">Product</param> 
        /// <param name="strFirmware">Firmware version</param> 
        /// <param name="strReserve">Reserve</param> 
        /// <param name="strLibrary">Driver version</param> 
        /// <param name="strCheck">"cynenor"を指定[in]</param> 
        /// <returns></returns>
        public Int64 HMS_setSeriseInformationForLabVIEW(String strSerial, String strVender, String strProduct, String strFirmware, String strReserve, String strLibrary, String strCheck)
        {
            Int64 lRetVal;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;

            CSeriesInformation pSeriesInformation;

            try
            {
                pSeriesInformation = new CSeriesInformation();

                // Each string is later converted to a fixed 32-char block by SetSeriseInformation.
                pSeriesInformation.m_strVender = strVender;
                pSeriesInformation.m_strProduct = strProduct;
                pSeriesInformation.m_strFirmware = strFirmware;
                pSeriesInformation.m_strReserve = strReserve;
                // strReserve is stored here but is not sent. SetSeriseInformation builds that
                // block from an empty string instead.
                pSeriesInformation.m_strLibrary = strLibrary;

                lRetVal = SetSeriseInformation(strSerial, pSeriesInformation, strCheck); 
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            return lRetVal;
        }

        /// <summary>
        /// デバイスユニット情報を取得する。
        /// Gets the device unit information in specific device.
        /// </summary>        
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="pDeviceInformation">デバイスユニット情報[out]</param>
        /// <returns></returns>
        public Int64 HMS_getDeviceInformation(String strSerial, ref CDeviceInformation pDeviceInformation)
        {
            // Goes through the serial-checked overload, so the firmware and capture refusals
            // apply, unlike the index overload that AddCamDevice uses.
            return GetDeviceInformation(strSerial, ref pDeviceInformation);
        }

        /// <summary>
        /// デバイスユニット情報を取得する。
        /// Gets the device unit information in specific device.(Function for LabVIEW)
        /// </summary>        
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="strUnit">Device Unit[out]</param>
        /// <param name="strSensor">Sensor[out]</param>
        /// <param name="strDeviceSerial">Device serial[out]</param>
        /// <param name="lUpperWavelength">Upper Wavelength(nm)[out]</param>
        /// <param name="lLowerWavelongth">Lower Wavelength(nm)[out]</param>
        /// <returns></returns>
        public Int64 HMS_getDeviceInformationForLabVIEW(String strSerial, ref String strUnit, ref String strSensor, ref String strDeviceSerial, ref Int64 lUpperWavelength, ref Int64 lLowerWavelongth)
        {
            Int64 lRetVal;

            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;

            CDeviceInformation pDeviceInformation;

            try
            {
                // Only the three string outputs are null-checked. The wavelength outputs are value
                // types and are overwritten only on success.
                if (strUnit == null || strSensor == null || strDeviceSerial == null)
                {
                    return (Int64)eErrorNumber.ERROR_CN_FALSE;
                }

                pDeviceInformation = new CDeviceInformation();

                // The serial in strSerial must match the stored serial, which is the full 32-char
                // field that the device returned during enumeration.
                lRetVal = GetDeviceInformation(strSerial, ref pDeviceInformation);

                if (lRetVal == CommonInfo.HMS_SUCCESS)
                {
                    strUnit = pDeviceInformation.m_strUnit;
                    strSensor = pDeviceInformation.m_strSensor;
                    strDeviceSerial = pDeviceInformation.m_strSerial;
                    // The two wavelengths come from the 4-char fields at offsets 56 and 60 of the
                    // 64-char reply.
                    lUpperWavelength = pDeviceInformation.m_lUpperWavelength;
                    lLowerWavelongth = pDeviceInformation.m_lLowerWavelongth;
                }
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            return lRetVal;
        }

        /// <summary>
        /// データ情報を設定する。
        /// Sets the device unit information in specific device.
        /// </summary>        
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="pDeviceInformation">SENSOR情報[in]</param> 
        /// <param name="strCheck">文字列 "cynenor"を指定[in]</param>     
        /// <returns></returns>
        public Int64 HMS_setDeviceInformation(String strSerial, CDeviceInformation pDeviceInformation, String strCheck)
        {
            // The check string is required. A new serial written this way does not change the key
            // of the open slot until the slots are rebuilt by uninitialize and initialize.
            return SetDeviceInformation(strSerial, pDeviceInformation, strCheck);
        }

        /// <summary>
        /// デバイスユニット情報を設定する。(LabVIEW用 関数)
        /// Sets the device unit information in specific device. (Function for LabVIEW)
        /// </summary>        
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="strUnit">Device Unit</param>
        /// <param name="strSensor">Sensor</param>
        /// <param name="strDeviceSerial">Device serial</param>
        /// <param name="lUpperWavelength">Upper Wavelength(nm)</param>
        /// <param name="lLowerWavelongth">Lower Wavelength(nm)</param>
        /// <param name="strCheck">文字列 "cynenor"を指定[in]</param> 
        /// <returns></returns>
        public Int64 HMS_setDeviceInformationForLabVIEW(String strSerial, String strUnit, String strSensor, String strDeviceSerial, Int64 lUpperWavelength, Int64 lLowerWavelongth, String strCheck)
        {
            Int64 lRetVal;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;

            CDeviceInformation pDeviceInformation;

            try
            {
                pDeviceInformation = new CDeviceInformation();

                // These become the 8-, 16- and 32-char fields that SetDeviceInformation packs at
                // offsets 0, 8 and 24.
                pDeviceInformation.m_strUnit = strUnit;
                pDeviceInformation.m_strSensor = strSensor;
                pDeviceInformation.m_strSerial = strDeviceSerial;
                // The wavelengths go into 4-char fields at offsets 56 and 60.
                pDeviceInformation.m_lUpperWavelength = lUpperWavelength;
                pDeviceInformation.m_lLowerWavelongth = lLowerWavelongth;

                lRetVal = SetDeviceInformation(strSerial, pDeviceInformation, strCheck);
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            return lRetVal;
        }

        /// <summary>
        /// 補正関数を取得する。
        /// Gets the device calibration coefficient in specific device.
        /// </summary>        
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="lIndex">該当する補正関数のインデックス線型0、2次式1[in]</param> 
        /// <param name="arydblCoefficient">配列の要素数は固定で6[out]</param>
        /// <returns></returns>
        public Int64 HMS_getCalibrationCoefficient(String strSerial, Int64 lIndex, Double[] arydblCoefficient)
        {
            // lIndex must be 0 or 1. arydblCoefficient must hold at least six elements, because
            // indices 0..5 are written without a length check.
            return GetCalibrationCoefficient(strSerial, lIndex, arydblCoefficient);
        }

        /// <summary>
        /// 補正関数を設定する。
        /// Sets the device calibration coefficient in specific device.
        /// </summary>        
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="lIndex">該当する補正関数のインデックス線型0、2次式1[in]</param> 
        /// <param name="arydblCoefficient">配列の要素数は固定で6[in]</param>
        /// <returns></returns>
        public Int64 HMS_setCalibrationCoefficient(String strSerial, Int64 lIndex, Double[] arydblCoefficient)
        {
            // Same index rule. The first six array elements are sent, so a shorter array makes the
            // packing loop throw.
            return SetCalibrationCoefficient(strSerial, lIndex, arydblCoefficient);
        }

        /// <summary>
        /// Eepromユーザ領域の読み込みをする。
        /// Reads the EEPROM user area in specific device.
        /// </summary>        
        /// <param name="strSerial">device serial no.</param>
        /// <param name="usAddress">アドレス(0～67)[in]</param>
        /// <param name="arybyData">要素数 = 読む長さ[out]</param>
        /// <param name="usLength">読む長さ(1～68)[in]</param>
        /// <returns></returns>
        public Int64 HMS_readEepromUserArea(String strSerial, UInt16 usAddress, Byte[] arybyData, UInt16 usLength)
        {
            // The user-area limits are checked first, then the full EEPROM read is reused with the
            // check string supplied internally. The user area is therefore addresses 0..67 of the
            // same EEPROM.
            return ReadEepromUserArea(strSerial, usAddress, arybyData, usLength);
        }

        /// <summary>
        /// Eepromユーザ領域の書き込みをする。
        /// Writes the EEPROM in specific device.
        /// </summary>        
        /// <param name="strSerial">device serial no.</param>
        /// <param name="usAddress">アドレス(0～67)[in]</param>
        /// <param name="arybyData">要素数 = 書く長さ[in]</param>
        /// <param name="usLength">書く長さ(1～68)[in]</param>
        /// <returns></returns>
        public Int64 HMS_writeEepromUserArea(String strSerial, UInt16 usAddress, Byte[] arybyData, UInt16 usLength)
        {
            // Same limits as the user-area read, then the full EEPROM write runs with the check
            // string supplied internally.
            return WriteEepromUserArea(strSerial, usAddress, arybyData, usLength);
        }

        /// <summary>
        /// Eepromの読み込みをする。
        /// ReadS the EEPROM in specific device.
        /// </summary>        
        /// <param name="strSerial">device serial no.</param>
        /// <param name="usAddress">アドレス(0～255)[in]</param>
        /// <param name="arybyData">要素数 = 読む長さ[in]</param>
        /// <param name="usLength">読む長さ(1～256)[in]</param>
        /// <param name="strCheck">文字列 "cynenor"を指定[in]</param> 
        /// <returns></returns>
        public Int64 HMS_readEeprom(String strSerial, UInt16 usAddress, Byte[] arybyData, UInt16 usLength, String strCheck)
        {
            // Unlike the user-area call, the caller must give the check string and may reach any
            // address 0..255.
            return ReadEeprom(strSerial, usAddress, arybyData, usLength, strCheck);
        }

        /// <summary>
        /// Eepromの書き込みをする。
        /// Writes the EEPROM in specific device.
        /// </summary>        
        /// <param name="strSerial">device serial no.</param>
        /// <param name="usAddress">アドレス(0～255)[in]</param>
        /// <param name="arybyData">要素数 = 書く長さ[in]</param>
        /// <param name="usLength">書く長さ(1～256)[in]</param>
        /// <param name="strCheck">文字列 "cynenor"を指定[in]</param> 
        /// <returns></returns>
        public Int64 HMS_writeEeprom(String strSerial, UInt16 usAddress, Byte[] arybyData, UInt16 usLength, String strCheck)
        {
            // The check string is required, and the range covers the whole 256-byte space, user
            // area included.
            return WriteEeprom(strSerial, usAddress, arybyData, usLength, strCheck);
        }

        /// <summary>
        /// ファームウェアをダウンロードを行う。
        /// Download the Firmware File.
        /// </summary>        
        /// <param name="strSerial">device serial no.</param>
        /// <param name="strPath">MP5LibUSBFW.img のファイル名[in]</param>
        /// <param name="lFlag">引数チェック用ダミー0[in]</param>
        /// <param name="strCheck">文字列 "cynenor"を指定[in]</param> 
        /// <returns></returns>
        public Int64 HMS_downloadFirmware(String strSerial, String strPath, Int64 lFlag, String strCheck)
        {
            // lFlag must be 0 and strCheck "cynenor". The call blocks the calling thread for the
            // whole update, which includes at least sixteen seconds of fixed sleeps.
            return DownloadFirmware(strSerial, strPath, lFlag, strCheck);
        }

        /// <summary>
        /// IntegrationTimeを取得する。
        /// Gets IntegrationTime of specific device.
        /// </summary>  
        /// <param name="strSerial">device serial no.</param>
        /// <param name="ulIntegrationTime">IntegrationTime[out]</param>
        /// <returns></returns>
        public Int64 HMS_getIntegrationTime(String strSerial, ref UInt64 ulIntegrationTime)
        {
            // Goes through the serial-checked overload, so it refuses during a firmware update or
            // a capture.
            return GetIntegrationTime(strSerial, ref ulIntegrationTime);
        }

        /// <summary>
        /// ADの時計同期読みだし量を取得する。
        /// Gets timing adjust of specific device.
        /// </summary>
        /// <param name="strSerial">device serial no.</param>
        /// <param name="usClkDelay"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        public Int64 HMS_getADDelay(String strSerial, ref UInt16 usClkDelay, String strCheck)
        {
            // Needs the check string. usClkDelay is written only when the read succeeds.
            return GetADDelay(strSerial, ref usClkDelay, strCheck);
        }

        /// <summary>
        /// ADの時計同期読みだし量を設定する。
        /// Sets timing adjust of specific device.
        /// </summary>
        /// <param name="strSerial">device serial no.</param>
        /// <param name="usClkDelay"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        public Int64 HMS_setADDelay(String strSerial, UInt16 usClkDelay, String strCheck)
        {
            // Needs the check string. The value goes to the device as two chars.
            return SetADDelay(strSerial, usClkDelay, strCheck);
        }

        /// <summary>
        /// 分光・比色センサ情報を取得する。
        /// Gets spec and colorimetric sensor info.
        /// </summary>
        /// <param name="strSerial">device serial no.</param>
        /// <param name="ulFlag">0[in]</param>
        /// <param name="ulData">センサ情報[out]</param>
        /// <returns></returns>
        public Int64 HMS_getSensorInfo(String strSerial, UInt64 ulFlag, ref UInt64 ulData)
        {
            // ulFlag must be 0. Any other value is refused before sending.
            return GetSensorInfo(strSerial, ulFlag, ref ulData);
        }

        /// <summary>
        /// 分光・比色センサ情報を設定する。
        /// Sets spec and colorimetric sensor info.
        /// </summary>
        /// <param name="strSerial">device serial no.</param>
        /// <param name="ulFlag">0[in]</param>
        /// <param name="ulData">センサ情報[in]</param>
        /// <returns></returns>
        public Int64 HMS_setSensorInfo(String strSerial, UInt64 ulFlag, UInt64 ulData)
        {
            // ulFlag must be 0. ulData is sent as the second 4-char half of an 8-char payload.
            return SetSensorInfo(strSerial, ulFlag, ulData);
        }


        /// <summary>
        /// 積分白色板のスペクトルを取得する。
        /// Starts data acquisition
        /// </summary>
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="ulIntegrationTime">積分時間[in]</param>
        /// <param name="aryusIntegrationData">白データ[out]</param>
        /// <returns></returns>
        public Int64 HMS_getSensorData(String strSerial, UInt64 ulIntegrationTime, ref UInt16[] aryusIntegrationData)
        {
            // The integration time is clamped to 5..10000 before use. A change of time costs an
            // extra capture that is discarded.
            return GetSensorData(strSerial, ulIntegrationTime, ref aryusIntegrationData);
        }

        /// <summary>
        /// 積分白色板のデータ計測を終了する。
        /// Stops data acquisition
        /// </summary>
        /// <param name="strSerial">device serial no.</param> 
        /// <returns></returns>
        public Int64 HMS_stopSensorData(String strSerial)
        {
            // The capture flag is cleared whatever the abort command returns, and a device not
            // capturing gets HMS_SUCCESS without traffic.
            return StopSensorData(strSerial);
        }

        /// <summary>
        /// ゲインを取得する。
        /// Returns the device gain.
        /// </summary>
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="ulMode">0[in]</param>
        /// <param name="ulGain">[out]</param>
        /// <returns></returns>
        public Int64 HMS_getGain(String strSerial, UInt64 ulMode, ref UInt64 ulGain)
        {
            // ulMode must be 0 or 1.
            return GetGain(strSerial, ulMode, ref ulGain);
        }

        /// <summary>
        /// 分光センサのゲインを設定する。
        /// Sets the device gain.
        /// </summary>
        /// <param name="strSerial">device serial no.</param> 
        /// <param name="ulMode">0[in]</param>
        /// <param name="ulGain">[in]</param>
        /// <returns></returns>
        public Int64 HMS_setGain(String strSerial, UInt64 ulMode, UInt64 ulGain)
        {
            // SetGain takes ulGain by ref but only reads it, so passing this local parameter
            // changes nothing for the caller.
            return SetGain(strSerial, ulMode, ref ulGain);
        }

        /// <summary>
        /// リトライ回数を設定する。
        /// The number of USB communication Retries
        /// </summary>
        /// <param name="ulRetryCount">リトライ回数[in]</param>
        /// <param name="strCheck">文字列 "cynenor"を指定[in]</param> 
        /// <returns></returns>
        public Int64 HMS_setRetryCount(UInt64 ulRetryCount, String strCheck)
        {
            // The new count applies to every device from the next command on. Values above 10 are
            // refused.
            return SetRetryCount(ulRetryCount, strCheck);
        }


        /// <summary>
        /// HMSUSB2 Initialize
        /// </summary>
        /// <returns>See eErrorNumber</returns>
        private Int64 Initialize()
        {
            // Initialization state comes from m_nConnectCamCount alone. A previous run that found
            // devices but read no device information leaves the count at 0, so the DeleteObject
            // call below first closes whatever such a run left in the slots.
            Int64 lRetVal;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;

            // initialize済みならエラー
            if (m_nConnectCamCount >= 1)
            {
                // Returned whenever at least one device was counted, whether or not any device is
                // currently open.
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_ALREADY_INIT;
            }

            // CamDevice オブジェクト解放
            this.DeleteObject();

            // CamDevice クラス 作成
            if (AddCamDevice())
            {
                // Success needs at least one device whose information could be read. If every
                // device found fails that read, the result is ERROR_CN_FALSE and the count stays
                // 0.
                lRetVal = CommonInfo.HMS_SUCCESS;
            }
            else
            {
                lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            return lRetVal;
        }


        /// <summary>
        /// 関数HMS_initializeで初期化したUSB関連の終了処理を行う。
        /// Stops to use HMSUSB2
        /// </summary>
        /// <returns></returns>
        private Int64 Uninitialize()
        {
            // The checks run in this order: not initialized, any open slot, firmware update, any
            // capturing slot. The first that matches decides the code, and nothing is released
            // unless all of them pass.
            int nDeviceNo;
            int i;

            nDeviceNo = 0;

            // initialize されていなければエラー
            if (m_nConnectCamCount == 0)
            {
                // Reached when HMS_initialize was never called, or when every device has since
                // been dropped as disconnected.
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // オープン中はエラー
            for (i = 0; i < 8; ++i)
            {
                // A device opened in this process blocks shutdown until HMS_closeDevice has run
                // for it.
                if (m_aryCamDevice[i] != null)
                {
                    if (m_aryCamDevice[i].m_bOpen == true)
                    {
                        return (Int64)eErrorNumber.ERROR_CN_DEVICE_OPEN;
                    }
                }
            }            

            // The update flag is checked for the whole object, not per slot.
            if (m_bFirmUpdate)
            {
                // ファームアップグレード中はエラー
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            for (i = 0; i < 8; ++i)
            {
                if (m_aryCamDevice[i] != null)
                {
                    // ChangeSerialToDeviceNo runs UpdateDeviceState on each pass, so a device
                    // unplugged meanwhile is dropped from the slots during this loop. nDeviceNo is
                    // the first slot whose serial matches.
                    if (ChangeSerialToDeviceNo(m_aryCamDevice[i].m_strSerial, ref nDeviceNo))
                    {
                        if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
                        {
                            // データ取得中はエラー
                            return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
                        }
                    }
                }
            }

            // CamDevice オブジェクト解放
            this.DeleteObject();            

            // DeleteObject above has closed every WinUSB handle and reset the count, so
            // HMS_initialize can enumerate again.
            return CommonInfo.HMS_SUCCESS;

        }

        /// <summary>
        /// CamDevice Object Create 
        /// </summary>
        /// <returns></returns>
        private bool AddCamDevice()
        {
            int nDevCount;                   // Connected Device Number
            int i;                           // Looping Count
            bool bRetVal;            // Function Return
            bool bMutexFlag;

            CDeviceInformation pDeviceInformation;

            // Stays false unless at least one device's information is read, which makes a run with
            // no answering device a failure.
            bRetVal = false;
            bMutexFlag = true;

            //------------------------------------
            // 接続USBカメラを検索する
            //------------------------------------
            try
            {
                // Gives the number of devices present. Indices 0 to that count minus one then
                // serve as both WinUSB device index and slot number.
                nDevCount = SetupAPI.getDeviceList();

                // With no device found, the slots stay empty and false is returned.
                if (nDevCount > 0)
                {
                    //------------------
                    // 繋がっているカメラの数だけ、CamClassのインスタンスを作成
                    //------------------
                    // シリアル番号は、USB接続番号を使う
                    for (i = 0; i < nDevCount; ++i)
                    {
                        // A slot is created for every index, even one already opened elsewhere.
                        // Such a slot gets no WinUSB handle and no serial here, and it is not
                        // counted.
                        m_aryCamDevice[i] = new CamDevice();
                        // Reset for each index so the result of the previous index's mutex probe
                        // does not carry over.
                        bMutexFlag = true;

                        // 排他設定
                        string strMutexName = String.Format("{0} {1}", "HMSUSB2", i);

                        try
                        {
                            // OpenExisting succeeds only when the named mutex exists. The handle
                            // is closed at once, so it does not keep the owner's mutex alive
                            // after the owner has closed the device.
                            Mutex.OpenExisting(strMutexName).Close();
                        }
                        catch (WaitHandleCannotBeOpenedException)
                        {
                            bMutexFlag = false;
                        }


                        // Only a device that no open holds is touched here. WinUSB is initialized,
                        // a removal checker gets the device path, and the pipe ids are read for
                        // the CamDevice's transfers.
                        if (bMutexFlag == false)
                        {
                            // WinUSB初期化
                            m_aryCamDevice[i].winusb = new WinUSB(i);
                            // WinUSB_init must run before m_devicePath and the pipe ids are read
                            // from the object.
                            m_aryCamDevice[i].winusb.WinUSB_init();                            

                            // USB抜去確認オブジェクト作成
                            m_aryCamDevice[i].m_USBRMVCHK = new USBRemovableCheck();

                            // Device Path Set
                            string devicepath = m_aryCamDevice[i].winusb.m_devicePath;
                            // The removal checker watches this device path. CamDevice.CheckDevice,
                            // used by UpdateDeviceState, decides when a slot is dropped.
                            m_aryCamDevice[i].m_USBRMVCHK.SetDevicePath(devicepath);

                            g_alSerialNo[i] = m_aryCamDevice[i].winusb.nDevnum;

                            // カメラ配列番号をCChannelにインスタンス時に、引き渡す
                            m_aryCamDevice[i].m_nIndex = i;

                            // Check connected device connect pipe
                            m_aryCamDevice[i].eIn1 = m_aryCamDevice[i].winusb.WinUSB_getBulkInPipeId(0);
                            // The second bulk-in pipe and the single bulk-out pipe are stored next
                            // to the first bulk-in pipe on the CamDevice.
                            m_aryCamDevice[i].eIn2 = m_aryCamDevice[i].winusb.WinUSB_getBulkInPipeId(1);
                            m_aryCamDevice[i].eOut = m_aryCamDevice[i].winusb.WinUSB_getBulkOutPipeId(0);

                            // 情報を取得する
                            pDeviceInformation = new CDeviceInformation();

                            // The index overload is used because the slot has no serial yet, so a
                            // serial lookup could not find it. The serial read here becomes the
                            // key for every later HMS_ call.
                            if (GetDeviceInformation(i, ref pDeviceInformation) == CommonInfo.HMS_SUCCESS)
                            {
                                m_aryCamDevice[i].m_strSerial = pDeviceInformation.m_strSerial;

                                // Only devices that answered are counted, so the count can be
                                // smaller than the number of filled slots.
                                ++m_nConnectCamCount;                                                

                                bRetVal = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends enumeration with false. Slots already filled keep their
                // contents.
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// 関数HMS_initializeで使用できるUSB接続の相機のシリアルナンバーを取得する。
        /// Gets the serial numbers of the cameras connected to the PC.
        /// </summary>
        /// <param name="arystrList">cammeraのシリアル番号格納</param>
        /// <param name="usNumber">cammeraの数</param>
        /// <returns></returns>
        private Int64 GetDeviceList(String[] arystrList, ref UInt16 usNumber)
        {
            int i;

            // At least eight entries are required because serials are written at their slot index.
            // A shorter or null array gives ERROR_CN_FALSE and sets usNumber to 0.
            if ( (arystrList == null) || (arystrList.Length < 8))
            {
                usNumber = 0;
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            if (m_nConnectCamCount < 1)
            {
                usNumber = 0;
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // Entries for empty slots are not written, so the caller's earlier values stay in
            // those positions.
            for (i = 0; i < 8; ++i)
            {
                if (m_aryCamDevice[i] != null)
                {

                    // For example, with devices in slots 0 and 3, the serials land in
                    // arystrList[0] and arystrList[3].
                    arystrList[i] = m_aryCamDevice[i].m_strSerial;
                }
            }

            // usNumber is the counted device total, not the highest index used. With slots 0 and 3
            // counted it is 2, so callers must scan all eight entries.
            usNumber = (UInt16)m_nConnectCamCount;

            return CommonInfo.HMS_SUCCESS;
        }

        /// <summary>
        /// CamDevice Object 解放 
        /// </summary>
        private void DeleteObject()
        {
            // Used both before enumeration and on shutdown. After a normal run every slot is null
            // and the count is 0, which Initialize reads as not initialized.
            int i;

            try
            {
                // オブジェクト開放
                for (i = 0; i < 8; ++i)
                {
                    if (m_aryCamDevice[i] != null)
                    {
                        // The WinUSB handle is closed before the slot is dropped. The slot is the
                        // only reference this class keeps to it. A slot of a device held
                        // elsewhere has no handle.
                        if (m_aryCamDevice[i].winusb != null)
                        {
                            m_aryCamDevice[i].winusb.WinUSB_close();
                        }
                        // Dropping the slot loses the CamDevice and any mutex it holds.
                        // Uninitialize lets this happen only when no slot is open.
                        m_aryCamDevice[i] = null;
                    }
                }

                // カメラ接続数 初期化
                m_nConnectCamCount = 0;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Device disconnection check
        /// </summary>
        private void UpdateDeviceState()
        {
            // Runs on every serial lookup. Each HMS_ call that takes a serial therefore first
            // probes every slot with a WinUSB handle before doing its own work.
            int i;

            try
            {
                // CamDevice確保
                for (i = 0; i < 8; ++i)
                {
                    // A slot of a device held elsewhere has no WinUSB handle and is not checked.
                    if (m_aryCamDevice[i] != null && m_aryCamDevice[i].winusb != null)
                    {
                        // A failed check closes the handle and empties the slot, so any later
                        // lookup by that serial returns ERROR_CN_NO_DEVICENAME. The open mutex is
                        // closed too, so the device can be opened again once it is back.
                        if (m_aryCamDevice[i].CheckDevice() == false)
                        {
                            // オブジェクト開放
                            m_aryCamDevice[i].winusb.WinUSB_close();
                            // The mutex is released only for an open device. Mutex.ReleaseMutex
                            // must run on the thread that took it in OpenDevice; on another thread
                            // it throws, and the catch below ends the sweep.
                            if (m_aryCamDevice[i].m_bOpen)
                            {
                                m_aryCamDevice[i].m_pDevMutex.ReleaseMutex();
                                m_aryCamDevice[i].m_pDevMutex.Close();
                            }
                            m_aryCamDevice[i] = null;

                            // カメラ接続数　減らす
                            --m_nConnectCamCount;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Change Serial No To Camara Device No
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="nDeviceNo"></param>
        /// <returns></returns>
        private bool ChangeSerialToDeviceNo(String strSerial, ref int nDeviceNo)
        {
            // The match uses String.Compare, which is case-sensitive, against the serial read from
            // the device with its padding. Callers should pass a value from HMS_getDeviceList.
            // When nothing matches, the result is false and nDeviceNo is left as passed.
            bool bRetVal = false;
            int i;

            // Removing disconnected devices first turns a stale serial into ERROR_CN_NO_DEVICENAME
            // for the caller rather than a failed transfer.
            UpdateDeviceState();

            //------------------------------------------
            // シリアル番号からカメラ配列番号を設定する
            //------------------------------------------
            for (i = 0; i < 8; ++i)
            {
                // Empty slots are skipped, including those that UpdateDeviceState just emptied.
                if (m_aryCamDevice[i] != null)
                {
                    //デバイスナンバと、シリアルナンバに関連はない
                    int nCmp = String.Compare(m_aryCamDevice[i].m_strSerial, strSerial);

                    //同値なら0を返す
                    if (nCmp == 0)
                    {
                        // The first matching slot wins. A duplicate serial in a later slot is not
                        // reachable by serial.
                        nDeviceNo = i;
                        bRetVal = true;

                        break;
                    }
                }
            }

            return bRetVal;
        }


        /// <summary>
        ///  カメラをオープンする
        /// </summary>
        private Int64 OpenDevice(string strSerial)
        {
            // Opening takes a named, process-wide mutex per slot index. It is held until
            // CloseDevice releases it; an open refused after taking it gives it back.
            int nDeviceNo;
            // Starts true, so only the catch below, which creates and owns the mutex, lets the
            // open continue.
            bool bOpenMutexFlag;
            Int64 lRetVal;
            UInt64 ulIntegrationTime;
            nDeviceNo = 0;
            bOpenMutexFlag = true;
            lRetVal = CommonInfo.HMS_SUCCESS;
            ulIntegrationTime = 0;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            // 排他設定
            String strMutexName = String.Format("{0} {1}", "HMSUSB2", nDeviceNo);

            // If OpenExisting succeeds, another open already owns this name, in this process or
            // another one, and the open is refused. That handle is closed at once so the owner's
            // mutex, which CloseDevice releases, stays in the slot.
            try
            {
                Mutex.OpenExisting(strMutexName).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // initiallyOwned true gives the calling thread the mutex. It stays held across
                // calls until CloseDevice or UpdateDeviceState releases it, which must happen on
                // this same thread.
                m_aryCamDevice[nDeviceNo].m_pDevMutex = new Mutex(true, strMutexName);
                bOpenMutexFlag = false;
            }

            
            // True here means OpenExisting found the name, so the device is already open in this
            // process or in another one.
            if (bOpenMutexFlag == true)
            {
                // このプロセスで、すでにオープンされている。
                // このプロセス以外で、オープンされている。
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_ALREADY_OPEN;
            }

            // カメラをオープンしているか判断
            if (m_aryCamDevice[nDeviceNo].m_bOpen)
            {
                // Deviceが既にオープンされていたらError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_ALREADY_OPEN;
            }

            // The firmware flag is checked after the mutex is taken, so this refusal has to give
            // the mutex back.
            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                // The mutex taken above is given back, so the device can be opened later.
                m_aryCamDevice[nDeviceNo].m_pDevMutex.ReleaseMutex();
                m_aryCamDevice[nDeviceNo].m_pDevMutex.Close();
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // The device's current integration time is read and cached in the CamDevice.
            // GetSensorData compares against this cache to decide whether a new time must be sent.
            lRetVal = GetIntegrationTime(nDeviceNo, ref ulIntegrationTime);
            if (lRetVal == CommonInfo.HMS_SUCCESS)
            {
                // 積分時間設定
                m_aryCamDevice[nDeviceNo].SetIntegrationTime(ulIntegrationTime);

                // クラスがオープンされたかどうかのフラグをオン
                m_aryCamDevice[nDeviceNo].m_bOpen = true;
            }
            else
            {
                // A failed read gives the mutex back and leaves m_bOpen false, so a later open can
                // try again.
                m_aryCamDevice[nDeviceNo].m_pDevMutex.ReleaseMutex();
                m_aryCamDevice[nDeviceNo].m_pDevMutex.Close();
                lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            return lRetVal;
        }


        /// <summary>
        /// HMS_closeDevice
        /// </summary>
        /// <param name="strSerial"></param>
        /// <returns></returns>
        private Int64 CloseDevice(string strSerial)
        {
            // Refusals happen before anything changes, in this order: unknown serial, already
            // closed, firmware update, capturing. A capturing device needs HMS_stopSensorData
            // first.
            int nDeviceNo = 0;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            // カメラをすでにクローズしているか判断
            if (m_aryCamDevice[nDeviceNo].m_bOpen == false)
            {
                // Deviceが既にクローズされていたらError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_ALREADY_CLOSE;
            }

            // A refused close leaves the device open and its mutex held.
            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            // Clearing the open flag while a capture runs would let Uninitialize drop a busy slot,
            // so the capture must end first.
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // クラスがオープンされたかどうかのフラグをオフ
            m_aryCamDevice[nDeviceNo].m_bOpen = false;

            // 排他解除
            m_aryCamDevice[nDeviceNo].m_pDevMutex.ReleaseMutex();
            // The ReleaseMutex above works only on the thread that opened the device. Closing and
            // clearing the handle lets the next OpenDevice create the named mutex afresh, because
            // OpenExisting then finds no owner.
            m_aryCamDevice[nDeviceNo].m_pDevMutex.Close();
            m_aryCamDevice[nDeviceNo].m_pDevMutex = null;

            return CommonInfo.HMS_SUCCESS;
        }


        /// <summary>
        /// HMS_checkDevice
        /// 通信確認
        /// </summary>
        /// <param name="strSerial"></param>
        /// <returns></returns>
        private Int64 CheckDevice(string strSerial)
         {
             // Success needs a working link, checked by CamDevice.CheckDevice, and a nonzero
             // integration time read from the device. The read's own status is ignored.
             int nDeviceNo = 0;
             Int64 lRetVal;
             lRetVal = (Int64)eErrorNumber.ERROR_CN_COMFAIL_COMMAND;
             UInt64 ulIntegrationTime = 0;

             // 配列番号へ変換
             if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
             {
                 // 存在しないデバイスシリアル
                 return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
             }

             // A firmware update gives ERROR_CN_FALSE here, not a communication error.
             if (m_bFirmUpdate)
             {
                 // Deviceがファーム更新中ならError
                 return (Int64)eErrorNumber.ERROR_CN_FALSE;
             }

             // A capturing device is reported busy rather than probed.
             if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
             {
                 // Deviceがキャプチャ中ならError
                 return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
             }

             // A failed link check returns before the integration time is read.
             if (m_aryCamDevice[nDeviceNo].CheckDevice() == false)
             {
                 // Deviceと通信できなければError
                 lRetVal = (Int64)eErrorNumber.ERROR_CN_COMFAIL_COMMAND;
                 return lRetVal;
             }

             // The status of this call is discarded. A failed read leaves ulIntegrationTime at its
             // initial 0.
             GetIntegrationTime(nDeviceNo, ref ulIntegrationTime);
             // A reply of 0, or a failed read, keeps the preset ERROR_CN_COMFAIL_COMMAND. Any
             // other value, for example 100, gives HMS_SUCCESS.
             if (ulIntegrationTime != 0)
             {

                 lRetVal = CommonInfo.HMS_SUCCESS;
             }

             return lRetVal;
        }

        /// <summary>
        /// シリーズ情報を取得する。
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="pSeriesInformation"></param>
        /// <returns></returns>
        private Int64 GetSeriseInformation(String strSerial, ref CSeriesInformation pSeriesInformation)
        {
            // Sends COM_GET_SERIESE_INFO and fills vendor, product and firmware from the reply.
            // The library version comes from this assembly's file version info, and the reserve
            // field is set empty.
            Int64 lRetVal;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount = 0;
            UInt64	ulReadSize = 0;	// REPONSEに含まれるデータ部分のサイズ

            char[] arychrRecvData = null;
            int nDeviceNo = 0;
            try
            {
                // The object must be created by the caller. A null object returns ERROR_CN_FALSE
                // before the serial is even looked up.
                if (pSeriesInformation == null)
                {
                    return lRetVal;
                }

                // 配列番号へ変換
                if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
                {
                    // 存在しないデバイスシリアル
                    return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
                }

                // Like the other serial-based workers, this one checks the firmware flag before
                // the capture flag, so during an update the result is ERROR_CN_FALSE even for a
                // capturing device.
                if (m_bFirmUpdate)
                {
                    // Deviceがファーム更新中ならError
                    return (Int64)eErrorNumber.ERROR_CN_FALSE;
                }
                if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
                {
                    // Deviceがキャプチャ中ならError
                    return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
                }

                try
                {
                    // The buffer has room for five 32-char blocks, but only the first three are
                    // read back below.
                    arychrRecvData = new char[160];
                }
                catch (Exception)
                {
                    return lRetVal;
                }

                // データ取得データクリア
                Array.Clear(arychrRecvData, 0, arychrRecvData.Length);
                
                // リトライ回数
                uiRetryCount = 0;

                // Send and receive repeat only while RecvResponse returns RECV_RETRY. A failed
                // send or any other receive result ends the loop. With m_ulRetryCount at 3,
                // attempts run at uiRetryCount 0, 1, 2 and 3, and the loop stops at 4. The other
                // command methods below repeat this loop shape.
                do
                {
                    // The request has no payload: a null buffer and a length of 0.
                    bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_GET_SERIESE_INFO, null, 0u);

                    if (bSentCheck)
                    {
                        lRetVal = (Int64)eCommState.SEND_SUCCESS;
                    }
                    else
                    {
                        lRetVal = (Int64)eCommState.SEND_ERROR;
                    }

                    if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                    {
                        break;
                    }


                    // RESPONSE受信、きちんと受け取れたかチェック
                    lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 160u, ref ulReadSize);
                    // The 160 passed to RecvResponse is the size of the expected reply data. Any
                    // result other than a retry request is final.
                    if (lRetVal != (Int64)eCommState.RECV_RETRY)
                    {
                        break;
                    }

                    // This count starts at 0 for each call, so earlier calls do not use up
                    // attempts.
                    uiRetryCount++;

                // リトライ回数 >= 現在のリトライ回数　ならば
                } while (m_ulRetryCount >= uiRetryCount);

                // エラーコード取得
                lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

                // GetErrorCode turns the last loop value into the status returned to the caller.
                // The reply is parsed only on HMS_SUCCESS.
                if (lRetVal == CommonInfo.HMS_SUCCESS)
                {
                    // データを格納する
                    char[] charTmp;
                    int nCounter = 0;

                    // Reply layout: vendor in chars 0..31, product in 32..63, firmware in 64..95.
                    // No trimming is done, so each string holds all 32 chars, padding included.
                    charTmp = new char[32];
                    Array.Copy(arychrRecvData, nCounter, charTmp, 0, 32);
                    pSeriesInformation.m_strVender = new string(charTmp);
                    nCounter += 32;

                    charTmp = new char[32];
                    Array.Copy(arychrRecvData, nCounter, charTmp, 0, 32);
                    pSeriesInformation.m_strProduct = new string(charTmp);
                    nCounter += 32;

                    charTmp = new char[32];
                    Array.Copy(arychrRecvData, nCounter, charTmp, 0, 32);
                    pSeriesInformation.m_strFirmware = new string(charTmp);
                    nCounter += 32;

                    // The version is the ProductVersion of the executing assembly's file, so
                    // m_strLibrary reports this library's version rather than anything stored on
                    // the device.
                    FileVersionInfo h = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

                    pSeriesInformation.m_strLibrary = h.ProductVersion;
                    // The reserve field is set empty, the same value SetSeriseInformation sends in
                    // its place.
                    pSeriesInformation.m_strReserve = "";
                }
            }
            catch (Exception)
            {
                lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            return lRetVal;
        }

        /// <summary>
        /// シリーズ情報を設定する。
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="pSeriesInformation"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        private Int64 SetSeriseInformation(String strSerial, CSeriesInformation pSeriesInformation, String strCheck)
        {
            // Writing series information needs the check string "cynenor", case-sensitive, and
            // sends the full 160-character block.
            Int64 lRetVal;
            // The check string is tested only after the lookup and the firmware and capture
            // checks, so a bad serial gives ERROR_CN_NO_DEVICENAME even when the check string is
            // also wrong.
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrSentData = null;
            char[] arychrRecvData = null;
            char[] arychrTmp = null;

            int nCounter = 0;

            // A null object returns ERROR_CN_FALSE before the device is looked up.
            if (pSeriesInformation == null)
            {
                return lRetVal;
            }

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // 書き込み文字列チェック
            if (String.Compare(strCheck, "cynenor", false) != 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            try
            {
                // The 160-char block has vendor at offset 0, product at 32, firmware at 64, an
                // empty block at 96 and the library version at 128.
                arychrSentData = new char[160];
                arychrTmp = new char[32];
            }
            catch (Exception)
            {
                return lRetVal;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);

            // ChngType.StringToAryChar makes a 32-char array from each string, which is copied
            // whole into its block.
            arychrTmp = ChngType.StringToAryChar(pSeriesInformation.m_strVender, 32);
            Array.Copy(arychrTmp, 0, arychrSentData, nCounter, 32);
            nCounter += 32;

            Array.Clear(arychrTmp, 0, arychrTmp.Length);
            arychrTmp = ChngType.StringToAryChar(pSeriesInformation.m_strProduct, 32);
            Array.Copy(arychrTmp, 0, arychrSentData, nCounter, 32);
            nCounter += 32;

            Array.Clear(arychrTmp, 0, arychrTmp.Length);
            arychrTmp = ChngType.StringToAryChar(pSeriesInformation.m_strFirmware, 32);
            Array.Copy(arychrTmp, 0, arychrSentData, nCounter, 32);
            nCounter += 32;

            Array.Clear(arychrTmp, 0, arychrTmp.Length);
            // m_strReserve is not used: the block at offset 96 is built from an empty string.
            arychrTmp = ChngType.StringToAryChar("", 32);
            Array.Copy(arychrTmp, 0, arychrSentData, nCounter, 32);
            nCounter += 32;

            Array.Clear(arychrTmp, 0, arychrTmp.Length);
            // The library field ends the block at offset 128, so nCounter is not advanced after
            // it.
            arychrTmp = ChngType.StringToAryChar(pSeriesInformation.m_strLibrary, 32);
            Array.Copy(arychrTmp, 0, arychrSentData, nCounter, 32);

            // リトライ回数
            uiRetryCount = 0;

            // The response carries no data, so RecvResponse is given a length of 0 and the null
            // arychrRecvData; only its status matters.
            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SET_SERIESE_INFO, arychrSentData, (uint)arychrSentData.Length);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }

                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 0u, ref ulReadSize);

                // Only a retry request repeats the whole send, so the full 160-char block goes out
                // again on each attempt.
                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            return lRetVal;
        }

        /// <summary>
        /// デバイスユニット情報を取得する。
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="pDeviceInformation"></param>
        /// <returns></returns>
        private Int64 GetDeviceInformation(String strSerial, ref CDeviceInformation pDeviceInformation)
        {
            // A serial-based front for the index overload. It adds the lookup and the firmware and
            // capture refusals, which the index overload skips so that AddCamDevice can call it
            // before any serial is known.
            Int64 lRetVal;
            int nDeviceNo = 0;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;

            // A null object returns ERROR_CN_FALSE without a lookup, and therefore without the
            // UpdateDeviceState sweep.
            if (pDeviceInformation == null)
            {
                return lRetVal;
            }

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // nDeviceNo has just been found by serial, so the slot is not null here.
            lRetVal = GetDeviceInformation(nDeviceNo, ref pDeviceInformation);

            return lRetVal;
        }

        /// <summary>
        /// デバイスユニット情報を取得する。
        /// </summary>
        /// <param name="nDeviceNo"></param>
        /// <param name="pDeviceInformation"></param>
        /// <returns></returns>
        private Int64 GetDeviceInformation(int nDeviceNo, ref CDeviceInformation pDeviceInformation)
        {
            // Reads the 64-char COM_GET_DEVICE_INFO reply into pDeviceInformation. nDeviceNo is
            // not range- or null-checked here; callers pass a slot they have just filled or looked
            // up.
            Int64 lRetVal;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;	// REPONSEに含まれるデータ部分のサイズ

            char[] arychrRecvData = null;

            // Any exception during parsing turns the result into ERROR_CN_FALSE, even after the
            // device answered.
            try
            {
                if (pDeviceInformation == null)
                {
                    return lRetVal;
                }

                try
                {
                    // The 64 chars match the reply size passed to RecvResponse below.
                    arychrRecvData = new char[64];
                }
                catch (Exception)
                {
                    return lRetVal;
                }

                // 一時バッファをクリアする
                Array.Clear(arychrRecvData, 0, arychrRecvData.Length);

                // リトライ回数
                uiRetryCount = 0;

                // Same retry loop as the other commands. AddCamDevice depends on it when it reads
                // each new device during enumeration.
                do
                {
                    //SENT コマンド
                    bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_GET_DEVICE_INFO, null, 0u);

                    if (bSentCheck)
                    {
                        lRetVal = (Int64)eCommState.SEND_SUCCESS;
                    }
                    else
                    {
                        lRetVal = (Int64)eCommState.SEND_ERROR;
                    }

                    if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                    {
                        break;
                    }
                    // RESPONSE受信、きちんと受け取れたかチェック
                    lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 64u, ref ulReadSize);
                    if (lRetVal != (Int64)eCommState.RECV_RETRY)
                    {
                        break;
                    }

                    uiRetryCount++;

                // リトライ回数 >= 現在のリトライ回数　ならば
                } while (m_ulRetryCount >= uiRetryCount);

                // エラーコード取得
                lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

                // The object fields are written only on success, so a failed read leaves the
                // caller's object as it was.
                if (lRetVal == CommonInfo.HMS_SUCCESS)
                {
                    // データを格納する
                    char[] charTmp;
                    int nCounter = 0;

                    // Layout: unit in 0..7, sensor in 8..23, serial in 24..55, upper wavelength in
                    // 56..59, lower in 60..63. The strings keep all their chars, so the serial
                    // stored for lookups is the full 32-char field.
                    charTmp = new char[8];
                    Array.Copy(arychrRecvData, nCounter, charTmp, 0, 8);
                    pDeviceInformation.m_strUnit = new string(charTmp);
                    nCounter += 8;

                    // The sensor field is 16 chars wide and starts at offset 8.
                    charTmp = new char[16];
                    Array.Copy(arychrRecvData, nCounter, charTmp, 0, 16);
                    pDeviceInformation.m_strSensor = new string(charTmp);
                    nCounter += 16;

                    // This 32-char field becomes m_strSerial. AddCamDevice copies it into the slot
                    // as the lookup key.
                    charTmp = new char[32];
                    Array.Copy(arychrRecvData, nCounter, charTmp, 0, 32);
                    pDeviceInformation.m_strSerial = new string(charTmp);
                    nCounter += 32;

                    charTmp = new char[4];
                    Array.Copy(arychrRecvData, nCounter, charTmp, 0, 4);
                    // Each 4-char number is converted by ChngType.AryCharToLongWithSwap.
                    // SetDeviceInformation reverses the same 4 chars before sending, so the two
                    // sides stay matched.
                    pDeviceInformation.m_lUpperWavelength = (Int64)ChngType.AryCharToLongWithSwap(charTmp);
                    nCounter += 4;

                    charTmp = new char[4];
                    Array.Copy(arychrRecvData, nCounter, charTmp, 0, 4);
                    pDeviceInformation.m_lLowerWavelongth = (Int64)ChngType.AryCharToLongWithSwap(charTmp);
                }
            }
            catch (Exception)
            {
                lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            return lRetVal;
        }

        /// <summary>
        /// データ情報を設定する。
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="pDeviceInformation"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        private Int64 SetDeviceInformation(String strSerial, CDeviceInformation pDeviceInformation, String strCheck)
        {
            // Needs the check string, then builds a 64-char block in the layout that
            // GetDeviceInformation parses and sends it with COM_SET_DEVICE_INFO. A new serial does
            // not change the slot's lookup key until the slots are rebuilt by uninitialize and
            // initialize.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrSentData = null;
            char[] arychrRecvData = null;
            char[] arychrTmp = null;

            int nCounter = 0;

            if (pDeviceInformation == null)
            {
                return lRetVal;
            }

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // 書き込み文字列チェック
            if (String.Compare(strCheck, "cynenor", false) != 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // 配列へ変換
            try
            {

                // 8 + 16 + 32 + 4 + 4 = 64 chars, the same size as the reply that
                // GetDeviceInformation reads.
                arychrSentData = new char[64];
                arychrTmp = new char[32];
            }
            catch (Exception)
            {
                return lRetVal;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);

            // The unit string is made exactly 8 chars and placed at offset 0.
            arychrTmp = ChngType.StringToAryChar(pDeviceInformation.m_strUnit, 8);
            Array.Copy(arychrTmp, 0, arychrSentData, nCounter, 8);
            nCounter += 8;

            Array.Clear(arychrTmp, 0, arychrTmp.Length);
            arychrTmp = ChngType.StringToAryChar(pDeviceInformation.m_strSensor, 16);
            Array.Copy(arychrTmp, 0, arychrSentData, nCounter, 16);
            nCounter += 16;

            Array.Clear(arychrTmp, 0, arychrTmp.Length);
            arychrTmp = ChngType.StringToAryChar(pDeviceInformation.m_strSerial, 32);
            Array.Copy(arychrTmp, 0, arychrSentData, nCounter, 32);
            nCounter += 32;

            Array.Clear(arychrTmp, 0, arychrTmp.Length);
            // The first four chars of the converted upper wavelength are reversed in place and
            // copied to offset 56.
            arychrTmp = ChngType.LongToAryChar((UInt64)(pDeviceInformation.m_lUpperWavelength));
            Array.Reverse(arychrTmp, 0, 4); 			// intelCPU格納形式から、Bit swapを行なっている
            Array.Copy(arychrTmp, 0, arychrSentData, nCounter, 4);
            nCounter += 4;

            Array.Clear(arychrTmp, 0, arychrTmp.Length);
            // The lower wavelength goes through the same four-char reversal and lands at offset
            // 60, the last field.
            arychrTmp = ChngType.LongToAryChar((UInt64)(pDeviceInformation.m_lLowerWavelongth));
            Array.Reverse(arychrTmp, 0, 4); 			
            Array.Copy(arychrTmp, 0, arychrSentData, nCounter, 4);

            // リトライ回数
            uiRetryCount = 0;

            // The reply has no data. The full 64-char block is sent again on each retry.
            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SET_DEVICE_INFO, arychrSentData, (uint)arychrSentData.Length);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }

                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 0u, ref ulReadSize);

                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            return lRetVal;
        }


        /// <summary>
        /// 校正情報を取得する。
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="lIndex"></param>
        /// <param name="arydblCoefficient"></param>
        /// <returns></returns>
        private Int64 GetCalibrationCoefficient(String strSerial, Int64 lIndex, Double[] arydblCoefficient)
        {
            // Sends the 4-char set index with COM_GET_CALIB_COEFFICIENT and decodes six 8-char
            // doubles from the 48-char reply into arydblCoefficient[0..5].
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;	// REPONSEに含まれるデータ部分のサイズ

            char[] arychrSentData = null;
            char[] arychrRecvData = null;

            int i;
            double dblTmp;

            char[] arychrTmp = null;

            // A null array returns ERROR_CN_FALSE before the lookup. A non-null array shorter than
            // six elements is not caught here.
            if (arydblCoefficient == null)
            {
                return lRetVal;
            }

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // Only set 0 or 1 is accepted. For example, 2 gives ERROR_CN_PARAM_ERROR before any
            // traffic.
            if (lIndex < 0 || lIndex > 1)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // 配列へ変換
            try
            {
                arychrSentData = new char[4];
                // 48 chars hold six doubles of 8 chars each.
                arychrRecvData = new char[48];
                arychrTmp = new char[8];
            }
            catch (Exception)
            {
                return lRetVal;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);
            Array.Clear(arychrRecvData, 0, arychrRecvData.Length);
            Array.Clear(arychrTmp, 0, arychrTmp.Length);

            // The converted index replaces the buffer allocated above and is reversed whole.
            // SendRequest is told to send its first 4 chars.
            arychrSentData = ChngType.LongToAryChar((UInt64)lIndex);
            Array.Reverse(arychrSentData);

            // リトライ回数
            uiRetryCount = 0;

            // The reply size of 48 is passed to RecvResponse on each attempt.
            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_GET_CALIB_COEFFICIENT, arychrSentData, 4u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }

                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信、きちんと受け取れたかチェック
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 48u, ref ulReadSize);
                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            if (lRetVal == CommonInfo.HMS_SUCCESS)
            {
                // The array is written only on success. A failed read leaves the caller's
                // coefficients unchanged.
                for (i = 0; i < 6; ++i)
                {
                    // Coefficient i occupies chars i*8 to i*8+7; for example, i = 5 reads 40..47.
                    // Each group is reversed before ChngType.AryCharToDouble, the mirror of the
                    // packing in SetCalibrationCoefficient.
                    Array.Copy(arychrRecvData, i * 8, arychrTmp, 0, 8);
                    Array.Reverse(arychrTmp, 0, 8);
                    dblTmp = ChngType.AryCharToDouble(arychrTmp);
                    arydblCoefficient[i] = dblTmp;
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// 校正情報を設定する。
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="lIndex"></param>
        /// <param name="arydblCoefficient"></param>
        /// <returns></returns>
        private Int64 SetCalibrationCoefficient(String strSerial, Int64 lIndex, Double[] arydblCoefficient)
        {
            // Packs the set index and six doubles into 52 chars and sends them with
            // COM_SET_CALIB_COEFFICIENT. The reply carries no data.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrSentData = null;
            char[] arychrIndex = null;
            char[] arychrRecvData = null;

            int i;

            char[] arychrTmp = null;

            if (arydblCoefficient == null)
            {
                return lRetVal;
            }

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // The same 0-or-1 rule as the read, checked before anything is packed.
            if (lIndex < 0 || lIndex > 1)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // 配列へ変換
            try
            {
                // 52 chars are the 4-char index plus six 8-char doubles.
                arychrSentData = new char[52];
                arychrIndex = new char[4];
                arychrTmp = new char[8];
            }
            catch (Exception)
            {
                return lRetVal;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);
            Array.Clear(arychrIndex, 0, arychrIndex.Length);
            Array.Clear(arychrTmp, 0, arychrTmp.Length);


            // The index takes chars 0..3, reversed as in GetCalibrationCoefficient.
            arychrIndex = ChngType.LongToAryChar((UInt64)lIndex);
            Array.Reverse(arychrIndex);
            Array.Copy(arychrIndex, 0, arychrSentData, 0, 4);

            // Coefficient i goes to chars i*8+4 to i*8+11 after the index, so i = 0 fills 4..11
            // and i = 5 fills 44..51, the last of the 52 chars. Each value is reversed first so
            // that GetCalibrationCoefficient decodes it back.
            for (i = 0; i < 6; ++i)
            {
                arychrTmp = ChngType.DoubleToAryChar(arydblCoefficient[i]);
                Array.Reverse(arychrTmp, 0, 8);
                Array.Copy(arychrTmp, 0, arychrSentData, i * 8 + 4, 8);
            }

            // リトライ回数
            uiRetryCount = 0;

            // All 52 chars are sent on each attempt.
            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SET_CALIB_COEFFICIENT, arychrSentData, (uint)arychrSentData.Length);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }

                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }

                // RESPONSE受信
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 0u, ref ulReadSize);

                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            return lRetVal;
        }

        /// <summary>
        /// EEPROMユーザ領域を読む
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="usAddress"></param>
        /// <param name="arybyData"></param>
        /// <param name="usLength"></param>
        /// <returns></returns>
        private Int64 ReadEepromUserArea(String strSerial, UInt16 usAddress, Byte[] arybyData, UInt16 usLength)
        {
            // パラメータチェック
            int nDeviceNo = 0;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // User-area address limit: 0..67. The length limits follow.
            if (usAddress > 67)
            {
                return (Int64)eErrorNumber.ERROR_CN_ADDRESS_ERROR;
            }
            // The length must be 1..68. Because it is unsigned, 0 is the only value below the
            // range.
            if ((usLength > 68) || (usLength == 0))
            {
                return (Int64)eErrorNumber.ERROR_CN_LENGTH_ERROR;
            }
            // For example, address 60 with length 10 reaches 70, which is past 68, and gives
            // ERROR_CN_ADDRESS_LENGTH_ERROR.
            if (usAddress + usLength > 68)
            {
                return (Int64)eErrorNumber.ERROR_CN_ADDRESS_LENGTH_ERROR;
            }

            // Supplying the check string here lets callers read the user area without knowing it.
            // ReadEeprom repeats the lookup and the firmware and capture checks.
            return ReadEeprom(strSerial, usAddress, arybyData, usLength, "cynenor");
        }

        /// <summary>
        /// EEPROMユーザ領域を書く
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="usAddress"></param>
        /// <param name="arybyData"></param>
        /// <param name="usLength"></param>
        /// <returns></returns>
        private Int64 WriteEepromUserArea(String strSerial, UInt16 usAddress, Byte[] arybyData, UInt16 usLength)
        {
            // パラメータチェック
            int nDeviceNo = 0;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // The same three user-area limits as the read, checked in the same order, so their
            // error codes match.
            if (usAddress > 67)
            {
                return (Int64)eErrorNumber.ERROR_CN_ADDRESS_ERROR;
            }
            if ((usLength > 68) || (usLength == 0))
            {
                return (Int64)eErrorNumber.ERROR_CN_LENGTH_ERROR;
            }
            if (usAddress + usLength > 68)
            {
                return (Int64)eErrorNumber.ERROR_CN_ADDRESS_LENGTH_ERROR;
            }

            // The check string is supplied internally, so the user-area write needs none from the
            // caller.
            return WriteEeprom(strSerial, usAddress, arybyData, usLength, "cynenor");
        }

        /// <summary>
        /// EEPROMを読む
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="usAddress"></param>
        /// <param name="arybyData"></param>
        /// <param name="usLength"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        private Int64 ReadEeprom(String strSerial, UInt16 usAddress, Byte[] arybyData, UInt16 usLength, String strCheck)
        {
            // A full-range read. The request is 8 chars, address then length, and both the receive
            // buffer and the size passed to RecvResponse are usLength*2 chars.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;	// REPONSEに含まれるデータ部分のサイズ

            char[] arychrSentData = null;	// 送信データ
            char[] arychrRecvData = null;	// 受信データ
            char[] arychrTmp = null;	// アドレス・長さ変換用

            UInt64[] pauLongData = null;
            int i;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // 書き込み文字列チェック
            if (String.Compare(strCheck, "cynenor", false) != 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // Full-range limits: address 0..255, length 1..256, and address plus length at most
            // 256.
            if (usAddress > 255)
            {
                return (Int64)eErrorNumber.ERROR_CN_ADDRESS_ERROR;
            }
            // Checked after the address, so a bad address is reported ahead of a bad length.
            if ((usLength > 256) || (usLength == 0))
            {
                return (Int64)eErrorNumber.ERROR_CN_LENGTH_ERROR;
            }
            if (usAddress + usLength > 256)
            {
                return (Int64)eErrorNumber.ERROR_CN_ADDRESS_LENGTH_ERROR;
            }

            // 配列へ変換
            try
            {
                // The request holds just the two 4-char numbers.
                arychrSentData = new char[8];
                // For example, a 10-byte read allocates and requests 20 chars.
                arychrRecvData = new char[(usLength * 2)];
                arychrTmp = new char[8];
                pauLongData = new UInt64[2];
            }
            catch (Exception)
            {
                return lRetVal;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);
            Array.Clear(arychrRecvData, 0, arychrRecvData.Length);
            Array.Clear(arychrTmp, 0, arychrTmp.Length);

            // The address and length are converted together through a two-element array.
            pauLongData[0] = usAddress;
            pauLongData[1] = usLength;
            // Each 4-char half is reversed on its own, so the address ends up at 0..3 and the
            // length at 4..7, with the same swap the other commands apply to 4-char numbers.
            arychrTmp = ChngType.AryLongToAryChar(pauLongData, pauLongData.Length);
            Array.Reverse(arychrTmp, 0, 4);
            Array.Reverse(arychrTmp, 4, 4);
            Array.Copy(arychrTmp, 0, arychrSentData, 0, arychrSentData.Length);

            // リトライ回数
            uiRetryCount = 0;

            // Each attempt resends the same 8-char request.
            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_GET_E2PROM, arychrSentData, (uint)arychrSentData.Length);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }

                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信、きちんと受け取れたかチェック
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, (UInt32)(usLength * 2), ref ulReadSize);
                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            // The caller's array is touched only when the command succeeds.
            if (lRetVal == CommonInfo.HMS_SUCCESS)
            {
                // Bytes are copied only when arybyData has exactly as many elements as the receive
                // array holds after RecvResponse. Any mismatch turns success into ERROR_CN_FALSE.
                if (arychrRecvData.Length == arybyData.Length)
                {
                    for (i = 0; i < arychrRecvData.Length; ++i)
                    {
                        // The cast to byte keeps the low 8 bits of each char.
                        arybyData[i] = (byte)arychrRecvData[i];
                    }
                }
                else
                {
                    lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// EEPROMを書く
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="usAddress"></param>
        /// <param name="arybyData"></param>
        /// <param name="usLength"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        private Int64 WriteEeprom(String strSerial, UInt16 usAddress, Byte[] arybyData, UInt16 usLength, String strCheck)
        {
            // Sends an 8-char address and length header followed by the data as chars, in a buffer
            // of 8 + usLength*2 chars. The reply is read with a size of 4.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrSentData = null;	// 送信データ
            char[] arychrRecvData = null;	// 受信データ
            char[] arychrTmp = null;	// アドレス・長さ変換用
            char[] pnBuf = null;	// 書き込みデータ

            UInt64[] pauLongData = null;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // 書き込み文字列チェック
            if (String.Compare(strCheck, "cynenor", false) != 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            if (usAddress > 255)
            {
                return (Int64)eErrorNumber.ERROR_CN_ADDRESS_ERROR;
            }
            if ((usLength > 256) || (usLength == 0))
            {
                return (Int64)eErrorNumber.ERROR_CN_LENGTH_ERROR;
            }
            if (usAddress + usLength > 256)
            {
                return (Int64)eErrorNumber.ERROR_CN_ADDRESS_LENGTH_ERROR;
            }

            // 配列へ変換
            try
            {
                // For example, usLength 4 gives a 16-char buffer. A 4-byte arybyData lands at
                // chars 8..11, and 12..15 stay 0.
                arychrSentData = new char[8 + (usLength * 2)];
                arychrTmp = new char[8];
                pauLongData = new UInt64[2];
                // A null arybyData throws here, and the catch returns ERROR_CN_FALSE. arybyData
                // may hold at most usLength*2 bytes, or the copy at offset 8 overruns the buffer
                // and throws out of this method.
                pnBuf = new char[arybyData.Length];
            }
            catch (Exception)
            {
                return lRetVal;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);
            Array.Clear(arychrTmp, 0, arychrTmp.Length);

            // The header is built exactly as in ReadEeprom: address in 0..3, length in 4..7, each
            // half reversed.
            pauLongData[0] = usAddress;
            pauLongData[1] = usLength;
            arychrTmp = ChngType.AryLongToAryChar(pauLongData, pauLongData.Length);
            Array.Reverse(arychrTmp, 0, 4);
            Array.Reverse(arychrTmp, 4, 4);
            Array.Copy(arychrTmp, 0, arychrSentData, 0, 8);
            // The bytes are widened to chars first so they can be copied into the char send buffer
            // from offset 8.
            Array.Copy(arybyData, 0, pnBuf, 0, arybyData.Length);
            Array.Copy(pnBuf, 0, arychrSentData, 8, pnBuf.Length);

            // リトライ回数
            uiRetryCount = 0;


            // The whole header and data go out again on each retry.
            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SET_E2PROM, arychrSentData, (uint)arychrSentData.Length);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }

                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }
                
                // RESPONSE受信
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 4u, ref ulReadSize);

                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            return lRetVal;
        }

        /// <summary>
        /// ファームウェアのアップデート
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="strPath"></param>
        /// <param name="lFlag"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        private Int64 DownloadFirmware(String strSerial, String strPath, Int64 lFlag, String strCheck)
        {
            // Runs the whole update on the calling thread. It parses the image, streams its lines
            // through SentRomData, sends the embedded write routine through SentRomRWSoft, then
            // polls progress until 100 or -1 while the FirmUp object is shown.
            Int64 lRetVal;
            int nDeviceNo = 0;
            UInt64 ulDataSize = 0;
            Int64 lStatus = 0;
            FirmUp pFirmUp = null;
            SformatFile pSformatFile = null;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            // Only one update runs at a time per instance, because the flag is shared by all
            // slots.
            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // lFlag must be 0. Any other value is refused with ERROR_CN_FIRMUPDATE before the
            // check string is examined.
            if (lFlag != 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_FIRMUPDATE;
            }

            // 書き込み文字列チェック
            if (String.Compare(strCheck, "cynenor", false) != 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // These objects are created before the flag is set, so a failure here leaves the flag
            // untouched.
            try
            {
                pFirmUp = new FirmUp();
                pSformatFile = new SformatFile();
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // ファーム更新中フラグをオン
            m_bFirmUpdate = true;

            // The image file is parsed and size-checked against SFILE_MAX_SIZE before anything is
            // sent. Its data size is kept for the status polling below.
            if (!pSformatFile.ReadSfile(strPath, ModuleComm.SFILE_MAX_SIZE))
            {
                // Each return after the flag is set clears it first, so other calls stop being
                // refused once this method returns.
                m_bFirmUpdate = false;
                return (Int64)eErrorNumber.ERROR_CN_FIRMUPDATE;
            }

            // The data size is passed to every GetFirmUpStatus call below. SentRomData then reads
            // the file again from its start.
            ulDataSize = pSformatFile.GetDataSize();
            // The progress display stays up until one of the Close calls.
            pFirmUp.Show();

            // A failed line transfer ends the update before the write routine is sent.
            if (!SentRomData(nDeviceNo, strPath))
            {
                pFirmUp.Close();
                m_bFirmUpdate = false;
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // The write routine is sent only after every line of the image was accepted.
            if (SentRomRWSoft(nDeviceNo))
            {
                // A fixed 10-second wait precedes the first status query. Counting the one-second
                // pauses in the two helpers and this loop, a successful update takes at least 16
                // seconds of sleep.
                Thread.Sleep(10000);

                // Each pass passes the retry count and data size to GetFirmUpStatus and shows the
                // returned status before sleeping one second.
                do
                {
                    // A status of -1 ends polling with failure; 100 means the update is complete.
                    lStatus = m_aryCamDevice[nDeviceNo].GetFirmUpStatus(m_ulRetryCount, ulDataSize);

                    if (lStatus == -1)
                    {
                        lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
                        break;
                    }

                    // Every status other than -1 is shown, including the final 100.
                    pFirmUp.SetParsent(lStatus);
                    Thread.Sleep(1000);
                } while (lStatus < 100);

                // A status of 100 or more gives success. The -1 exit leaves ERROR_CN_FALSE.
                if (lStatus >= 100)
                {
                    lRetVal = CommonInfo.HMS_SUCCESS;
                }
                // A further one-second pause follows the polling, whatever its outcome.
                Thread.Sleep(1000);
            }
            else
            {
                lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // The FirmUp display is closed on both outcomes of the write-routine step.
            pFirmUp.Close();

            // ファーム更新中フラグをオフ
            m_bFirmUpdate = false;

            return lRetVal;
        }

        /// <summary>
        /// ファームウェア{＊.img}を"A"から順に送信する
        /// Version2以降
        /// </summary>
        /// <param name="nDeviceNo"></param>
        /// <param name="strPath"></param>
        /// <returns></returns>
        private bool SentRomData(int nDeviceNo, string strPath)
        {
            // Streams the image file as text: a start command, then one COM_SENT_EXEDATA_DA per
            // line, each line with its own retries. The first line whose status is not HMS_SUCCESS
            // stops the transfer and gives false.
            Int64 lRetVal;
            bool bRetVal;
            bool bSentCheck;
            bool bError;
            UInt32 uiRetryCount;
            StreamReader pSr = null;
            char[] arychrRead = null;
            String strRead = "";

            bRetVal = false;
            bError = false;

            // A null or missing path gives false before the device is contacted.
            if (strPath == null)
            {
                return false;
            }

            // A file that exists but cannot be opened is caught below and also gives false.
            if (!File.Exists(strPath))
            {
                return false;
            }

            try
            {
                // The reader is closed at the end of this method on both outcomes.
                pSr = new StreamReader(new FileStream(strPath, FileMode.Open, FileAccess.Read));
            }
            catch (Exception)
            {
                return false;
            }
            
            // ROMへ"A"から順に送信する
            uiRetryCount = 0;
            // The start command has no payload. Its replies are read with RecvResponseFirmUpdate
            // rather than RecvResponse.
            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SENT_EXEDATA_ST, null, 0u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }


                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信、きちんと受け取れたかチェック
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponseFirmUpdate();
                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

                // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // A one-second pause follows the start command whatever its result.
            Thread.Sleep(1000);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            // A refused start skips every line but still reaches the reader close and the final
            // pause.
            if (lRetVal != CommonInfo.HMS_SUCCESS)
            {
                bError = true;
            }
            
            if (!bError)
            {
                // The base stream is rewound to offset 0 before the reader's first ReadLine.
                pSr.BaseStream.Seek(0, SeekOrigin.Begin);

                try
                {
                    arychrRead = new char[1024];
                }
                catch (Exception)
                {
                    if (pSr != null)
                    {
                        pSr.Close();
                    }

                    return false;
                }

                // ReadLine drops the line terminator, whether \n or \r\n, and one '\n' is
                // appended. A 10-char line therefore goes out as 11 chars, and CRLF files are sent
                // with LF endings.
                while ((strRead = pSr.ReadLine()) != null)
                {
                    Array.Resize(ref arychrRead, strRead.Length);
                    arychrRead = ChngType.StringToAryChar(strRead, strRead.Length);

                    Array.Resize(ref arychrRead, strRead.Length + 1);
                    arychrRead[arychrRead.Length - 1] = '\n';

                    // Retries start from 0 for each line, so one troublesome line does not use up
                    // attempts for the rest.
                    uiRetryCount = 0;
                    do
                    {
                        //SENT コマンド
                        bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SENT_EXEDATA_DA, arychrRead, (uint)arychrRead.Length);

                        if (bSentCheck)
                        {
                            lRetVal = (Int64)eCommState.SEND_SUCCESS;
                        }
                        else
                        {
                            lRetVal = (Int64)eCommState.SEND_ERROR;
                        }


                        if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                        {
                            break;
                        }

                        // RESPONSE受信、きちんと受け取れたかチェック
                        lRetVal = m_aryCamDevice[nDeviceNo].RecvResponseFirmUpdate();
                        if (lRetVal != (Int64)eCommState.RECV_RETRY)
                        {
                            break;
                        }

                        uiRetryCount++;

                        // リトライ回数 >= 現在のリトライ回数　ならば
                    } while (m_ulRetryCount >= uiRetryCount);

                    // エラーコード取得
                    lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

                    // The first failed line stops the loop. Later lines are not sent.
                    if (lRetVal != CommonInfo.HMS_SUCCESS)
                    {
                        bError = true;
                        break;
                    }
                }
            }

            if (!bError)
            {
                bRetVal = true;
            }

            // The reader is closed on both outcomes, followed by another one-second pause.
            pSr.Close();
            Thread.Sleep(1000);
            return bRetVal;
        }

        /// <summary>
        /// FXカメラのROMにソフトを焼き付ける	
        /// イメージファイルの配列をバイナリ配列へ直している
        /// </summary>
        /// <param name="nDeviceNo"></param>
        /// <returns></returns>
        private bool SentRomRWSoft(int nDeviceNo)
        {
            // Three phases: COM_SENT_RW_SOFT_ST with retries, the bytes of the embedded FWriteR18u
            // table sent in chunks of up to 56 bytes each with its own retries, and a single
            // COM_SENT_RW_SOFT_ED. A failed start or chunk returns false at once, so the end
            // command is not sent.
            Int64 lRetVal;
            bool bRetVal;
            bool bSentCheck;
            UInt32 uiRetryCount;
            UInt64 ulSendSize;
            UInt64 ulIndex;
            UInt64 ulSizeLeft;
            char[] pnSendData = null;
            FWriteR18u fWrite = null;


            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            bRetVal = false;
            uiRetryCount = 0;
            // The start command has no payload. Its replies are read with RecvResponseFirmUpdate.
            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SENT_RW_SOFT_ST, null, 0u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }

                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponseFirmUpdate();
                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            // A refused start returns before the table is touched.
            if (lRetVal != CommonInfo.HMS_SUCCESS)
            {
                return false;
            }

            // A one-second pause separates the start command from the first chunk.
            Thread.Sleep(1000);

            uiRetryCount = 0;

            ulIndex = 0;

            try
            {
                // 配列作成
                pnSendData = new char[1024];

                // The data to send comes from this embedded table, not from the image file that
                // SentRomData streamed.
                fWrite = new FWriteR18u();
            }
            catch (Exception)
            {
                return false;
            }

            // ulSizeLeft holds the total table length and stays fixed while ulIndex advances. For
            // example, 130 bytes go out as 56, 56 and 18, starting at indices 0, 56 and 112.
            ulSizeLeft = (UInt64)fWrite.byFWriteR18uMS.Length;
            while (ulIndex < ulSizeLeft)
            {
                // A remainder of exactly 56 takes the else branch and still sends 56.
                if (56 < ulSizeLeft - ulIndex)
                {
                    //送信データ数
                    ulSendSize = 56;
                }
                else
                {
                    //送信データ数
                    ulSendSize = ulSizeLeft - ulIndex;
                }

                // Chunks reuse the 1024-char buffer from offset 0. Only ulSendSize chars are
                // passed to SendRequest, so leftovers from a larger earlier chunk are not sent.
                Array.Copy(fWrite.byFWriteR18uMS, (int)ulIndex, pnSendData, 0, (int)ulSendSize);
                ulIndex += ulSendSize;

                // Each chunk gets its own retries.
                uiRetryCount = 0;
                // ulIndex has already advanced, so a retry resends the same buffer contents, not
                // the next chunk.
                do
                {
                    //SENT コマンド
                    bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SENT_RW_SOFT_DA, pnSendData, (uint)ulSendSize);

                    if (bSentCheck)
                    {
                        lRetVal = (Int64)eCommState.SEND_SUCCESS;
                    }
                    else
                    {
                        lRetVal = (Int64)eCommState.SEND_ERROR;
                    }

                    if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                    {
                        break;
                    }

                    // RESPONSE受信
                    lRetVal = m_aryCamDevice[nDeviceNo].RecvResponseFirmUpdate();

                    if (lRetVal != (Int64)eCommState.RECV_RETRY)
                    {
                        break;
                    }

                    uiRetryCount++;

                    // リトライ回数 >= 現在のリトライ回数　ならば
                } while (m_ulRetryCount >= uiRetryCount);

                // エラーコード取得
                lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

                // One failed chunk abandons the transfer, so DownloadFirmware reports
                // ERROR_CN_FALSE.
                if (lRetVal != CommonInfo.HMS_SUCCESS)
                {
                    return false;
                }
            }

            Thread.Sleep(1000);

            // The end command is sent once, with no retry and no response read. A true result
            // means only that SendRequest accepted it.
            uiRetryCount = 0;

            //SENT コマンド
            bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SENT_RW_SOFT_ED, null, 0u);

            if (bSentCheck)
            {
                lRetVal = (Int64)eCommState.SEND_SUCCESS;
            }
            else
            {
                lRetVal = (Int64)eCommState.SEND_ERROR;
            }

            // This is the only success path, and it is reached only after every chunk succeeded.
            if (lRetVal == (Int64)eCommState.SEND_SUCCESS)
            {
                bRetVal = true;
            }

            return bRetVal;
        }   
 
        /// <summary>
        /// HMS_getIntegrationTime
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="ulIntegrationTime"></param>
        /// <returns></returns>
        private Int64 GetIntegrationTime(String strSerial, ref UInt64 ulIntegrationTime)
        {
            // A serial front for the index overload, with the usual lookup, firmware and capture
            // refusals. OpenDevice and CheckDevice call the index overload directly after their
            // own checks.
            int nDeviceNo = 0;
            Int64 lRetVal;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // The slot has just been looked up by serial, so the index overload can use it
            // directly.
            lRetVal = GetIntegrationTime(nDeviceNo, ref ulIntegrationTime);


            return lRetVal;
        }

        /// <summary>
        /// 積分時間を取得する
        /// </summary>
        /// <param name="nDeviceNo"></param>
        /// <param name="ulIntegrationTime"></param>
        /// <returns></returns>
        private Int64 GetIntegrationTime(int nDeviceNo, ref UInt64 ulIntegrationTime)
        {
            // Reads a 4-char value with COM_GET_LONG_EXPO_TIME, then reverses it and converts it
            // with ChngType.AryCharToLong. ulIntegrationTime is written only on success, so
            // callers otherwise keep their own initial value.
            Int64 lRetVal;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;	// REPONSEに含まれるデータ部分のサイズ

            char[] arychrRecvData = null;

            try
            {
                // Four chars match the reply size passed to RecvResponse below.
                arychrRecvData = new char[4];
            }
            catch(Exception)
            {
               return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // データ取得データクリア
            Array.Clear(arychrRecvData, 0, 4);

            // リトライ回数
            uiRetryCount = 0;

            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_GET_LONG_EXPO_TIME, null, 0u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }


                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }

                // RESPONSE受信、きちんと受け取れたかチェック
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 4u, ref ulReadSize);
                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            // The reversal undoes the swap that SetIntegrationTime applies when sending.
            if (lRetVal == CommonInfo.HMS_SUCCESS)
            {
                // 積分時間を求める
                Array.Reverse(arychrRecvData);
                ulIntegrationTime = ChngType.AryCharToLong(arychrRecvData);
            }

            return lRetVal;
        }

        /// <summary>
        /// 積分時間を変更する
        /// </summary>
        /// <param name="nDeviceNo"></param>
        /// <param name="ulIntegrationTime"></param>
        /// <returns></returns>
        private Int64 SetIntegrationTime(int nDeviceNo, UInt64 ulIntegrationTime)
        {
            // Sends the time as 4 chars with COM_SET_LONG_EXPO_TIME. It does not touch the
            // CamDevice cache; GetSensorData updates that after a success.
            Int64 lRetVal;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrSentData = null;
            char[] arychrRecvData = null;

            try
            {
                arychrSentData = new char[4];
            }
            catch(Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            Array.Clear(arychrSentData, 0, 4);

            // The converted array replaces the cleared buffer. It is reversed whole, and
            // SendRequest is told to send 4 chars.
            arychrSentData = ChngType.LongToAryChar(ulIntegrationTime);
            Array.Reverse(arychrSentData);

            // リトライ回数
            uiRetryCount = 0;

            // The reply has no data, so a length of 0 is passed to RecvResponse on each attempt.
            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SET_LONG_EXPO_TIME, arychrSentData, 4u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }


                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }

                // RESPONSE受信
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 0u, ref ulReadSize);

                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            return lRetVal;
        }

        /// <summary>
        /// ADの時計同期調整量を取得する
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="usClkDelay"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        private Int64 GetADDelay(String strSerial, ref UInt16 usClkDelay, String strCheck)
        {
            // Needs the check string. It reads a 2-char value with COM_GET_AD_TIMING, reverses it,
            // converts it with ChngType.AryCharToShort, and writes usClkDelay only on success.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;	// REPONSEに含まれるデータ部分のサイズ

            char[] arychrRecvData = null;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }
            // The check string is tested after the lookup and the firmware and capture checks, the
            // same order as in the setter.
            if (String.Compare(strCheck, "cynenor", false) != 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }
            
            // 配列へ変換
            try
            {
               // Two chars match the reply size of 2 passed to RecvResponse.
               arychrRecvData = new char[2];
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrRecvData, 0, arychrRecvData.Length);

            // リトライ回数
            uiRetryCount = 0;

            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_GET_AD_TIMING, null, 0u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }


                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信、きちんと受け取れたかチェック
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 2u, ref ulReadSize);
                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            // The reversal undoes the swap applied by SetADDelay.
            if (lRetVal == CommonInfo.HMS_SUCCESS)
            {
                // 調整量を求める
                Array.Reverse(arychrRecvData);
                usClkDelay = ChngType.AryCharToShort(arychrRecvData);
            }

            return lRetVal;
        }
        
        /// <summary>
        /// ADの時計同期調整量を書き込む
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="usClkDelay"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        private Int64 SetADDelay(String strSerial, UInt16 usClkDelay, String strCheck)
        {
            // Sends usClkDelay as 2 chars with COM_SET_AD_TIMING once the check string passes. The
            // reply has no data.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrSentData = null;
            char[] arychrRecvData = null;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }
            if (String.Compare(strCheck, "cynenor", false) != 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }
            
            // 配列へ変換
            try
            {
                arychrSentData = new char[2];
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);

            // The result of ShortToAryChar replaces the cleared buffer and is reversed into the
            // order that GetADDelay undoes.
            arychrSentData = ChngType.ShortToAryChar(usClkDelay);
            Array.Reverse(arychrSentData);

            // リトライ回数
            uiRetryCount = 0;

            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SET_AD_TIMING, arychrSentData, 2u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }


                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }

                // RESPONSE受信
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 0u, ref ulReadSize);

                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);
            
            return lRetVal;
        }

        /// <summary>
        /// 分光比色センサ情報取得
        /// 動作準備情報取得
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="ulFlag"></param>
        /// <param name="ulData"></param>
        /// <returns></returns>
        private Int64 GetSensorInfo(String strSerial, UInt64 ulFlag, ref UInt64 ulData)
        {
            // Sends ulFlag as 4 chars with COM_GET_SENSOR_INFO and reads a 4-char value back.
            // ulData changes only on success.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;	// REPONSEに含まれるデータ部分のサイズ

            char[] arychrSentData = null;
            char[] arychrRecvData = null;
            
            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // ulFlag is unsigned, so only 0 passes this test.
            if (ulFlag > 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // 配列へ変換
            try
            {
                arychrSentData = new char[4];
                arychrRecvData = new char[4];
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);
            Array.Clear(arychrRecvData, 0, arychrRecvData.Length);

            // With ulFlag fixed at 0, the 4-char payload carries a zero value.
            arychrSentData = ChngType.LongToAryChar(ulFlag);
            Array.Reverse(arychrSentData);


            // リトライ回数
            uiRetryCount = 0;

            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_GET_SENSOR_INFO, arychrSentData, 4u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }


                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信、きちんと受け取れたかチェック
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 4u, ref ulReadSize);
                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            // The 4-char reply is reversed and converted like the integration time.
            if (lRetVal == CommonInfo.HMS_SUCCESS)
            {
                Array.Reverse(arychrRecvData);
                ulData = ChngType.AryCharToLong(arychrRecvData);
            }

            return lRetVal;
        }

        /// <summary>
        /// 分光比色センサ情報セット
        /// 動作準備情報セット
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="ulFlag"></param>
        /// <param name="ulData"></param>
        /// <returns></returns>
        private Int64 SetSensorInfo(String strSerial, UInt64 ulFlag, UInt64 ulData)
        {
            // The 8-char payload has the flag at 0..3 and the data at 4..7, each reversed. ulFlag
            // must be 0.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrSentData = null;
            char[] arychrRecvData = null;
            char[] arychrFlag = null;
            char[] arychrData = null;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // As in GetSensorInfo, only flag 0 is accepted.
            if (ulFlag > 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // 配列へ変換
            try
            {
                // The two 4-char halves are assembled into this 8-char payload.
                arychrSentData = new char[8];
                arychrFlag = new char[4];
                arychrData = new char[4];
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);
            Array.Clear(arychrFlag, 0, arychrFlag.Length);
            Array.Clear(arychrData, 0, arychrData.Length);

            // Each value is converted and reversed separately before being placed in its half.
            arychrFlag = ChngType.LongToAryChar(ulFlag);
            Array.Reverse(arychrFlag);

            arychrData = ChngType.LongToAryChar(ulData);
            Array.Reverse(arychrData);

            // SendRequest is given a length of 8, the flag and data halves together.
            Array.Copy(arychrFlag, 0, arychrSentData, 0, 4);
            Array.Copy(arychrData, 0, arychrSentData, 4, 4);

            // リトライ回数
            uiRetryCount = 0;

            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SET_SENSOR_INFO, arychrSentData, 8u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }


                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }

                // RESPONSE受信
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 0u, ref ulReadSize);

                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            return lRetVal;
        }

        /// <summary>
        /// 分光・比色センサから白色板のRAWDATAを取得する
        /// 白色板スペクトルを求めるために必要
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="ulIntegrationTime"></param>
        /// <param name="aryusIntegrationData"></param>
        /// <returns></returns>
        private Int64 GetSensorData(String strSerial, UInt64 ulIntegrationTime, ref UInt16[] aryusIntegrationData)
        {
            // Takes one frame at the requested integration time, clamped to 5..10000; for example,
            // 2 becomes 5 and 20000 becomes 10000. If the time differs from the one cached in the
            // CamDevice, it is sent and cached, and one capture is taken and cleared before the
            // frame that is returned.
            Int64 lRetVal;
            int nDeviceNo = 0;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt64 ulPrevIntegrationTime;	// 前回の積分時間
            bool bSetIntegTime = false;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // デバイスチェック
            if (m_aryCamDevice[nDeviceNo].CheckDevice())
            {
                // A link that fails CamDevice.CheckDevice returns ERROR_CN_COMFAIL_COMMAND before
                // any time is sent.
                lRetVal = CommonInfo.HMS_SUCCESS;
            }
            else
            {
                return (Int64)eErrorNumber.ERROR_CN_COMFAIL_COMMAND;
            }

            // 積分時間を決める
            if (ulIntegrationTime < 5)
            {
                // 最小積分時間
                ulIntegrationTime = 5;
            }
            // The lower bound is applied first, then the upper, so the value always ends within
            // 5..10000.
            if (ulIntegrationTime > 10000)
            {
                // 最大積分時間
                ulIntegrationTime = 10000;
            }

            // 積分時間が前回と違う場合は、積分時間をセットして、起動コマンド送信
            ulPrevIntegrationTime = m_aryCamDevice[nDeviceNo].GetIntegrationTime();
            // The cache was filled by OpenDevice or by an earlier call here. An unchanged time
            // skips straight to the single capture below, with bSetIntegTime still false.
            if (ulIntegrationTime != ulPrevIntegrationTime)
            {
                // 積分時間をセット
                lRetVal = SetIntegrationTime(nDeviceNo, ulIntegrationTime);

                // The cache is updated only after the device accepted the new time.
                if (lRetVal == CommonInfo.HMS_SUCCESS)
                {
                    m_aryCamDevice[nDeviceNo].SetIntegrationTime(ulIntegrationTime);

                    bSetIntegTime = true;
                }
                else
                {
                    // A failed set returns at once, and the cache keeps the old time, so the next
                    // call sends the time again.
                    return lRetVal;
                }

                // The Trace line marks each time change for listeners of System.Diagnostics.Trace.
                Trace.WriteLine("IntegrationTime Change");

                // 起動コマンドを送信する
                lRetVal = StartCapture(nDeviceNo);

                if (lRetVal == CommonInfo.HMS_SUCCESS)
                {
                    // The first read after a time change is made with bSetIntegTime true, as is
                    // the second read below.
                    lRetVal = m_aryCamDevice[nDeviceNo].GetSensorData(m_ulRetryCount, bSetIntegTime, aryusIntegrationData);
                    
                    // The frame just read is zeroed, and the status of this read is replaced by
                    // the next StartCapture.
                    Array.Clear(aryusIntegrationData, 0, aryusIntegrationData.Length);
                    Thread.Sleep(10);
                }   
            }

            // A failed StartCapture skips the read, and its status is returned.
            lRetVal = StartCapture(nDeviceNo);

            // Only this second read's status reaches the caller, and its frame is left in the
            // array.
            if (lRetVal == CommonInfo.HMS_SUCCESS)
            {
                // 分光波長データ取得
                lRetVal = m_aryCamDevice[nDeviceNo].GetSensorData(m_ulRetryCount, bSetIntegTime, aryusIntegrationData);
            }


            return lRetVal;
        }

        /// <summary>
        /// 起動コマンドを送信
        /// </summary>
        /// <param name="nDeviceNo"></param>
        /// <returns></returns>
        private Int64 StartCapture(int nDeviceNo)
        {
            // Sends COM_START_CAPTURE with retries. The reply has no data.
            Int64 lRetVal;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrRecvData = null;

            // A negative index gives ERROR_CN_DEVICE_ALREADY_CLOSE without contacting anything.
            if (nDeviceNo < 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_ALREADY_CLOSE;
            }

            // リトライ回数
            uiRetryCount = 0;

            // 起動コマンドを送信する
            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_START_CAPTURE, null, 0u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }

                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 0u, ref ulReadSize);

                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

                // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);
            
            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            return lRetVal;
        }

        /// <summary>
        /// 分光センサP2データキャプチャ終了
        /// </summary>
        /// <param name="strSerial"></param>
        /// <returns></returns>
        private Int64 StopSensorData(String strSerial)
        {
            // Unlike the other serial-based commands that read m_bCaptureFlag, this one acts on
            // it. It sends COM_ABORT_CAPTURE only when the flag is set, and returns HMS_SUCCESS
            // without traffic otherwise.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrRecvData = null;
            
            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            // The firmware check is the only refusal here. A capturing device is exactly the case
            // this method handles.
            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // データキャプチャ中なら
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // リトライ回数
                uiRetryCount = 0;

                // ストップを送信し、デバイスからのデータをキャンセルする
                do
                {
                     //SENT コマンド
                    bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_ABORT_CAPTURE, null, 0u);

                    if (bSentCheck)
                    {
                        lRetVal = (Int64)eCommState.SEND_SUCCESS;
                    }
                    else
                    {
                        lRetVal = (Int64)eCommState.SEND_ERROR;
                    }
                    
                    if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                    {
                        break;
                    }

                    // RESPONSE受信
                    lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 0u, ref ulReadSize);

                    if (lRetVal != (Int64)eCommState.RECV_RETRY)
                    {
                        break;
                    }

                    uiRetryCount++;

                // リトライ回数 >= 現在のリトライ回数　ならば
                } while (m_ulRetryCount >= uiRetryCount);
                
                // エラーコード取得
                lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);
            }
            else
            {
                // Without an active capture nothing needs aborting, so the call reports success.
                lRetVal = CommonInfo.HMS_SUCCESS;
            }

            // デバイスキャプチャフラグをクリア
            m_aryCamDevice[nDeviceNo].m_bCaptureFlag = false;

            // The capture flag was cleared just above even if the abort failed, so the commands
            // that refuse during a capture accept the device again.
            return lRetVal;
        }

        /// <summary>
        /// ゲインを取得する
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="ulMode"></param>
        /// <param name="ulGain"></param>
        /// <returns></returns>
        private Int64 GetGain(String strSerial, UInt64 ulMode, ref UInt64 ulGain)
        {
            // ulMode 0 or 1 is sent as 4 chars with COM_GET_GAIN. The 4-char reply is reversed and
            // converted, and ulGain changes only on success.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrSentData = null;
            char[] arychrRecvData = null;

            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // Modes 0 and 1 pass, and any other value gives ERROR_CN_PARAM_ERROR.
            if ((ulMode != 0) && (ulMode != 1))
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // 配列へ変換
            try
            {
                arychrSentData = new char[4];
                arychrRecvData = new char[4];
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);
            Array.Clear(arychrRecvData, 0, arychrRecvData.Length);

            // The mode is converted and reversed like every other 4-char number sent in this
            // class.
            arychrSentData = ChngType.LongToAryChar(ulMode);
            Array.Reverse(arychrSentData);

            // リトライ回数
            uiRetryCount = 0;

            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_GET_GAIN, arychrSentData, 4u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }


                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信、きちんと受け取れたかチェック
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 4u, ref ulReadSize);
                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            // A failed read leaves ulGain as the caller passed it.
            if (lRetVal == CommonInfo.HMS_SUCCESS)
            {
                Array.Reverse(arychrRecvData);
                ulGain = ChngType.AryCharToLong(arychrRecvData);
            }


            return lRetVal;
        }

        /// <summary>
        /// ゲインを設定する
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="ulMode"></param>
        /// <param name="ulGain"></param>
        /// <returns></returns>
        private Int64 SetGain(String strSerial, UInt64 ulMode, ref UInt64 ulGain)
        {
            // ulMode and ulGain must each be 0 or 1. They go out as 8 chars, mode at 0..3 and gain
            // at 4..7. ulGain is passed by ref but only read.
            Int64 lRetVal;
            int nDeviceNo = 0;
            bool bSentCheck;
            lRetVal = (Int64)eErrorNumber.ERROR_CN_FALSE;
            UInt32 uiRetryCount;
            UInt64 ulReadSize = 0;

            char[] arychrSentData = null;
            char[] arychrRecvData = null;
            char[] arychrMode = null;
            char[] arychrGain = null;
            // 配列番号へ変換
            if (ChangeSerialToDeviceNo(strSerial, ref nDeviceNo) == false)
            {
                // 存在しないデバイスシリアル
                return (Int64)eErrorNumber.ERROR_CN_NO_DEVICENAME;
            }

            if (m_bFirmUpdate)
            {
                // Deviceがファーム更新中ならError
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }
            if (m_aryCamDevice[nDeviceNo].m_bCaptureFlag)
            {
                // Deviceがキャプチャ中ならError
                return (Int64)eErrorNumber.ERROR_CN_DEVICE_CAPTURED;
            }

            // For example, mode 2 gives ERROR_CN_PARAM_ERROR before the gain is checked.
            if ((ulMode != 0) && (ulMode != 1))
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // Gain accepts only 0 or 1, so a gain of 2 is refused with ERROR_CN_PARAM_ERROR.
            if ((ulGain != 0) && (ulGain != 1))
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // 配列へ変換
            try
            {
                arychrSentData = new char[8];
                arychrMode = new char[4];
                arychrGain = new char[4];
            }
            catch (Exception)
            {
                return (Int64)eErrorNumber.ERROR_CN_FALSE;
            }

            // 一時バッファをクリアする
            Array.Clear(arychrSentData, 0, arychrSentData.Length);
            Array.Clear(arychrMode, 0, arychrMode.Length);
            Array.Clear(arychrGain, 0, arychrGain.Length);

            // Each 4-char half is converted and reversed on its own before assembly.
            arychrMode = ChngType.LongToAryChar(ulMode);
            Array.Reverse(arychrMode);

            arychrGain = ChngType.LongToAryChar(ulGain);
            Array.Reverse(arychrGain);

            // Mode goes in the first half and gain in the second, the order in which SendRequest
            // sends the 8 chars.
            Array.Copy(arychrMode, 0, arychrSentData, 0, 4);
            Array.Copy(arychrGain, 0, arychrSentData, 4, 4);

            // リトライ回数
            uiRetryCount = 0;

            do
            {
                //SENT コマンド
                bSentCheck = m_aryCamDevice[nDeviceNo].SendRequest((uint)E_COMMAND_LIST.COM_SET_GAIN, arychrSentData, 8u);

                if (bSentCheck)
                {
                    lRetVal = (Int64)eCommState.SEND_SUCCESS;
                }
                else
                {
                    lRetVal = (Int64)eCommState.SEND_ERROR;
                }

                if (lRetVal != (Int64)eCommState.SEND_SUCCESS)
                {
                    break;
                }


                // RESPONSE受信
                lRetVal = m_aryCamDevice[nDeviceNo].RecvResponse(ref arychrRecvData, 0u, ref ulReadSize);

                if (lRetVal != (Int64)eCommState.RECV_RETRY)
                {
                    break;
                }

                uiRetryCount++;

            // リトライ回数 >= 現在のリトライ回数　ならば
            } while (m_ulRetryCount >= uiRetryCount);

            // エラーコード取得
            lRetVal = m_aryCamDevice[nDeviceNo].GetErrorCode(lRetVal);

            return lRetVal;
        }


        /// <summary>
        /// リトライ回数を設定する
        /// </summary>
        /// <param name="ulRetryCount"></param>
        /// <param name="strCheck"></param>
        /// <returns></returns>
        private Int64 SetRetryCount(UInt64 ulRetryCount, string strCheck)
        {
            // Needs the exact check string. There is no serial lookup, so this works even before
            // HMS_initialize.
            if (String.Compare(strCheck, "cynenor", false) != 0)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // Counts 0..10 pass. For example, 10 allows 11 attempts per command and 0 a single
            // attempt.
            if (ulRetryCount > 10)
            {
                return (Int64)eErrorNumber.ERROR_CN_PARAM_ERROR;
            }

            // Every device on this instance uses the new count, including the firmware status
            // polling.
            m_ulRetryCount = ulRetryCount;

            return CommonInfo.HMS_SUCCESS;
        }
    }
}
