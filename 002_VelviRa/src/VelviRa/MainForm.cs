/*
 * Runs the main MDI window of a USB spectrometer program. On load it sets up the USB layer, the
 * shared settings, a lock object and the power-saving manager, then opens the device and hosts a
 * device window (ChildForm) built around a DataManager, which is filled from device readings and
 * from the coefficients given to the constructor. Most menu and toolbar handlers pass the request
 * to that window or its DataManager, and return at once when no window exists. ChangeEnableMenu
 * and SetStatusBarValue lock a shared object, so Initialize must run before either of them.
 * Spectra are saved and loaded in a CSV layout whose 14 header lines and average column must stay
 * the same in the save code and the load code. When the device window closes, the main window
 * closes too, and its FormClosing handler writes the ini setting and releases the USB layer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using System.IO;
using MELTAVO;
using System.Diagnostics;
using System.Resources;
using VelviRa.Properties;

namespace VelviRa
{
    public partial class MainForm : Form
    {
        #region 変数
        /// <summary>
        /// USB access object, created fresh by each call to Initialize and released in
        /// Uninitialize. It is passed by ref to ChildForm.Initialize, ParameterDlg and
        /// CalibCoeffEditDlg, so each of them can reach this same field; OpenDevice and
        /// DisplayVersionInfo assume it is non-null.
        /// </summary>
        private CommUSB m_pCommUSB;

		/// <summary>
		/// Set to true only by MdiClient_ControlRemoved. MainForm_FormClosing reads it and, when it
		/// is true, forces e.Cancel to false so the close is carried through.
		/// </summary>
		private bool m_bChildFormClose;					//TRUE：子ウィンドウ破棄完了
        
		/// <summary>
		/// The device window created by OpenDevice. It stays null until a device opens, and almost
		/// every public method checks it for null first and returns without action when it is.
		/// </summary>
		private ChildForm m_pChildForm;					//子ウィンドウ

        //追加 2005.08.01
        private bool m_bShowMasureStatusbar = true;		//ステータスバー表示／非表示
        /// <summary>
        /// These visibility flags, together with the status-bar flag above, start as true to match
        /// the Checked state the designer gives the Display menu items. Each MenuItemDisp*_Click
        /// handler uses its flag, not the control's Visible property, to decide whether to hide or
        /// show its bar.
        /// </summary>
        private bool m_bShowMainToolbar = true;			//メインツールバー表示／非表示
        private bool m_bShowMasureToolbar = true;		//測定ツールバー表示／非表示
        private bool m_bShowFuncToolbar = true;			//詳細情報ツールバー表示／非表示
        private bool m_bShowGraphToolbar = true;		//グラフツールバー表示／非表示

        /// <summary>
        /// Settings shared across dialogs. ReadIniFile fills m_bSaveWaveLength and SystemDlg
        /// supplies m_bDisablePowerSave. ClipboardSettingDlg and SystemDlg may replace the whole
        /// object with the one they return. It stays null when Initialize fails early, and
        /// FormClosing relies on that.
        /// </summary>
        private CommonData m_pCommonData;				//共通データクラスへのポインタ
        /// <summary>
        /// The MDI client control found by GetMdiClient. Its ControlRemoved event is what turns the
        /// closing of the device window into the closing of the main window.
        /// </summary>
        private MdiClient m_objMdiClient;				//MDI表示用

        /// <summary>
        /// Lock object used by ChangeEnableMenu and SetStatusBarValue. Monitor.Enter throws
        /// ArgumentNullException on null, so neither method may be called before Initialize has
        /// created this object.
        /// </summary>
        private Object m_syncObject;
        /// <summary>
        /// Power-saving manager. Initialize starts it without checking any setting;
        /// DisplaySystemInfo later starts or stops it according to m_bDisablePowerSave, and
        /// FormClosing stops it when that flag is set.
        /// </summary>
        private PreventPowSavingManager m_pPreventPowSavingManager;
        #endregion

        /// <summary>
        /// Coefficient array given to the constructor. InitializeDataManager passes it to
        /// Utility.CheckWaveLength to choose between a wavelength axis and a pixel axis, and stores
        /// it in the DataManager with SetAppCalibCoeff, which is where the saved CSV header later
        /// reads it from.
        /// </summary>
        private double[] m_arydblCoeff;

        /// <summary>
        /// Builds the designer controls, hooks the system power event so that measurement stops
        /// before suspend and the device is reset after resume, and keeps a reference to the
        /// coefficient array; the array itself is not copied.
        /// </summary>
        public MainForm(double[] arydblCoeff)
        {
            InitializeComponent();
            // イベントハンドラを追加
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            // 係数値
            m_arydblCoeff = arydblCoeff;
        }

        ~MainForm()
        {
        }

        /// <summary>
        /// Registered in Initialize for the form's MdiChildActivate event, so every change of
        /// active MDI child recolours the device window's graph.
        /// </summary>
        private void MdiClient_MdiChildActivate(object sender, EventArgs e)
        {
            ChangeChildFormColor();
        }

		/****************************************************************
		 * 「SystemEvents_PowerModeChanged()」メソッド					*
		 *																*
		 * 処理概要：電源設定が変更されたときに呼ばれる					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：														*
		 * 更新履歴：2011.01.28　このメソッドを新規作成					*
		 ***************************************************************/
        private void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            // Only Suspend and Resume lead to action; every other power mode is ignored.
            switch (e.Mode) 
            { 
                // StopMeasure returns without action when there is no device window, so a suspend
                // with no open device does nothing.
                case Microsoft.Win32.PowerModes.Suspend:
                    // 計測停止
                    StopMeasure();
                    break;
                case Microsoft.Win32.PowerModes.Resume:
                    // Waits 1000 ms before the device reset. The wait blocks the thread that
                    // raised the event.
                    Thread.Sleep(1000);

                    ResetDevice();

                    // The reset message is shown after every resume, whether or not a device
                    // window existed to reset, because ResetDevice gives no result.
                    MessageBox.Show(this, Resources.STR_MSG_RESET);
                    break;
                default:
                    break;
            } 

        }

		/****************************************************************
		 * 「ResetDevice()」メソッド									*
		 *																*
		 * 処理概要：USBデバイス再接続									*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：2011/01/28　このメソッドを新規作成					*
		 ***************************************************************/
        public void ResetDevice()
        {
            // Passes the reset to the device window; without one there is no device to reconnect,
            // and the call does nothing.
            if (m_pChildForm != null)
            {
                m_pChildForm.ResetDevice();
            }
        }

        #region フォームイベント
		/****************************************************************
		 * 「MainForm_Load()」メソッド									*
		 *																*
		 * 処理概要：フォームロード時に呼ばれる							*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void MainForm_Load(object sender, EventArgs e)
		{
			//初期化
            bool bRet = false;
            // Initialize must run first. It creates m_pCommUSB, the common data and the lock
            // object that OpenDevice and the menu code use. Without them the window cannot work,
            // so it says the spectrometer was not found and closes.
            bRet = Initialize();
            // On failure the close is posted with BeginInvoke rather than called directly, so it
            // runs after Load has returned. m_pCommonData is still null at that point, so
            // FormClosing skips its cleanup.
            if (!bRet)
            {
                MessageBox.Show(Resources.STR_ERR_SPECTROMETERNOTFOUND, VelviRaDef.D_APP_NAME);
                this.BeginInvoke(new MethodInvoker(this.Close));
                return;
            }
            // When OpenDevice fails it has already shown its own message. The main window then
            // stays open with the not-open menu state that Initialize set, and no device window is
            // created.
            bRet = OpenDevice();
		}

		/****************************************************************
		 * 「Initialize()」メソッド										*
		 *																*
		 * 処理概要：アプリケーション初期化処理を行う					*
		 * 返値	   ：TRUE : 正常終了、FALSE : 異常終了					*
		 * 引数	   ：なし												*
		 * 機能説明：デバイスの有無のチェックを行う						*
		 * 更新履歴：													*
		 ***************************************************************/
        public bool Initialize()
        {
            // Builds everything else in this class depends on, and stops at the first USB failure.
            // The USB layer comes first, then CommonData and the ini value, then the lock object
            // and the power-saving manager, and last the MDI hooks and the first menu and status
            // state.
            bool bRet = false;
            // A new CommUSB is created on every call, replacing any earlier object held in the
            // field.
            m_pCommUSB = new CommUSB();

            // If USB initialization fails there is nothing to undo, so the method returns false
            // straight away.
            bRet = m_pCommUSB.Initialize();
            if (!bRet)
                return bRet;

            // If no device list can be obtained, the USB layer that was just initialized is
            // released before returning false, so no later Uninitialize is needed for this path.
            bRet = m_pCommUSB.GetDeviceList();
            if (!bRet)
            {
                m_pCommUSB.Uninitialize();
                return bRet;
            }


            //####################################################//
            // 2005.08.24 Ver2.0対応
            m_pCommonData = new CommonData();
            // Must follow the creation of m_pCommonData, because ReadIniFile writes
            // m_bSaveWaveLength into it.
            ReadIniFile();

            //####################################################//
            // 2005.08.16 Ver2.0対応
            m_syncObject = new object();
            m_pPreventPowSavingManager = new PreventPowSavingManager();
            // The manager is started here whatever value m_bDisablePowerSave holds; only later
            // calls make it depend on that setting.
            m_pPreventPowSavingManager.Start();

            //MDI表示を可能にする
            this.IsMdiContainer = true;
            //MdiClientオブジェクトを取得
            m_objMdiClient = GetMdiClient(this);
            //MdiClientのControlRemovedイベントにイベントハンドラを追加
            m_objMdiClient.ControlRemoved += new ControlEventHandler(MdiClient_ControlRemoved);
            //## 追加 ########################################//
            // 2005.08.31
            //MDI子ウィンドウのアクティブに切り替えた時のイベントを追加
            this.MdiChildActivate += new System.EventHandler(MdiClient_MdiChildActivate);
            //#################################################//

            //####################################################//
			ChangeEnableMenu(VelviRaDef.D_MENU_STATE_NOTOPEN);

            //ステータスの初期化 2005.08.01 追加
            SetStatusBarValue(DataType.NONE, 0, 0);

            // When this point is reached, the menus are in the not-open state and the status bar
            // shows the stopped text. Both of those calls come after m_syncObject is created,
            // because they lock it.
            return true;
        }

        /// <summary>
        /// Reads the save-axis setting from an ini file in the user application data folder, using
        /// Utility.GetPrivateProfileString. The wavelength value is passed as the default, so it is
        /// used when the file or key is missing.
        /// </summary>
        public void ReadIniFile()
        {
            // Buffer capacity 255 matches the size argument passed to GetPrivateProfileString,
            // which is the most characters the value can fill.
            StringBuilder strTemp = new StringBuilder(255);
            string strFile = "";

            // The ini path is Application.UserAppDataPath followed by a backslash and the
            // configured file name, the same path WriteIniFile uses.
            strFile = System.Windows.Forms.Application.UserAppDataPath;
            strFile += "\\" + VelviRaDef.DEFMINIVELVIRA_FILENAME_INI;

            Utility.GetPrivateProfileString(VelviRaDef.DEFMINIVELVIRA_SECTION_USERSETTING, VelviRaDef.DEF_SETTINGKEY_SAVESETTING, VelviRaDef.DEF_SETTINGVALUE_WAVELENGTH,
                strTemp, 255, strFile);

            // Case-insensitive comparison (the third argument is true). Only the pixel value, in
            // any letter case, turns wavelength saving off; any other text, including the
            // wavelength default returned for a missing key, turns it on.
            if (string.Compare(strTemp.ToString(), VelviRaDef.DEF_SETTINGVALUE_PIXEL, true) == 0)
            {
                m_pCommonData.m_bSaveWaveLength = false;
            }
            else
            {
                m_pCommonData.m_bSaveWaveLength = true;
            }
        }

        /// <summary>
        /// Writes m_bSaveWaveLength back as either the wavelength value or the pixel value, to the
        /// same section and key that ReadIniFile reads, so the setting survives a restart.
        /// </summary>
        public void WriteIniFile()
        {
            string strFile = "";
            string str = "";

            strFile = System.Windows.Forms.Application.UserAppDataPath;
            strFile += "\\" + VelviRaDef.DEFMINIVELVIRA_FILENAME_INI;

            // SaveTextData copies the graph's wavelength flag into this field on each save, so the
            // value written here is the axis of the last save, or the value read at start if
            // nothing was saved.
            if (m_pCommonData.m_bSaveWaveLength)
            {
                str = VelviRaDef.DEF_SETTINGVALUE_WAVELENGTH;
            }
            else
            {
                str = VelviRaDef.DEF_SETTINGVALUE_PIXEL;
            }

            // Called from MainForm_FormClosing only when m_pCommonData exists, so the file is not
            // written after a failed Initialize.
            Utility.WritePrivateProfileString(VelviRaDef.DEFMINIVELVIRA_SECTION_USERSETTING, VelviRaDef.DEF_SETTINGKEY_SAVESETTING, str, strFile);
        }
        #endregion


        #region ファイルメニューイベント
		/****************************************************************
		 * 「MenuItemDeviceOpen_Click()」メソッド						*
		 *																*
		 * 処理概要：デバイスオープンメニュー選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void MenuItemDeviceOpen_Click(object sender, EventArgs e)
		{
			//デバイスオープン処理
            OpenDevice();
		}

		/****************************************************************
		 * 「ToolbtnOpenDevice_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーのオープンボタンを選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void ToolbtnOpenDevice_Click(object sender, EventArgs e)
		{
            OpenDevice();
		}

		/****************************************************************
		 * 「MenuItemDeviceClose_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューのクローズを選択時の動作					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void MenuItemDeviceClose_Click(object sender, EventArgs e)
		{
			//デバイスクローズ処理
            CloseDevice();

		}

		/****************************************************************
		 * 「ToolbtnCloseDevice_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーのクローズボタンを選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void ToolbtnCloseDevice_Click(object sender, EventArgs e)
		{
            // CloseDevice only closes the device window; once that window is removed from the MDI
            // client, MdiClient_ControlRemoved closes the main window as well.
            CloseDevice();
		}

		/****************************************************************
		 * 「MdiClient_ControlRemoved()」メソッド						*
		 *																*
		 * 処理概要：MDI子ウィンドウ終了時に呼ばれる					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void MdiClient_ControlRemoved( Object sender,ControlEventArgs e )
		{
			// Fires for any control removed from the MDI client, which is how a closing device
			// window ends the application. The flag lets FormClosing allow the close that follows.
			m_bChildFormClose = true;
			//親フォームを閉じる
			// The close is posted, so the MDI client finishes removing the child first (Mono's
			// MdiClient still uses the parent after raising this event).
			this.BeginInvoke(new MethodInvoker(this.Close));
		}
			
		/****************************************************************
		 * 「GetMdiClient()」メソッド									*
		 *																*
		 * 処理概要：フォーム上のMdiClientオブジェクトを探し返す			*
		 * 返値	   ：MdiCientのオブジェクト								*
		 * 引数		：f : MdiClientを探す親フォーム						*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		public static MdiClient GetMdiClient( Form f )
		{
			// Looks only at the form's direct controls; the MdiClient is one of them once
			// IsMdiContainer is true. It returns the first match, or null when the form is not an
			// MDI container.
			foreach ( Control objControl in f.Controls )
			{
				if ( objControl is MdiClient )
				{
					return ( MdiClient )objControl;
				}
			}
			return null;
		}
			
	
		
		/****************************************************************
		 * 「MenuItemMeasDataFileRead_Click()」メソッド					*
		 *																*
		 * 処理概要：データ読み込みメニューを選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemMeasDataFileRead_Click(object sender, EventArgs e)
        {
            //データ読み込み
            ReadTextData();
        }

		/****************************************************************
		 * 「ToolbtnMeasDataFileRead_Click()」メソッド					*
		 *																*
		 * 処理概要：ツールバーのデータ読み込みボタンを選択時の動作		*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnMeasDataFileRead_Click(object sender, EventArgs e)
        {
            //データ読み込み
            ReadTextData();
        }

		/****************************************************************
		 * 「ReadTextData()」メソッド									*
		 *																*
		 * 処理概要：データ読み込みを行う								*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：読み込み中にエラーが発生した場合は					*
		 *			　既存データのままで終了する						*
		 * 更新履歴：													*
		 ***************************************************************/
        public void ReadTextData()
        {
            // Replaces the scans of one data type with a spectrum loaded from a CSV file. First a
            // dialog picks the type, then a file dialog picks the file, then ReadFileData fills an
            // array of EEPROM pixel size. Stored data changes only after every step has succeeded.
            ReadSettingDlg pReadSettingDlg = null;
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.DialogResult.Cancel;
            // 追加 2005.08.29
            DataManager pDataManager = null;
            ImageData pImgData = null;
            EEPROMData pEEPROMData = null;
            System.Windows.Forms.OpenFileDialog pOpenFileDialog = null;
            string strFileName = "";
            DataType nDataType = DataType.NONE;
            ushort[] pusAryData = null;
            DateTime pdt = new DateTime();
            //###########//

            if (m_pChildForm == null)
            {
                // Without a device window there is no DataManager to load into, so nothing is
                // done.
                return;
            }

            // The image data and EEPROM data come from the device window's manager. The EEPROM
            // pixel size decides how many data lines the file must hold.
            pDataManager = m_pChildForm.GetDataManager();
            pImgData = pDataManager.GetImageData();
            pEEPROMData = pDataManager.GetEEPROMData();
            
            // ### 2005.04.27 STEP1-① ###//
            //データの種類を上書き確認する("測定データ・リファレンスデータ・ダークデータを上書き"の文言が入っているダイアログ）
            pReadSettingDlg = new ReadSettingDlg();
            pReadSettingDlg.SetTitle(Resources.STR_SELECT_DATATYPE);
            // Cancelling the type dialog leaves all stored data untouched.
            dr = pReadSettingDlg.ShowDialog();
            if (dr != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // The type chosen here is the one whose stored scans are cleared and replaced later
            // on.
            nDataType = pReadSettingDlg.GetDataType();
            //###########################//
                
            //上書き了承の場合は、ファイルダイアログ
            pOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            pOpenFileDialog.FileName = "";
            // The filter shows only .csv files, the same filter SaveTextData uses.
            pOpenFileDialog.Filter = "CSV file for CALTETIX spectrometer|*.csv";
            // Cancelling the file dialog also returns before any data is touched.
            dr = pOpenFileDialog.ShowDialog();
            if (dr != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            strFileName = pOpenFileDialog.FileName;
            

            //読み込みデータ分配列生成
            pusAryData = new ushort[pEEPROMData.m_usPixelSize];

            //ファイルからデータを読み込む＋ 日時取得関数
            if (!ReadFileData(strFileName, ref pusAryData, pEEPROMData.m_usPixelSize, ref pdt))
            {
                // ### 2005.04.27 STEP1-① ###//
                //エラーダイアログ
                MessageBox.Show(Resources.STR_FILE_READ_ERROR);
                // Nothing has been cleared at this point, so a file that cannot be read leaves the
                // stored scans of the chosen type as they were.
                return;
                //##########################//
            }

            //# ADD 2005.08.29
            pImgData.ClearData(nDataType);
            // The stored scans of the chosen type are cleared before the loaded array is added, so
            // the loaded spectrum replaces them rather than being appended to them.
            pImgData.AddData(pusAryData, nDataType);
            // The date stored with the data is the file's creation time taken in ReadFileData, not
            // the Date line written in the file's header.
            pImgData.SetDataDate(nDataType, pdt);
            //############//

            //# ADD 2005.08.29
            m_pChildForm.UpDateDate(nDataType);
            //############//

        }

		/****************************************************************
		 * 「ReadFileData()」メソッド   2005.04.27						*
		 *																*
		 * 処理概要： ファイルからデータを読み込む							*
		 * 返値	   ：その日時データが読み込み成功時はTRUEを返す				*
		 * 引数	   ：strFileName 	ファイル名								*
		 *			　pusAryData	画像データへのポインタ					*
		 *			　usPixelCount	１ライン画素数							*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public bool ReadFileData(string strFileName, ref ushort[] pusAryData, ushort usPixelCount, ref DateTime pdtDate)
        {
            // ### 2005.08.01
            StreamReader pStreamReader = null;

            // 11/16/2017 ####################################//
            // エラーチェック ################################//
            // 変換の失敗即時は、読み込みをとめて、ダイアログ表示と
            //戻り値を落とすがよさそう
            //###############################################//
            try
            {
                // Reads one spectrum from the CSV layout that SaveMeasureData writes. It skips 14
                // header lines, then reads one line per pixel and takes the field between the
                // first and second commas, which is the average column. Every failure returns
                // false instead of throwing.
                string strLineData = "";
                string strData = "";

                int i = 0, nLengthA = 0, nLengthB = 0,nSubstrLength=0;
                double dblTemp = 0.0;

                // A missing file gives false before any reader is opened.
                if (System.IO.File.Exists(strFileName) == false)
                {
                    return false;
                }

                // The caller must supply an array at least usPixelCount long; a null array gives
                // false.
                if (pusAryData == null)
                {
                    return false;
                }

                // The creation time is returned through pdtDate even when a later step fails, but
                // callers use it only when the method returns true.
                pdtDate = System.IO.File.GetCreationTime(strFileName);

                // 指定したファイルを読み込む
                pStreamReader = new StreamReader(strFileName);

                // ### 2005.08.01 　STEP1-② ###//

                // ヘッダ文字列 14行
                for (i = 0; i < 14; i++)
                {
                    // The 14 skipped lines are the 13 key=value lines from GetSaveHeaderString
                    // plus the column-title line. ReadLine returns null at end of file, so a
                    // shorter file is simply used up here and is caught by the Peek check below.
                    strLineData = pStreamReader.ReadLine();
                }

                // データ部分
                //各行の2列目のデータを抽出する（CSVコンマ区切り）
                for (i = 0; i < usPixelCount; i++)
                {
                    //１行読み込み
                    if (pStreamReader.Peek() == -1)
                    {
                        // Too few data lines give false. For example, with a pixel count of 256
                        // and only 200 data lines, the check fails at i = 200, after the first 200
                        // entries have already been written.
                        return false;
                    }
                    strLineData = "";
                    strLineData = pStreamReader.ReadLine();

                    //マルチデータ（波長/ピクセル/AD）の場合

                    nLengthA = strLineData.IndexOf(',');
                    // A line with no comma cannot hold an average column, so it fails the whole
                    // read.
                    if (nLengthA == -1)
                    {
                        return false;
                    }
                    // The second comma marks the end of the average field; a line with only two
                    // columns (no scan data) fails here.
                    nLengthB = strLineData.IndexOf(',', nLengthA + 1);
                    if (nLengthB == -1)
                    {
                        return false;
                    }
                    // The length works out to nLengthB - nLengthA - 1. For the line
                    // "12,103.3,100", nLengthA = 2 and nLengthB = 8, so the length is 5 and
                    // Substring(3, 5) gives "103.3".
                    nSubstrLength = nLengthB - 1 - (nLengthA + 1) + 1;
                    strData = strLineData.Substring(nLengthA + 1, nSubstrLength);

                    // Text that does not parse as a double fails the whole read instead of being
                    // stored as zero.
                    if (!double.TryParse(strData, out dblTemp))
                    {
                        return false;
                    }
                    // The cast to ushort drops the fractional part, so the saved average "103.3"
                    // is loaded as 103.
                    pusAryData[i] = (ushort)dblTemp;
                }
            }
            catch (Exception)
            {
                // Any exception, such as an I/O error, is turned into false, so callers only need
                // to check the return value.
                return false;
            }
            finally
            {
                if (pStreamReader != null)
                {
                    // Runs on every exit, including each early return false inside the try, so the
                    // file is always released.
                    pStreamReader.Close();
                }
            }
            // Reached only after all usPixelCount values have been parsed and stored.
            return true;
            // ##########################//
        }

		/****************************************************************
		 * 「MenuItemTextDataSave_Click()」メソッド						*
		 *																*
		 * 処理概要：データ保存メニューを選択時の動作							*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemTextDataSave_Click(object sender, EventArgs e)
        {
            SaveTextData();
        }

		/****************************************************************
		 * 「ToolbtnTextDataSave_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーのデータ保存ボタンを選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnTextDataSave_Click(object sender, EventArgs e)
        {
            SaveTextData();
        }


		/****************************************************************
		 * 「SaveTextData()」メソッド									*
		 *																*
		 * 処理概要：データ保存を行う									*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：ファイルが存在する場合は上書き確認を行い					*
		 * 更新履歴：													*
		 ***************************************************************/
        public void SaveTextData()
        {
            // Saves the stored spectra under one user-chosen name. The measure scans go to that
            // name, and the dark and reference scans go to derived names in the same folder, for
            // example "run.csv", "run_Dark.csv" and "run_ref.csv". Each file's failure is reported
            // on its own, and the other files are still attempted.
            System.Windows.Forms.DialogResult dr = DialogResult.Cancel;

            DataManager pDataManager = null;
            //# ADD 2005.08.29
            ImageData pImgData = null;
            //############//

            //# ADD 2005.08.29
            bool bDispDarkData = false;
            bool bDispRefData = false;
            bool bWaveLength = false;
            //############//
            string strFileName = "";
            string strHeadFileName = "";
            string strFolder = "";

            System.Windows.Forms.SaveFileDialog pSaveFileDialog = null;

            // Without a device window there is no data to save.
            if (m_pChildForm == null)
            {
                return;
            }

            // All data comes from the device window's DataManager. The calls below whose results
            // are discarded have no effect on the save in the code shown here.
            pDataManager = m_pChildForm.GetDataManager();
            //STEP1- 2005.8.16
            //上限下限設定・フォトデテクタ選択の判定は省く
            pDataManager.GetEEPROMData();
            //###########################//
            pDataManager.GetDataType();

            pDataManager.GetIsDispWaveLength();

            
            //# ADD 2005.08.29　全部のデータの有無をチェック
            pImgData = pDataManager.GetImageData();

            // The measure, dark and reference files are each written only when at least one
            // scan of that type exists.
            if (pImgData.GetDataCount(DataType.DARK) > 0)
            {
                // Dark scans present means a second file with the _Dark suffix will be written.
                bDispDarkData = true;
            }

            if (pImgData.GetDataCount(DataType.REFERENCE) > 0)
            {
                // Reference scans present means a third file with the _ref suffix will be written.
                bDispRefData = true;
            }
            //##############//


            // 2005.08.16　外部保存と波長のチェック
            bWaveLength = pDataManager.GetGraphSetting().m_bWaveLengthGraph;
            // Each save also updates the shared setting, so the axis used here is what
            // WriteIniFile stores when the program closes.
            m_pCommonData.m_bSaveWaveLength = bWaveLength;
            //#################################//

            //ファイル保存のダイアログ
            pSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            pSaveFileDialog.FileName = "";
            // Same filter as the load dialog. The name chosen is the base name for all three
            // files.
            pSaveFileDialog.Filter = "CSV file for CALTETIX spectrometer|*.csv";

            // Cancelling writes no file at all.
            dr = pSaveFileDialog.ShowDialog();
            if (dr != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            //ファイルを保存

            //ファイル名の引渡
            strFileName = pSaveFileDialog.FileName;
            //Measure

            // A file that cannot be written is named in a write error box.
            if (pImgData.GetDataCount(DataType.MEASURE) > 0 &&
                !SaveMeasureData(strFileName, pDataManager, DataType.MEASURE, bWaveLength))
            {
                // The measure file is skipped, with no message, when there are no measure scans;
                // the dark and reference files may still be written.
                MessageBox.Show(strFileName, Resources.STR_TITLE_WRITE_ERROR);
            }

            //Dark

            if (bDispDarkData)
            {
                //ファイル名末尾に_Darkをつける

                strFileName = pSaveFileDialog.FileName;
                // The extension the user typed is dropped and ".csv" is always used for the
                // derived names, so "run.txt" gives "run_Dark.csv".
                strFolder = Path.GetDirectoryName(strFileName);
                strHeadFileName = Path.GetFileNameWithoutExtension(strFileName);
                strHeadFileName = strHeadFileName + "_Dark.csv";

                // The path is built with a literal backslash instead of Path.Combine. These
                // derived names get no overwrite prompt, and StreamWriter replaces an existing
                // file.
                strFileName = strFolder + "\\" + strHeadFileName;
                // Each type's file is written with that type's scans and its own DataNum header
                // line.
                if (!SaveMeasureData(strFileName, pDataManager, DataType.DARK, bWaveLength))
                {
                    MessageBox.Show(strFileName, Resources.STR_TITLE_WRITE_ERROR);
                }
            }

            //Ref
            if (bDispRefData)
            {
                //ファイル名末尾に_refをつける

                strFileName = pSaveFileDialog.FileName;
                // Same naming rule as the dark file, but with the "_ref.csv" suffix.
                strFolder = Path.GetDirectoryName(strFileName);
                strHeadFileName = Path.GetFileNameWithoutExtension(strFileName);
                strHeadFileName = strHeadFileName + "_ref.csv";

                strFileName = strFolder + "\\" + strHeadFileName;
                // A failure here is reported separately and does not affect the files already
                // written.
                if (!SaveMeasureData(strFileName, pDataManager, DataType.REFERENCE, bWaveLength))
                {
                    MessageBox.Show(strFileName, Resources.STR_TITLE_WRITE_ERROR);
                }
            }
        }

        /// <summary>
        /// Builds the 13 key=value header lines, each ending in CRLF: model, serial, save time,
        /// exposure, gain, six conversion coefficients, average count and scan count. ReadFileData
        /// skips these lines by count, so adding or removing a line changes what it reads. Any
        /// exception returns an empty string.
        /// </summary>
        public string GetSaveHeaderString(DataManager objDataManager, DataType objDataType)
        {
            ParameterData pParameterData = null;
            EEPROMData pEEPROMData = null;
            ImageData pImageData = null;
            string str = "";
            double dbl = 0.0;

            double[] arydblTemp = null;
            int nCount = 0;

            System.Text.StringBuilder strbuilder = null;
            try
            {
                strbuilder = new System.Text.StringBuilder();
                pParameterData = objDataManager.GetParameterData();
                pEEPROMData = objDataManager.GetEEPROMData();
                pImageData = objDataManager.GetImageData();
                // The coefficient array must have at least six entries, indices 0 to 5. A shorter
                // array throws inside the try and the whole header becomes empty.
                arydblTemp = objDataManager.GetAppCalibCoeff(); //wave

                // The model and serial come from the series and device information that
                // InitializeDataManager read from the device.
                str = string.Format("ModelNo={0}", pEEPROMData.m_pSeriesInfo.m_strProduct) + "\r\n";
                strbuilder.Append(str);
                str = string.Format("SerialNo={0}", pEEPROMData.m_pDeviceInfo.m_strSerial) + "\r\n";
                strbuilder.Append(str);
                // Date is the moment of saving, formatted with the current culture's default
                // DateTime format.
                str = string.Format("Date={0}", DateTime.Now) + "\r\n";
                strbuilder.Append(str);
                // The integration time is copied into a double before formatting; its text is the
                // same number without a fraction.
                dbl = pParameterData.m_ulIntegrationTime;
                str = string.Format("ExposureTime={0}", dbl.ToString()) + "\r\n";
                strbuilder.Append(str);
                str = string.Format("Gain={0}", pParameterData.m_ulGain.ToString()) + "\r\n";
                strbuilder.Append(str);
                // Each coefficient is formatted with Utility.ParseCoeffDoubleToString rather than
                // the default double format.
                str = string.Format("WavelengthConversionFactorA0={0}", Utility.ParseCoeffDoubleToString(arydblTemp[0])) + "\r\n";
                strbuilder.Append(str);
                str = string.Format("WavelengthConversionFactorB1={0}", Utility.ParseCoeffDoubleToString(arydblTemp[1])) + "\r\n";
                strbuilder.Append(str);
                str = string.Format("WavelengthConversionFactorB2={0}", Utility.ParseCoeffDoubleToString(arydblTemp[2])) + "\r\n";
                strbuilder.Append(str);
                str = string.Format("WavelengthConversionFactorB3={0}", Utility.ParseCoeffDoubleToString(arydblTemp[3])) + "\r\n";
                strbuilder.Append(str);
                str = string.Format("WavelengthConversionFactorB4={0}", Utility.ParseCoeffDoubleToString(arydblTemp[4])) + "\r\n";
                strbuilder.Append(str);
                str = string.Format("WavelengthConversionFactorB5={0}", Utility.ParseCoeffDoubleToString(arydblTemp[5])) + "\r\n";
                strbuilder.Append(str);

                // The average count comes from the parameter data set by the device read or by the
                // parameter dialog.
                str = string.Format("AverageCount={0}", pParameterData.m_unAverageCount) + "\r\n";
                strbuilder.Append(str);

                // DataNum equals the number of scan columns SaveMeasureData writes for the same
                // type, because both use that type's scan count.
                nCount = pImageData.GetDataCount(objDataType);
                str = string.Format("DataNum={0}", nCount) + "\r\n";
                strbuilder.Append(str);

            }
            catch (Exception)
            {
                return "";
            }
            return strbuilder.ToString();

        }

		/****************************************************************
		 * 「SaveMeasureData()」メソッド								*
		 *																*
		 * 処理概要：データ保存を行う									*
		 * 返値	   ：ファイル保存成功時はTRUEを返す						*
		 * 引数	   ：strFileName : ファイル名							*
		 *			　pDataManager : 測定データ管理クラスへのポインタ	*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public bool SaveMeasureData(String strFileName, DataManager objDataManager, DataType objDataType, bool bWave)
        {

            // Writes one data type as CSV: the header from GetSaveHeaderString, a column-title
            // line, then one row per pixel made of the axis value, the average and every scan. The
            // whole text is built in memory and the file is opened only at the end, so a failure
            // while building leaves any existing file untouched.
            string strScanData = "";
            string strWavelength = "";
            string strTemp = "";
            string strAvg = "";
            string strHeadData = "";
            string strUnit = "";
            ImageData pImageData = null;
            EEPROMData pEEPROMData = null;

            int nGraphCount = 0;
            int i = 0, j = 0;
            ushort usPixelSize = 0;

            ArrayList objList = new ArrayList();
            ArrayList objListAxis = new ArrayList();
            ArrayList objListDouble = new ArrayList();

            double dblTemp = 0.0;
            double dblBuf = 0.0;

            ushort[] pusAryData = null;
            StreamWriter objStreamWriter = null;

            //# ADD 2005.08.15
            string strHeadLine = "";

            System.Text.StringBuilder strbuilder = null;
            //#############//

            try
            {
                strbuilder = new System.Text.StringBuilder();
                // GetAllData fills objList with one ushort array per stored scan of the requested
                // type, in scan order.
                pImageData = objDataManager.GetImageData();

                //List確保
                //# 変更 2005.08.29
                pImageData.GetAllData(ref objList, objDataType);
                //###############//

                pEEPROMData = objDataManager.GetEEPROMData();
                // The row count is the EEPROM pixel size, so every scan array and both axis lists
                // must hold at least that many entries.
                usPixelSize = pEEPROMData.m_usPixelSize;

                //X軸データ（ピクセル・波長）を取得
                pImageData.GetXaxisData(ref objListAxis, ref objListDouble);

                //# ADD 2005.08.15
                strHeadLine = GetSaveHeaderString(objDataManager, objDataType);
                strbuilder.Append(strHeadLine);

                //ヘッダーデータ追加
                if (bWave == true)
                {
                    // The first column title names the x axis; the second title, added below,
                    // names the average column.
                    strUnit = VelviRaDef.D_SAVE_WAVE;
                }
                else
                {
                    strUnit = VelviRaDef.D_SAVE_PIXEL;
                }

                // One CSV column per scan. With three scans the title line ends up as
                // "unit,average,1,2,3".
                nGraphCount = objList.Count;

                // The title line has no CRLF of its own until the numbering loop below has
                // finished.
                strHeadData = strUnit + "," + VelviRaDef.D_SAVE_AVERAGE;

                //# ADD 2005.08.15
                strbuilder.Append(strHeadData);
                //#############//

                for (i = 0; i < nGraphCount; i++)
                {
                    //# ADD 2005.08.15
                    strbuilder.Append("," + (i + 1).ToString());
                    //#############//
                }
                //# ADD 2005.08.15
                strbuilder.Append("\r\n");
                //#############//

                // 1ピクセル分ずつ処理
                for (i = 0; i < usPixelSize; i++)
                {
                    // Pixel labels are written as they are. Wavelengths are fixed to three
                    // decimals, so 532.12345 is written as "532.123".
                    if (bWave == false)
                    {
                        //ピクセルの場合はピクセル数のラベルを付ける
                        strTemp = strTemp + objListAxis[i] + ",";
                    }
                    else
                    {
                        //小数点以下3桁固定で表示
                        strWavelength = string.Format("{0:F3}", ((double)objListDouble[i]));
                        //##############//

                        strTemp = strTemp + strWavelength + ",";
                    }

                    // 1ピクセル分のデータを保存する
                    for (j = 0; j < nGraphCount; j++)
                    {
                        // Each list entry is cast back to ushort[]; an entry of another type would
                        // throw, and the whole save would return false.
                        pusAryData = (ushort[])objList[j];

                        // Scans are separated by commas, and the last scan ends the row with CRLF.
                        // A row for three scans reads "12,103.3,100,103,107" followed by CRLF.
                        if (j != nGraphCount - 1)
                        {
                            strScanData = strScanData + pusAryData[i] + ",";
                        }
                        else
                        {
                            strScanData = strScanData + pusAryData[i] + "\r\n";
                        }

                        // The sum is kept as a double, so adding many 16-bit values cannot
                        // overflow.
                        dblTemp = dblTemp + pusAryData[i];
                    }

                    // 平均値算出
                    dblBuf = dblTemp / nGraphCount;

                    // The average is written with one decimal. Example: scans of 100, 103 and 107
                    // sum to 310, giving 103.33, written as "103.3". This is the column
                    // ReadFileData reads back. nGraphCount must be at least one: SaveTextData
                    // writes each type only when it holds scans, and saving is enabled only in
                    // menu state 4.
                    strAvg = dblBuf.ToString("F1");
                    //# ADD 2005.08.15
                    strTemp = strTemp + strAvg + "," + strScanData;
                    // The finished row is appended only after every scan column has been added.
                    strbuilder.Append(strTemp);
                    //############//

                    strTemp = "";
                    // The row buffers must be cleared for each pixel; otherwise every row would
                    // repeat the earlier rows' text.
                    strScanData = "";

                    // The sum is reset so that each pixel's average uses only its own values.
                    dblTemp = 0.0;
                    dblBuf = 0.0;
                }

                //ファイル書き込み
                objStreamWriter = new StreamWriter(strFileName);
                // The StreamWriter created from a path replaces any existing file and writes
                // UTF-8.
                objStreamWriter.Write(strbuilder.ToString());
                objStreamWriter.Close();

            }
            catch (Exception)
            {
                // Any exception while building or writing gives false, which SaveTextData reports
                // with the file name.
                return false;
            }
            return true;
        }
        #endregion

        #region ツールメニューイベント



        /****************************************************************
		 * 「MenuItemAppEnd_Click()」メソッド							*
		 *																*
		 * 処理概要：メニューの終了を選択時の動作						*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemAppEnd_Click(object sender, EventArgs e)
        {
            //アプリケーションを終了させる
            this.Close();
        }
		
		/****************************************************************
		 * 「MenuItemMonitor_Click()」メソッド							*
		 *																*
		 * 処理概要：メニューのモニタを選択時の動作						*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void MenuItemMonitor_Click(object sender, EventArgs e)
		{
            // Monitor, measure, dark and reference all go through StartMeasure, each with its own
            // DataType; the device window runs the measurement itself.
            StartMeasure(DataType.MONITOR);
		}

		/****************************************************************
		 * 「ToolbtnMonitor_Click()」メソッド							*
		 *																*
		 * 処理概要：ツールバーのモニタボタンを選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void ToolbtnMonitor_Click(object sender, EventArgs e)
		{
            StartMeasure(DataType.MONITOR);
		}

		/****************************************************************
		 * 「MenuItemMeasureData_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューを測定データ選択時の動作					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void MenuItemMeasureData_Click(object sender, EventArgs e)
		{
            // Measure mode stores its scans under DataType.MEASURE, which SaveTextData writes to
            // the base file name.
            StartMeasure(DataType.MEASURE);
		}

		/****************************************************************
		 * 「ToolbtnMeasureData_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーの測定データボタンを選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void ToolbtnMeasureData_Click(object sender, EventArgs e)
		{
            StartMeasure(DataType.MEASURE);
        }


		/****************************************************************
		 * 「MenuItemDark_Click()」メソッド							*
		 *																*
		 * 処理概要：メニューのダークを選択時の動作						*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void MenuItemDark_Click(object sender, EventArgs e)
		{
            // Dark scans are the ones SaveTextData writes to the _Dark file.
            StartMeasure(DataType.DARK);
		}

		/****************************************************************
		 * 「ToolbtnDark_Click()」メソッド								*
		 *																*
		 * 処理概要：ツールバーのダークを選択時の動作					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void ToolbtnDark_Click(object sender, EventArgs e)
		{
            StartMeasure(DataType.DARK);
		}

		/****************************************************************
		 * 「MenuItemReference_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューの100％を選択時の動作						*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void MenuItemReference_Click(object sender, EventArgs e)
		{
            // Reference scans are the ones SaveTextData writes to the _ref file, and they enable
            // the reference options in the calculation dialog.
            StartMeasure(DataType.REFERENCE);
        }

		/****************************************************************
		 * 「ToolbtnReference_Click()」メソッド							*
		 *																*
		 * 処理概要：ツールバーの100％ボタンを選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void ToolbtnReference_Click(object sender, EventArgs e)
		{
            StartMeasure(DataType.REFERENCE);
        }

		/****************************************************************
		 * 「MenuItemMeasureStop_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューの計測終了を選択時の動作					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void MenuItemMeasureStop_Click(object sender, EventArgs e)
		{
            // The same stop path used when the system suspends.
            StopMeasure();
		}

		/****************************************************************
		 * 「ToolbtnMeasureStop_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーの計測終了ボタンを選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		private void ToolbtnMeasureStop_Click(object sender, EventArgs e)
		{
            StopMeasure();
		}

		/****************************************************************
		 * 「StartMeasure()」メソッド									*
		 *																*
		 * 処理概要：測定開始メソッド 									*
		 * 返値	   ：なし												*
		 * 引数	   ：objDataType : データタイプ							*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void StartMeasure(DataType objDataType)
        {
            // Only passes the request on; with no device window the request is dropped.
            if (m_pChildForm == null)
            {
                return;
            }

            m_pChildForm.StartMeasure(objDataType);

        }

		/****************************************************************
		 * 「StopMeasure()」メソッド									*
		 *																*
		 * 処理概要：計測終了 											*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		public void StopMeasure()
		{
            // Safe to call with no device window open, which the suspend handler relies on.
            if (m_pChildForm == null)
            {
                return;
            }
            m_pChildForm.StopMeasure();
        }

		/****************************************************************
		 * 「MenuItemParameter_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューのパラメータ設定を選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemParameter_Click(object sender, EventArgs e)
        {
            DispParameterDlg();
        }

		/****************************************************************
		 * 「DispParameterDlg()」メソッド								*
		 *																*
		 * 処理概要：パラメータ設定ダイアログを表示 					*
		 * 返値	   ：nRet : エラー以外の状態はTRUE							*
		 *					：パラメータ設定ダイアログから  					*
		 *					　返値が不正な場合はFALSE(エラーダイアログ出力)	*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public bool DispParameterDlg()
        {
            // Shows the parameter dialog for the device window's data and stores the result. If
            // the integration time changed, it clears all stored measure, dark and reference scans
            // and switches off the calculations that depend on them. It returns false only when
            // there is no device window; cancelling also returns true.
            int nIndex = 0;
            ParameterDlg pParameterDlg = null;
            ParameterData pParameterData = null;
            System.Windows.Forms.DialogResult dr = DialogResult.Cancel;

            DataManager pDataManager = null;
            ulong ulPreIntTime = 0;
            ImageData pImageData = null;
            CalcSetting pCalcSetting = null;


            if (m_pChildForm == null)
            {
                return false;
            }

            //# ADD 2005.08.29
            nIndex = m_pChildForm.GetDataManager().GetIndex();
            //###########//

            //DataManager取得
            pDataManager = m_pChildForm.GetDataManager();

            // The current parameters seed the dialog, and their integration time is compared with
            // the dialog's result later on.
            pParameterData = pDataManager.GetParameterData();

            pDataManager.GetEEPROMData();

            // 2005.09.01 <ClearData>メソッド用
            pImageData = pDataManager.GetImageData();

            //計算処理も見直し  2005.08.19
            pCalcSetting = pDataManager.GetCalcSetting();

            //2005.08.01 積分時間しか取らない
            ulPreIntTime = pParameterData.m_ulIntegrationTime;
            
            //Dlgの初期化
            pParameterDlg = new ParameterDlg(ref m_pCommUSB, nIndex);
            // The dialog receives the USB object and the device index, and is filled from the
            // current parameters.
            pParameterDlg.Initialize(pParameterData);
            
            //Dlg表示
            dr = pParameterDlg.ShowDialog();
            if (dr != System.Windows.Forms.DialogResult.OK)
            {
                // Cancelling stores nothing and clears nothing.
                return true;
            }

            //データをデータ管理クラスに格納
            pDataManager.SetParameterData(pParameterDlg.GetDlgValue());


            // 積分時間が変更されていたらデータを削除する
            if (ulPreIntTime != pParameterDlg.GetDlgValue().m_ulIntegrationTime)
            {
                // A changed integration time makes the stored scans of every type stale. Dark and
                // reference dates are refreshed on the device window after they are cleared.
                pImageData.ClearData(DataType.MEASURE);
                pImageData.ClearData(DataType.DARK);
                m_pChildForm.UpDateDate(DataType.DARK);
                pImageData.ClearData(DataType.REFERENCE);
                m_pChildForm.UpDateDate(DataType.REFERENCE);

                // Dark subtraction, reference display and reference ratio are switched off,
                // because the dark and reference data they need has just been cleared.
                pCalcSetting.m_bDarkSub = false;
                pCalcSetting.m_bDispRefData = false;
                pCalcSetting.m_bRatioRefData = false;
                // The menu state depends on whether any measure scans remain: save state if some
                // do, opened state if none do.
                if (pImageData.GetDataCount(DataType.MEASURE) > 0)
                {
                    ChangeEnableMenu(VelviRaDef.D_MENU_STATE_SAVEDATA);
                }
                else
                {
                    ChangeEnableMenu(VelviRaDef.D_MENU_STATE_OPENED);
                }
            }

            //DataManager登録
            pDataManager.SetImageData(pImageData);
            // The manager is registered with the device window again, and the parameter tab is
            // refreshed from it.
            m_pChildForm.SetDataManager(ref pDataManager);
            m_pChildForm.UpDateParameterTab();
            return true;
        }

        /// <summary>
        /// Shows the coefficient editor with the DataManager's current conversion coefficients and
        /// stores the edited ones when the user presses OK. The device window's coefficient tab is
        /// refreshed whether or not anything changed.
        /// </summary>
        public void DispCoeffDlg()
        {
            CalibCoeffEditDlg pDlg = null;
            DataManager pDataManager = null;
            double[] arydblTemp = null;
            //# ADD 2005.09.01
            if (m_pChildForm == null)
            {
                return;
            }
            m_pChildForm.GetDataManager().GetIndex();
            //##################//
            
            //# ADD 2005.08.29
            //DataManager取得
            pDataManager = m_pChildForm.GetDataManager();

            pDataManager.GetEEPROMData();

            // These are the coefficients first set from m_arydblCoeff in InitializeDataManager, or
            // the last edited ones.
            arydblTemp = pDataManager.GetAppCalibCoeff();

            //ダイアログボックスの作成・初期化
            pDlg = new CalibCoeffEditDlg();
            pDlg.Initialize(ref m_pCommUSB, arydblTemp, true);

            //ダイアログボックスの表示
            if (pDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only OK replaces the coefficients. The new values appear in the header of later
                // saves.
                arydblTemp = pDlg.GetCoeff();

                pDataManager.SetAppCalibCoeff(arydblTemp);
            }
 
            //データをデータ管理クラスに格納
            m_pChildForm.SetDataManager(ref pDataManager);

            // Refreshed on both paths, so the tab always shows the manager's current values.
            m_pChildForm.UpDateCalibCoeffTab();
        }
		/****************************************************************
		 * 「ToolbtnParameter_Click()」メソッド							*
		 *																*
		 * 処理概要：ツールバーのパラメータ設定ボタンを選択時の動作		*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnParameter_Click(object sender, EventArgs e)
        {
            DispParameterDlg();
        }

		/****************************************************************
		 * 「MenuItemCalcSetting_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューの演算設定を選択時の動作					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemCalcSetting_Click(object sender, EventArgs e)
        {
            DispCalcSettingDlg();
        }

		/****************************************************************
		 * 「ToolbtnCalcSetting_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーの演算設定ボタンを選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnCalcSetting_Click(object sender, EventArgs e)
        {
            DispCalcSettingDlg();
        }

        /// <summary>
        /// Menu and toolbar both open the same coefficient dialog.
        /// </summary>
        private void MenuItemCoeffcient_Click(object sender, EventArgs e)
        {
            DispCoeffDlg();
        }

        private void ToolbtnCoeffcient_Click(object sender, EventArgs e)
        {
            DispCoeffDlg();
        }

		/****************************************************************
		 * 「DispCalcSettingDlg()」メソッド								*
		 *																*
		 * 処理概要：演算設定ダイアログを表示							*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void DispCalcSettingDlg()
        {
            // Shows the calculation settings dialog. Its dark and reference options are enabled
            // only when scans of those types exist. On OK it stores the new settings, sets the
            // graph's Y-axis title to match, and redraws the graph.
            CalcSettingDlg pCalcSettingDlg = null;
            CalcSetting pCalcSetting = null;
            ImageData pImageData = null;
            GraphSetting pGraphSetting = null;
            System.Windows.Forms.DialogResult dr = DialogResult.Cancel;
            bool bMes = false;
            bool bDark = false;
            bool bRef = false;
            DataManager pDataManager = null;

            if (m_pChildForm == null)
            {
                return;
            }

            //DataManager取得
            pDataManager = m_pChildForm.GetDataManager();
            //計算セッティングの取得
            pCalcSetting = pDataManager.GetCalcSetting();

            //Image取得
            pImageData = pDataManager.GetImageData();

            // ADD 2005.08.18
            pDataManager.GetEEPROMData();
            pGraphSetting = pDataManager.GetGraphSetting();
            //################################//
           
            if (pImageData.GetDataCount(DataType.DARK) > 0)
            {
                // Dark options can be chosen only when there are dark scans to subtract.
                bDark = true;
            }
            if (pImageData.GetDataCount(DataType.REFERENCE) > 0)
            {
                // Reference options can be chosen only when reference scans exist.
                bRef = true;
            }
            // Measure options are always enabled, whether or not measure scans exist.
            bMes = true;
           
            //Dlgの初期化
            pCalcSettingDlg = new CalcSettingDlg();
            pCalcSettingDlg.Initialize(pCalcSetting);
            // The data flags must be set after Initialize, so they apply on top of the loaded
            // settings.
            pCalcSettingDlg.SetControlState(bDark, bRef, bMes);
            //Dlgの表示
            dr = pCalcSettingDlg.ShowDialog();
            if (dr != System.Windows.Forms.DialogResult.OK)
            {
                // Cancelling changes neither the settings nor the axis title.
                return;
            }

            //演算設定のオブジェクトを取得
            pCalcSetting = pCalcSettingDlg.GetCalcSetting();
            // CHANGE 2005.08.18
            //Y軸タイトルを設定
            if (pCalcSetting.m_bDispRefData && pCalcSetting.m_bRatioRefData)
            {
                // The axis shows a ratio only when reference display and reference ratio are both
                // on; every other combination shows AD counts.
                pGraphSetting.m_strYAxisTitle = Resources.STR_RATIO;
            }
            else
            {
                pGraphSetting.m_strYAxisTitle = Resources.STR_ADCOUNT;
            }
            //#######################################//
            //# ADD 2005.08.29  
            pDataManager.SetCalcSetting(pCalcSetting);
            // The updated manager is handed back before UpDateGraph, so the redraw uses the new
            // settings and title.
            m_pChildForm.SetDataManager(ref pDataManager);
            //##############//
            //# ADD 2005.08.18
            //グラフ更新
            m_pChildForm.UpDateGraph();
            //#################//
        }

		/****************************************************************
		 * 「MenuItemAutoZoom_Click()」メソッド							*
		 *																*
		 * 処理概要：メニューのオートズーム設定を選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemAutoZoom_Click(object sender, EventArgs e)
        {
            // Auto zoom has CheckOnClick set in the designer, so the check mark has already
            // flipped before this handler runs; ChangeAutoScale then overwrites it from the stored
            // setting.
            ChangeAutoScale();
        }

		/****************************************************************
		 * 「ToolbtnAutoZoom_Click()」メソッド							*
		 *																*
		 * 処理概要：ツールバーのオートズーム設定を選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnAutoZoom_Click(object sender, EventArgs e)
        {
            ChangeAutoScale();
        }

        private void MenuItemLog_Click(object sender, EventArgs e)
        {
            ChangeLogScale();
        }

        private void ToolbtnLog_Click(object sender, EventArgs e)
        {
            ChangeLogScale();
        }

        /// <summary>
        /// Sets both log check marks to the opposite of the stored m_bLogScale, then asks the
        /// device window to toggle it. For example, with log off, both marks are set on and the
        /// window then switches log on, so the marks match the new state.
        /// </summary>
        public void ChangeLogScale()
        {
            DataManager pDataManager = null;
            GraphSetting pGraphSetting = null;

            if (m_pChildForm == null)
            {
                return;
            }

            pDataManager = m_pChildForm.GetDataManager();
            pGraphSetting = pDataManager.GetGraphSetting();
            // The marks are decided from the setting before the toggle, so this must run before
            // the call to m_pChildForm.ChangeLogScale.
            if (pGraphSetting.m_bLogScale == false)
            {
                MenuItemLog.Checked = true;
                ToolbtnLog.Checked = true;
            }
            else
            {
                MenuItemLog.Checked = false;
                ToolbtnLog.Checked = false;
            }
            m_pChildForm.ChangeLogScale();
        }

		/****************************************************************
		 * 「ChangeAutoScale()」メソッド								*
		 *																*
		 * 処理概要：オートズームの設定を変更する						*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void ChangeAutoScale()
        {
            // Same pattern as ChangeLogScale, applied to auto zoom: the marks show the inverse of
            // the stored m_bAutoScale, then the device window toggles it.
            DataManager pDataManager = null;
            GraphSetting pGraphSetting = null;

            if (m_pChildForm == null)
            {
                return;
            }

            pDataManager = m_pChildForm.GetDataManager();
            pGraphSetting = pDataManager.GetGraphSetting();
            if (pGraphSetting.m_bAutoScale == false)
            {
                MenuItemAutoZoom.Checked = true;
                ToolbtnAutoZoom.Checked = true;
            }
            else
            {
                MenuItemAutoZoom.Checked = false;
                ToolbtnAutoZoom.Checked = false;
            }

            // The device window flips the stored flag, which brings it back in line with the marks
            // just set.
            m_pChildForm.ChangeAutoScale();
        }

		/****************************************************************
		 * 「DefaultGraphScale()」メソッド								*
		 *																*
		 * 処理概要：デフォルトのグラフスケールに戻す					*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void DefaultGraphScale()
        {
            // Without a device window the check marks are left as they are.
            if (m_pChildForm == null)
            {
                return;
            }
            // The toolbar and menu check marks are cleared before the default scale is restored.
            ToolbtnAutoZoom.Checked = false;
            ToolbtnLog.Checked = false;
            MenuItemAutoZoom.Checked = false;
            MenuItemLog.Checked = false;

            // The device window restores the default scale after both menu and toolbar marks have
            // been cleared.
            m_pChildForm.DefaultGraphScale();
        }

		/****************************************************************
		 * 「DispClipBoardSetting()」メソッド							*
		 *																*
		 * 処理概要：クリップボード設定ダイアログを表示					*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void DispClipBoardSetting()
        {
            // Shows the clipboard settings dialog over the shared CommonData. On OK the field is
            // replaced by the object the dialog returns.
            ClipboardSettingDlg pClipBoardSettingDlg = null;
            System.Windows.Forms.DialogResult dr = DialogResult.Cancel;

            //Dlgの作成
            pClipBoardSettingDlg = new ClipboardSettingDlg(m_pCommonData);

            //Dlgの表示
            dr = pClipBoardSettingDlg.ShowDialog();
            if (dr != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // After this, other code holding the old CommonData object no longer sees the current
            // settings.
            m_pCommonData = pClipBoardSettingDlg.GetCommonData();
        }

		/****************************************************************
		 * 「MenuItemDefaultGraph_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューの標準グラフ設定を選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemDefaultGraph_Click(object sender, EventArgs e)
        {
            // Menu and toolbar both reach DefaultGraphScale.
            DefaultGraphScale();
        }

		/****************************************************************
		 * 「ToolbtnDefaultGraph_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーのデフォルトグラフボタンを選択時の動作	*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnDefaultGraph_Click(object sender, EventArgs e)
        {
            DefaultGraphScale();
        }

        private void MenuItemLogGraph_Click(object sender, EventArgs e)
        {
        }

        private void ToolbtnLogGraph_Click(object sender, EventArgs e)
        {
        }
        #endregion


        #region ディスプレイメニューイベント
        /****************************************************************
		 * 「MenuItemDispStatusBar_Click()」メソッド					*
		 *																*
		 * 処理概要：メニューのステータスバーを選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemDispStatusBar_Click(object sender, EventArgs e)
        {
            // Each display handler flips its visibility flag, shows or hides its bar, and sets its
            // menu check to match. The flag starts true to match the designer's Checked state.
            if (m_bShowMasureStatusbar != false)
            {
                statusMeasure.Hide();
                m_bShowMasureStatusbar = false;

                MenuItemDispStatusBar.CheckState = CheckState.Unchecked;
            }
            else
            {
                statusMeasure.Show();
                m_bShowMasureStatusbar = true;

                MenuItemDispStatusBar.CheckState = CheckState.Checked;
            }

        }

		/****************************************************************
		 * 「MenuItemDispMainToolBar_Click()」メソッド					*
		 *																*
		 * 処理概要：メニューのメインをを選択時の動作					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemDispMainToolBar_Click(object sender, EventArgs e)
        {
            // Hides or shows the main toolbar inside toolStripPanel1, using the same flag pattern.
            if (m_bShowMainToolbar != false)
            {
                toolStripMain.Hide();
                m_bShowMainToolbar = false;

                MenuItemDispMainToolBar.CheckState = CheckState.Unchecked;
            }
            else
            {
                toolStripMain.Show();
                m_bShowMainToolbar = true;

                MenuItemDispMainToolBar.CheckState = CheckState.Checked;
            }

        }

		/****************************************************************
		 * 「MenuItemDispMasuerToolBar_Click()」メソッド				*
		 *																*
		 * 処理概要：メニューの測定情報ツールバーを表示					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemDispMasuerToolBar_Click(object sender, EventArgs e)
        {
            // Measurement toolbar toggle, using the same flag pattern.
            if (m_bShowMasureToolbar != false)
            {
                toolStripMeasure.Hide();
                m_bShowMasureToolbar = false;

                MenuItemDispMasuerToolBar.CheckState = CheckState.Unchecked;
            }
            else
            {
                toolStripMeasure.Show();
                m_bShowMasureToolbar = true;

                MenuItemDispMasuerToolBar.CheckState = CheckState.Checked;
            }
        }

		/****************************************************************
		 * 「MenuItemDispFuncToolBar_Click()」メソッド					*
		 *																*
		 * 処理概要：メニューの詳細情報ツールバー表示					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemDispFuncToolBar_Click(object sender, EventArgs e)
        {
            // Function toolbar toggle, covering the parameter, calculation and coefficient
            // buttons.
            if (m_bShowFuncToolbar != false)
            {
                toolStripFunction.Hide();
                m_bShowFuncToolbar = false;

                MenuItemDispFuncToolBar.CheckState = CheckState.Unchecked;
            }
            else
            {
                toolStripFunction.Show();
                m_bShowFuncToolbar = true;

                MenuItemDispFuncToolBar.CheckState = CheckState.Checked;
            }
        }

		/****************************************************************
		 * 「MenuItemDispGraphToolBar_Click()」メソッド					*
		 *																*
		 * 処理概要：メニューのグラフツールバー表示						*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemDispGraphToolBar_Click(object sender, EventArgs e)
        {
            // Graph toolbar toggle, covering auto zoom, log, default graph and graph info.
            if (m_bShowGraphToolbar != false)
            {
                toolStripGraph.Hide();
                m_bShowGraphToolbar = false;

                MenuItemDispGraphToolBar.CheckState = CheckState.Unchecked;
            }
            else
            {
                toolStripGraph.Show();
                m_bShowGraphToolbar = true;

                MenuItemDispGraphToolBar.CheckState = CheckState.Checked;
            }
        }

        #endregion

        #region ウィンドウメニューイベント
		/****************************************************************
		 * 「MenuItemPileWindow_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューの重積表示							*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemPileWindow_Click(object sender, EventArgs e)
        {
            // Cascades the MDI child windows.
            LayoutMdi(MdiLayout.Cascade);
        }

		/****************************************************************
		 * 「ToolbtnPileWindow_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーの重積表示ボタンを選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnPileWindow_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

		/****************************************************************
		 * 「MenuItemLineWindow_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューの横並び表示を選択時の動作					*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemLineWindow_Click(object sender, EventArgs e)
        {
            // Tiles the MDI child windows horizontally.
            LayoutMdi(MdiLayout.TileHorizontal);
        }

		/****************************************************************
		 * 「ToolbtnLineWindow_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーの横並び表示ボタンを選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnLineWindow_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

		/****************************************************************
		 * 「MenuItemIconWindow_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューのアイコン表示を選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemIconWindow_Click(object sender, EventArgs e)
        {
            // Toggles minimizing across the MDI children. If none is minimized, all are minimized;
            // otherwise only the minimized ones are restored. For example, with two children of
            // which one is minimized, that one is restored and the other is left as it is.
            bool bRet = true;
            ChildForm pChildForm = null;
            ChildForm pChildFormTemp = null;

            foreach (Form f in MdiChildren)
            {
                // Every MDI child must be a ChildForm; any other form type would throw
                // InvalidCastException here.
                pChildForm = (ChildForm)f;

                //最小化されたフォームがあるかを調べる
                if (pChildForm.WindowState == FormWindowState.Minimized)
                {
                    bRet = false;
                }
            }

            //最小化されたフォームがなかった場合
            if (bRet)
            {
                foreach (Form f in MdiChildren)
                {
                    pChildFormTemp = (ChildForm)f;
                    pChildFormTemp.WindowState = FormWindowState.Minimized;
                }
            }
            //最小化されたフォームがあった場合
            else
            {
                foreach (Form f in MdiChildren)
                {
                    pChildFormTemp = (ChildForm)f;

                    //最小化されていたフォームを通常のサイズに戻す
                    if (pChildFormTemp.WindowState == FormWindowState.Minimized)
                    {
                        pChildFormTemp.WindowState = FormWindowState.Normal;
                    }
                }
            }
        }

		/****************************************************************
		 * 「ToolbtnIconWindow_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーのアイコン表示を選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnIconWindow_Click(object sender, EventArgs e)
        {
            // Same logic as MenuItemIconWindow_Click, used from the toolbar.
            bool bRet = true;
            ChildForm childForm = null;
            ChildForm childFormTemp = null;

            foreach (Form f in MdiChildren)
            {
                childForm = (ChildForm)f;

                //最小化されたフォームがあるかを調べる
                if (childForm.WindowState == FormWindowState.Minimized)
                {
                    bRet = false;
                }
            }

            //最小化されたフォームがなかった場合
            if (bRet)
            {
                foreach (Form f in MdiChildren)
                {
                    childFormTemp = (ChildForm)f;

                    childFormTemp.WindowState = FormWindowState.Minimized;
                }
            }
            //最小化されたフォームがあった場合
            else
            {
                foreach (Form f in MdiChildren)
                {
                    childFormTemp = (ChildForm)f;

                    //最小化されていたフォームを通常のサイズに戻す
                    if (childFormTemp.WindowState == FormWindowState.Minimized)
                    {
                        childFormTemp.WindowState = FormWindowState.Normal;
                    }
                }
            }
        }
        #endregion


        #region ヘルプメニュー
		/****************************************************************
		 * 「MenuItemGraphInfo_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューの情報を選択時の動作						*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemGraphInfo_Click(object sender, EventArgs e)
        {
            // Passes the request to the device window; without one, nothing happens.
            DispGraphInfo();
        }

		/****************************************************************
		 * 「ToolbtnGraphInfo_Click()」メソッド							*
		 *																*
		 * 処理概要：ツールバーの情報ボタンを選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnGraphInfo_Click(object sender, EventArgs e)
        {
            DispGraphInfo();
        }
		

		/****************************************************************
		 * 「MenuItemSystemInfo_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューのシステム情報を選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemSystemInfo_Click(object sender, EventArgs e)
        {
            // Menu and toolbar both open the system dialog.
            DisplaySystemInfo();
        }


		/****************************************************************
		 * 「ToolbtnSystemInfo_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーのシステム情報を選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnSystemInfo_Click(object sender, EventArgs e)
        {
            DisplaySystemInfo();
        }


		/****************************************************************
		 * 「DisplaySystemInfo()」メソッド								*
		 *																*
		 * 処理概要：システム情報ダイアログを表示						*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void DisplaySystemInfo()
        {
            // Shows the system dialog over the shared CommonData. On OK it replaces that object
            // and starts or stops the power-saving manager according to m_bDisablePowerSave.
            SystemDlg pSystemDlg = null;
            System.Windows.Forms.DialogResult dr = DialogResult.Cancel;

            //Dlgの作成
            pSystemDlg = new SystemDlg(m_pCommonData);

            //Dlgの表示
            dr = pSystemDlg.ShowDialog();
            if (dr != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            m_pCommonData = pSystemDlg.GetDlgValue();
            // This is where the manager comes to follow the setting; until this dialog returns OK
            // it keeps running from Initialize.
            if (m_pCommonData.m_bDisablePowerSave)
            {
                m_pPreventPowSavingManager.Start();
            }
            else
            {
                m_pPreventPowSavingManager.Stop();
            }
        }

		/****************************************************************
		 * 「MenuItemVersionInfo_Click()」メソッド						*
		 *																*
		 * 処理概要：メニューのバージョン情報を選択時の動作				*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MenuItemVersionInfo_Click(object sender, EventArgs e)
        {
            // Menu and toolbar both show the version dialog.
            DisplayVersionInfo();
        }

		/****************************************************************
		 * 「ToolbtnVersionInfo_Click()」メソッド						*
		 *																*
		 * 処理概要：ツールバーのバージョン情報を選択時の動作			*
		 * 返値	   ：なし												*
		 * 引数		：sender : このイベントを起こしたオブジェクト		*
		 *			　e		: イベントに関するデータを保持したクラス		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void ToolbtnVersionInfo_Click(object sender, EventArgs e)
        {
            DisplayVersionInfo();
        }
        #endregion

		/****************************************************************
		 * 「OpenDevice()」メソッド										*
		 *																*
		 * 処理概要：デバイスをオープンしダイアログを表示する			*
		 * 返値	   ：nRet : TRUEは正常終了、FALSEは異常終了				*
		 * 引数	   ：							                            *
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public bool OpenDevice()
        {
            // Opens the USB device, builds a DataManager from device readings, and only then
            // creates and shows the device window. Device index 0 is always used. Either failure
            // shows the invalid-handle message and returns false, with no window created.
            int nIndex = 0;
            bool bRet = false;
            DataManager pDataManager = null;

            // Requires Initialize to have created m_pCommUSB; Load calls this method only after
            // Initialize has succeeded.
            bRet = m_pCommUSB.OpenDevice();
            if (!bRet)
            {
                MessageBox.Show(Resources.STR_ERR_INVALID_HANDLE_VALUE);
                return false;
            }

            // A new manager is built for each open; InitializeDataManager fills it through the ref
            // parameter.
            pDataManager = new DataManager();

            //# CHANGE 2005.08.29 
            bRet = InitializeDataManager(nIndex,ref pDataManager);
            //#######################//
            // A device that cannot be read is closed again, as one that cannot be opened.
            if (!bRet)
            {
                m_pCommUSB.CloseDevice();
                MessageBox.Show(Resources.STR_ERR_INVALID_HANDLE_VALUE);
                return false;
            }

            //子ウィンドウを開く
            m_pChildForm = new ChildForm();
            // The device window receives this form, the shared USB object and the filled manager
            // before it is made an MDI child.
            m_pChildForm.Initialize(this, ref m_pCommUSB,ref pDataManager);
            // Making it an MDI child places it in the MDI client, so its later removal fires
            // MdiClient_ControlRemoved.
            m_pChildForm.MdiParent = this;
            // The graph information is set before the window is shown.
            m_pChildForm.DispGraphInfo();

            m_pChildForm.Show();
            // The window is maximized after Show, so it fills the MDI client.
            m_pChildForm.WindowState = FormWindowState.Maximized;


            return true;
        }

        /// <summary>
        /// Returns false when there is no device window. Otherwise it closes that window, which
        /// through MdiClient_ControlRemoved also closes the main window.
        /// </summary>
        public bool CloseDevice()
        {
            if (m_pChildForm == null)
            {
                return false;
            }
            m_pChildForm.Close();
            return true;
        }

		/****************************************************************
		 * 「InitializeDataManager()」メソッド							*
		 *																*
		 * 処理概要：データ管理クラスを初期化する						*
		 * 返値	   ：TRUE:正常終了、FALSE : 異常終了					*
		 * 引数	   ：pDataManager : データ管理クラスへのポインタ		*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public bool InitializeDataManager(int nIndex, ref DataManager pDataManager)
        {
            // Fills a DataManager from the device: integration time, gain, device information,
            // series information and calibration values, in that order. Each CommUSB call returns
            // 0 on success; any other value stops the method with false and nothing is stored in
            // the manager.
            long lRet = 1;
            EEPROMData pEEPROMData = new EEPROMData();
            ParameterData pParameterData = new ParameterData();
            GraphSetting pGraphSetting = new GraphSetting();
            ushort usPixelCount = 0;
            bool bWaveLength = false;

            //各データ読み込み
            lRet = m_pCommUSB.GetIntegrationTime(ref pParameterData.m_ulIntegrationTime);
            // A nonzero code from any read gives false, and OpenDevice then closes the device
            // again.
            if (lRet != 0)
            {
                return false;
            }
            lRet = m_pCommUSB.GetGain(ref pParameterData.m_ulGain);
            if (lRet != 0)
            {
                return false;
            }
            lRet = m_pCommUSB.GetDeviceInformation(ref pEEPROMData.m_pDeviceInfo);
            if (lRet != 0)
            {
                return false;
            }
            lRet = m_pCommUSB.GetSeriesInformation(ref pEEPROMData.m_pSeriesInfo);
            if (lRet != 0)
            {
                return false;
            }
            
            // The pixel count is fixed at D_PIXELSIZE (256) rather than read from the device. It
            // sizes the arrays for loaded spectra and the number of rows SaveMeasureData writes.
            usPixelCount = VelviRaDef.D_PIXELSIZE;
            pEEPROMData.m_usPixelSize = usPixelCount;

            // The device's calibration values are kept in the EEPROM data. The axis choice and the
            // saved header use m_arydblCoeff instead.
            lRet = m_pCommUSB.GetCalibrationCoefficient(ref pEEPROMData.m_arydblCalibValue);
            if (lRet != 0)
            {
                return false;
            }

            // Utility.CheckWaveLength decides from the constructor's coefficients whether the
            // graph uses a wavelength axis or a pixel axis; the titles follow that choice.
            bWaveLength = Utility.CheckWaveLength(m_arydblCoeff);
            if (bWaveLength == true)
            {
                pGraphSetting.m_bWaveLengthGraph = true;
                pGraphSetting.m_strXAxisTitle = Resources.STR_WAVELENGTH;
                pGraphSetting.m_strGraphTitle = Resources.STR_TITLE_WAVELENGTH;
            }
            else
            {
                pGraphSetting.m_bWaveLengthGraph = false;
                pGraphSetting.m_strXAxisTitle = Resources.STR_PIXEL;
                pGraphSetting.m_strGraphTitle = Resources.STR_TITLE_PIXEL;
            }

            // CHANGE 2005.08.18
            pGraphSetting.m_strYAxisTitle = Resources.STR_ADCOUNT;
            //############//
            pGraphSetting.m_aryLineData[0].m_coLineColor = Color.Red;
            pGraphSetting.m_aryLineData[1].m_coLineColor = Color.Blue;
            pGraphSetting.m_aryLineData[2].m_coLineColor = Color.Green;


            //データの格納
            pDataManager.SetEEPROMData(pEEPROMData);
            pDataManager.SetParameterData(pParameterData);
            pDataManager.SetGraphSetting(pGraphSetting);
            // Stores the device index; OpenDevice always passes 0, and DispParameterDlg later
            // reads it back with GetIndex.
            pDataManager.SetIndex(nIndex);
            //# ADD 2005.08.29waveflag
            pDataManager.SetIsDispWaveLength(bWaveLength);
            //# ADD 2005.09.01 係数値
            pDataManager.SetAppCalibCoeff(m_arydblCoeff);
            //#################//

            return true;
        }

		/****************************************************************
		 * 「DisplayVersionInfo()」メソッド								*
		 *																*
		 * 処理概要：ダイアログを表示する								*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void DisplayVersionInfo()
        {
            VersionDlg pVersionDlg = null;

            // ##### 2005.08.10
            FileVersionInfo myFileVersionInfo =
             FileVersionInfo.GetVersionInfo(
             System.Reflection.Assembly.GetExecutingAssembly().Location);
            // #############################

            string strDriver = "";
            string strModule = "";

			strDriver = m_pCommUSB.GetDLLVersion();
            strModule = myFileVersionInfo.FileVersion;

            //Dlgの作成
            pVersionDlg = new VersionDlg();
            pVersionDlg.Initialize(strModule, strDriver);

            //Dlgの表示
            pVersionDlg.ShowDialog();
        }

		/****************************************************************
		 * 「ChangeChildFormColor()」メソッド							*
		 *		ADD 2005.08.31 make Gif change other color(not gray)	*
		 * 処理概要：色変更処理を行う									*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void ChangeChildFormColor()
        {
            // Restores the device window's graph colour when that window is the active MDI child,
            // and changes it when a different child is active. When there is no active child,
            // nothing changes.
            Form form = null;

            form = this.ActiveMdiChild;
            if (form == null)
            {
                return;
            }
            else if (form == m_pChildForm)
            {
                //アクティブのとき 色を元に戻す
                m_pChildForm.ChangeGraphColor(true);
            }
            else if (m_pChildForm != null)
            {
                m_pChildForm.ChangeGraphColor(false);
            }
        }


		/****************************************************************
		 * 「IsAutoZoom()」メソッド										*
		 *																*
		 * 処理概要：オートズーム設定か取得しTrue/Falseを返す				*
		 * 返値	   ：bRet : オートズームの有効無効						*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public bool IsAutoZoom()
        {
            // Reads the auto-scale flag from the device window's graph settings; it is false when
            // there is no device window.
            DataManager pDataManager = null;
            GraphSetting pGraphSetting = null;

            if (m_pChildForm == null)
            {
                return false;
            }

            pDataManager = m_pChildForm.GetDataManager();
            pGraphSetting = pDataManager.GetGraphSetting();

            return pGraphSetting.m_bAutoScale;
        }

        /// <summary>
        /// Same as IsAutoZoom, but for the log-scale flag.
        /// </summary>
        public bool IsLog()
        {
            DataManager pDataManager = null;
            GraphSetting pGraphSetting = null;

            if (m_pChildForm == null)
            {
                return false;
            }

            pDataManager = m_pChildForm.GetDataManager();
            pGraphSetting = pDataManager.GetGraphSetting();

            return pGraphSetting.m_bLogScale;
        }

		/****************************************************************
		 * 「ChangeEnableMenu()」メソッド				               *
		 *																*
		 * 処理概要：メニューの使用可否を変更する							*
		 * 返値	   ：なし												*
		 * 引数	   ：nStatus : 状態									*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
		public void ChangeEnableMenu(int nStatus)
		{
            // Sets the Enabled state, and some Checked states, of every menu item and toolbar
            // button for one program state: device not open, opened, measuring, or holding saved
            // data. Any other value falls to the default case. The body runs under m_syncObject.
            Monitor.Enter(m_syncObject);

            //メニューの状態を変更
            switch (nStatus)
            {
                //デバイスクローズ時
                case VelviRaDef.D_MENU_STATE_NOTOPEN:
                    // Not-open state: file, measurement, tool and graph actions are off; exit, the
                    // display toggles, system info and version info stay on.
                    MenuItemMeasDataFileRead.Enabled = false;
                    MenuItemTextDataSave.Enabled = false;
                    MenuItemAppEnd.Enabled = true;

                    MenuItemMonitor.Enabled = false;
                    MenuItemMeasureData.Enabled = false;
                    MenuItemDark.Enabled = false;
                    MenuItemReference.Enabled = false;
                    MenuItemMeasureStop.Enabled = false;

                    MenuItemParameter.Enabled = false;
                    MenuItemCalcSetting.Enabled = false;
                    // Check marks are cleared as well, so a disabled button never shows a stale
                    // auto-zoom or log state.
                    MenuItemAutoZoom.Checked = false;
                    MenuItemAutoZoom.Enabled = false;
                    MenuItemLog.Checked = false;
                    MenuItemLog.Enabled = false;
                    MenuItemDefaultGraph.Enabled = false;

                    MenuItemDispStatusBar.Enabled = true;
                    MenuItemDispMainToolBar.Enabled = true;
                    MenuItemDispMasuerToolBar.Enabled = true;
                    MenuItemDispFuncToolBar.Enabled = true;
                    MenuItemDispGraphToolBar.Enabled = true;

                    MenuItemGraphInfo.Enabled = false;
                    MenuItemSystemInfo.Enabled = true;
                    MenuItemVersionInfo.Enabled = true;
                    MenuItemCoeffcient.Enabled = false;


                    ToolbtnTextDataSave.Enabled = false;
                    ToolbtnSystemInfo.Enabled = true;
                    ToolbtnVersionInfo.Enabled = true;

                    ToolbtnMonitor.Enabled = false;
                    ToolbtnMeasureData.Enabled = false;
                    ToolbtnDark.Enabled = false;
                    ToolbtnReference.Enabled = false;
                    ToolbtnMeasureStop.Enabled = false;

                    ToolbtnParameter.Enabled = false;
                    ToolbtnCalcSetting.Enabled = false;
                    ToolbtnAutoZoom.Checked = false;
                    ToolbtnAutoZoom.Enabled = false;
                    ToolbtnLog.Checked = false;
                    ToolbtnLog.Enabled = false;
                    ToolbtnDefaultGraph.Enabled = false;
                    ToolbtnGraphInfo.Enabled = false;
                    ToolbtnCoeffcient.Enabled = false;
                    break;

                //デバイスオープン時
                case VelviRaDef.D_MENU_STATE_OPENED:

                    //Hub003 change
                    MenuItemMeasDataFileRead.Enabled = true;
                    // Opened state: loading a file is allowed, but saving is not; measurement can
                    // start; stop is off because nothing is running.
                    MenuItemTextDataSave.Enabled = false;
                    MenuItemAppEnd.Enabled = true;

                    MenuItemMonitor.Enabled = true;
                    MenuItemMeasureData.Enabled = true;
                    MenuItemDark.Enabled = true;
                    MenuItemReference.Enabled = true;
                    MenuItemMeasureStop.Enabled = false;

                    MenuItemParameter.Enabled = true;
                    MenuItemCalcSetting.Enabled = true;
                    MenuItemAutoZoom.Enabled = true;
                    MenuItemLog.Enabled = true;
                    MenuItemDefaultGraph.Enabled = true;

                    MenuItemDispStatusBar.Enabled = true;
                    MenuItemDispMainToolBar.Enabled = true;
                    MenuItemDispMasuerToolBar.Enabled = true;
                    MenuItemDispFuncToolBar.Enabled = true;
                    MenuItemDispGraphToolBar.Enabled = true;


                    MenuItemGraphInfo.Enabled = true;
                    MenuItemSystemInfo.Enabled = true;
                    MenuItemVersionInfo.Enabled = true;
                    MenuItemCoeffcient.Enabled = true;


                    ToolbtnMeasDataFileRead.Enabled = true;       //新規に追加する
                    ToolbtnTextDataSave.Enabled = false;
                    ToolbtnSystemInfo.Enabled = true;
                    ToolbtnVersionInfo.Enabled = true;

                    ToolbtnMonitor.Enabled = true;
                    ToolbtnMeasureData.Enabled = true;
                    ToolbtnDark.Enabled = true;
                    ToolbtnReference.Enabled = true;
                    ToolbtnMeasureStop.Enabled = false;

                    ToolbtnParameter.Enabled = true;
                    ToolbtnCalcSetting.Enabled = true;
                    ToolbtnCoeffcient.Enabled = true;
                    // The auto-zoom and log marks are read back from the device window's graph
                    // settings through IsAutoZoom and IsLog, which return false when there is no
                    // device window.
                    if (IsAutoZoom() == false)
                    {
                        MenuItemAutoZoom.Checked = false;
                        ToolbtnAutoZoom.Checked = false;
                    }
                    else
                    {
                        MenuItemAutoZoom.Checked = true;
                        ToolbtnAutoZoom.Checked = true;
                    }
                    if (IsLog() == false)
                    {
                        MenuItemLog.Checked = false;
                        ToolbtnLog.Checked = false;
                    }
                    else
                    {
                        MenuItemLog.Checked = true;
                        ToolbtnLog.Checked = true;
                    }
                    ToolbtnAutoZoom.Enabled = true;
                    ToolbtnLog.Enabled = true;
                    ToolbtnDefaultGraph.Enabled = true;
                    ToolbtnGraphInfo.Enabled = true;
                    break;

                //計測中
                case VelviRaDef.D_MENU_STATE_MESURE:
                    // Measuring state: only stop, calculation settings, graph options and the
                    // informational items stay on. Exit, file actions, parameters and coefficients
                    // are off while a measurement runs.
                    MenuItemMeasDataFileRead.Enabled = false;
                    MenuItemTextDataSave.Enabled = false;
                    MenuItemAppEnd.Enabled = false;

                    MenuItemMonitor.Enabled = false;
                    MenuItemMeasureData.Enabled = false;
                    MenuItemDark.Enabled = false;
                    MenuItemReference.Enabled = false;
                    MenuItemMeasureStop.Enabled = true;

                    MenuItemParameter.Enabled = false;
                    // Calculation settings stay available during measurement, so
                    // DispCalcSettingDlg can change the graph while scans arrive.
                    MenuItemCalcSetting.Enabled = true;
                    MenuItemAutoZoom.Enabled = true;
                    MenuItemLog.Enabled = true;
                    MenuItemDefaultGraph.Enabled = true;

                    MenuItemDispStatusBar.Enabled = true;
                    MenuItemDispMainToolBar.Enabled = true;
                    MenuItemDispMasuerToolBar.Enabled = true;
                    MenuItemDispFuncToolBar.Enabled = true;
                    MenuItemDispGraphToolBar.Enabled = true;

                    MenuItemGraphInfo.Enabled = true;
                    MenuItemSystemInfo.Enabled = true;
                    MenuItemVersionInfo.Enabled = true;
                    MenuItemCoeffcient.Enabled = false;

                    ToolbtnMeasDataFileRead.Enabled = false;       //追加
                    ToolbtnTextDataSave.Enabled = false;
                    ToolbtnSystemInfo.Enabled = true;
                    ToolbtnVersionInfo.Enabled = true;

                    ToolbtnMonitor.Enabled = false;
                    ToolbtnMeasureData.Enabled = false;
                    ToolbtnDark.Enabled = false;
                    ToolbtnReference.Enabled = false;
                    ToolbtnMeasureStop.Enabled = true;

                    ToolbtnParameter.Enabled = false;
                    ToolbtnCalcSetting.Enabled = true;
                    ToolbtnCoeffcient.Enabled = false;

                    // The check marks are re-synced from the stored settings, as in the opened
                    // state.
                    if (IsAutoZoom() == false)
                    {
                        MenuItemAutoZoom.Checked = false;
                        ToolbtnAutoZoom.Checked = false;
                    }
                    else
                    {
                        MenuItemAutoZoom.Checked = true;
                        ToolbtnAutoZoom.Checked = true;
                    }

                    if (IsLog() == false)
                    {
                        MenuItemLog.Checked = false;
                        ToolbtnLog.Checked = false;
                    }
                    else
                    {
                        MenuItemLog.Checked = true;
                        ToolbtnLog.Checked = true;
                    }
                    ToolbtnAutoZoom.Enabled = true;
                    ToolbtnLog.Enabled = true;
                    ToolbtnDefaultGraph.Enabled = true;
                    ToolbtnGraphInfo.Enabled = true;
                    break;

                //画像取得＋メモリあり時
                case VelviRaDef.D_MENU_STATE_SAVEDATA:
                    // Saved-data state: like the opened state, but saving is enabled as well.
                    MenuItemMeasDataFileRead.Enabled = true;
                    MenuItemTextDataSave.Enabled = true;
                    MenuItemAppEnd.Enabled = true;

                    MenuItemMonitor.Enabled = true;
                    MenuItemMeasureData.Enabled = true;
                    MenuItemDark.Enabled = true;
                    MenuItemReference.Enabled = true;
                    MenuItemMeasureStop.Enabled = false;

                    MenuItemParameter.Enabled = true;
                    MenuItemCalcSetting.Enabled = true;
                    MenuItemAutoZoom.Enabled = true;
                    MenuItemLog.Enabled = true;
                    MenuItemDefaultGraph.Enabled = true;

                    MenuItemDispStatusBar.Enabled = true;
                    MenuItemDispMainToolBar.Enabled = true;
                    MenuItemDispMasuerToolBar.Enabled = true;
                    MenuItemDispFuncToolBar.Enabled = true;
                    MenuItemDispGraphToolBar.Enabled = true;

                    MenuItemGraphInfo.Enabled = true;
                    MenuItemSystemInfo.Enabled = true;
                    MenuItemVersionInfo.Enabled = true;
                    MenuItemCoeffcient.Enabled = true;


                    ToolbtnMeasDataFileRead.Enabled = true;       //追加
                    ToolbtnTextDataSave.Enabled = true;
                    ToolbtnSystemInfo.Enabled = true;
                    ToolbtnVersionInfo.Enabled = true;

                    ToolbtnMonitor.Enabled = true;
                    ToolbtnMeasureData.Enabled = true;
                    ToolbtnDark.Enabled = true;
                    ToolbtnReference.Enabled = true;
                    ToolbtnMeasureStop.Enabled = false;

                    ToolbtnParameter.Enabled = true;
                    ToolbtnCalcSetting.Enabled = true;
                    ToolbtnCoeffcient.Enabled = true;
                    // Only the auto-zoom marks are re-synced here; the log marks keep whatever
                    // state they already had.
                    if (IsAutoZoom() == false)
                    {
                        MenuItemAutoZoom.Checked = false;
                        ToolbtnAutoZoom.Checked = false;
                    }
                    else
                    {
                        MenuItemAutoZoom.Checked = true;
                        ToolbtnAutoZoom.Checked = true;
                    }
                    ToolbtnAutoZoom.Enabled = true;
                    ToolbtnLog.Enabled = true;
                    ToolbtnDefaultGraph.Enabled = true;
                    ToolbtnGraphInfo.Enabled = true;
                    break;
                default:
                    // Any other state value: everything that needs a device is off, and exit, the
                    // display toggles, system info and version info stay on. The auto-zoom and log
                    // marks are cleared.
                    MenuItemMeasDataFileRead.Enabled = false;
                    MenuItemTextDataSave.Enabled = false;
                    MenuItemAppEnd.Enabled = true;
                    MenuItemMonitor.Enabled = false;
                    MenuItemMeasureData.Enabled = false;
                    MenuItemDark.Enabled = false;
                    MenuItemReference.Enabled = false;
                    MenuItemMeasureStop.Enabled = false;
                    MenuItemParameter.Enabled = false;
                    MenuItemCalcSetting.Enabled = false;
                    MenuItemAutoZoom.Checked = false;

                    MenuItemAutoZoom.Enabled = false;
                    MenuItemLog.Checked = false;
                    MenuItemLog.Enabled = false;
                    MenuItemDefaultGraph.Enabled = false;

                    MenuItemDispStatusBar.Enabled = true;
                    MenuItemDispMainToolBar.Enabled = true;
                    MenuItemDispMasuerToolBar.Enabled = true;
                    MenuItemDispFuncToolBar.Enabled = true;
                    MenuItemDispGraphToolBar.Enabled = true;
                   
                    //ヘルプメニュー
                    MenuItemGraphInfo.Enabled = false;
                    MenuItemSystemInfo.Enabled = true;
                    MenuItemVersionInfo.Enabled = true;
                    MenuItemCoeffcient.Enabled = false;
                    
                    //ツールバー
                    ToolbtnMeasDataFileRead.Enabled = false;        //新規に追加
                    ToolbtnTextDataSave.Enabled = false;
                    ToolbtnSystemInfo.Enabled = true;
                    ToolbtnVersionInfo.Enabled = true;

                    ToolbtnMonitor.Enabled = false;
                    ToolbtnMeasureData.Enabled = false;
                    ToolbtnDark.Enabled = false;
                    ToolbtnReference.Enabled = false;
                    ToolbtnMeasureStop.Enabled = false;

                    ToolbtnParameter.Enabled = false;
                    ToolbtnCalcSetting.Enabled = false;
                    ToolbtnAutoZoom.Checked = false;
                    ToolbtnAutoZoom.Enabled = false;
                    ToolbtnLog.Checked = false;
                    ToolbtnLog.Enabled = false;
                    ToolbtnDefaultGraph.Enabled = false;
                    ToolbtnGraphInfo.Enabled = false;
                    ToolbtnCoeffcient.Enabled = false;
                    break;
            }

            // Releases the lock taken at the top of the method.
            Monitor.Exit(m_syncObject);
		}

		/****************************************************************
		 * 「DispGraphInfo()」メソッド						            *
		 *																*
		 * 処理概要：グラフ情報を表示する								*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void DispGraphInfo()
        {
            // Without a device window there is no graph, so nothing happens.
            if (m_pChildForm == null)
            {
                return;
            }

            m_pChildForm.DispGraphInfo();

        }

		/****************************************************************
		 * 「SetStatusBarValue()」メソッド				              *
		 *																*
		 * 処理概要：ステータスバーの表示を変更する						*
		 * 返値	   ：なし												*
		 * 引数	   ：pDataType : データタイプ							*
		 *			　unMeasureCount : 測定回数							*
		 *			　unMaxMeasureCount : 最大測定回数					*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void SetStatusBarValue(DataType pDataType, uint unMeasureCount, uint unMaxMeasureCount)
        {
            // Sets the status label and the progress bar under m_syncObject. Stopped hides the
            // bar; monitor shows a marquee with no counts; the other types show "count scan / max
            // scan" and fill the bar.
            string strBuf = "";

            Monitor.Enter(m_syncObject);

            //計測モードにより表示を変更
            if (pDataType == DataType.NONE)
            {
                // Stopped state: the label shows the stopped text and the progress bar is hidden.
                strBuf = Resources.STR_STATUSBAR_STOPPING;

                toolStripStatuslblState.Text = strBuf;
                toolStripMesureProgress.Visible = false;
            }
            else if(pDataType == DataType.MONITOR)
            {
                // Monitor shows no scan count; the marquee style animates without using Value.
                strBuf = Resources.STR_STATUSBAR_MEASURING;
                strBuf = strBuf + "(" + Resources.STR_MEASUREMODE_MONITOR + ")";

                toolStripStatuslblState.Text = strBuf;
                //Hub055 ADD 2007/10/26
                toolStripMesureProgress.Style = ProgressBarStyle.Marquee;
                toolStripMesureProgress.Visible=true;
            }
            else
            {
                if (pDataType == DataType.MEASURE)
                {
                    strBuf = Resources.STR_STATUSBAR_MEASURING;
                    strBuf = strBuf + "(" + Resources.STR_MEASUREMODE_MEASURE + ")";
                }
                else if (pDataType == DataType.DARK)
                {
                    strBuf = Resources.STR_STATUSBAR_MEASURING;
                    strBuf = strBuf + "(" + Resources.STR_MEASUREMODE_DARK + ")";
                }
                else
                {
                    // Any type other than MEASURE or DARK gets the reference label.
                    strBuf = Resources.STR_STATUSBAR_MEASURING;
                    strBuf = strBuf + "(" + Resources.STR_MEASUREMODE_REF + ")";
                }

                // For example, 3 scans of 10 gives the text "... 3scan / 10scan".
                strBuf += " " + unMeasureCount + "scan / " + unMaxMeasureCount + "scan";

                toolStripStatuslblState.Text = strBuf;

                // Maximum is set before Value, so a count above the old maximum is accepted.
                // Convert.ToInt32 throws OverflowException for a uint above int.MaxValue, and a
                // Value above Maximum throws ArgumentOutOfRangeException.
                toolStripMesureProgress.Maximum=Convert.ToInt32(unMaxMeasureCount);
                toolStripMesureProgress.Value = Convert.ToInt32(unMeasureCount);
                //Hub055 ADD 2007/10/26
                toolStripMesureProgress.Style = ProgressBarStyle.Continuous;
                toolStripMesureProgress.Visible=true;
            }

            Monitor.Exit(m_syncObject);


            return;
        }
		/****************************************************************
		 * 「MainForm_FormClosing()」メソッド			              *
		 *																*
		 * 処理概要：アプリケーション終了時に呼ばれる					*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close that follows the device window's removal is always allowed.
            if (m_bChildFormClose)
            {
                //MDI子ウィンドウ破棄完了 2004.07.15
                e.Cancel = false;
            }

            // Cleanup order is: store the ini setting, close the USB device, then stop
            // power-saving prevention if the setting had it enabled. A window whose Initialize
            // failed has none of these to clean up.
            if (!e.Cancel && m_pCommonData != null)
            {
                // Saves the save-axis setting that ReadIniFile read at start or that the last save
                // set.
                WriteIniFile();

                // Closes the device and the USB layer before the power-saving manager is touched.
                Uninitialize();

                // Stops the manager only when the setting is on; when it is off, DisplaySystemInfo
                // has already stopped the manager if it was ever used.
                if (m_pCommonData.m_bDisablePowerSave)
                {
                    m_pPreventPowSavingManager.Stop();
                }
            }
        }


		/****************************************************************
		 * 「Uninitialize()」メソッド									*
		 *																*
		 * 処理概要：フォームを閉じる際に呼ばれる関数					*
		 * 返値	   ：なし												*
		 * 引数	   ：なし												*
		 * 機能説明：													*
		 * 更新履歴：													*
		 ***************************************************************/
        public void Uninitialize()
        {
            // Releases the USB layer when the main window closes. With a device window, the device
            // is closed before the layer is released; without one, only the layer is released.
            DataManager pDataManager = null;

            // The USB device is closed only when a device window with a data manager exists.
            // Without a device window only the USB layer is uninitialized.
            if (m_pChildForm != null)
            {
                // The manager's presence is taken as the sign that OpenDevice completed and the
                // device is open.
                pDataManager = m_pChildForm.GetDataManager();

                if (pDataManager != null)
                {
                    // The device is closed before the USB layer that owns it is released.
                    m_pCommUSB.CloseDevice();
                    m_pCommUSB.Uninitialize();
                }
            }
            else
            {
                // The device did not open, but the USB layer was initialized.
                m_pCommUSB.Uninitialize();
            }
        }

        // ##### 2005.08.10 メインフォームにてデバイスの取り外しを検知し取扱い
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            //Windowsからのメッセージの取得
            WM nWindowsMessage = (WM)m.Msg;

            // Every window message passes through here; only the device-change message leads to
            // extra work.
            switch(nWindowsMessage)
            {
                //デバイスの挿入または取り外しに関するメッセージ
                case WM.WM_DEVICECHANGE:
                    // A device change with no device window open does nothing in
                    // CheckConnectDevice.
                    CheckConnectDevice();
                    break;
                default:
                    break;
            }

            // The base WndProc always runs afterwards, so normal message handling continues.
            base.WndProc(ref m);
        }

        private void CheckConnectDevice()
        {
            // Treats the device as removed only when a device window exists, is not measuring, and
            // its CheckDevice returns false. During a measurement no check is made.
            bool bRet = false;
            bool bRemoveDevice = false;

            if (m_pChildForm != null)
            {
                bRet = m_pChildForm.IsMeasure();
                if (!bRet)
                {
                    // The device is checked only while idle; when it is measuring, bRet stays true
                    // and nothing is removed.
                    bRet = m_pChildForm.CheckDevice();
                    if (!bRet)
                    {
                        bRemoveDevice = true;
                    }
                }
            }
            if (bRemoveDevice)
            {
                // Tells the user first. Then the device window is flagged, closed and disposed;
                // its removal from the MDI client closes the main window as well.
                MessageBox.Show(Resources.STR_DEVICEREMOVE);
                // The remove flag is set before Close, so the device window closes knowing the
                // device is gone.
                m_pChildForm.SetRemoveEndFlag();
                m_pChildForm.Close();
                m_pChildForm.Dispose();
            }
        }

    }
}	
