/*
 * Holds the per-window state in one object: image, EEPROM and parameter data, graph and
 * calculation settings, the application calibration coefficients, an index, a display flag and the
 * data type. Every setter replaces the stored reference. Every getter returns that same instance
 * without copying it, unlike CalibCoeffDlg.GetCoeff. A new instance starts with empty objects,
 * D_CALIBRATION_SIZE zero coefficients, index 0, the display flag false and DataType.NONE.
 */
namespace VelviRa
{
    /// <summary>
    /// Holds everything one device window works on. The getters return the stored instances, so
    /// changes made through them are seen by every holder.
    /// </summary>
    public class DataManager
    {
        private ImageData m_pImageData;
        private EEPROMData m_pEEPROMData;
        private ParameterData m_pParameterData;
        private GraphSetting m_pGraphSetting;
        private CalcSetting m_pCalcSetting;
        /// <summary>
        /// Zero-filled until SetAppCalibCoeff is called.
        /// </summary>
        private double[] m_arydblAppCalibCoeff;
        private int m_nIndex;
        private bool m_bDispWaveLength;
        private DataType m_eDataType;

        public DataManager()
        {
            m_pImageData = new ImageData();
            m_pEEPROMData = new EEPROMData();
            m_pParameterData = new ParameterData();
            m_pGraphSetting = new GraphSetting();
            m_pCalcSetting = new CalcSetting();
            m_arydblAppCalibCoeff = new double[VelviRaDef.D_CALIBRATION_SIZE];
            m_nIndex = 0;
            m_bDispWaveLength = false;
            m_eDataType = DataType.NONE;
        }

        public ImageData GetImageData() { return m_pImageData; }
        public void SetImageData(ImageData pImageData) { m_pImageData = pImageData; }

        public EEPROMData GetEEPROMData() { return m_pEEPROMData; }
        public void SetEEPROMData(EEPROMData pEEPROMData) { m_pEEPROMData = pEEPROMData; }

        public ParameterData GetParameterData() { return m_pParameterData; }
        public void SetParameterData(ParameterData pParameterData) { m_pParameterData = pParameterData; }

        public GraphSetting GetGraphSetting() { return m_pGraphSetting; }
        public void SetGraphSetting(GraphSetting pGraphSetting) { m_pGraphSetting = pGraphSetting; }

        public CalcSetting GetCalcSetting() { return m_pCalcSetting; }
        public void SetCalcSetting(CalcSetting pCalcSetting) { m_pCalcSetting = pCalcSetting; }

        public double[] GetAppCalibCoeff() { return m_arydblAppCalibCoeff; }
        /// <summary>
        /// Keeps the array passed in, so later changes the caller makes to it are seen here too.
        /// </summary>
        public void SetAppCalibCoeff(double[] arydblCoeff) { m_arydblAppCalibCoeff = arydblCoeff; }

        public int GetIndex() { return m_nIndex; }
        public void SetIndex(int nIndex) { m_nIndex = nIndex; }

        public bool GetIsDispWaveLength() { return m_bDispWaveLength; }
        public void SetIsDispWaveLength(bool bDispWaveLength) { m_bDispWaveLength = bDispWaveLength; }

        public DataType GetDataType() { return m_eDataType; }
        public void SetDataType(DataType eDataType) { m_eDataType = eDataType; }
    }
}
