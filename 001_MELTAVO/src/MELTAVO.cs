using System.Windows.Forms;

namespace MELTAVO
{
	/// <summary>
	/// Values are returned to callers as long error codes, so renumbering any of them changes the
	/// public result codes.
	/// </summary>
	public enum E_HMSErrCode : int
    {
		HMS_success = 0,
		HMS_unsuccess = 1,
		HMS_initialized = 2,
		HMS_existDevice = 3,
		HMS_nowCapturing = 4,
		HMS_invalidSerial = 5,
		HMS_opened = 6,
		HMS_notAccess = 7,
		HMS_invalidAddress = 8,
		HMS_invalidLength = 9,
		HMS_overArea = 10,
		HMS_invalidMode = 11,
		HMS_checkRemove = 12,
		HMS_invalidValue = 13,
		HMS_timeOutErr = 14,
	};

	/// <summary>
	/// Wire command numbers sent in the first header field; they start at 1 and rise by one in
	/// declaration order up to 0x13.
	/// </summary>
	internal enum E_COMMAND_LIST : int
	{
		COM_GET_SERIESE_INFO = 0x01,
		COM_SET_SERIESE_INFO,       //0x02

		COM_GET_DEVICE_INFO,        //0x03
		COM_SET_DEVICE_INFO,        //0x04

		COM_GET_CALIB_COEFFICIENT,  //0x05
		COM_SET_CALIB_COEFFICIENT,  //0x06

		COM_GET_E2PROM,             //0x07
		COM_SET_E2PROM,             //0x08

		COM_GET_LONG_EXPO_TIME,     //0x09
		COM_SET_LONG_EXPO_TIME,     //0x0A

		COM_GET_SENSOR_INFO,        //0x0B
		COM_SET_SENSOR_INFO,        //0x0C

		COM_GET_GAIN,               //0x0D
		COM_SET_GAIN,               //0x0E

		COM_GET_AD_TIMING,          //0x0F
		COM_SET_AD_TIMING,          //0x10

		COM_START_CAPTURE,          //0x11
		COM_GET_CAPTURE_STATUS,     //0x12

		COM_ABORT_CAPTURE,          //0x13
		COM_SENT_RW_SOFT_ST = 0x1000,
		COM_SENT_RW_SOFT_DA,        //0x1001
		COM_SENT_RW_SOFT_ED,        //0x1002
		COM_SENT_EXEDATA_ST,        //0x1003
		COM_SENT_EXEDATA_DA,        //0x1004
	};

	/// <summary>
	/// Raw status values in the reply header; GetErrorCode depends on this numbering.
	/// </summary>
	internal enum E_DEVICE_STS : int
	{
		COM_RESULT_FAILED = 0x00,
		COM_RESULT_SUCCESS,
		COM_RESULT_BUSY,
		COM_RESULT_DATA_MEASURE_CONTINUE,
		COM_RESULT_DATA_ACQUIRED,
		COM_RESULT_DATA_MEASURE_DISCONTINUE,
		COM_RESULT_BOOT_MODE,
		COM_RESULT_TIMEOUT,
	};
}

namespace MELTAVO
{
	/// <summary>
	/// Library result codes; the same code space as E_HMSErrCode, so each member takes the value
	/// of the E_HMSErrCode that means the same.
	/// </summary>
	internal enum eErrorNumber : int
	{
		ERROR_CN_FALSE = E_HMSErrCode.HMS_unsuccess,
		ERROR_CN_DEVICE_ALREADY_INIT = E_HMSErrCode.HMS_initialized,
		ERROR_CN_DEVICE_OPEN = E_HMSErrCode.HMS_existDevice,
		ERROR_CN_DEVICE_CAPTURED = E_HMSErrCode.HMS_nowCapturing,
		ERROR_CN_NO_DEVICENAME = E_HMSErrCode.HMS_invalidSerial,
		ERROR_CN_DEVICE_ALREADY_OPEN = E_HMSErrCode.HMS_opened,
		ERROR_CN_DEVICE_ALREADY_CLOSE = E_HMSErrCode.HMS_notAccess,
		ERROR_CN_ADDRESS_ERROR = E_HMSErrCode.HMS_invalidAddress,
		ERROR_CN_LENGTH_ERROR = E_HMSErrCode.HMS_invalidLength,
		ERROR_CN_ADDRESS_LENGTH_ERROR = E_HMSErrCode.HMS_overArea,
		ERROR_CN_FIRMUPDATE = E_HMSErrCode.HMS_invalidMode,
		ERROR_CN_COMFAIL_COMMAND = E_HMSErrCode.HMS_checkRemove,
		ERROR_CN_PARAM_ERROR = E_HMSErrCode.HMS_invalidValue,
	};

	/// <summary>
	/// Common values shared by the library.
	/// </summary>
	internal static class CommonInfo
	{
		public const long HMS_SUCCESS = 0;
	}
}
