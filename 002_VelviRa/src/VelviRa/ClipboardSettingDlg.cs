/*
 * Lets the user pick the text delimiter from a fixed list. The combo items and s_arystrDelimiter
 * share one index, so the selected index converts directly into the delimiter string.
 * GetCommonData returns a new CommonData that copies the other two settings and takes the chosen
 * delimiter.
 */
using System.Windows.Forms;

namespace VelviRa
{
    /// <summary>
    /// Chooses the delimiter used when data is copied as text.
    /// </summary>
    public class ClipboardSettingDlg : Form
    {
        // In D_DELIMITERINDEX_* order
        private static readonly string[] s_arystrDelimiter = { VelviRaDef.D_DELIMITER_COMMA, VelviRaDef.D_DELIMITER_TAB,
            VelviRaDef.D_DELIMITER_SPACE, VelviRaDef.D_DELIMITER_COLON, VelviRaDef.D_DELIMITER_SEMICOLON };
        private CommonData m_pCommonData;
        private ComboBox cmbDelimiter;

        public ClipboardSettingDlg(CommonData pCommonData)
        {
            m_pCommonData = pCommonData;
            DialogLayout.SetFrame(this, "Clipboard settings", 280, 1);
            cmbDelimiter = new ComboBox();
            cmbDelimiter.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDelimiter.Items.AddRange(new object[] { "Comma", "Tab", "Space", "Colon", "Semicolon" });
            // A stored delimiter that is not in the list gives IndexOf -1, which Max turns into 0,
            // so the combo shows Comma.
            cmbDelimiter.SelectedIndex = System.Math.Max(0, System.Array.IndexOf(s_arystrDelimiter, pCommonData.m_strDelimiter));
            DialogLayout.AddRow(this, 0, "Delimiter", cmbDelimiter, 80);
            DialogLayout.AddButtons(this, null);
        }

        public CommonData GetCommonData()
        {
            CommonData pCommonData = new CommonData();
            pCommonData.m_bDisablePowerSave = m_pCommonData.m_bDisablePowerSave;
            pCommonData.m_bSaveWaveLength = m_pCommonData.m_bSaveWaveLength;
            pCommonData.m_strDelimiter = s_arystrDelimiter[cmbDelimiter.SelectedIndex];
            return pCommonData;
        }
    }
}
