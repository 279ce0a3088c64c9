/*
 * Shows the six conversion coefficients in editable text boxes. The caller must call Initialize
 * with the device link and the starting values before showing the dialog. The read button replaces
 * both the boxes and the stored copy with values from the device; on failure it keeps the current
 * values. OK parses every box and only then replaces the stored array, so GetCoeff returns either
 * the initial values, the last device read, or the accepted edits.
 */
using System;
using System.Windows.Forms;

namespace VelviRa
{
    /// <summary>
    /// Shows the six wavelength conversion coefficients (A0, B1..B5) for confirmation; they can
    /// be edited or read again from the device's EEPROM. OK hands back the values shown.
    /// </summary>
    public class CalibCoeffDlg : Form
    {
        protected CommUSB m_pCommUSB = null;
        /// <summary>
        /// Kept in step with the boxes by SetCoeff. btnOK_Click replaces it only when every box
        /// parses.
        /// </summary>
        private double[] m_arydblCoeff = new double[VelviRaDef.D_CALIBRATION_SIZE];
        protected TextBox[] m_aryedtCoeff = new TextBox[VelviRaDef.D_CALIBRATION_SIZE];
        private Button btnEEPROMRead;

        public CalibCoeffDlg()
        {
            string[] arystrKey = { VelviRaDef.D_CALIB_COEFFICIENT_A0, VelviRaDef.D_CALIB_COEFFICIENT_B1,
                                   VelviRaDef.D_CALIB_COEFFICIENT_B2, VelviRaDef.D_CALIB_COEFFICIENT_B3,
                                   VelviRaDef.D_CALIB_COEFFICIENT_B4, VelviRaDef.D_CALIB_COEFFICIENT_B5 };
            // The row count includes one extra row for the read button below the six coefficient
            // rows.
            DialogLayout.SetFrame(this, "Calibration coefficients", 320, VelviRaDef.D_CALIBRATION_SIZE + 1);
            for (int i = 0; i < VelviRaDef.D_CALIBRATION_SIZE; i++)
            {
                m_aryedtCoeff[i] = new TextBox();
                // arystrKey lists the coefficients in A0, B1..B5 order, so index i maps to the
                // same coefficient in the array and in the box.
                m_aryedtCoeff[i].Name = "edt" + arystrKey[i];
                DialogLayout.AddRow(this, i, arystrKey[i], m_aryedtCoeff[i], 40);
            }
            btnEEPROMRead = new Button();
            btnEEPROMRead.Text = "Read from EEPROM";
            btnEEPROMRead.Width = 140;
            btnEEPROMRead.Click += new EventHandler(this.btnEEPROMRead_Click);
            DialogLayout.AddRow(this, VelviRaDef.D_CALIBRATION_SIZE, "", btnEEPROMRead, 40);
            DialogLayout.AddButtons(this, new EventHandler(this.btnOK_Click));
        }

        public void Initialize(ref CommUSB pCommUSB, double[] arydblCoeff)
        {
            m_pCommUSB = pCommUSB;
            SetCoeff(arydblCoeff);
        }

        /// <summary>
        /// The coefficients accepted with OK (a new array).
        /// </summary>
        public double[] GetCoeff()
        {
            // The clone means callers cannot change the dialog's stored values through the
            // returned array.
            return (double[])m_arydblCoeff.Clone();
        }

        private void SetCoeff(double[] arydblCoeff)
        {
            // arydblCoeff must have at least D_CALIBRATION_SIZE elements.
            for (int i = 0; i < VelviRaDef.D_CALIBRATION_SIZE; i++)
            {
                m_arydblCoeff[i] = arydblCoeff[i];
                m_aryedtCoeff[i].Text = Utility.ParseCoeffDoubleToString(arydblCoeff[i]);
            }
        }

        private void btnEEPROMRead_Click(object sender, EventArgs e)
        {
            double[] arydblCoeff = new double[VelviRaDef.D_CALIBRATION_SIZE];
            // Needs m_pCommUSB, which is set only by Initialize.
            long lRet = m_pCommUSB.GetCalibrationCoefficient(ref arydblCoeff);
            if (lRet != 0)
            {
                MessageBox.Show(Utility.GetErrorMSG((int)lRet), VelviRaDef.D_APP_NAME);
                return;
            }
            SetCoeff(arydblCoeff);
        }

        /// <summary>
        /// Every box must hold a number; otherwise the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Values are parsed into a new array first, so a bad box part way through leaves
            // m_arydblCoeff as it was.
            double[] arydblCoeff = new double[VelviRaDef.D_CALIBRATION_SIZE];
            for (int i = 0; i < VelviRaDef.D_CALIBRATION_SIZE; i++)
            {
                // double.TryParse uses the current culture's number format. An empty box fails to
                // parse.
                if (!double.TryParse(m_aryedtCoeff[i].Text, out arydblCoeff[i]))
                {
                    MessageBox.Show("Enter a number for each coefficient.", VelviRaDef.D_APP_NAME);
                    m_aryedtCoeff[i].Focus();
                    return;
                }
            }
            m_arydblCoeff = arydblCoeff;
            this.DialogResult = DialogResult.OK;
        }
    }
}
