/*
 * Starts the application: it forces English culture unless the system is Japanese, and allows one
 * running instance through a named mutex. It then opens the spectrometer over USB, reads its
 * calibration coefficients and lets the user confirm them in a dialog. After that it releases the
 * device and runs the main window with the dialog's coefficients. The device must pass Initialize,
 * GetDeviceList and OpenDevice in that order before coefficients can be read. Each failure undoes
 * only the steps that already succeeded.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using MELTAVO;
using VelviRa.Properties;

namespace VelviRa
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool bRet = false;
            long lRet = 1;
            double[] dblCoeff = null;
            CalibCoeffDlg cCalibCoeffDlg = null;

            // Any culture other than Japanese is replaced by en-US for both formatting and UI
            // resource lookup, so messages and number formats fall back to English.
            if (Thread.CurrentThread.CurrentCulture.Name != "ja-JP")
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            }

            // 二重起動防止用ミューテックス生成
            Mutex clsMutex = new Mutex(false, VelviRaDef.D_SPCEEVALUATION_MUTEX_NAME);
            if (clsMutex == null)
            {
                return;
            }

            // ミューテックスを取得できたか(ミューテックスが占有されていないか)チェック
            if (clsMutex.WaitOne(0, false) == true)
            {
                // ミューテックスを占有した

                try
                {
                    //分光器を占有する
                    CommUSB cCom = null;
                    // Any exception from the CommUSB constructor is shown with the missing-DLL
                    // message, and start-up stops before any device call.
                    try
                    {
                        cCom = new CommUSB();
                    }
                    catch (Exception)
                    {
                        //DLL無しエラー
                        MessageBox.Show(Resources.STR_ERR_DLLNOTFOUND, VelviRaDef.D_APP_NAME);
                        return;
                    }

                    // Nothing is set up yet if Initialize fails, so no Uninitialize call is made
                    // on this path.
                    bRet = cCom.Initialize();
                    if (bRet == false)
                    {
                        //測定開始できませんメッセージ
                        MessageBox.Show(Resources.STR_ERR_SPECTROMETERNOTFOUND, VelviRaDef.D_APP_NAME);
                        return;
                    }

                    // From this step on, each failure calls Uninitialize to undo Initialize before
                    // returning.
                    bRet = cCom.GetDeviceList();
                    if (bRet == false)
                    {
                        //測定開始できませんメッセージ
                        MessageBox.Show(Resources.STR_ERR_SPECTROMETERNOTFOUND, VelviRaDef.D_APP_NAME);
                        cCom.Uninitialize();
                        return;
                    }

                    // The device has not opened if this fails, so only Uninitialize is needed and
                    // not CloseDevice.
                    bRet = cCom.OpenDevice();
                    if (bRet == false)
                    {
                        //測定開始できませんメッセージ
                        MessageBox.Show(Resources.STR_ERR_SPECTROMETERNOTFOUND, VelviRaDef.D_APP_NAME);
                        cCom.Uninitialize();
                        return;
                    }
                    //校正係数取得
                    dblCoeff = new double[VelviRaDef.D_CALIBRATION_SIZE];
                    // A nonzero return means failure; the device is closed, then uninitialized, in
                    // reverse order of opening, and no message is shown.
                    lRet = cCom.GetCalibrationCoefficient(ref dblCoeff);
                    if (lRet != 0)
                    {
                        cCom.CloseDevice();
                        cCom.Uninitialize();
                        return;
                    }

                    //校正係数表示
                    cCalibCoeffDlg = new CalibCoeffDlg();
                    // The dialog gets the open connection by reference along with the coefficients
                    // just read, so the device stays open while the dialog is shown.
                    cCalibCoeffDlg.Initialize(ref cCom, dblCoeff);
                    // Any result other than OK cancels start-up after releasing the device.
                    if (cCalibCoeffDlg.ShowDialog() != DialogResult.OK)
                    {
                        cCom.CloseDevice();
                        cCom.Uninitialize();
                        return;
                    }
                    // From here the coefficients come from the dialog, not from the array read off
                    // the device.
                    dblCoeff = cCalibCoeffDlg.GetCoeff();
                    //分光器占有解除
                    cCom.CloseDevice();
                    cCom.Uninitialize();

                    // The device is released before the main window starts; MainForm receives only
                    // the coefficient array.
                    cCom = null;

                    // Application.Run blocks until the main form closes, so the mutex stays held
                    // for the whole run.
                    Application.Run(new MainForm(dblCoeff));
                }
                catch (Exception ex)
                {
                    // Any unexpected exception during start-up or while the windows run is shown,
                    // then the mutex handle is released and the program exits.
                    MessageBox.Show(ex.Message, VelviRaDef.D_APP_NAME);
                    clsMutex.Close();
                    return;
                }
            }
            else
            {
                // ミューテックスを占有できなかった場合
                //考えられる状況は、インスタンスが既に起動して，ミューテックスが占
                //有されている場合。
                MessageBox.Show(Resources.STR_ERR_MULTI_START, VelviRaDef.D_APP_NAME);
            }

            // Reached after the main form closes or after the duplicate-instance message.
            clsMutex.Close();

            return;
        }
    }
}
