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
