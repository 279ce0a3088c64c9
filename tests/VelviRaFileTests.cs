/*
 * Drives the VelviRa main window through its menu and toolbar handlers to check the CSV files it
 * saves and reads. The base class starts the window, runs measurements and answers the modal
 * dialogs the clicks open, so each answer is set up before the click that shows it. The first test
 * edits a coefficient, saves measure and dark files, and loads the measure file back as reference
 * data. The second saves after a dark run alone, then holds the dark file open to provoke a write
 * error.
 */
using System;
using System.IO;
using System.Windows.Forms;
using VelviRa;
using Xunit;

namespace Tests
{
    public class VelviRaFileTests : VelviRaTest
    {
        [Fact]
        public void EditedCoefficientsAreSavedAndAFileLoadsBackAsTheChosenType()
        {
            ChildForm pChild = StartMainForm();
            DataManager pData = pChild.GetDataManager();
            // Two scans give DataNum=2 and one column per scan after the average.
            pData.GetParameterData().m_unScanCount = 2;
            Measure(pChild, "MenuItemMeasureData_Click");
            Measure(pChild, "MenuItemDark_Click");

            AnswerDialog<CalibCoeffEditDlg>(dlg =>
            {
                Field<TextBox[]>(dlg, "m_aryedtCoeff")[0].Text = "300.5";
                ClickOK(dlg);
            });
            Click(m_pMainForm, "MenuItemCoeffcient_Click");
            // 300.5 shows in the child form in exponent form, with nine decimals and a three-digit
            // exponent.
            Assert.Equal("3.005000000E+002", Field<TextBox>(pChild, "edtAppA0").Text);

            string strFile = m_strStateFile + ".csv";
            // The dark file is the chosen name with _Dark added before .csv, in the same folder.
            string strDark = Path.Combine(Path.GetDirectoryName(strFile), Path.GetFileNameWithoutExtension(strFile) + "_Dark.csv");
            try
            {
                AnswerFileDialog(strFile);
                Click(m_pMainForm, "ToolbtnTextDataSave_Click");
                string[] arystrLines = File.ReadAllLines(strFile);
                Assert.Equal(14 + 256, arystrLines.Length);
                Assert.StartsWith("SerialNo=SI0000001", arystrLines[1]);
                Assert.Equal("WavelengthConversionFactorA0=300.5", arystrLines[5]);
                Assert.Equal("DataNum=2", arystrLines[12]);
                Assert.Equal("Wavelength,Average,1,2", arystrLines[13]);
                Assert.True(File.Exists(strDark));
                // No reference was measured, so no _ref file is written.
                Assert.False(File.Exists(strFile.Replace(".csv", "_ref.csv")));

                // the saved measurement comes back as reference data
                AnswerDialog<ReadSettingDlg>(dlg =>
                {
                    // The file-dialog answer is queued inside the setting-dialog answer, since the
                    // file dialog only opens after OK.
                    Field<RadioButton>(dlg, "rbtnReference").Checked = true;
                    ClickOK(dlg);
                    AnswerFileDialog(strFile);
                });
                Click(m_pMainForm, "MenuItemMeasDataFileRead_Click");
                ushort[] aryusRef = pData.GetImageData().GetAverageData(DataType.REFERENCE);
                // Loading as reference must reproduce the measured average exactly, so the CSV
                // round trip keeps every value.
                Assert.Equal(pData.GetImageData().GetAverageData(DataType.MEASURE), aryusRef);
                Assert.EndsWith("measured", Field<TextBox>(pChild, "edtReferenceData").Text);
            }
            finally
            {
                File.Delete(strFile);
                File.Delete(strDark);
            }
        }

        [Fact]
        public void SaveAfterADarkRunAloneWritesNoEmptyMeasureFile()
        {
            ChildForm pChild = StartMainForm();
            DataManager pData = pChild.GetDataManager();
            pData.GetParameterData().m_unScanCount = 2;
            Measure(pChild, "MenuItemDark_Click");

            string strFile = m_strStateFile + "_dark_only.csv";
            string strDark = strFile.Replace(".csv", "_Dark.csv");
            try
            {
                AnswerFileDialog(strFile);
                Click(m_pMainForm, "MenuItemTextDataSave_Click");
                string[] arystrLines = File.ReadAllLines(strDark);
                Assert.Equal(14 + 256, arystrLines.Length);
                Assert.Equal("DataNum=2", arystrLines[12]);
                Assert.Equal("Wavelength,Average,1,2", arystrLines[13]);
                System.Collections.ArrayList objList = new System.Collections.ArrayList();
                pData.GetImageData().GetAllData(ref objList, DataType.DARK);
                // Row 14 + 128 is pixel 128; its last two columns are the raw values of each dark
                // scan for that pixel.
                Assert.EndsWith("," + ((ushort[])objList[0])[128] + "," + ((ushort[])objList[1])[128], arystrLines[14 + 128]);
                Assert.False(File.Exists(strFile));

                // a file that another program keeps open is named in a write error
                using (new FileStream(strDark, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // FileShare.None keeps the save from opening the dark file; the message getter
                    // stays null until a box appears, and PumpUntil waits up to 5 s for it.
                    Func<string> message = AnswerMessageBox();
                    AnswerFileDialog(strFile);
                    Click(m_pMainForm, "MenuItemTextDataSave_Click");
                    PumpUntil(() => message() != null, 5000);
                    Assert.EndsWith("_dark_only_Dark.csv", message());
                }
            }
            finally
            {
                File.Delete(strFile);
                File.Delete(strDark);
            }
        }
    }
}
