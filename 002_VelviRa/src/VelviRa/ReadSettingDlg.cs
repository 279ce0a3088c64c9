/*
 * A form with three radio buttons for measurement, dark and reference data plus a note that the
 * chosen type is replaced; callers may retitle it with SetTitle and read the choice through
 * GetDataType once it closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VelviRa
{
    /// <summary>
    /// Chooses the data type a loaded file replaces.
    /// </summary>
    public class ReadSettingDlg : Form
    {
        private RadioButton rbtnMeasure;
        private RadioButton rbtnDark;
        private RadioButton rbtnReference;

        public ReadSettingDlg()
        {
            DialogLayout.SetFrame(this, VelviRaDef.D_APP_NAME, 300, 4);
            rbtnMeasure = new RadioButton();
            // Measurement is preselected, so GetDataType returns MEASURE unless the user picks
            // another option.
            rbtnMeasure.Checked = true;
            rbtnDark = new RadioButton();
            rbtnReference = new RadioButton();
            DialogLayout.AddRow(this, 0, "Measurement data", rbtnMeasure, 200);
            DialogLayout.AddRow(this, 1, "Dark data", rbtnDark, 200);
            DialogLayout.AddRow(this, 2, "Reference data", rbtnReference, 200);
            Label lblNote = new Label();
            lblNote.Text = "Data of the chosen type is replaced.";
            // The note sits below the three option rows, three row heights down from the top
            // margin.
            lblNote.Location = new Point(12, 15 + DialogLayout.D_ROW_HEIGHT * 3);
            lblNote.AutoSize = true;
            this.Controls.Add(lblNote);
            DialogLayout.AddButtons(this, null);
        }

        public void SetTitle(string strTitle)
        {
            this.Text = strTitle;
        }

        public DataType GetDataType()
        {
            // Dark is tested first, then Reference; with neither checked the result is MEASURE.
            if (rbtnDark.Checked)
            {
                return DataType.DARK;
            }
            return rbtnReference.Checked ? DataType.REFERENCE : DataType.MEASURE;
        }
    }
}
