/*
 * Drives the VelviRa main and child windows through their measurement handlers and checks what
 * each handler stores and shows. Each scenario starts the main form and sets the scan count on the
 * child's data manager. It then fires a menu or toolbar handler and reads the scan counts, labels
 * and menu states back through reflected fields. One scenario exercises ImageData on its own. Two
 * run an open-ended monitor measurement that has to end, either through a Stop click from a UI
 * timer or because the device vanishes.
 */
using System.Windows.Forms;
using VelviRa;
using Xunit;

namespace Tests
{
    public class VelviRaMeasureTests : VelviRaTest
    {
        [Fact]
        public void MeasureDarkAndReferenceStoreTheirScans()
        {
            ChildForm pChild = StartMainForm();
            DataManager pData = pChild.GetDataManager();
            // Three scans per measurement, so every stored count asserted below is 3, and the
            // child's scan-count label shows it as text.
            pData.GetParameterData().m_unScanCount = 3;

            Measure(pChild, "MenuItemMeasureData_Click");
            Assert.Equal(3, pData.GetImageData().GetDataCount(DataType.MEASURE));
            Assert.Equal("3", Field<Label>(pChild, "lblScanCount").Text);
            // Once measured data is present, text saving becomes available and the state label
            // reads Stopped after the run.
            Assert.True(Field<ToolStripMenuItem>(m_pMainForm, "MenuItemTextDataSave").Enabled);
            Assert.Equal("Stopped", Field<ToolStripStatusLabel>(m_pMainForm, "toolStripStatuslblState").Text);

            // Dark is started from the toolbar and reference from the menu; each keeps its own set
            // of three scans, apart from the MEASURE set above.
            Measure(pChild, "ToolbtnDark_Click");
            Measure(pChild, "MenuItemReference_Click");
            Assert.Equal(3, pData.GetImageData().GetDataCount(DataType.DARK));
            Assert.Equal(3, pData.GetImageData().GetDataCount(DataType.REFERENCE));
        }

        [Fact]
        public void AveragesLeaveTheStoredScansAsTheyWere()
        {
            ImageData pImage = new ImageData();
            // The same two frames go into every type, so each type's average and newest frame are
            // checked independently of the others.
            foreach (DataType type in new[] { DataType.MONITOR, DataType.MEASURE, DataType.DARK, DataType.REFERENCE })
            {
                pImage.AddData(new ushort[] { 100, 200 }, type);
                pImage.AddData(new ushort[] { 300, 400 }, type);
                // Averaging is per pixel: (100+300)/2 = 200 and (200+400)/2 = 300. The second
                // identical call shows that taking the average neither alters nor consumes the
                // stored frames.
                Assert.Equal(new ushort[] { 200, 300 }, pImage.GetAverageData(type));
                Assert.Equal(new ushort[] { 200, 300 }, pImage.GetAverageData(type));
                ushort[] aryusLast = null;
                // GetNewData fills the ref array with the most recently added frame, { 300, 400 },
                // and returns true because one exists.
                Assert.True(pImage.GetNewData(ref aryusLast, type));
                Assert.Equal(new ushort[] { 300, 400 }, aryusLast);
            }
        }

        [Fact]
        public void MonitorRunsUntilStopped()
        {
            ChildForm pChild = StartMainForm();
            DataManager pData = pChild.GetDataManager();
            string strStatus = null;
            bool bStopEnabled = false, bMeasureEnabled = true;
            // Stop is chosen from a UI timer while frames keep arriving
            Timer timer = new Timer();
            timer.Interval = 300;
            // A WinForms timer ticks on the UI thread, so this delegate only runs while messages
            // are being pumped. Stopping the timer first makes it fire just once.
            timer.Tick += delegate
            {
                timer.Stop();
                // The status text and both menu states are captured mid-run, before Stop is
                // clicked, because the stop changes them back.
                strStatus = Field<ToolStripStatusLabel>(m_pMainForm, "toolStripStatuslblState").Text;
                bStopEnabled = Field<ToolStripMenuItem>(m_pMainForm, "MenuItemMeasureStop").Enabled;
                bMeasureEnabled = Field<ToolStripMenuItem>(m_pMainForm, "MenuItemMeasureData").Enabled;
                Click(m_pMainForm, "MenuItemMeasureStop_Click");
            };
            timer.Start();
            Click(m_pMainForm, "ToolbtnMonitor_Click");
            WaitMeasureEnd(pChild);

            // At least two monitor frames must arrive in the 300 ms before the stop, and
            // afterwards the Measure item is enabled again.
            Assert.True(pData.GetImageData().GetDataCount(DataType.MONITOR) >= 2);
            Assert.StartsWith("Measuring(Monitor)", strStatus);
            Assert.True(bStopEnabled);
            Assert.False(bMeasureEnabled);
            Assert.True(Field<ToolStripMenuItem>(m_pMainForm, "MenuItemMeasureData").Enabled);
        }

        [Fact]
        public void DeviceErrorWhileMeasuringIsShownAndEndsTheMeasurement()
        {
            ChildForm pChild = StartMainForm();
            // The returned function yields the text of the next message box, or null until one has
            // been shown, which the wait below polls for.
            System.Func<string> message = AnswerMessageBox();
            // This is set after the main form has started, so the device is present at start and
            // disappears once the monitor run is under way.
            System.Environment.SetEnvironmentVariable("MELTAVO_STANDIN_DEVICES", "0");
            Click(m_pMainForm, "MenuItemMonitor_Click");
            PumpUntil(() => message() != null, 10000);
            // the removal is seen by the device check or by the serial lookup, whichever runs first
            Assert.Contains(message(), new[] { "The spectrometer was disconnected.", "The spectrometer was not found." });
            // The error must also end the measurement, which this wait confirms.
            WaitMeasureEnd(pChild);
        }
    }
}
