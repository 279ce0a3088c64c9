using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VelviRa;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs VelviRa's windows on the stand-in: the main window as Program starts it, modal
    /// dialogs answered from a UI timer, and private handlers driven as the menus do.
    /// </summary>
    public abstract class VelviRaTest : StandInTest
    {
        protected MainForm m_pMainForm;

        /// <summary>
        /// The main window after its Load: the device is open and the device window shown.
        /// </summary>
        protected ChildForm StartMainForm()
        {
            double[] arydblCoeff = new double[6];
            CommUSB pCommUSB = new CommUSB();
            Assert.True(pCommUSB.Initialize() && pCommUSB.GetDeviceList() && pCommUSB.OpenDevice());
            Assert.Equal(0, pCommUSB.GetCalibrationCoefficient(ref arydblCoeff));
            pCommUSB.CloseDevice();
            pCommUSB.Uninitialize();

            m_pMainForm = new MainForm(arydblCoeff);
            m_pMainForm.Show();
            Application.DoEvents();
            ChildForm pChild = Field<ChildForm>(m_pMainForm, "m_pChildForm");
            Assert.NotNull(pChild);
            return pChild;
        }

        public override void Dispose()
        {
            if (m_pMainForm != null && !m_pMainForm.IsDisposed)
            {
                ChildForm pChild = Field<ChildForm>(m_pMainForm, "m_pChildForm");
                if (pChild != null && !pChild.IsDisposed)
                {
                    pChild.StopMeasure();
                    WaitMeasureEnd(pChild);
                    pChild.SetRemoveEndFlag();
                }
                m_pMainForm.Close();
                m_pMainForm.Dispose();
            }
            Pump();
            base.Dispose();
        }

        /// <summary>
        /// Closes the main window and handles what that posts, which would otherwise end the
        /// next modal dialog at once.
        /// </summary>
        protected void CloseMainForm()
        {
            m_pMainForm.Close();
            Pump();
        }

        private static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        protected static T Field<T>(object obj, string strName)
        {
            return (T)obj.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        /// <summary>
        /// Calls a handler as its menu item or button does.
        /// </summary>
        protected static object Call(object obj, string strMethod, params object[] aryArgs)
        {
            MethodInfo method = obj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == strMethod && m.GetParameters().Length == aryArgs.Length);
            return method.Invoke(obj, aryArgs);
        }

        protected static void Click(object obj, string strHandler)
        {
            Call(obj, strHandler, null, EventArgs.Empty);
        }

        protected static void PumpUntil(Func<bool> condition, int nTimeout)
        {
            DateTime dtEnd = DateTime.Now.AddMilliseconds(nTimeout);
            while (!condition() && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(condition(), "timed out");
        }

        /// <summary>
        /// When the next visible dialog of type T (that filter accepts) opens, runs act on it, which
        /// sets its controls and closes it. The returned function tells whether it was seen.
        /// </summary>
        protected static Func<bool> AnswerDialog<T>(Action<T> act, Func<T, bool> filter = null) where T : Form
        {
            bool bSeen = false;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (filter == null || filter(f)));
                if (dlg != null)
                {
                    timer.Stop();
                    bSeen = true;
                    act(dlg);
                }
            };
            timer.Start();
            return () => bSeen;
        }

        /// <summary>
        /// Closes the next message box and hands back its text.
        /// </summary>
        protected static Func<string> AnswerMessageBox()
        {
            string strText = null;
            AnswerDialog<Form>(f => { strText = Field<string>(f, "msgbox_text"); f.Close(); },
                               f => f.GetType().Name == "MessageBoxForm");
            return () => strText;
        }

        /// <summary>
        /// Answers the next open or save file dialog with strFile.
        /// </summary>
        protected static Func<bool> AnswerFileDialog(string strFile)
        {
            return AnswerDialog<Form>(f =>
            {
                FileDialog dlg = Field<FileDialog>(f, "owner");
                FieldIn<ComboBox>(dlg, "fileNameComboBox").Text = strFile;
                FieldIn<Button>(dlg, "openSaveButton").PerformClick();
            }, f => f.GetType().Name == "DialogForm");
        }

        private static T FieldIn<T>(FileDialog dlg, string strName)
        {
            return (T)typeof(FileDialog).GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);
        }

        /// <summary>
        /// Presses OK as the mouse does: the press captures the mouse and the release clicks.
        /// </summary>
        protected static void ClickOK(Form dlg)
        {
            Button btnOK = dlg.Controls.OfType<Button>().First(b => b.Name == "btnOK");
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, btnOK.Width / 2, btnOK.Height / 2, 0);
            Call(btnOK, "OnMouseDown", e);
            btnOK.Capture = true;
            Call(btnOK, "OnMouseUp", e);
        }

        /// <summary>
        /// Runs one measurement of type from its menu item and waits for its end.
        /// </summary>
        protected void Measure(ChildForm pChild, string strMenuHandler)
        {
            Click(m_pMainForm, strMenuHandler);
            Assert.True(pChild.IsMeasure());
            WaitMeasureEnd(pChild);
        }

        /// <summary>
        /// Waits until the measurement has ended and its end notice (menus, then the
        /// self-closing message) has been handled.
        /// </summary>
        protected void WaitMeasureEnd(ChildForm pChild)
        {
            PumpUntil(() => !pChild.IsMeasure() && Field<ToolStripMenuItem>(m_pMainForm, "MenuItemMonitor").Enabled, 20000);
        }
    }
}
