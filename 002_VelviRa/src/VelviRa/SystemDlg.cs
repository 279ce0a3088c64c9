/*
 * Lets the user choose whether power saving is disabled. The form starts from the given
 * CommonData, and GetDlgValue returns a new CommonData carrying the check box state.
 */
using System.Windows.Forms;

namespace VelviRa
{
    /// <summary>
    /// System settings: whether power saving is kept off while VelviRa runs.
    /// </summary>
    public class SystemDlg : Form
    {
        private CommonData m_pCommonData;
        private CheckBox chkDisablePowerSave;

        public SystemDlg(CommonData pCommonData)
        {
            m_pCommonData = pCommonData;
            DialogLayout.SetFrame(this, "System settings", 300, 1);
            chkDisablePowerSave = new CheckBox();
            chkDisablePowerSave.Checked = pCommonData.m_bDisablePowerSave;
            DialogLayout.AddRow(this, 0, "Disable power saving", chkDisablePowerSave, 200);
            DialogLayout.AddButtons(this, null);
        }

        public CommonData GetDlgValue()
        {
            // A fresh object is built, so this method leaves the instance passed to the
            // constructor unchanged. The delimiter and save-wavelength settings are copied from
            // that instance, and only the power-save flag comes from the dialog.
            CommonData pCommonData = new CommonData();
            pCommonData.m_strDelimiter = m_pCommonData.m_strDelimiter;
            pCommonData.m_bSaveWaveLength = m_pCommonData.m_bSaveWaveLength;
            pCommonData.m_bDisablePowerSave = chkDisablePowerSave.Checked;
            return pCommonData;
        }
    }
}
