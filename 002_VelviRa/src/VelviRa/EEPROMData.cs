/*
 * Groups calibration coefficients, a pixel count and the MELTAVO device and series information
 * objects into one holder; the constructor gives every field a fresh value, so no field starts
 * null.
 */
using System;
using MELTAVO;

namespace VelviRa
{
    public class EEPROMData
    {
        #region コンストラクタ
        public EEPROMData()
        {
            // The length comes from D_CALIBRATION_SIZE (6), the same length Program uses for the
            // coefficients it reads from the device.
            m_arydblCalibValue = new double[VelviRaDef.D_CALIBRATION_SIZE];
            m_usPixelSize = 0;
            m_pDeviceInfo = new CDeviceInformation();
            m_pSeriesInfo = new CSeriesInformation();
        }
        #endregion

        #region デストラクタ
        ~EEPROMData()
        {
            m_pDeviceInfo = null;
            m_pSeriesInfo = null;
            m_arydblCalibValue = null; 
        }
        #endregion

        #region フィールド
        public double[] m_arydblCalibValue;
        public UInt16 m_usPixelSize;
        public CDeviceInformation m_pDeviceInfo;
        public CSeriesInformation m_pSeriesInfo;
        #endregion
    }
}
