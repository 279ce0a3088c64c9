/*
 * Checks the main window's frame behaviour: the view-menu toggle for each bar, the system dialog's
 * power-saving switch, the version dialog and the closing sequence. Closing the child is refused
 * during a measurement. Once the measurement has stopped, closing offers to write the calibration
 * coefficients to a file and to the device, and the next start reads them back from the device.
 * Power events and the device check are invoked directly while MELTAVO_STANDIN_DEVICES is toggled.
 * They show that suspend ends measuring, a missing device closes the program and resume brings the
 * spectrometer back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using MELTAVO;
using VelviRa;
using Xunit;

namespace Tests
{
    public class VelviRaWindowTests : VelviRaTest
    {
        [Fact]
        public void ViewMenuHidesAndShowsTheBars()
        {
            StartMainForm();
            // Each row pairs a view-menu item with the bar it controls, and the handler name is
            // the item name plus _Click.
            string[,] aryBars = { { "MenuItemDispStatusBar", "statusMeasure" }, { "MenuItemDispMainToolBar", "toolStripMain" },
                { "MenuItemDispMasuerToolBar", "toolStripMeasure" }, { "MenuItemDispFuncToolBar", "toolStripFunction" },
                { "MenuItemDispGraphToolBar", "toolStripGraph" } };
            for (int i = 0; i < aryBars.GetLength(0); i++)
            {
                Control bar = Field<Control>(m_pMainForm, aryBars[i, 1]);
                // One click hides the bar and unchecks its item, and a second click shows the bar
                // again, so each bar ends visible before the next row.
                Click(m_pMainForm, aryBars[i, 0] + "_Click");
                Assert.False(bar.Visible);
                Assert.False(Field<ToolStripMenuItem>(m_pMainForm, aryBars[i, 0]).Checked);
                Click(m_pMainForm, aryBars[i, 0] + "_Click");
                Assert.True(bar.Visible);
            }
        }

        [Fact]
        public void SystemSettingDrivesPowerSavingAndVersionShowsBothVersions()
        {
            StartMainForm();
            PreventPowSavingManager pPower = Field<PreventPowSavingManager>(m_pMainForm, "m_pPreventPowSavingManager");
            // Power-saving prevention is running right after start. Unchecking it in the system
            // dialog must both clear the setting and stop it.
            Assert.True(Field<bool>(pPower, "m_bStarted"));
            AnswerDialog<SystemDlg>(dlg =>
            {
                Field<CheckBox>(dlg, "chkDisablePowerSave").Checked = false;
                ClickOK(dlg);
            });
            Click(m_pMainForm, "ToolbtnSystemInfo_Click");
            Assert.False(Field<CommonData>(m_pMainForm, "m_pCommonData").m_bDisablePowerSave);
            Assert.False(Field<bool>(pPower, "m_bStarted"));

            string strModule = null, strDriver = null;
            AnswerDialog<VersionDlg>(dlg =>
            {
                strModule = Field<Label>(dlg, "lblModule").Text;
                strDriver = Field<Label>(dlg, "lblDriver").Text;
                // The dialog is closed directly once both version labels have been read.
                dlg.Close();
            });
            Click(m_pMainForm, "MenuItemVersionInfo_Click");
            Assert.Equal("1.0.0.0", strModule);
            Assert.Equal("1.0.0.0", strDriver);
        }

        [Fact]
        public void ClosingIsRefusedWhileMeasuringThenWritesTheCoefficients()
        {
            ChildForm pChild = StartMainForm();
            Click(m_pMainForm, "MenuItemMonitor_Click");
            Func<string> message = AnswerMessageBox();
            // Closing the child during a monitor run is refused with a message, and the child
            // stays visible.
            pChild.Close();
            Assert.Equal("A measurement is in progress. Stop the measurement before closing the window.", message());
            Assert.True(pChild.Visible);
            Click(m_pMainForm, "MenuItemMeasureStop_Click");
            WaitMeasureEnd(pChild);

            // A0 is changed in the application coefficients so that the written file and the
            // device can both be checked for the new value.
            pChild.GetDataManager().GetAppCalibCoeff()[0] = 301.25;
            string strFile = m_strStateFile + ".ini";
            // The second close, made with no measurement running, opens this dialog. Its callback
            // gives the file dialog the path, writes to the file and the device, and ends, after
            // which the main window disposes.
            AnswerDialog<CalibCoeffWriteDlg>(dlg =>
            {
                AnswerFileDialog(strFile);
                Field<Button>(dlg, "btnFileWrite").PerformClick();
                Field<Button>(dlg, "btnEEPROMWrite").PerformClick();
                Field<Button>(dlg, "btnEnd").PerformClick();
            });
            pChild.Close();
            PumpUntil(() => m_pMainForm.IsDisposed, 5000);
            Assert.Contains("A0=301.25", File.ReadAllText(strFile));
            File.Delete(strFile);

            // the next start reads the written coefficients back from the device
            pChild = StartMainForm();
            // The value 301.25 comes back from the device shown in exponent form with nine
            // decimals.
            Assert.Equal("3.012500000E+002", Field<TextBox>(pChild, "edtWavelengthCoeffA0").Text);
        }

        [Fact]
        public void SuspendStopsMeasuringAndRemovalClosesTheProgram()
        {
            ChildForm pChild = StartMainForm();
            Click(m_pMainForm, "MenuItemMonitor_Click");
            // The handler is called directly with a Suspend event, and the monitor run must end,
            // which the wait confirms.
            Call(m_pMainForm, "SystemEvents_PowerModeChanged", null, new PowerModeChangedEventArgs(PowerModes.Suspend));
            WaitMeasureEnd(pChild);

            Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "0");
            Func<string> message = AnswerMessageBox();
            // With no spectrometer present, the device check reports the disconnection, disposes
            // the child at once and then closes the main form.
            Call(m_pMainForm, "CheckConnectDevice");
            Assert.Equal("The spectrometer was disconnected. VelviRa will close.", message());
            Assert.True(pChild.IsDisposed);
            PumpUntil(() => m_pMainForm.IsDisposed, 5000);
        }

        [Fact]
        public void ResumeReconnectsTheSpectrometerThatDroppedOff()
        {
            ChildForm pChild = StartMainForm();
            pChild.GetDataManager().GetParameterData().m_unScanCount = 2;
            // the device drops off the bus while the computer sleeps and is back on resume
            Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "0");
            // CheckDevice follows the variable: it is false while the variable is 0 and true again
            // after resume with it set to 1.
            Assert.False(pChild.CheckDevice());
            Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "1");
            Func<string> message = AnswerMessageBox();
            // Resume resets the spectrometer and says so. A two-scan measurement afterwards stores
            // two frames, which shows that the device works again.
            Call(m_pMainForm, "SystemEvents_PowerModeChanged", null, new PowerModeChangedEventArgs(PowerModes.Resume));
            Assert.Equal("The computer resumed from standby. The spectrometer has been reset.", message());
            Assert.True(pChild.CheckDevice());
            Measure(pChild, "MenuItemMeasureData_Click");
            Assert.Equal(2, pChild.GetDataManager().GetImageData().GetDataCount(DataType.MEASURE));
        }
    }
}
