/*
 * Static helpers used across the program. The INI routines read and rewrite a whole text file on
 * each call and locate keys through FindKey, which tracks the current [section] header while
 * scanning. The calibration writer builds on WritePrivateProfileString and stores each coefficient
 * as culture-formatted round-trip text. Pixel-to-wavelength conversion evaluates the coefficient
 * polynomial, the nearest-index search scans linearly, and the display helpers map unit text and
 * device library codes to messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MELTAVO;

namespace VelviRa
{
    /// <summary>
    /// Shared helpers: INI files, coefficient text, pixel/wavelength conversion, nearest-index
    /// search, series names and error messages.
    /// </summary>
    public static class Utility
    {
        #region INIファイル
        /// <summary>
        /// Reads key in section of an INI file into sbReturned (at most nSize - 1 characters);
        /// strDefault when the file, the section or the key is missing. Returns the length copied.
        /// </summary>
        public static int GetPrivateProfileString(string strSection, string strKey, string strDefault,
            StringBuilder sbReturned, int nSize, string strFile)
        {
            // A null default is treated as empty text, so the value handed back is never null.
            string strValue = strDefault ?? "";
            try
            {
                if (File.Exists(strFile))
                {
                    List<string> lstLines = new List<string>(File.ReadAllLines(strFile));
                    int nLine = FindKey(lstLines, strSection, strKey);
                    if (nLine >= 0)
                    {
                        // The value is everything after the first '=', trimmed: for the line "Gain
                        // = 2=3" it is "2=3".
                        strValue = lstLines[nLine].Substring(lstLines[nLine].IndexOf('=') + 1).Trim();
                    }
                }
            }
            catch (Exception)
            {
                // Any read failure, such as a file locked by another process, falls back to the
                // default instead of throwing.
                strValue = strDefault ?? "";
            }
            // The value must leave room for one more character: with nSize 5 the value "123456"
            // becomes "1234" and 4 is returned, and an nSize of 0 or less yields empty text.
            if (strValue.Length > nSize - 1)
            {
                strValue = strValue.Substring(0, Math.Max(0, nSize - 1));
            }
            // The builder is cleared first, so earlier contents never remain in the result.
            sbReturned.Length = 0;
            sbReturned.Append(strValue);
            return strValue.Length;
        }

        /// <summary>
        /// Creates or updates key in section of an INI file, creating the file and its folder.
        /// </summary>
        public static bool WritePrivateProfileString(string strSection, string strKey, string strValue, string strFile)
        {
            try
            {
                List<string> lstLines = new List<string>();
                if (File.Exists(strFile))
                {
                    lstLines.AddRange(File.ReadAllLines(strFile));
                }
                // The written line is always "key=value" without spaces, replacing whatever
                // spacing the existing line had.
                string strLine = strKey + "=" + strValue;
                int nLine = FindKey(lstLines, strSection, strKey);
                if (nLine >= 0)
                {
                    lstLines[nLine] = strLine;
                }
                else
                {
                    // Only the first header of the section sets the insertion point; the header is
                    // matched after trimming and ignoring case.
                    int nSection = lstLines.FindIndex(s => string.Compare(s.Trim(), "[" + strSection + "]", true) == 0);
                    if (nSection < 0)
                    {
                        // A section that does not exist yet is appended at the end of the file
                        // together with its key.
                        lstLines.Add("[" + strSection + "]");
                        lstLines.Add(strLine);
                    }
                    else
                    {
                        // The scan runs to the next line beginning with '[' or to the end of the
                        // file, so the new key lands after the section's last line, including any
                        // blank or comment lines it holds.
                        int nEnd = nSection + 1;
                        while (nEnd < lstLines.Count && !lstLines[nEnd].TrimStart().StartsWith("["))
                        {
                            nEnd++;
                        }
                        lstLines.Insert(nEnd, strLine);
                    }
                }
                // A file name without a folder part skips folder creation.
                string strFolder = Path.GetDirectoryName(strFile);
                if (!string.IsNullOrEmpty(strFolder))
                {
                    Directory.CreateDirectory(strFolder);
                }
                File.WriteAllLines(strFile, lstLines.ToArray());
            }
            catch (Exception)
            {
                // Any I/O or path failure is reported only as false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Line index of key within section (names compared ignoring case), or -1.
        /// </summary>
        private static int FindKey(List<string> lstLines, string strSection, string strKey)
        {
            // Lines before the first header belong to no section and never match.
            bool bInSection = false;
            for (int i = 0; i < lstLines.Count; i++)
            {
                string strLine = lstLines[i].Trim();
                // Every header line updates the state, so a repeated section is searched again and
                // the first matching key in file order wins. Only the text before the first '=' is
                // the key; it is trimmed and compared ignoring case, and lines without '=' are
                // skipped.
                if (strLine.StartsWith("["))
                {
                    bInSection = (string.Compare(strLine, "[" + strSection + "]", true) == 0);
                }
                else if (bInSection && strLine.Contains("=") &&
                         string.Compare(strLine.Substring(0, strLine.IndexOf('=')).Trim(), strKey, true) == 0)
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        #region 校正係数
        /// <summary>
        /// Coefficient text that double.TryParse in the current culture reads back unchanged.
        /// </summary>
        public static string ParseCoeffDoubleToString(double dblValue)
        {
            // The text uses the current culture's decimal separator; for example, 1.5 becomes
            // "1,5" under a comma-decimal culture, so it must be parsed back in the same culture.
            return dblValue.ToString("R", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// True when the coefficients can make a wavelength axis: the first
        /// D_CHECK_CALIBRATION_SIZE of them are finite and not all zero.
        /// </summary>
        public static bool CheckWaveLength(double[] arydblCoeff)
        {
            // The array must hold at least D_CALIBRATION_SIZE values, even though only the first
            // D_CHECK_CALIBRATION_SIZE are examined.
            if (arydblCoeff == null || arydblCoeff.Length < VelviRaDef.D_CALIBRATION_SIZE)
            {
                return false;
            }
            bool bSet = false;
            for (int i = 0; i < VelviRaDef.D_CHECK_CALIBRATION_SIZE; i++)
            {
                // A single NaN or infinite value fails the check at once, even when other
                // coefficients are nonzero.
                if (double.IsNaN(arydblCoeff[i]) || double.IsInfinity(arydblCoeff[i]))
                {
                    return false;
                }
                // bSet records whether any checked coefficient is nonzero, so an all-zero set is
                // rejected.
                bSet |= (arydblCoeff[i] != 0);
            }
            return bSet;
        }

        /// <summary>
        /// Replaces each pixel number p of aryX with A0 + B1·p + B2·p² + B3·p³ + B4·p⁴ + B5·p⁵.
        /// </summary>
        public static void ConvertPixelToWavelength(ref ArrayList aryX, double[] arydblCoeff, ushort usPixelSize)
        {
            // Only the first usPixelSize entries are converted, and the rest of aryX is left as it
            // is. Each entry must be a boxed double, because unboxing any other type throws.
            for (int i = 0; i < usPixelSize && i < aryX.Count; i++)
            {
                double dblPixel = (double)aryX[i];
                double dblWave = 0;
                // Horner's scheme runs from the highest coefficient down: with coefficients 300
                // and 2 and the rest zero, pixel 10 gives 2·10 + 300 = 320.
                for (int k = VelviRaDef.D_CALIBRATION_SIZE - 1; k >= 0; k--)
                {
                    dblWave = dblWave * dblPixel + arydblCoeff[k];
                }
                aryX[i] = dblWave;
            }
        }

        /// <summary>
        /// Asks for a file and writes the six coefficients to it as [Setting] A0, B1..B5.
        /// </summary>
        public static void WriteFileCalibCoefficient(ref double[] arydblCoeff)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Calibration coefficient file|*.ini|All files|*.*";
            dlg.DefaultExt = "ini";
            // Cancelling the dialog writes nothing and shows no message.
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The error box appears when any one of the coefficient keys could not be written.
            if (!WriteFileCalibCoefficient(dlg.FileName, arydblCoeff))
            {
                MessageBox.Show(Properties.Resources.STR_CALIB_COEFF_FILEWRITE_ERROR, Properties.Resources.STR_TITLE_WRITE_ERROR,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static bool WriteFileCalibCoefficient(string strFile, double[] arydblCoeff)
        {
            // Key order follows coefficient order, so arydblCoeff needs at least six elements or
            // the indexing below throws.
            string[] arystrKey = { VelviRaDef.D_CALIB_COEFFICIENT_A0, VelviRaDef.D_CALIB_COEFFICIENT_B1,
                                   VelviRaDef.D_CALIB_COEFFICIENT_B2, VelviRaDef.D_CALIB_COEFFICIENT_B3,
                                   VelviRaDef.D_CALIB_COEFFICIENT_B4, VelviRaDef.D_CALIB_COEFFICIENT_B5 };
            bool bRet = true;
            for (int i = 0; i < arystrKey.Length; i++)
            {
                // &= does not short-circuit, so later keys are still attempted after a failure;
                // each call reads and rewrites the whole file.
                bRet &= WritePrivateProfileString(VelviRaDef.D_DEFVELVIRA_SECTION_SETTING, arystrKey[i],
                    ParseCoeffDoubleToString(arydblCoeff[i]), strFile);
            }
            return bRet;
        }
        #endregion

        #region 検索
        /// <summary>
        /// Index of the element nearest to dblValue among the first usCount; -1 only for no data.
        /// </summary>
        public static int GetNearestIndexFromValue(ref double[] arydblData, ushort usCount, double dblValue, ref double dblDist)
        {
            // -1 also marks that nothing has been chosen yet, so the caller's starting dblDist is
            // ignored; dblDist stays unchanged when there is no data.
            int nIndex = -1;
            // A usCount larger than the array is clamped to the array's length.
            int nCount = (arydblData == null) ? 0 : Math.Min(usCount, arydblData.Length);
            for (int i = 0; i < nCount; i++)
            {
                double dblNow = Math.Abs(arydblData[i] - dblValue);
                // Strict < keeps the earlier index on ties: data 1, 4, 6 and value 5 give
                // distances 4, 1, 1, so the result is index 1 with dblDist 1.
                if (nIndex == -1 || dblNow < dblDist)
                {
                    nIndex = i;
                    dblDist = dblNow;
                }
            }
            return nIndex;
        }

        public static int GetNearestIndexFromValue(ref ArrayList aryData, ushort usCount, double dblValue, ref double dblDist)
        {
            // The copy into a double array needs every element to be a double, and other element
            // types make it throw. A null list reaches the array overload as null and returns -1.
            double[] arydblData = (aryData == null) ? null : (double[])aryData.ToArray(typeof(double));
            return GetNearestIndexFromValue(ref arydblData, usCount, dblValue, ref dblDist);
        }
        #endregion

        #region 表示文字列
        /// <summary>
        /// Series name shown with the unit ID in titles.
        /// </summary>
        public static string GetSeriesName(string strUnit)
        {
            // Text made only of NUL characters and spaces counts as no unit.
            if (strUnit == null || strUnit.Trim('\0', ' ').Length == 0)
            {
                return VelviRaDef.D_APP_NAME;
            }
            return VelviRaDef.D_SERIESNAME_MS;
        }

        /// <summary>
        /// User message for a device library result code.
        /// </summary>
        public static string GetErrorMSG(int nErrorCode)
        {
            // Codes not listed, including any value outside the enum, fall through to the default
            // message.
            switch ((E_HMSErrCode)nErrorCode)
            {
                case E_HMSErrCode.HMS_unsuccess: return "The spectrometer did not answer correctly.";
                case E_HMSErrCode.HMS_initialized: return "The device library is already initialized.";
                case E_HMSErrCode.HMS_existDevice: return "A spectrometer is still open.";
                case E_HMSErrCode.HMS_nowCapturing: return "The spectrometer is measuring.";
                case E_HMSErrCode.HMS_invalidSerial: return "The spectrometer was not found.";
                case E_HMSErrCode.HMS_opened: return "The spectrometer is already open.";
                case E_HMSErrCode.HMS_notAccess: return "The spectrometer is not open.";
                case E_HMSErrCode.HMS_invalidAddress: return "Invalid EEPROM address.";
                case E_HMSErrCode.HMS_invalidLength: return "Invalid EEPROM length.";
                case E_HMSErrCode.HMS_overArea: return "The EEPROM area was exceeded.";
                case E_HMSErrCode.HMS_invalidMode: return "Invalid mode.";
                case E_HMSErrCode.HMS_checkRemove: return "The spectrometer was disconnected.";
                case E_HMSErrCode.HMS_invalidValue: return "Invalid value.";
                case E_HMSErrCode.HMS_timeOutErr: return "The spectrometer timed out.";
                default: return VelviRaDef.D_DEFVELVIRA_DEFAULT_ERROR;
            }
        }
        #endregion
    }
}
