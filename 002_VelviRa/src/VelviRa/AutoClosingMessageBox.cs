/*
 * Shows a small modal dialog with one message and an OK button, and closes it after the given time
 * unless the user presses OK or Enter first. Show builds the dialog, blocks in ShowDialog until
 * either path closes it, and then disposes it. The dialog's own timer is released in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelviRa
{
    /// <summary>
    /// A modal message box that closes itself after the given time.
    /// </summary>
    public class AutoClosingMessageBox : Form
    {
        private Label lblMessage;
        private Button btnOK;
        private Timer m_timerClose;

        private AutoClosingMessageBox(string strText, string strCaption, int nTimeout)
        {
            DialogLayout.SetFrame(this, strCaption, 300, 1);

            lblMessage = new Label();
            lblMessage.Text = strText;
            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(276, 36);
            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(113, 55);
            this.Controls.Add(lblMessage);
            this.Controls.Add(btnOK);
            this.AcceptButton = btnOK;

            m_timerClose = new Timer();
            // The timeout is in milliseconds. A zero or negative timeout becomes 1 ms, because
            // Timer.Interval does not accept values below 1.
            m_timerClose.Interval = Math.Max(1, nTimeout);
            // The timer is stopped before Close so that it cannot tick again while the form is
            // closing.
            m_timerClose.Tick += delegate { m_timerClose.Stop(); this.Close(); };
            m_timerClose.Start();
        }

        public static void Show(string strText, string strCaption, int nTimeout)
        {
            using (AutoClosingMessageBox dlg = new AutoClosingMessageBox(strText, strCaption, nTimeout))
            {
                dlg.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_timerClose.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
