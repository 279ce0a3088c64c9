/*
 * Exercises the parameter dialog, the numeric edit fields and the calculation settings. The
 * parameter test measures first and then drives ParameterDlg through two refused inputs and one
 * accepted set. It checks that the values reach the parameter data, the child's fields and the
 * device gain, and that the existing data is dropped. The numeric-edit test feeds CNumericEdit its
 * text, caret position and key directly. The calculation test measures dark, reference and sample.
 * It then turns on dark subtraction, a Gaussian fit and the reference ratio and checks the
 * displayed numbers against the stored averages.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VelviRa;
using Xunit;

namespace Tests
{
    public class VelviRaToolTests : VelviRaTest
    {
        [Fact]
        public void ParametersAreCheckedAndApplied()
        {
            ChildForm pChild = StartMainForm();
            DataManager pData = pChild.GetDataManager();
            // Two scans are measured first so that the later check can see them being discarded.
            pData.GetParameterData().m_unScanCount = 2;
            Measure(pChild, "MenuItemMeasureData_Click");

            string strRefusedScan = null, strRefusedEmpty = null;
            bool bOpenAfterRefusal = false;
            // The returned function reports whether the dialog appeared at all, which is checked
            // after the toolbar click.
            Func<bool> seen = AnswerDialog<ParameterDlg>(dlg =>
            {
                // Scan count 0 lies below the accepted range of 1 to 5000, so OK is refused and
                // the dialog stays open.
                Field<CNumericEdit>(dlg, "edtScanCount").Text = "0";
                Func<string> message = AnswerMessageBox();
                ClickOK(dlg);
                strRefusedScan = message();
                Field<CNumericEdit>(dlg, "edtScanCount").Text = "5";
                // The scan count is valid now, so this refusal comes from the empty integration
                // time and reports its own range of 5 to 10000.
                Field<CNumericEdit>(dlg, "edtIntegrationTime").Text = "";
                message = AnswerMessageBox();
                ClickOK(dlg);
                strRefusedEmpty = message();
                bOpenAfterRefusal = Application.OpenForms.OfType<ParameterDlg>().Contains(dlg);
                Field<CNumericEdit>(dlg, "edtAverageCount").Text = "2";
                Field<CNumericEdit>(dlg, "edtIntegrationTime").Text = "200";
                // Gain index 1 is shown as High in the child and reaches the device as gain 1.
                Field<ComboBox>(dlg, "cmbGain").SelectedIndex = 1;
                ClickOK(dlg);
            });
            Click(m_pMainForm, "ToolbtnParameter_Click");
            Assert.True(seen());
            Assert.Equal("Scan count must be between 1 and 5000.", strRefusedScan);
            Assert.Equal("Integration time must be between 5 and 10000.", strRefusedEmpty);
            Assert.True(bOpenAfterRefusal);

            ParameterData pParam = pData.GetParameterData();
            // The u and UL suffixes match the unsigned field types, so Assert.Equal compares
            // values of the same type.
            Assert.Equal(5u, pParam.m_unScanCount);
            Assert.Equal(2u, pParam.m_unAverageCount);
            Assert.Equal(200UL, pParam.m_ulIntegrationTime);
            Assert.Equal("200", Field<TextBox>(pChild, "edtIntegrationTime").Text);
            Assert.Equal("High", Field<TextBox>(pChild, "edtGain").Text);
            // the new integration time discards the data taken with the old one
            Assert.Equal(0, pData.GetImageData().GetDataCount(DataType.MEASURE));
            // With no data left, text saving is disabled again.
            Assert.False(Field<ToolStripMenuItem>(m_pMainForm, "MenuItemTextDataSave").Enabled);
            ulong ulGain = 0;
            // GetGain returns 0 on success and writes the current gain into the ref value.
            Assert.Equal(0, Field<CommUSB>(m_pMainForm, "m_pCommUSB").GetGain(ref ulGain));
            Assert.Equal(1UL, ulGain);
        }

        /// <summary>
        /// Sets the text and caret, sends one key press to the protected OnKeyDown, and returns the
        /// text after the step.
        /// </summary>
        private static string Step(CNumericEdit edt, string strText, int nCaret, Keys key)
        {
            edt.Text = strText;
            edt.SelectionStart = nCaret;
            Call(edt, "OnKeyDown", new KeyEventArgs(key));
            return edt.Text;
        }

        [Fact]
        public void ParameterFieldsStepTheDigitLeftOfTheCaretAndKeepFractions()
        {
            CommUSB pCommUSB = null;
            // The dialog is built with a null CommUSB and then shown, so its edit fields can be
            // driven without a device.
            using (ParameterDlg dlg = new ParameterDlg(ref pCommUSB, 0))
            {
                dlg.Show();
                CNumericEdit edt = Field<CNumericEdit>(dlg, "edtIntegrationTime");
                // The cases are as follows. In "100" with the caret after the 1, Down steps the 1
                // to 0, the result is "0" and the caret moves to 0. "1.5" at caret 1 Up gives
                // "2.5" and keeps the fraction. "0.5" at caret 3 Up steps the last digit to "0.6".
                // "10." at caret 2 Down gives 10 − 1 = "9.". "-." at caret 2 Up gives "1.".
                Assert.Equal("0", Step(edt, "100", 1, Keys.Down));
                Assert.Equal(0, edt.SelectionStart);
                Assert.Equal("2.5", Step(edt, "1.5", 1, Keys.Up));
                Assert.Equal("0.6", Step(edt, "0.5", 3, Keys.Up));
                Assert.Equal("9.", Step(edt, "10.", 2, Keys.Down));
                Assert.Equal("1.", Step(edt, "-.", 2, Keys.Up));

                // Losing focus leaves a fractional value such as 0.5 unchanged.
                edt.Text = "0.5";
                Call(edt, "OnLostFocus", EventArgs.Empty);
                Assert.Equal("0.5", edt.Text);
            }
        }

        [Fact]
        public void CalculationSettingsChangeTheDisplayedData()
        {
            ChildForm pChild = StartMainForm();
            DataManager pData = pChild.GetDataManager();
            // Dark, reference and sample each take two scans; the dark set is taken at the
            // starting gain.
            pData.GetParameterData().m_unScanCount = 2;
            Measure(pChild, "MenuItemDark_Click");
            // reference and sample are taken at high gain, so they stand above the dark level
            Assert.Equal(0, Field<CommUSB>(m_pMainForm, "m_pCommUSB").SetGain(1));
            Measure(pChild, "MenuItemReference_Click");
            Measure(pChild, "MenuItemMeasureData_Click");
            // The stored averages are read back to compute the values the display should show.
            ushort[] aryusDark = pData.GetImageData().GetAverageData(DataType.DARK);
            ushort[] aryusMeas = pData.GetImageData().GetAverageData(DataType.MEASURE);

            AnswerDialog<CalcSettingDlg>(dlg =>
            {
                // Dark subtraction and the Gaussian fit are switched on together, and the child's
                // own checkbox follows the dialog.
                Field<CheckBox>(dlg, "chkDarkSub").Checked = true;
                Field<CheckBox>(dlg, "chkDispGaussFitData").Checked = true;
                ClickOK(dlg);
            });
            Click(m_pMainForm, "MenuItemCalcSetting_Click");
            Assert.True(Field<CheckBox>(pChild, "chkDarkSub").Checked);
            // With dark subtraction on, the displayed value at pixel index 10 equals the measured
            // average minus the dark average there.
            Assert.Equal((double)(aryusMeas[10] - aryusDark[10]), (double)DisplayedY(pChild)[10]);
            // the lamp line: pixel index 128 (pixel 129), 1/e half-width 10 pixels
            Assert.Equal(298.2353 + 1.7647 * 129, double.Parse(Field<TextBox>(pChild, "edtPeakCenter").Text), 1.0);
            // For a Gaussian with 1/e half-width w, the FWHM is 2·√(ln 2)·w, so 2 × 0.8326 × 10 ×
            // 1.7647 ≈ 29.4.
            Assert.Equal(2 * Math.Sqrt(Math.Log(2)) * 10 * 1.7647, double.Parse(Field<TextBox>(pChild, "edtFWHM").Text), 1.0);
            // The peak value is the dark-subtracted measured value at the line's pixel, with a
            // tolerance of 20.
            Assert.Equal(aryusMeas[128] - aryusDark[128], double.Parse(Field<TextBox>(pChild, "edtPeakVal").Text), 20.0);

            AnswerDialog<CalcSettingDlg>(dlg =>
            {
                // The ratio option stays unavailable until reference display is switched on, so it
                // starts disabled.
                Assert.False(Field<CheckBox>(dlg, "chkRatioRefData").Enabled);
                Field<CheckBox>(dlg, "chkDispRefData").Checked = true;
                Field<CheckBox>(dlg, "chkRatioRefData").Checked = true;
                ClickOK(dlg);
            });
            Click(m_pMainForm, "ToolbtnCalcSetting_Click");
            // The ratio turns the Y axis into a percentage. Sample and reference were taken with
            // the same gain and scan count, so their ratio at the line's pixel is about 100.
            Assert.Equal("Ratio [%]", pData.GetGraphSetting().m_strYAxisTitle);
            Assert.Equal(100.0, (double)DisplayedY(pChild)[128], 1.0);
        }

        /// <summary>
        /// GetDispData fills the X and Y lists and the axis titles through ref parameters; only the
        /// Y list is returned.
        /// </summary>
        private static System.Collections.ArrayList DisplayedY(ChildForm pChild)
        {
            System.Collections.ArrayList aryX = null, aryY = null;
            string strX = null, strY = null;
            pChild.GetDispData(ref aryX, ref aryY, ref strX, ref strY);
            return aryY;
        }
    }
}
