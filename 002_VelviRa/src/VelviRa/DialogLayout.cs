using System.Drawing;
using System.Windows.Forms;

namespace VelviRa
{
    /// <summary>
    /// Layout shared by the small setting dialogs: a fixed dialog frame, labelled rows and the
    /// OK/Cancel buttons.
    /// </summary>
    internal static class DialogLayout
    {
        public const int D_ROW_HEIGHT = 28;

        public static void SetFrame(Form form, string strTitle, int nWidth, int nRows)
        {
            form.Text = strTitle;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ClientSize = new Size(nWidth, 20 + D_ROW_HEIGHT * nRows + 44);
        }

        /// <summary>
        /// Puts a caption and its control on row nRow of parent.
        /// </summary>
        public static void AddRow(Control parent, int nRow, string strCaption, Control control, int nLabelWidth)
        {
            Label label = new Label();
            label.Text = strCaption;
            label.Location = new Point(12, 15 + D_ROW_HEIGHT * nRow);
            label.Size = new Size(nLabelWidth, 20);
            control.Location = new Point(16 + nLabelWidth, 12 + D_ROW_HEIGHT * nRow);
            if (control is TextBox || control is ComboBox || control is Label)
            {
                control.Width = parent.ClientSize.Width - control.Left - 12;
            }
            parent.Controls.Add(label);
            parent.Controls.Add(control);
        }

        /// <summary>
        /// Adds OK and Cancel at the bottom right. An OK button with a handler carries no
        /// DialogResult: the dialog closes only when the handler sets DialogResult to OK.
        /// </summary>
        public static Button AddButtons(Form form, System.EventHandler okHandler)
        {
            Button btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Location = new Point(form.ClientSize.Width - 172, form.ClientSize.Height - 36);
            if (okHandler != null)
            {
                btnOK.Click += okHandler;
            }
            else
            {
                btnOK.DialogResult = DialogResult.OK;
            }
            Button btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(form.ClientSize.Width - 88, form.ClientSize.Height - 36);
            btnCancel.DialogResult = DialogResult.Cancel;
            form.Controls.Add(btnOK);
            form.Controls.Add(btnCancel);
            form.AcceptButton = btnOK;
            form.CancelButton = btnCancel;
            return btnOK;
        }
    }
}
