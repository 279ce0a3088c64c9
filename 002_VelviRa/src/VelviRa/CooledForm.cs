/*
 * A fixed-size waiting window with only a message and no title-bar close button. Whoever shows it
 * must also close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VelviRa
{
    /// <summary>
    /// Waiting window shown while a cooled sensor reaches its temperature.
    /// </summary>
    public class CooledForm : Form
    {
        private Label lblMessage;

        public CooledForm()
        {
            this.Text = VelviRaDef.D_APP_NAME;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(260, 60);
            lblMessage = new Label();
            lblMessage.Text = "Cooling the sensor. Please wait...";
            lblMessage.Location = new Point(12, 20);
            lblMessage.AutoSize = true;
            this.Controls.Add(lblMessage);
        }
    }
}
