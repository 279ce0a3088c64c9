using System;
using System.Windows.Forms;

namespace VelviRa
{
    /// <summary>
    /// Chooses the calculations applied to the displayed data: dark subtraction, reference
    /// display, ratio to the reference and the Gaussian fit.
    /// </summary>
    public class CalcSettingDlg : Form
    {
        private CheckBox chkDarkSub;
        private CheckBox chkDispRefData;
        private CheckBox chkRatioRefData;
        private CheckBox chkDispGaussFitData;

        public CalcSettingDlg()
        {
            DialogLayout.SetFrame(this, "Calculation settings", 300, 4);
            chkDarkSub = new CheckBox();
            chkDispRefData = new CheckBox();
            chkRatioRefData = new CheckBox();
            chkDispGaussFitData = new CheckBox();
            DialogLayout.AddRow(this, 0, "Dark subtraction", chkDarkSub, 200);
            DialogLayout.AddRow(this, 1, "Display reference data", chkDispRefData, 200);
            DialogLayout.AddRow(this, 2, "Ratio to reference [%]", chkRatioRefData, 200);
            DialogLayout.AddRow(this, 3, "Gaussian fit", chkDispGaussFitData, 200);
            chkDispRefData.CheckedChanged += new EventHandler(this.chkDispRefData_CheckedChanged);
            DialogLayout.AddButtons(this, null);
        }

        public void Initialize(CalcSetting pCalcSetting)
        {
            chkDarkSub.Checked = pCalcSetting.m_bDarkSub;
            chkDispRefData.Checked = pCalcSetting.m_bDispRefData;
            chkRatioRefData.Checked = pCalcSetting.m_bRatioRefData;
            chkDispGaussFitData.Checked = pCalcSetting.m_bDispGaussFitData;
        }

        /// <summary>
        /// Dark subtraction needs dark data, the reference settings need reference data and the
        /// fit needs measured data; a setting that cannot apply is cleared.
        /// </summary>
        public void SetControlState(bool bDark, bool bRef, bool bMes)
        {
            Enable(chkDarkSub, bDark);
            Enable(chkDispRefData, bRef);
            Enable(chkRatioRefData, bRef && chkDispRefData.Checked);
            Enable(chkDispGaussFitData, bMes);
        }

        public CalcSetting GetCalcSetting()
        {
            CalcSetting pCalcSetting = new CalcSetting();
            pCalcSetting.m_bDarkSub = chkDarkSub.Checked;
            pCalcSetting.m_bDispRefData = chkDispRefData.Checked;
            pCalcSetting.m_bRatioRefData = chkRatioRefData.Checked;
            pCalcSetting.m_bDispGaussFitData = chkDispGaussFitData.Checked;
            return pCalcSetting;
        }

        private static void Enable(CheckBox chk, bool bEnable)
        {
            chk.Enabled = bEnable;
            if (!bEnable)
            {
                chk.Checked = false;
            }
        }

        /// <summary>
        /// The ratio is shown on the reference display, so it follows that setting.
        /// </summary>
        private void chkDispRefData_CheckedChanged(object sender, EventArgs e)
        {
            Enable(chkRatioRefData, chkDispRefData.Enabled && chkDispRefData.Checked);
        }
    }
}
