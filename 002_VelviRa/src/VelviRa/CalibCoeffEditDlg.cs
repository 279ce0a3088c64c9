namespace VelviRa
{
    /// <summary>
    /// Edits the application's wavelength conversion coefficients; bEditable false shows them
    /// read-only.
    /// </summary>
    public class CalibCoeffEditDlg : CalibCoeffDlg
    {
        public void Initialize(ref CommUSB pCommUSB, double[] arydblCoeff, bool bEditable)
        {
            Initialize(ref pCommUSB, arydblCoeff);
            foreach (System.Windows.Forms.TextBox edt in m_aryedtCoeff)
            {
                edt.ReadOnly = !bEditable;
            }
        }
    }
}
