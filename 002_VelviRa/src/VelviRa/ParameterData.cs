namespace VelviRa
{
    /// <summary>
    /// Measurement parameters: scan count, averaging count, integration time and gain.
    /// </summary>
    public class ParameterData
    {
        public ParameterData()
        {
            m_unScanCount = VelviRaDef.D_DEF_SCAN_COUNT;
            m_unAverageCount = VelviRaDef.D_MIN_AVERAGE_COUNT;
            m_ulIntegrationTime = VelviRaDef.D_MIN_INTEG_TIME;
            m_ulGain = VelviRaDef.D_GAIN_VALUE_LOW;
        }

        public uint m_unScanCount;
        public uint m_unAverageCount;
        public ulong m_ulIntegrationTime;
        public ulong m_ulGain;
    }
}
