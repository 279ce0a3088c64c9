/*
 * Holds settings shared across the program: the output delimiter, which starts as the comma from
 * VelviRaDef, plus the power-save and wavelength-save flags.
 */
namespace VelviRa
{
    public class CommonData
    {
        public CommonData()
        {
            // 区切り文字
            m_strDelimiter = VelviRaDef.D_DELIMITER_COMMA;
            // パワーセーブ制御は常に行わない
            m_bDisablePowerSave = true;
            // 波長保存は行わない
            m_bSaveWaveLength = false;
        }

        // 区切り文字
        public string m_strDelimiter;
        //PowerSaveを常に無効にするかどうか
        public bool m_bDisablePowerSave;
        //波長保存
        public bool m_bSaveWaveLength;
    }
}
