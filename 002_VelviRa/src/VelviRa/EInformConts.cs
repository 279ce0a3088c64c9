namespace VelviRa
{
    public enum DataType
    {
        MONITOR = 0,    //계측모드
        MEASURE,        //측정모드
        DARK,           //다크
        REFERENCE,      //기준광
        /// <summary>
        /// Marks no valid acquisition mode.
        /// </summary>
        NONE            //무효
    };

    public delegate void InformError(ushort usErrorCode);
    public delegate void InformMeasureData(uint unScanCount);
    public delegate void InformMeasureEnd();
    /// <summary>
    /// Windows message number compared against incoming messages to detect device plug or unplug.
    /// </summary>
    public enum WM : uint
    {
        WM_DEVICECHANGE = 537,
    }
}

namespace VelviRa
{
    /// <summary>
    /// Graph lines, in the order they are created; index into GraphSetting.m_aryLineData.
    /// </summary>
    public enum LineDataType
    {
        MEASURE = 0,
        REFERENCE = 1,
        GAUSS = 2,
    }

    /// <summary>
    /// Menu states handed to MainForm.ChangeEnableMenu (VelviRaDef.D_MENU_STATE_*).
    /// </summary>
    public enum MenuStatus
    {
        MENU_ALL_UNMEASURE = VelviRaDef.D_MENU_STATE_OPENED,
        MENU_MEASURING = VelviRaDef.D_MENU_STATE_MESURE,
        MENU_MEASURE_END = VelviRaDef.D_MENU_STATE_SAVEDATA,
    }

    /// <summary>
    /// Sensor gain as sent to the device.
    /// </summary>
    public enum Gain
    {
        LOW = VelviRaDef.D_GAIN_VALUE_LOW,
        HIGH = VelviRaDef.D_GAIN_VALUE_HIGH,
    }
}
