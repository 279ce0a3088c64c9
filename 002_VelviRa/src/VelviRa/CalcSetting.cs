/*
 * Holds four public flags for calculation and display options; the constructor clears three of
 * them, and the Gauss-fit flag keeps the bool default of false.
 */
namespace VelviRa
{
    public class CalcSetting
    {
        public CalcSetting()
        {
            m_bDarkSub = false;
            m_bDispRefData = false;
            m_bRatioRefData = false;
        }

        public bool m_bDarkSub;
        public bool m_bDispGaussFitData;
        public bool m_bDispRefData;
        public bool m_bRatioRefData;

    }
}
