/*
 * Edits scan count, average count, integration time and gain. Initialize fills the controls and
 * also copies the values into m_pParameterData, so GetDlgValue returns the starting values unless
 * OK succeeds. On OK, each number is checked against its VelviRaDef range in order, stopping at
 * the first bad box. Next the gain is sent to the device. Only after both succeed are the stored
 * values replaced and the dialog closed with OK. The integration time is only stored here, not
 * sent.
 */
using System;
using System.Windows.Forms;
using VelviRa.Properties;

namespace VelviRa
{
    /// <summary>
    /// Edits the measurement parameters within the VelviRaDef limits. OK sends the gain to the
    /// device; the integration time goes with the next acquisition.
    /// </summary>
    public class ParameterDlg : Form
    {
        private CommUSB m_pCommUSB;
        /// <summary>
        /// Replaced with a new instance on a successful OK, so an object obtained from an earlier
        /// GetDlgValue call is not changed afterwards.
        /// </summary>
        private ParameterData m_pParameterData = new ParameterData();

        private CNumericEdit edtScanCount;
        private CNumericEdit edtAverageCount;
        private CNumericEdit edtIntegrationTime;
        private ComboBox cmbGain;

        public ParameterDlg(ref CommUSB pCommUSB, int nIndex)
        {
            // One device per window: the index is always that of the device CommUSB holds.
            m_pCommUSB = pCommUSB;

            DialogLayout.SetFrame(this, "Parameters", 320, 4);
            edtScanCount = new CNumericEdit();
            edtAverageCount = new CNumericEdit();
            edtIntegrationTime = new CNumericEdit();
            cmbGain = new ComboBox();
            cmbGain.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbGain.Items.AddRange(new object[] { Resources.STR_GAIN_LOW, Resources.STR_GAIN_HIGH });
            DialogLayout.AddRow(this, 0, string.Format("Scan count ({0}-{1})", VelviRaDef.D_MIN_SCAN_COUNT, VelviRaDef.D_MAX_SCAN_COUNT), edtScanCount, 170);
            DialogLayout.AddRow(this, 1, string.Format("Average count ({0}-{1})", VelviRaDef.D_MIN_AVERAGE_COUNT, VelviRaDef.D_MAX_AVERAGE_COUNT), edtAverageCount, 170);
            DialogLayout.AddRow(this, 2, string.Format("Integration time ({0}-{1})", VelviRaDef.D_MIN_INTEG_TIME, VelviRaDef.D_MAX_INTEG_TIME), edtIntegrationTime, 170);
            DialogLayout.AddRow(this, 3, "Gain", cmbGain, 170);
            DialogLayout.AddButtons(this, new EventHandler(this.btnOK_Click));
        }

        public void Initialize(ParameterData pParameterData)
        {
            edtScanCount.Text = pParameterData.m_unScanCount.ToString();
            edtAverageCount.Text = pParameterData.m_unAverageCount.ToString();
            edtIntegrationTime.Text = pParameterData.m_ulIntegrationTime.ToString();
            // Any gain other than D_GAIN_VALUE_HIGH is shown as low.
            cmbGain.SelectedIndex = (pParameterData.m_ulGain == VelviRaDef.D_GAIN_VALUE_HIGH) ? VelviRaDef.D_GAIN_INDEX_HIGH : VelviRaDef.D_GAIN_INDEX_LOW;
            m_pParameterData.m_unScanCount = pParameterData.m_unScanCount;
            m_pParameterData.m_unAverageCount = pParameterData.m_unAverageCount;
            m_pParameterData.m_ulIntegrationTime = pParameterData.m_ulIntegrationTime;
            m_pParameterData.m_ulGain = pParameterData.m_ulGain;
        }

        /// <summary>
        /// The values accepted with OK.
        /// </summary>
        public ParameterData GetDlgValue()
        {
            return m_pParameterData;
        }

        private static bool CheckValue(CNumericEdit edt, uint unMin, uint unMax, string strName, out uint unValue)
        {
            // uint.TryParse rejects empty text, signs, non-digits and values above uint.MaxValue.
            // The range check then applies unMin and unMax, both inclusive. On failure the box
            // gets focus, so the user is taken to the first bad value.
            if (!uint.TryParse(edt.Text, out unValue) || unValue < unMin || unMax < unValue)
            {
                MessageBox.Show(string.Format("{0} must be between {1} and {2}.", strName, unMin, unMax), VelviRaDef.D_APP_NAME);
                edt.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// A value outside its limits or an empty box keeps the dialog open; so does a gain the
        /// device refuses.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            uint unScanCount, unAverageCount, unIntegrationTime;
            // The || chain stops at the first failing box, so only one message is shown.
            if (!CheckValue(edtScanCount, VelviRaDef.D_MIN_SCAN_COUNT, VelviRaDef.D_MAX_SCAN_COUNT, "Scan count", out unScanCount) ||
                !CheckValue(edtAverageCount, VelviRaDef.D_MIN_AVERAGE_COUNT, VelviRaDef.D_MAX_AVERAGE_COUNT, "Average count", out unAverageCount) ||
                !CheckValue(edtIntegrationTime, VelviRaDef.D_MIN_INTEG_TIME, VelviRaDef.D_MAX_INTEG_TIME, "Integration time", out unIntegrationTime))
            {
                return;
            }
            // The device value is chosen from the combo index, the reverse of the mapping in
            // Initialize.
            ulong ulGain = (cmbGain.SelectedIndex == VelviRaDef.D_GAIN_INDEX_HIGH) ? VelviRaDef.D_GAIN_VALUE_HIGH : VelviRaDef.D_GAIN_VALUE_LOW;
            // The gain goes to the device before the values are stored. If the device refuses it,
            // the dialog stays open and m_pParameterData keeps its previous values.
            long lRet = m_pCommUSB.SetGain(ulGain);
            if (lRet != 0)
            {
                MessageBox.Show(Utility.GetErrorMSG((int)lRet), VelviRaDef.D_APP_NAME);
                return;
            }
            m_pParameterData = new ParameterData();
            m_pParameterData.m_unScanCount = unScanCount;
            m_pParameterData.m_unAverageCount = unAverageCount;
            // The uint integration time widens to the ulong field without loss.
            m_pParameterData.m_ulIntegrationTime = unIntegrationTime;
            m_pParameterData.m_ulGain = ulGain;
            this.DialogResult = DialogResult.OK;
        }
    }
}
