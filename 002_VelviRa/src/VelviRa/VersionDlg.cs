/*
 * Shows the program title and two version strings in a three-row form. Initialize must fill the
 * version labels before the form is shown, because the constructor leaves them empty.
 */
using System.Windows.Forms;

namespace VelviRa
{
    /// <summary>
    /// Shows the program and device library versions.
    /// </summary>
    public class VersionDlg : Form
    {
        private Label lblModule;
        private Label lblDriver;

        public VersionDlg()
        {
            DialogLayout.SetFrame(this, "Version", 300, 3);
            Label lblName = new Label();
            lblName.Text = VelviRaDef.D_APL_TITLE;
            lblModule = new Label();
            lblDriver = new Label();
            DialogLayout.AddRow(this, 0, "Program", lblName, 110);
            DialogLayout.AddRow(this, 1, "Version", lblModule, 110);
            DialogLayout.AddRow(this, 2, "Library version", lblDriver, 110);
            Button btnOK = DialogLayout.AddButtons(this, null);
            // The button set as CancelButton is removed from the form and the returned button
            // takes its role, so Esc clicks the returned button.
            this.Controls.Remove((Control)this.CancelButton);
            this.CancelButton = btnOK;
        }

        public void Initialize(string strModule, string strDriver)
        {
            lblModule.Text = strModule;
            lblDriver.Text = strDriver;
        }
    }
}
