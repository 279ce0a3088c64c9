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
                    PumpUntil(() => !pChild.IsMeasure(), 10000);
                    pChild.SetRemoveEndFlag();
                }
                m_pMainForm.Close();
                m_pMainForm.Dispose();
            }
            base.Dispose();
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
        /// When the next modal dialog of type T opens, runs act on it (which sets its controls and
        /// closes it). Returns a flag that tells whether it was seen.
        /// </summary>
        protected static Func<bool> AnswerDialog<T>(Action<T> act) where T : Form
        {
            bool bSeen = false;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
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
    }
}
