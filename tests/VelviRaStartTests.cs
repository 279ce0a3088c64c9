/*
 * Starts VelviRa the way a user would, by invoking its non-public Program.Main through reflection,
 * and answers each window it opens with callbacks registered beforehand. A full start goes from
 * the coefficient dialog to the main window. The tests check that the coefficient dialog refuses
 * bad input and check the initial device fields. They also check the message shown when no
 * spectrometer is found, either at start or after the coefficients were accepted. One test checks
 * that the pixel or wavelength save setting survives a restart through the ini file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VelviRa;
using Xunit;

namespace Tests
{
    public class VelviRaStartTests : VelviRaTest
    {
        /// <summary>
        /// Main is found by name with NonPublic binding; Invoke(null, null) passes no target
        /// because Main is static and no arguments because it takes none.
        /// </summary>
        private static void RunProgram()
        {
            typeof(MainForm).Assembly.GetType("VelviRa.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        [Fact]
        public void StartShowsTheCoefficientsThenTheDeviceWindow()
        {
            string strCoeff = null, strSerial = null, strTime = null, strRefused = null;
            bool bOpenAfterRefusal = false;
            // The callbacks only record into the locals above; the assertions run after RunProgram
            // returns.
            AnswerDialog<CalibCoeffDlg>(dlg =>
            {
                TextBox[] aryedtCoeff = Field<TextBox[]>(dlg, "m_aryedtCoeff");
                strCoeff = aryedtCoeff[1].Text;
                string strB2 = aryedtCoeff[2].Text;
                // A non-numeric coefficient must be refused with a message while the dialog stays
                // open. The original text is then restored so the second OK is accepted.
                aryedtCoeff[2].Text = "abc";
                Func<string> message = AnswerMessageBox();
                ClickOK(dlg);
                strRefused = message();
                bOpenAfterRefusal = Application.OpenForms.OfType<CalibCoeffDlg>().Contains(dlg);
                aryedtCoeff[2].Text = strB2;
                ClickOK(dlg);
            });
            AnswerDialog<MainForm>(main =>
            {
                ChildForm pChild = Field<ChildForm>(main, "m_pChildForm");
                strSerial = Field<TextBox>(pChild, "edtSerialNumber").Text;
                strTime = Field<TextBox>(pChild, "edtIntegrationTime").Text;
                Assert.True(Field<RadioButton>(pChild, "rbtnXWavelength").Checked);
                // device open, nothing measured: measuring is offered, saving is not
                Assert.True(Field<ToolStripMenuItem>(main, "MenuItemMonitor").Enabled);
                Assert.False(Field<ToolStripMenuItem>(main, "MenuItemTextDataSave").Enabled);
                pChild.SetRemoveEndFlag();
                main.Close();
            });
            // Runs the whole start sequence; the two callbacks above answer the coefficient dialog
            // and then the main window.
            RunProgram();
            Assert.Equal("Enter a number for each coefficient.", strRefused);
            Assert.True(bOpenAfterRefusal);
            // The second coefficient field shows its starting value in full double precision, and
            // the serial field begins with the device's serial number.
            Assert.Equal("1.7647058823529411", strCoeff);
            Assert.StartsWith("SI0000001", strSerial);
            Assert.Equal("100", strTime);
        }

        [Fact]
        public void StartWithoutSpectrometerSaysSo()
        {
            // With MELTAVO_STANDIN_DEVICES at 0 no spectrometer is found, so Main shows only this
            // message and returns without a main window.
            Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "0");
            Func<string> message = AnswerMessageBox();
            RunProgram();
            Assert.Equal("No spectrometer was found. Check the USB connection and start VelviRa again.", message());
            // Main returned without closing its single-instance mutex, as a process that ends
            // would; this test's thread still owns it and lets it go for the other tests.
            using (System.Threading.Mutex mutex = System.Threading.Mutex.OpenExisting(VelviRaDef.D_SPCEEVALUATION_MUTEX_NAME))
            {
                mutex.ReleaseMutex();
            }
        }

        [Fact]
        public void SpectrometerGoneBeforeTheMainWindowSaysSoAndCloses()
        {
            // unplugged while the coefficients were on screen
            Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "0");
            Func<string> message = AnswerMessageBox();
            // Builds the main form directly from six coefficients, which skips Main and the
            // coefficient dialog. Shown with no device present, the form must report the missing
            // spectrometer and dispose itself, which the wait checks.
            m_pMainForm = new MainForm(new double[] { 300, 1.75, 0, 0, 0, 0 });
            m_pMainForm.Show();
            PumpUntil(() => m_pMainForm.IsDisposed, 5000);
            Assert.Equal("No spectrometer was found. Check the USB connection and start VelviRa again.", message());
        }

        [Fact]
        public void SaveSettingIsKeptInTheIniFileForTheNextStart()
        {
            // The ini file sits in the per-user application data folder and is deleted at the end,
            // so other tests start without it.
            string strIni = Application.UserAppDataPath + "\\VelviRa.ini";
            ChildForm pChild = StartMainForm();
            // Switching to pixel saving before the close is what makes the close write
            // SaveSetting=Pixel.
            Field<CommonData>(m_pMainForm, "m_pCommonData").m_bSaveWaveLength = false;
            pChild.SetRemoveEndFlag();
            CloseMainForm();
            Assert.Contains("SaveSetting=Pixel", File.ReadAllText(strIni));

            // A fresh start reads the file back, so the setting is still false.
            StartMainForm();
            Assert.False(Field<CommonData>(m_pMainForm, "m_pCommonData").m_bSaveWaveLength);
            File.Delete(strIni);
        }
    }
}
