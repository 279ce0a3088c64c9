/*
 * Runs one spectrometer device's measurement window: a graph control in one split pane, and
 * read-only tabs of measurement info, parameters, EEPROM values, calibration coefficients and
 * graph options in the other. Initialize must be called before the form loads, because
 * ChildForm_Load calls GraphInitialize, which reads the pixel count, coefficients and graph
 * settings from the shared DataManager and registers three data series and four cursors on cGraph.
 * StartMeasure hands the USB link and DataManager to the MeasureManager, which then reports each
 * scan through InformMeasureData and the stop through InformMeasureEnd or InformError. Each redraw
 * takes the newest raw ushort frame, corrects it in CalcData, and stores the result as display
 * data. Cursor statistics and the optional Gaussian fit between the two vertical cursors are then
 * derived from that display data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace VelviRa
{
	/// <summary>
	/// Form whose graph and tabs all read and write the DataManager passed to Initialize; WndProc
	/// reaches MdiParent, so the form is expected to be shown as an MDI child.
	/// </summary>
	public class ChildForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer container; it owns the line-style image list created with it in
		/// InitializeComponent and is released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set true in Initialize and false while closing; FormClosing sets it back to true
		/// whenever the close is cancelled, so IsOpen reports false only for a window that is
		/// really going away.
		/// </summary>
		private bool m_bOpen;			// ウィンドウが常に開いているかどうかのフラグ
		/// <summary>
		/// Receives the menu enable state through ChangeMenu and the scan progress through
		/// SetStatusBarValue.
		/// </summary>
		private MainForm m_pMainForm;	// メインフォーム
        /// <summary>
        /// Created in Initialize with this form as its owner.
        /// </summary>
        private CooledForm m_pCooledForm;   // Mu変換中止フォーム
		/// <summary>
		/// Shared store of settings, EEPROM data and image buffers. Handlers fetch an object with a
		/// Get call, change it, and hand it back with the matching Set call before redrawing.
		/// </summary>
		private DataManager m_pDataManager;		    // データマネージャ
		/// <summary>
		/// Created once in Initialize; StartMeasure re-initializes it with the USB link, the
		/// DataManager and this form before each run, and IsMeasure and FormClosing query it.
		/// </summary>
		private MeasureManager m_objMeasureManager;	// 測定器マネージャ
        /// <summary>
        /// One dialog is kept for the form's lifetime; btnColor_Click presets it with the current
        /// swatch colour before each ShowDialog.
        /// </summary>
        private ColorDialog m_ColorDlg;			    // 系列の色で保持するカラーダイアログ
        /// <summary>
        /// USB link given by reference to Initialize; it is passed on to the measure manager and
        /// the coefficient write dialog, and is used directly by CheckDevice and ResetDevice.
        /// </summary>
        private CommUSB m_pCommUSB;			        // USBコミュニケーションクラス
		/// <summary>
		/// Last state passed to ChangeMenu. ChildForm_Activated re-applies it, so the main menu
		/// follows whichever child window has focus.
		/// </summary>
		private int m_nMenuStatus;							// メニューステータス
        /// <summary>
        /// Series ID returned by cGraph.AddData in GraphInitialize; every later style, visibility
        /// and data call for the raw or corrected measurement curve uses it.
        /// </summary>
        private int     m_nMeasureGraphID;                  // 測定データグラフID
        /// <summary>
        /// Series ID for the reference overlay, registered second in GraphInitialize and hidden
        /// until a reference average can be shown.
        /// </summary>
        private int     m_nRefGraphID;                      // 参照データグラフID
        /// <summary>
        /// Series ID for the fitted Gaussian curve. DrawGaussGraph fills this series only between
        /// the two vertical cursors.
        /// </summary>
        private int     m_nGaussGraphID;                    // ガウスフィットデータグラフID
        /// <summary>
        /// Cursor ID of a vertical cursor, so its value is an X position in pixel or wavelength
        /// units; it and m_nXCusor2 bound the statistics and the Gaussian fit range.
        /// </summary>
        private int     m_nXCusor1;                         // X軸水平カーソル1
        private int     m_nXCusor2;                         // X軸水平カーソル2
        /// <summary>
        /// Cursor ID of a horizontal cursor, so its value is a Y level; its value is shown next to
        /// the X cursor positions.
        /// </summary>
        private int     m_nYCusor1;                         // Y軸垂直カーソル1
        private int     m_nYCusor2;                         // Y軸垂直カーソル2
        /// <summary>
        /// Y values of the last successful Gaussian fit; DrawGaussGraph replaces the list only when
        /// the fit reports success.
        /// </summary>
        private ArrayList m_paryYGaussData;                 // ガウスフィットグラフY軸データ

		/// <summary>
		/// Throttle counter for cGraph_MouseMove: cursor statistics and the fit are recomputed on
		/// every third mouse-move event instead of on each one.
		/// </summary>
		private int m_nUpdateCount;			// カーソルデータアップデート用の変数
        /// <summary>
        /// Set by SetRemoveEndFlag after the device is gone; while true, FormClosing skips the
        /// coefficient write dialog, which would need the device.
        /// </summary>
        private bool m_bRemoveEnd;          // デバイス取り外し後フラグ
		
		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">ApplicationResourceからオブジェクトを解放する場合はtrue</param>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on an explicit Dispose, not on the finalizer
			// path where disposing is false.
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			// The base Form releases its own window and child controls after the container.
			base.Dispose( disposing );
		}
		
	    #region Windowsフォームで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChildForm));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.chkDarkSub = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label34 = new System.Windows.Forms.Label();
			this.edtPeakVal = new System.Windows.Forms.TextBox();
			this.edtFWHM = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.edtPeakCenter = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.edtYAxisMax = new System.Windows.Forms.TextBox();
			this.edtStandDeviation = new System.Windows.Forms.TextBox();
			this.edtAverage = new System.Windows.Forms.TextBox();
			this.edtYAxisMin = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.edtReferenceData = new System.Windows.Forms.TextBox();
			this.edtDarkData = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.edtXCursor2Y = new System.Windows.Forms.TextBox();
			this.edtXCursor2X = new System.Windows.Forms.TextBox();
			this.edtXCursor1Y = new System.Windows.Forms.TextBox();
			this.edtXCursor1X = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.edtMeasMode = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbtnXWavelength = new System.Windows.Forms.RadioButton();
			this.rbtnXPixel = new System.Windows.Forms.RadioButton();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.edtGain = new System.Windows.Forms.TextBox();
			this.edtIntegrationTime = new System.Windows.Forms.TextBox();
			this.edtAverageCount = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.edtScanCount = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.label51 = new System.Windows.Forms.Label();
			this.edtFirmware = new System.Windows.Forms.TextBox();
			this.label50 = new System.Windows.Forms.Label();
			this.edtVendor = new System.Windows.Forms.TextBox();
			this.edtSerialNumber = new System.Windows.Forms.TextBox();
			this.edtProduct = new System.Windows.Forms.TextBox();
			this.edtUnitID = new System.Windows.Forms.TextBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.edtWavelengthCoeffA5 = new System.Windows.Forms.TextBox();
			this.edtWavelengthCoeffA4 = new System.Windows.Forms.TextBox();
			this.edtWavelengthCoeffA3 = new System.Windows.Forms.TextBox();
			this.edtWavelengthCoeffA2 = new System.Windows.Forms.TextBox();
			this.edtWavelengthCoeffA1 = new System.Windows.Forms.TextBox();
			this.edtWavelengthCoeffA0 = new System.Windows.Forms.TextBox();
			this.label29 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.label44 = new System.Windows.Forms.Label();
			this.label45 = new System.Windows.Forms.Label();
			this.label46 = new System.Windows.Forms.Label();
			this.label47 = new System.Windows.Forms.Label();
			this.label48 = new System.Windows.Forms.Label();
			this.label49 = new System.Windows.Forms.Label();
			this.edtEEPROMB5 = new System.Windows.Forms.TextBox();
			this.edtAppB5 = new System.Windows.Forms.TextBox();
			this.edtEEPROMB4 = new System.Windows.Forms.TextBox();
			this.edtAppB4 = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.edtEEPROMB3 = new System.Windows.Forms.TextBox();
			this.edtAppB3 = new System.Windows.Forms.TextBox();
			this.edtEEPROMB2 = new System.Windows.Forms.TextBox();
			this.edtAppB2 = new System.Windows.Forms.TextBox();
			this.edtEEPROMB1 = new System.Windows.Forms.TextBox();
			this.edtAppB1 = new System.Windows.Forms.TextBox();
			this.edtEEPROMA0 = new System.Windows.Forms.TextBox();
			this.edtAppA0 = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.label37 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.label39 = new System.Windows.Forms.Label();
			this.label43 = new System.Windows.Forms.Label();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.groupBox13 = new System.Windows.Forms.GroupBox();
			this.edtYaxisTitle = new System.Windows.Forms.TextBox();
			this.edtXaxisTitle = new System.Windows.Forms.TextBox();
			this.edtGraphTitle = new System.Windows.Forms.TextBox();
			this.label42 = new System.Windows.Forms.Label();
			this.label41 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.btnColor = new System.Windows.Forms.Button();
			this.cmbLineWidth = new System.Windows.Forms.ComboBox();
			this.edtColor = new System.Windows.Forms.TextBox();
			this.cmbLineStyle = new System.Windows.Forms.ComboBox();
			this.cmbDataPlot = new System.Windows.Forms.ComboBox();
			this.label33 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblScanCount = new System.Windows.Forms.Label();
			this.lblTotalScanCount = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.imageListLineStyle = new System.Windows.Forms.ImageList(this.components);
			this.cGraph = new CGraph();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.groupBox13.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.BackgroundImage = null;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer1.Font = null;
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
			this.splitContainer1.Panel1.BackgroundImage = null;
			this.splitContainer1.Panel1.Controls.Add(this.cGraph);
			this.splitContainer1.Panel1.Font = null;
			// 
			// splitContainer1.Panel2
			// 
			resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
			this.splitContainer1.Panel2.BackgroundImage = null;
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Panel2.Font = null;
			// 
			// splitContainer2
			// 
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
			this.splitContainer2.BackgroundImage = null;
			this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer2.Font = null;
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
			this.splitContainer2.Panel1.BackgroundImage = null;
			this.splitContainer2.Panel1.Controls.Add(this.tabControl1);
			this.splitContainer2.Panel1.Font = null;
			// 
			// splitContainer2.Panel2
			// 
			resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
			this.splitContainer2.Panel2.BackgroundImage = null;
			this.splitContainer2.Panel2.Controls.Add(this.progressBar1);
			this.splitContainer2.Panel2.Controls.Add(this.lblScanCount);
			this.splitContainer2.Panel2.Controls.Add(this.lblTotalScanCount);
			this.splitContainer2.Panel2.Controls.Add(this.label1);
			this.splitContainer2.Panel2.Font = null;
			// 
			// tabControl1
			// 
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.BackgroundImage = null;
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Font = null;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.BackgroundImage = null;
			this.tabPage1.Controls.Add(this.chkDarkSub);
			this.tabPage1.Controls.Add(this.groupBox4);
			this.tabPage1.Controls.Add(this.groupBox3);
			this.tabPage1.Controls.Add(this.edtReferenceData);
			this.tabPage1.Controls.Add(this.edtDarkData);
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.edtMeasMode);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Font = null;
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// chkDarkSub
			// 
			resources.ApplyResources(this.chkDarkSub, "chkDarkSub");
			this.chkDarkSub.AutoCheck = false;
			this.chkDarkSub.BackgroundImage = null;
			this.chkDarkSub.Font = null;
			this.chkDarkSub.Name = "chkDarkSub";
			this.chkDarkSub.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.BackgroundImage = null;
			this.groupBox4.Controls.Add(this.label34);
			this.groupBox4.Controls.Add(this.edtPeakVal);
			this.groupBox4.Controls.Add(this.edtFWHM);
			this.groupBox4.Controls.Add(this.label14);
			this.groupBox4.Controls.Add(this.edtPeakCenter);
			this.groupBox4.Controls.Add(this.label13);
			this.groupBox4.Font = null;
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// label34
			// 
			resources.ApplyResources(this.label34, "label34");
			this.label34.Font = null;
			this.label34.Name = "label34";
			// 
			// edtPeakVal
			// 
			resources.ApplyResources(this.edtPeakVal, "edtPeakVal");
			this.edtPeakVal.BackgroundImage = null;
			this.edtPeakVal.Font = null;
			this.edtPeakVal.Name = "edtPeakVal";
			this.edtPeakVal.ReadOnly = true;
			// 
			// edtFWHM
			// 
			resources.ApplyResources(this.edtFWHM, "edtFWHM");
			this.edtFWHM.BackgroundImage = null;
			this.edtFWHM.Font = null;
			this.edtFWHM.Name = "edtFWHM";
			this.edtFWHM.ReadOnly = true;
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Font = null;
			this.label14.Name = "label14";
			// 
			// edtPeakCenter
			// 
			resources.ApplyResources(this.edtPeakCenter, "edtPeakCenter");
			this.edtPeakCenter.BackgroundImage = null;
			this.edtPeakCenter.Font = null;
			this.edtPeakCenter.Name = "edtPeakCenter";
			this.edtPeakCenter.ReadOnly = true;
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Font = null;
			this.label13.Name = "label13";
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.BackgroundImage = null;
			this.groupBox3.Controls.Add(this.edtYAxisMax);
			this.groupBox3.Controls.Add(this.edtStandDeviation);
			this.groupBox3.Controls.Add(this.edtAverage);
			this.groupBox3.Controls.Add(this.edtYAxisMin);
			this.groupBox3.Controls.Add(this.label12);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Font = null;
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// edtYAxisMax
			// 
			resources.ApplyResources(this.edtYAxisMax, "edtYAxisMax");
			this.edtYAxisMax.BackgroundImage = null;
			this.edtYAxisMax.Font = null;
			this.edtYAxisMax.Name = "edtYAxisMax";
			this.edtYAxisMax.ReadOnly = true;
			// 
			// edtStandDeviation
			// 
			resources.ApplyResources(this.edtStandDeviation, "edtStandDeviation");
			this.edtStandDeviation.BackgroundImage = null;
			this.edtStandDeviation.Font = null;
			this.edtStandDeviation.Name = "edtStandDeviation";
			this.edtStandDeviation.ReadOnly = true;
			// 
			// edtAverage
			// 
			resources.ApplyResources(this.edtAverage, "edtAverage");
			this.edtAverage.BackgroundImage = null;
			this.edtAverage.Font = null;
			this.edtAverage.Name = "edtAverage";
			this.edtAverage.ReadOnly = true;
			// 
			// edtYAxisMin
			// 
			resources.ApplyResources(this.edtYAxisMin, "edtYAxisMin");
			this.edtYAxisMin.BackgroundImage = null;
			this.edtYAxisMin.Font = null;
			this.edtYAxisMin.Name = "edtYAxisMin";
			this.edtYAxisMin.ReadOnly = true;
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Font = null;
			this.label12.Name = "label12";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Font = null;
			this.label11.Name = "label11";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Font = null;
			this.label10.Name = "label10";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Font = null;
			this.label9.Name = "label9";
			// 
			// edtReferenceData
			// 
			resources.ApplyResources(this.edtReferenceData, "edtReferenceData");
			this.edtReferenceData.BackgroundImage = null;
			this.edtReferenceData.Font = null;
			this.edtReferenceData.Name = "edtReferenceData";
			this.edtReferenceData.ReadOnly = true;
			// 
			// edtDarkData
			// 
			resources.ApplyResources(this.edtDarkData, "edtDarkData");
			this.edtDarkData.BackgroundImage = null;
			this.edtDarkData.Font = null;
			this.edtDarkData.Name = "edtDarkData";
			this.edtDarkData.ReadOnly = true;
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.BackgroundImage = null;
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.edtXCursor2Y);
			this.groupBox2.Controls.Add(this.edtXCursor2X);
			this.groupBox2.Controls.Add(this.edtXCursor1Y);
			this.groupBox2.Controls.Add(this.edtXCursor1X);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Font = null;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Font = null;
			this.label8.Name = "label8";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Font = null;
			this.label7.Name = "label7";
			// 
			// edtXCursor2Y
			// 
			resources.ApplyResources(this.edtXCursor2Y, "edtXCursor2Y");
			this.edtXCursor2Y.BackgroundImage = null;
			this.edtXCursor2Y.Font = null;
			this.edtXCursor2Y.Name = "edtXCursor2Y";
			this.edtXCursor2Y.ReadOnly = true;
			// 
			// edtXCursor2X
			// 
			resources.ApplyResources(this.edtXCursor2X, "edtXCursor2X");
			this.edtXCursor2X.BackgroundImage = null;
			this.edtXCursor2X.Font = null;
			this.edtXCursor2X.Name = "edtXCursor2X";
			this.edtXCursor2X.ReadOnly = true;
			// 
			// edtXCursor1Y
			// 
			resources.ApplyResources(this.edtXCursor1Y, "edtXCursor1Y");
			this.edtXCursor1Y.BackgroundImage = null;
			this.edtXCursor1Y.Font = null;
			this.edtXCursor1Y.Name = "edtXCursor1Y";
			this.edtXCursor1Y.ReadOnly = true;
			// 
			// edtXCursor1X
			// 
			resources.ApplyResources(this.edtXCursor1X, "edtXCursor1X");
			this.edtXCursor1X.BackgroundImage = null;
			this.edtXCursor1X.Font = null;
			this.edtXCursor1X.Name = "edtXCursor1X";
			this.edtXCursor1X.ReadOnly = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Font = null;
			this.label6.Name = "label6";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Font = null;
			this.label5.Name = "label5";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// edtMeasMode
			// 
			resources.ApplyResources(this.edtMeasMode, "edtMeasMode");
			this.edtMeasMode.BackgroundImage = null;
			this.edtMeasMode.Font = null;
			this.edtMeasMode.Name = "edtMeasMode";
			this.edtMeasMode.ReadOnly = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.rbtnXWavelength);
			this.groupBox1.Controls.Add(this.rbtnXPixel);
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// rbtnXWavelength
			// 
			resources.ApplyResources(this.rbtnXWavelength, "rbtnXWavelength");
			this.rbtnXWavelength.BackgroundImage = null;
			this.rbtnXWavelength.Checked = true;
			this.rbtnXWavelength.Font = null;
			this.rbtnXWavelength.Name = "rbtnXWavelength";
			this.rbtnXWavelength.TabStop = true;
			this.rbtnXWavelength.UseVisualStyleBackColor = true;
			this.rbtnXWavelength.CheckedChanged += new System.EventHandler(this.rbtnXWavelength_CheckedChanged);
			// 
			// rbtnXPixel
			// 
			resources.ApplyResources(this.rbtnXPixel, "rbtnXPixel");
			this.rbtnXPixel.BackgroundImage = null;
			this.rbtnXPixel.Font = null;
			this.rbtnXPixel.Name = "rbtnXPixel";
			this.rbtnXPixel.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.BackgroundImage = null;
			this.tabPage2.Controls.Add(this.edtGain);
			this.tabPage2.Controls.Add(this.edtIntegrationTime);
			this.tabPage2.Controls.Add(this.edtAverageCount);
			this.tabPage2.Controls.Add(this.label18);
			this.tabPage2.Controls.Add(this.label17);
			this.tabPage2.Controls.Add(this.label16);
			this.tabPage2.Controls.Add(this.edtScanCount);
			this.tabPage2.Controls.Add(this.label15);
			this.tabPage2.Font = null;
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// edtGain
			// 
			resources.ApplyResources(this.edtGain, "edtGain");
			this.edtGain.BackgroundImage = null;
			this.edtGain.Font = null;
			this.edtGain.Name = "edtGain";
			this.edtGain.ReadOnly = true;
			// 
			// edtIntegrationTime
			// 
			resources.ApplyResources(this.edtIntegrationTime, "edtIntegrationTime");
			this.edtIntegrationTime.BackgroundImage = null;
			this.edtIntegrationTime.Font = null;
			this.edtIntegrationTime.Name = "edtIntegrationTime";
			this.edtIntegrationTime.ReadOnly = true;
			// 
			// edtAverageCount
			// 
			resources.ApplyResources(this.edtAverageCount, "edtAverageCount");
			this.edtAverageCount.BackgroundImage = null;
			this.edtAverageCount.Font = null;
			this.edtAverageCount.Name = "edtAverageCount";
			this.edtAverageCount.ReadOnly = true;
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Font = null;
			this.label18.Name = "label18";
			// 
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.label17.Font = null;
			this.label17.Name = "label17";
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.label16.Font = null;
			this.label16.Name = "label16";
			// 
			// edtScanCount
			// 
			resources.ApplyResources(this.edtScanCount, "edtScanCount");
			this.edtScanCount.BackgroundImage = null;
			this.edtScanCount.Font = null;
			this.edtScanCount.Name = "edtScanCount";
			this.edtScanCount.ReadOnly = true;
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Font = null;
			this.label15.Name = "label15";
			// 
			// tabPage3
			// 
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.BackgroundImage = null;
			this.tabPage3.Controls.Add(this.label51);
			this.tabPage3.Controls.Add(this.edtFirmware);
			this.tabPage3.Controls.Add(this.label50);
			this.tabPage3.Controls.Add(this.edtVendor);
			this.tabPage3.Controls.Add(this.edtSerialNumber);
			this.tabPage3.Controls.Add(this.edtProduct);
			this.tabPage3.Controls.Add(this.edtUnitID);
			this.tabPage3.Controls.Add(this.groupBox5);
			this.tabPage3.Controls.Add(this.label23);
			this.tabPage3.Controls.Add(this.label22);
			this.tabPage3.Controls.Add(this.label21);
			this.tabPage3.Font = null;
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// label51
			// 
			resources.ApplyResources(this.label51, "label51");
			this.label51.Font = null;
			this.label51.Name = "label51";
			// 
			// edtFirmware
			// 
			resources.ApplyResources(this.edtFirmware, "edtFirmware");
			this.edtFirmware.BackgroundImage = null;
			this.edtFirmware.Font = null;
			this.edtFirmware.Name = "edtFirmware";
			this.edtFirmware.ReadOnly = true;
			// 
			// label50
			// 
			resources.ApplyResources(this.label50, "label50");
			this.label50.Font = null;
			this.label50.Name = "label50";
			// 
			// edtVendor
			// 
			resources.ApplyResources(this.edtVendor, "edtVendor");
			this.edtVendor.BackgroundImage = null;
			this.edtVendor.Font = null;
			this.edtVendor.Name = "edtVendor";
			this.edtVendor.ReadOnly = true;
			// 
			// edtSerialNumber
			// 
			resources.ApplyResources(this.edtSerialNumber, "edtSerialNumber");
			this.edtSerialNumber.BackgroundImage = null;
			this.edtSerialNumber.Font = null;
			this.edtSerialNumber.Name = "edtSerialNumber";
			this.edtSerialNumber.ReadOnly = true;
			// 
			// edtProduct
			// 
			resources.ApplyResources(this.edtProduct, "edtProduct");
			this.edtProduct.BackgroundImage = null;
			this.edtProduct.Font = null;
			this.edtProduct.Name = "edtProduct";
			this.edtProduct.ReadOnly = true;
			// 
			// edtUnitID
			// 
			resources.ApplyResources(this.edtUnitID, "edtUnitID");
			this.edtUnitID.BackgroundImage = null;
			this.edtUnitID.Font = null;
			this.edtUnitID.Name = "edtUnitID";
			this.edtUnitID.ReadOnly = true;
			// 
			// groupBox5
			// 
			resources.ApplyResources(this.groupBox5, "groupBox5");
			this.groupBox5.BackgroundImage = null;
			this.groupBox5.Controls.Add(this.edtWavelengthCoeffA5);
			this.groupBox5.Controls.Add(this.edtWavelengthCoeffA4);
			this.groupBox5.Controls.Add(this.edtWavelengthCoeffA3);
			this.groupBox5.Controls.Add(this.edtWavelengthCoeffA2);
			this.groupBox5.Controls.Add(this.edtWavelengthCoeffA1);
			this.groupBox5.Controls.Add(this.edtWavelengthCoeffA0);
			this.groupBox5.Controls.Add(this.label29);
			this.groupBox5.Controls.Add(this.label28);
			this.groupBox5.Controls.Add(this.label27);
			this.groupBox5.Controls.Add(this.label26);
			this.groupBox5.Controls.Add(this.label25);
			this.groupBox5.Controls.Add(this.label24);
			this.groupBox5.Font = null;
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.TabStop = false;
			// 
			// edtWavelengthCoeffA5
			// 
			resources.ApplyResources(this.edtWavelengthCoeffA5, "edtWavelengthCoeffA5");
			this.edtWavelengthCoeffA5.BackgroundImage = null;
			this.edtWavelengthCoeffA5.Font = null;
			this.edtWavelengthCoeffA5.Name = "edtWavelengthCoeffA5";
			this.edtWavelengthCoeffA5.ReadOnly = true;
			// 
			// edtWavelengthCoeffA4
			// 
			resources.ApplyResources(this.edtWavelengthCoeffA4, "edtWavelengthCoeffA4");
			this.edtWavelengthCoeffA4.BackgroundImage = null;
			this.edtWavelengthCoeffA4.Font = null;
			this.edtWavelengthCoeffA4.Name = "edtWavelengthCoeffA4";
			this.edtWavelengthCoeffA4.ReadOnly = true;
			// 
			// edtWavelengthCoeffA3
			// 
			resources.ApplyResources(this.edtWavelengthCoeffA3, "edtWavelengthCoeffA3");
			this.edtWavelengthCoeffA3.BackgroundImage = null;
			this.edtWavelengthCoeffA3.Font = null;
			this.edtWavelengthCoeffA3.Name = "edtWavelengthCoeffA3";
			this.edtWavelengthCoeffA3.ReadOnly = true;
			// 
			// edtWavelengthCoeffA2
			// 
			resources.ApplyResources(this.edtWavelengthCoeffA2, "edtWavelengthCoeffA2");
			this.edtWavelengthCoeffA2.BackgroundImage = null;
			this.edtWavelengthCoeffA2.Font = null;
			this.edtWavelengthCoeffA2.Name = "edtWavelengthCoeffA2";
			this.edtWavelengthCoeffA2.ReadOnly = true;
			// 
			// edtWavelengthCoeffA1
			// 
			resources.ApplyResources(this.edtWavelengthCoeffA1, "edtWavelengthCoeffA1");
			this.edtWavelengthCoeffA1.BackgroundImage = null;
			this.edtWavelengthCoeffA1.Font = null;
			this.edtWavelengthCoeffA1.Name = "edtWavelengthCoeffA1";
			this.edtWavelengthCoeffA1.ReadOnly = true;
			// 
			// edtWavelengthCoeffA0
			// 
			resources.ApplyResources(this.edtWavelengthCoeffA0, "edtWavelengthCoeffA0");
			this.edtWavelengthCoeffA0.BackgroundImage = null;
			this.edtWavelengthCoeffA0.Font = null;
			this.edtWavelengthCoeffA0.Name = "edtWavelengthCoeffA0";
			this.edtWavelengthCoeffA0.ReadOnly = true;
			// 
			// label29
			// 
			resources.ApplyResources(this.label29, "label29");
			this.label29.Font = null;
			this.label29.Name = "label29";
			// 
			// label28
			// 
			resources.ApplyResources(this.label28, "label28");
			this.label28.Font = null;
			this.label28.Name = "label28";
			// 
			// label27
			// 
			resources.ApplyResources(this.label27, "label27");
			this.label27.Font = null;
			this.label27.Name = "label27";
			// 
			// label26
			// 
			resources.ApplyResources(this.label26, "label26");
			this.label26.Font = null;
			this.label26.Name = "label26";
			// 
			// label25
			// 
			resources.ApplyResources(this.label25, "label25");
			this.label25.Font = null;
			this.label25.Name = "label25";
			// 
			// label24
			// 
			resources.ApplyResources(this.label24, "label24");
			this.label24.Font = null;
			this.label24.Name = "label24";
			// 
			// label23
			// 
			resources.ApplyResources(this.label23, "label23");
			this.label23.Font = null;
			this.label23.Name = "label23";
			// 
			// label22
			// 
			resources.ApplyResources(this.label22, "label22");
			this.label22.Font = null;
			this.label22.Name = "label22";
			// 
			// label21
			// 
			resources.ApplyResources(this.label21, "label21");
			this.label21.Font = null;
			this.label21.Name = "label21";
			// 
			// tabPage5
			// 
			resources.ApplyResources(this.tabPage5, "tabPage5");
			this.tabPage5.BackgroundImage = null;
			this.tabPage5.Controls.Add(this.groupBox7);
			this.tabPage5.Font = null;
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// groupBox7
			// 
			resources.ApplyResources(this.groupBox7, "groupBox7");
			this.groupBox7.BackgroundImage = null;
			this.groupBox7.Controls.Add(this.label44);
			this.groupBox7.Controls.Add(this.label45);
			this.groupBox7.Controls.Add(this.label46);
			this.groupBox7.Controls.Add(this.label47);
			this.groupBox7.Controls.Add(this.label48);
			this.groupBox7.Controls.Add(this.label49);
			this.groupBox7.Controls.Add(this.edtEEPROMB5);
			this.groupBox7.Controls.Add(this.edtAppB5);
			this.groupBox7.Controls.Add(this.edtEEPROMB4);
			this.groupBox7.Controls.Add(this.edtAppB4);
			this.groupBox7.Controls.Add(this.label19);
			this.groupBox7.Controls.Add(this.edtEEPROMB3);
			this.groupBox7.Controls.Add(this.edtAppB3);
			this.groupBox7.Controls.Add(this.edtEEPROMB2);
			this.groupBox7.Controls.Add(this.edtAppB2);
			this.groupBox7.Controls.Add(this.edtEEPROMB1);
			this.groupBox7.Controls.Add(this.edtAppB1);
			this.groupBox7.Controls.Add(this.edtEEPROMA0);
			this.groupBox7.Controls.Add(this.edtAppA0);
			this.groupBox7.Controls.Add(this.label20);
			this.groupBox7.Controls.Add(this.label35);
			this.groupBox7.Controls.Add(this.label36);
			this.groupBox7.Controls.Add(this.label37);
			this.groupBox7.Controls.Add(this.label38);
			this.groupBox7.Controls.Add(this.label39);
			this.groupBox7.Controls.Add(this.label43);
			this.groupBox7.Font = null;
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.TabStop = false;
			// 
			// label44
			// 
			resources.ApplyResources(this.label44, "label44");
			this.label44.Font = null;
			this.label44.Name = "label44";
			// 
			// label45
			// 
			resources.ApplyResources(this.label45, "label45");
			this.label45.Font = null;
			this.label45.Name = "label45";
			// 
			// label46
			// 
			resources.ApplyResources(this.label46, "label46");
			this.label46.Font = null;
			this.label46.Name = "label46";
			// 
			// label47
			// 
			resources.ApplyResources(this.label47, "label47");
			this.label47.Font = null;
			this.label47.Name = "label47";
			// 
			// label48
			// 
			resources.ApplyResources(this.label48, "label48");
			this.label48.Font = null;
			this.label48.Name = "label48";
			// 
			// label49
			// 
			resources.ApplyResources(this.label49, "label49");
			this.label49.Font = null;
			this.label49.Name = "label49";
			// 
			// edtEEPROMB5
			// 
			resources.ApplyResources(this.edtEEPROMB5, "edtEEPROMB5");
			this.edtEEPROMB5.BackColor = System.Drawing.SystemColors.ControlDark;
			this.edtEEPROMB5.BackgroundImage = null;
			this.edtEEPROMB5.Font = null;
			this.edtEEPROMB5.Name = "edtEEPROMB5";
			this.edtEEPROMB5.ReadOnly = true;
			// 
			// edtAppB5
			// 
			resources.ApplyResources(this.edtAppB5, "edtAppB5");
			this.edtAppB5.BackgroundImage = null;
			this.edtAppB5.Font = null;
			this.edtAppB5.Name = "edtAppB5";
			this.edtAppB5.ReadOnly = true;
			// 
			// edtEEPROMB4
			// 
			resources.ApplyResources(this.edtEEPROMB4, "edtEEPROMB4");
			this.edtEEPROMB4.BackColor = System.Drawing.SystemColors.ControlDark;
			this.edtEEPROMB4.BackgroundImage = null;
			this.edtEEPROMB4.Font = null;
			this.edtEEPROMB4.Name = "edtEEPROMB4";
			this.edtEEPROMB4.ReadOnly = true;
			// 
			// edtAppB4
			// 
			resources.ApplyResources(this.edtAppB4, "edtAppB4");
			this.edtAppB4.BackgroundImage = null;
			this.edtAppB4.Font = null;
			this.edtAppB4.Name = "edtAppB4";
			this.edtAppB4.ReadOnly = true;
			// 
			// label19
			// 
			resources.ApplyResources(this.label19, "label19");
			this.label19.Font = null;
			this.label19.Name = "label19";
			// 
			// edtEEPROMB3
			// 
			resources.ApplyResources(this.edtEEPROMB3, "edtEEPROMB3");
			this.edtEEPROMB3.BackColor = System.Drawing.SystemColors.ControlDark;
			this.edtEEPROMB3.BackgroundImage = null;
			this.edtEEPROMB3.Font = null;
			this.edtEEPROMB3.Name = "edtEEPROMB3";
			this.edtEEPROMB3.ReadOnly = true;
			// 
			// edtAppB3
			// 
			resources.ApplyResources(this.edtAppB3, "edtAppB3");
			this.edtAppB3.BackgroundImage = null;
			this.edtAppB3.Font = null;
			this.edtAppB3.Name = "edtAppB3";
			this.edtAppB3.ReadOnly = true;
			// 
			// edtEEPROMB2
			// 
			resources.ApplyResources(this.edtEEPROMB2, "edtEEPROMB2");
			this.edtEEPROMB2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.edtEEPROMB2.BackgroundImage = null;
			this.edtEEPROMB2.Font = null;
			this.edtEEPROMB2.Name = "edtEEPROMB2";
			this.edtEEPROMB2.ReadOnly = true;
			// 
			// edtAppB2
			// 
			resources.ApplyResources(this.edtAppB2, "edtAppB2");
			this.edtAppB2.BackgroundImage = null;
			this.edtAppB2.Font = null;
			this.edtAppB2.Name = "edtAppB2";
			this.edtAppB2.ReadOnly = true;
			// 
			// edtEEPROMB1
			// 
			resources.ApplyResources(this.edtEEPROMB1, "edtEEPROMB1");
			this.edtEEPROMB1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.edtEEPROMB1.BackgroundImage = null;
			this.edtEEPROMB1.Font = null;
			this.edtEEPROMB1.Name = "edtEEPROMB1";
			this.edtEEPROMB1.ReadOnly = true;
			// 
			// edtAppB1
			// 
			resources.ApplyResources(this.edtAppB1, "edtAppB1");
			this.edtAppB1.BackgroundImage = null;
			this.edtAppB1.Font = null;
			this.edtAppB1.Name = "edtAppB1";
			this.edtAppB1.ReadOnly = true;
			// 
			// edtEEPROMA0
			// 
			resources.ApplyResources(this.edtEEPROMA0, "edtEEPROMA0");
			this.edtEEPROMA0.BackColor = System.Drawing.SystemColors.ControlDark;
			this.edtEEPROMA0.BackgroundImage = null;
			this.edtEEPROMA0.Font = null;
			this.edtEEPROMA0.Name = "edtEEPROMA0";
			this.edtEEPROMA0.ReadOnly = true;
			// 
			// edtAppA0
			// 
			resources.ApplyResources(this.edtAppA0, "edtAppA0");
			this.edtAppA0.BackgroundImage = null;
			this.edtAppA0.Font = null;
			this.edtAppA0.Name = "edtAppA0";
			this.edtAppA0.ReadOnly = true;
			// 
			// label20
			// 
			resources.ApplyResources(this.label20, "label20");
			this.label20.Font = null;
			this.label20.Name = "label20";
			// 
			// label35
			// 
			resources.ApplyResources(this.label35, "label35");
			this.label35.Font = null;
			this.label35.Name = "label35";
			// 
			// label36
			// 
			resources.ApplyResources(this.label36, "label36");
			this.label36.Font = null;
			this.label36.Name = "label36";
			// 
			// label37
			// 
			resources.ApplyResources(this.label37, "label37");
			this.label37.Font = null;
			this.label37.Name = "label37";
			// 
			// label38
			// 
			resources.ApplyResources(this.label38, "label38");
			this.label38.Font = null;
			this.label38.Name = "label38";
			// 
			// label39
			// 
			resources.ApplyResources(this.label39, "label39");
			this.label39.Font = null;
			this.label39.Name = "label39";
			// 
			// label43
			// 
			resources.ApplyResources(this.label43, "label43");
			this.label43.Font = null;
			this.label43.Name = "label43";
			// 
			// tabPage4
			// 
			resources.ApplyResources(this.tabPage4, "tabPage4");
			this.tabPage4.BackgroundImage = null;
			this.tabPage4.Controls.Add(this.groupBox13);
			this.tabPage4.Controls.Add(this.groupBox6);
			this.tabPage4.Font = null;
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// groupBox13
			// 
			resources.ApplyResources(this.groupBox13, "groupBox13");
			this.groupBox13.BackgroundImage = null;
			this.groupBox13.Controls.Add(this.edtYaxisTitle);
			this.groupBox13.Controls.Add(this.edtXaxisTitle);
			this.groupBox13.Controls.Add(this.edtGraphTitle);
			this.groupBox13.Controls.Add(this.label42);
			this.groupBox13.Controls.Add(this.label41);
			this.groupBox13.Controls.Add(this.label40);
			this.groupBox13.Font = null;
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.TabStop = false;
			// 
			// edtYaxisTitle
			// 
			resources.ApplyResources(this.edtYaxisTitle, "edtYaxisTitle");
			this.edtYaxisTitle.BackgroundImage = null;
			this.edtYaxisTitle.Font = null;
			this.edtYaxisTitle.Name = "edtYaxisTitle";
			this.edtYaxisTitle.Leave += new System.EventHandler(this.edtYaxisTitle_Leave);
			// 
			// edtXaxisTitle
			// 
			resources.ApplyResources(this.edtXaxisTitle, "edtXaxisTitle");
			this.edtXaxisTitle.BackgroundImage = null;
			this.edtXaxisTitle.Font = null;
			this.edtXaxisTitle.Name = "edtXaxisTitle";
			this.edtXaxisTitle.Leave += new System.EventHandler(this.edtXaxisTitle_Leave);
			// 
			// edtGraphTitle
			// 
			resources.ApplyResources(this.edtGraphTitle, "edtGraphTitle");
			this.edtGraphTitle.BackgroundImage = null;
			this.edtGraphTitle.Font = null;
			this.edtGraphTitle.Name = "edtGraphTitle";
			this.edtGraphTitle.Leave += new System.EventHandler(this.edtGraphTitle_Leave);
			// 
			// label42
			// 
			resources.ApplyResources(this.label42, "label42");
			this.label42.Font = null;
			this.label42.Name = "label42";
			// 
			// label41
			// 
			resources.ApplyResources(this.label41, "label41");
			this.label41.Font = null;
			this.label41.Name = "label41";
			// 
			// label40
			// 
			resources.ApplyResources(this.label40, "label40");
			this.label40.Font = null;
			this.label40.Name = "label40";
			// 
			// groupBox6
			// 
			resources.ApplyResources(this.groupBox6, "groupBox6");
			this.groupBox6.BackgroundImage = null;
			this.groupBox6.Controls.Add(this.btnColor);
			this.groupBox6.Controls.Add(this.cmbLineWidth);
			this.groupBox6.Controls.Add(this.edtColor);
			this.groupBox6.Controls.Add(this.cmbLineStyle);
			this.groupBox6.Controls.Add(this.cmbDataPlot);
			this.groupBox6.Controls.Add(this.label33);
			this.groupBox6.Controls.Add(this.label32);
			this.groupBox6.Controls.Add(this.label31);
			this.groupBox6.Controls.Add(this.label30);
			this.groupBox6.Font = null;
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.TabStop = false;
			// 
			// btnColor
			// 
			resources.ApplyResources(this.btnColor, "btnColor");
			this.btnColor.BackgroundImage = null;
			this.btnColor.Font = null;
			this.btnColor.Name = "btnColor";
			this.btnColor.UseVisualStyleBackColor = true;
			this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// cmbLineWidth
			// 
			resources.ApplyResources(this.cmbLineWidth, "cmbLineWidth");
			this.cmbLineWidth.BackgroundImage = null;
			this.cmbLineWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLineWidth.Font = null;
			this.cmbLineWidth.FormattingEnabled = true;
			this.cmbLineWidth.Items.AddRange(new object[] {
									resources.GetString("cmbLineWidth.Items"),
									resources.GetString("cmbLineWidth.Items1"),
									resources.GetString("cmbLineWidth.Items2"),
									resources.GetString("cmbLineWidth.Items3"),
									resources.GetString("cmbLineWidth.Items4")});
			this.cmbLineWidth.Name = "cmbLineWidth";
			this.cmbLineWidth.SelectedIndexChanged += new System.EventHandler(this.cmbLineWidth_SelectedIndexChanged);
			// 
			// edtColor
			// 
			resources.ApplyResources(this.edtColor, "edtColor");
			this.edtColor.BackColor = System.Drawing.SystemColors.Control;
			this.edtColor.BackgroundImage = null;
			this.edtColor.Font = null;
			this.edtColor.Name = "edtColor";
			this.edtColor.ReadOnly = true;
			// 
			// cmbLineStyle
			// 
			resources.ApplyResources(this.cmbLineStyle, "cmbLineStyle");
			this.cmbLineStyle.BackgroundImage = null;
			this.cmbLineStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLineStyle.Font = null;
			this.cmbLineStyle.FormattingEnabled = true;
			this.cmbLineStyle.Items.AddRange(new object[] {
									resources.GetString("cmbLineStyle.Items"),
									resources.GetString("cmbLineStyle.Items1"),
									resources.GetString("cmbLineStyle.Items2"),
									resources.GetString("cmbLineStyle.Items3"),
									resources.GetString("cmbLineStyle.Items4")});
			this.cmbLineStyle.Name = "cmbLineStyle";
			this.cmbLineStyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cmbLineStyle_DrawItem);
			this.cmbLineStyle.SelectedIndexChanged += new System.EventHandler(this.cmbLineStyle_SelectedIndexChanged);
			// 
			// cmbDataPlot
			// 
			resources.ApplyResources(this.cmbDataPlot, "cmbDataPlot");
			this.cmbDataPlot.BackgroundImage = null;
			this.cmbDataPlot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDataPlot.Font = null;
			this.cmbDataPlot.FormattingEnabled = true;
			this.cmbDataPlot.Items.AddRange(new object[] {
									resources.GetString("cmbDataPlot.Items"),
									resources.GetString("cmbDataPlot.Items1"),
									resources.GetString("cmbDataPlot.Items2")});
			this.cmbDataPlot.Name = "cmbDataPlot";
			this.cmbDataPlot.SelectedIndexChanged += new System.EventHandler(this.cmbDataPlot_SelectedIndexChanged);
			// 
			// label33
			// 
			resources.ApplyResources(this.label33, "label33");
			this.label33.Font = null;
			this.label33.Name = "label33";
			// 
			// label32
			// 
			resources.ApplyResources(this.label32, "label32");
			this.label32.Font = null;
			this.label32.Name = "label32";
			// 
			// label31
			// 
			resources.ApplyResources(this.label31, "label31");
			this.label31.Font = null;
			this.label31.Name = "label31";
			// 
			// label30
			// 
			resources.ApplyResources(this.label30, "label30");
			this.label30.Font = null;
			this.label30.Name = "label30";
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.BackgroundImage = null;
			this.progressBar1.Font = null;
			this.progressBar1.MarqueeAnimationSpeed = 1;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Step = 1;
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// lblScanCount
			// 
			resources.ApplyResources(this.lblScanCount, "lblScanCount");
			this.lblScanCount.Font = null;
			this.lblScanCount.Name = "lblScanCount";
			// 
			// lblTotalScanCount
			// 
			resources.ApplyResources(this.lblTotalScanCount, "lblTotalScanCount");
			this.lblTotalScanCount.Font = null;
			this.lblTotalScanCount.Name = "lblTotalScanCount";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// imageListLineStyle
			// 
			this.imageListLineStyle.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLineStyle.ImageStream")));
			this.imageListLineStyle.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListLineStyle.Images.SetKeyName(0, "ico0042.jpg");
			this.imageListLineStyle.Images.SetKeyName(1, "ico0043.jpg");
			this.imageListLineStyle.Images.SetKeyName(2, "ico0044.jpg");
			this.imageListLineStyle.Images.SetKeyName(3, "ico0045.jpg");
			this.imageListLineStyle.Images.SetKeyName(4, "ico0046.jpg");
			// 
			// cGraph
			// 
			resources.ApplyResources(this.cGraph, "cGraph");
			this.cGraph.BackColor = System.Drawing.Color.Gray;
			this.cGraph.BackgroundImage = null;
			this.cGraph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cGraph.Font = null;
			this.cGraph.Name = "cGraph";
			this.cGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cGraph_MouseMove);
			// 
			// ChildForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.splitContainer1);
			this.Font = null;
			this.Icon = null;
			this.Name = "ChildForm";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.ChildForm_Load);
			this.Activated += new System.EventHandler(this.ChildForm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChildForm_FormClosing);
			this.Resize += new System.EventHandler(this.ChildForm_Resize);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.Panel2.PerformLayout();
			this.splitContainer2.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.tabPage5.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.groupBox13.ResumeLayout(false);
			this.groupBox13.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Outer splitter: Panel1 holds cGraph and the fixed Panel2 holds the info area;
        /// DispGraphInfo collapses or restores Panel2.
        /// </summary>
        private SplitContainer splitContainer1;         // 分割コンテナ
		/// <summary>
		/// Tabs in display order: measurement info, parameters, EEPROM, calibration coefficients
		/// (tabPage5), then graph options (tabPage4).
		/// </summary>
		private TabControl tabControl1;			        // グラフ設定操作用タブコントローラ
		private TabPage tabPage1;				        // 測定情報タブ
		private TabPage tabPage2;				        // 測定パラメータタブ
		private TabPage tabPage3;				        // EEPROMタブ
		private TabPage tabPage4;				        // グラフオプションタブ
		/// <summary>
		/// Shows when the dark data was taken; filled only by UpDateDate for a dark run.
		/// </summary>
		private TextBox edtDarkData;
		private GroupBox groupBox2;
		private Label label6;
		private Label label5;
		private Label label4;
		private Label label3;
		/// <summary>
		/// Shows the text of the current run type, set by StartMeasure.
		/// </summary>
		private TextBox edtMeasMode;
		private Label label2;
		private GroupBox groupBox1;
		/// <summary>
		/// Only this button has a CheckedChanged handler. Because the two radios form a pair,
		/// checking either one raises it, and ChageXaxis reads this button's Checked state to pick
		/// the axis.
		/// </summary>
		private RadioButton rbtnXWavelength;
		private RadioButton rbtnXPixel;
		private GroupBox groupBox4;
        /// <summary>
        /// Width, centre and peak of the last Gaussian fit, written by UpdateGaussDataInfo with two
        /// decimals.
        /// </summary>
        private TextBox edtFWHM;
		private Label label14;
		private Label label13;
		private GroupBox groupBox3;
		/// <summary>
		/// Standard deviation, mean, minimum and maximum of the display data between the vertical
		/// cursors, written by UpdateCorsorData.
		/// </summary>
		private TextBox edtStandDeviation;
		private TextBox edtAverage;
		private TextBox edtYAxisMin;
		private Label label12;
		private Label label11;
		private Label label10;
		private Label label9;
        /// <summary>
        /// Shows when the reference data was taken; filled only by UpDateDate for a reference run.
        /// </summary>
        private TextBox edtReferenceData;
		private Label label8;
		private Label label7;
		/// <summary>
		/// Four cursor value boxes that UpdateCorsorData fills with the ordered cursor positions.
		/// </summary>
		private TextBox edtXCursor2Y;
		private TextBox edtXCursor2X;
		private TextBox edtXCursor1Y;
		private TextBox edtXCursor1X;
        private TextBox edtPeakVal;
        private TextBox edtPeakCenter;
        /// <summary>
        /// Parameter tab fields, written by UpDateParameterTab from the DataManager's parameter
        /// data.
        /// </summary>
        private TextBox edtScanCount;
		private Label label15;
        private Label label17;
        private Label label16;
		private Label label18;
        private TextBox edtGain;
        private TextBox edtIntegrationTime;
        private TextBox edtAverageCount;
		private Label label21;
		/// <summary>
		/// Serial number and unit ID come from the EEPROM device info; product, vendor and firmware
		/// come from its series info.
		/// </summary>
		private TextBox edtSerialNumber;
		private TextBox edtProduct;
		private TextBox edtUnitID;
		private GroupBox groupBox5;
		private Label label29;
		private Label label28;
		private Label label27;
		private Label label26;
		private Label label25;
		private Label label24;
		private Label label23;
		private Label label22;
        /// <summary>
        /// Six EEPROM wavelength coefficients shown in E9 notation by UpDateEEPROMTab.
        /// </summary>
        private TextBox edtWavelengthCoeffA5;
        private TextBox edtWavelengthCoeffA4;
        private TextBox edtWavelengthCoeffA3;
        private TextBox edtWavelengthCoeffA2;
        private TextBox edtWavelengthCoeffA1;
        private TextBox edtWavelengthCoeffA0;
		private TextBox edtYAxisMax;
        private GroupBox groupBox6;
		private Label label33;
		private Label label32;
		private Label label31;
		private Label label30;
        private GroupBox groupBox13;
		private Label label42;
		private Label label41;
		private Label label40;
        /// <summary>
        /// The selected index maps to a line width through the D_LINEWEDTH constant pairs in both
        /// directions.
        /// </summary>
        private ComboBox cmbLineWidth;
		/// <summary>
		/// Chooses which line setting (measure, reference, Gauss) the colour, style and width
		/// controls edit; its index is stored as m_nSelectLineIndex.
		/// </summary>
		private ComboBox cmbDataPlot;
		/// <summary>
		/// Axis and graph titles, committed to the settings only when the box loses focus.
		/// </summary>
		private TextBox edtYaxisTitle;
		private TextBox edtXaxisTitle;
		private TextBox edtGraphTitle;
		/// <summary>
		/// Owner-drawn list; each item is painted with the image of the same index from
		/// imageListLineStyle.
		/// </summary>
		private ComboBox cmbLineStyle;
		private Button btnColor;
		/// <summary>
		/// The swatch shows the selected line's colour through BackColor only; its text is not
		/// used.
		/// </summary>
		private TextBox edtColor;
		private ImageList imageListLineStyle;
		/// <summary>
		/// Continuous bar with a scan-count maximum for counted runs; marquee style during a
		/// monitor run.
		/// </summary>
		private ProgressBar progressBar1;
		/// <summary>
		/// Shows "/ total" for counted runs and is hidden for a monitor run.
		/// </summary>
		public Label lblTotalScanCount;
		private Label lblScanCount;
		private Label label1;
		private SplitContainer splitContainer2;
        /// <summary>
        /// Graph control that holds every series, cursor and scale; all drawing goes through it.
        /// </summary>
        private CGraph cGraph;              // グラフコントロール
        /// <summary>
        /// AutoCheck is off in the designer, so clicks do not change it; UpDataDarkSubCheck mirrors
        /// the dark-subtraction setting into it.
        /// </summary>
        private CheckBox chkDarkSub;
        private Label label34;
        private TabPage tabPage5;
        private GroupBox groupBox7;
        /// <summary>
        /// EEPROM coefficient boxes (dark background), paired with the edtApp boxes that show the
        /// application's coefficients.
        /// </summary>
        private TextBox edtEEPROMB5;
        private TextBox edtAppB5;
        private TextBox edtEEPROMB4;
        private TextBox edtAppB4;
        private Label label19;
        private TextBox edtEEPROMB3;
        private TextBox edtAppB3;
        private TextBox edtEEPROMB2;
        private TextBox edtAppB2;
        private TextBox edtEEPROMB1;
        private TextBox edtAppB1;
        private TextBox edtEEPROMA0;
        private TextBox edtAppA0;
        private Label label20;
        private Label label35;
        private Label label36;
        private Label label37;
        private Label label38;
        private Label label39;
        private Label label43;
        private Label label44;
        private Label label45;
        private Label label46;
        private Label label47;
        private Label label48;
        private Label label49;
        private TextBox edtVendor;
        private Label label51;
        private TextBox edtFirmware;
        private Label label50;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChildForm()
        {
            // Builds the controls only; no data is touched until Initialize supplies the manager
            // references.
            InitializeComponent();
        }

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="pMainForm">メインフォーム</param>
		/// <returns>初期化成功or失敗</returns>
        public bool Initialize(MainForm pMainForm, ref CommUSB pCommUSB, ref DataManager pDataManager)
		{
			// References are stored, not copied; later Set calls on the DataManager update the
			// caller's object.
			m_pMainForm = pMainForm;
			m_pDataManager = pDataManager;
            m_pCommUSB= pCommUSB;

			// 測定器マネージャの初期化
			m_objMeasureManager = new MeasureManager();

			// Created here rather than in the constructor, so a form whose Initialize was never
			// called has no dialog, buffer or measure manager.
			m_ColorDlg = new ColorDialog();
            // Starts empty so the fit buffer is never null before the first successful fit.
            m_paryYGaussData = new ArrayList();
			m_bOpen = true;							// ウィンドウが常に開いているかどうかのフラグON
			// A new window starts with no measured data, so the menu opens in its all-unmeasured
			// state.
			m_nMenuStatus = (int)MenuStatus.MENU_ALL_UNMEASURE;

            // The owner link keeps this form as the owner of the cooled form's window.
            m_pCooledForm = new CooledForm();
            m_pCooledForm.Owner = this;

			// Always true; no step here reports failure.
			return true;
		}

        /// <summary>
        /// グラフの初期化
        /// </summary>
        public void GraphInitialize()
        {
            // Builds the graph from the EEPROM pixel count: one X value per pixel for both axes,
            // three series, a fixed scale, four cursors and the stored line styles.
            GraphSetting objGraphSetting = null;
            ushort usPixelSize = 0;
            LineData objLineData = null;
            double dblMinXScale = 0;
            double dblMaxXScale = 0;
            double dblMinYScale = 0;
            double dblMaxYScale = 0;
            Color coLineColor = Color.Black;
            int nLineWidth = 0;
            DashStyle objLineStyle = DashStyle.Solid;
            double[] arydblCalibValue = null;
            ArrayList aryYData = null;
            ArrayList aryXPixel = null;
            ArrayList aryXWavelength = null;
            ImageData objImageData = null;

            // The pixel count sizes every axis and data array; the X range below indexes its last
            // element, so at least one pixel is required.
            usPixelSize = m_pDataManager.GetEEPROMData().m_usPixelSize;
            arydblCalibValue = m_pDataManager.GetAppCalibCoeff();
            objGraphSetting = m_pDataManager.GetGraphSetting();

            aryYData = new ArrayList();
            aryXPixel = new ArrayList();
            aryXWavelength = new ArrayList();
            // Pixel numbers are 1-based: a 512-pixel sensor gives X values 1 through 512. The
            // wavelength list starts as the same numbers and is converted in place below.
            for (int i = 0; i < usPixelSize; i++)
            {
                aryXPixel.Add((double)(i + 1));
                aryXWavelength.Add((double)(i + 1));
                aryYData.Add((double)0);
            }
            // ピクセル値を波長に変換
            Utility.ConvertPixelToWavelength(ref aryXWavelength, arydblCalibValue, usPixelSize);

            // All three series start on the pixel axis with all-zero Y values; the IDs kept here
            // are how later code addresses each curve.
            m_nMeasureGraphID = cGraph.AddData(ref aryXPixel, ref aryYData);
            m_nRefGraphID = cGraph.AddData(ref aryXPixel, ref aryYData);
            m_nGaussGraphID = cGraph.AddData(ref aryXPixel, ref aryYData);

            // 倍率を設定
            dblMinXScale = (double)aryXWavelength[0];
            // The initial X range is the wavelength span, from the first to the last converted
            // pixel, whichever axis the settings later choose.
            dblMaxXScale = (double)aryXWavelength[usPixelSize - 1];
            // Raw counts are never negative, so the Y floor starts at 0.
            dblMinYScale = 0;
            // D_GRAPH_YAXIS_MAX (65535) is the largest ushort, the top of the raw count range.
            dblMaxYScale = VelviRaDef.D_GRAPH_YAXIS_MAX;
            // Both axes start as fixed ranges; DrawGraph switches them to Auto only when the
            // auto-scale setting is on.
            cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, dblMinXScale, dblMaxXScale);
            cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, dblMinYScale, dblMaxYScale);

            // カーソルを追加
            m_nXCusor1 = cGraph.AddCursor(CCursor.CursorType.Vertical, Color.Black, 1, DashStyle.Solid);
            // Two vertical cursors mark an X range and two horizontal cursors mark Y levels, all
            // drawn 1 pixel wide, solid and black.
            m_nXCusor2 = cGraph.AddCursor(CCursor.CursorType.Vertical, Color.Black, 1, DashStyle.Solid);
            m_nYCusor1 = cGraph.AddCursor(CCursor.CursorType.Horizon, Color.Black, 1, DashStyle.Solid);
            m_nYCusor2 = cGraph.AddCursor(CCursor.CursorType.Horizon, Color.Black, 1, DashStyle.Solid);
            // Cursors start at 1/8 and 7/8 of each range. For X 300..1100 they sit at 400 and
            // 1000; for Y 0..65535 they sit at 8191.875 and 57343.125.
            cGraph.SetCursorData(m_nXCusor1, dblMinXScale + (dblMaxXScale - dblMinXScale) * 0.125, CCursor.VecType.Vertical);
            cGraph.SetCursorData(m_nXCusor2, dblMinXScale + (dblMaxXScale - dblMinXScale) * 0.875, CCursor.VecType.Vertical);
            cGraph.SetCursorData(m_nYCusor1, dblMinYScale + (dblMaxYScale - dblMinYScale) * 0.125, CCursor.VecType.Horizon);
            cGraph.SetCursorData(m_nYCusor2, dblMinYScale + (dblMaxYScale - dblMinYScale) * 0.875, CCursor.VecType.Horizon);

            // 線種を設定
            objLineData = objGraphSetting.m_aryLineData[(int)LineDataType.MEASURE];
            // Colour, width and dash come from the stored measure line setting, so a restored
            // configuration is shown from the first draw.
            coLineColor = objLineData.m_coLineColor;
            nLineWidth = objLineData.m_nLineWidth;
            objLineStyle = objLineData.m_dashLineStyle;
            cGraph.SetDataStyle(m_nMeasureGraphID, coLineColor, nLineWidth, objLineStyle);

            // The reference curve gets its own stored style in the same way.
            objLineData = objGraphSetting.m_aryLineData[(int)LineDataType.REFERENCE];
            coLineColor = objLineData.m_coLineColor;
            nLineWidth = objLineData.m_nLineWidth;
            objLineStyle = objLineData.m_dashLineStyle;
            cGraph.SetDataStyle(m_nRefGraphID, coLineColor, nLineWidth, objLineStyle);

            // The Gaussian curve gets its own stored style in the same way.
            objLineData = objGraphSetting.m_aryLineData[(int)LineDataType.GAUSS];
            coLineColor = objLineData.m_coLineColor;
            nLineWidth = objLineData.m_nLineWidth;
            objLineStyle = objLineData.m_dashLineStyle;
            cGraph.SetDataStyle(m_nGaussGraphID, coLineColor, nLineWidth, objLineStyle);

            // グラフの外観を設定
            cGraph.SetBackColor(Color.LightGray, Color.WhiteSmoke);
            // Frame, grid, margins and ROI style are fixed here and are not stored in
            // GraphSetting.
            cGraph.SetFrameStyle(Color.Gainsboro, 1);
            cGraph.SetGridStyle(Color.White, 1, true, true);
            cGraph.SetBlankSpace(80, 60, 80, 60);
            cGraph.SetRoiStyle(Color.FromArgb(248, 124, 2), 1, DashStyle.Dot);
            // Titles come from the stored graph settings, which ChageXaxis and the title boxes
            // later rewrite.
            cGraph.SetTitleStr(objGraphSetting.m_strGraphTitle);
            cGraph.SetUnitStr(objGraphSetting.m_strXAxisTitle, objGraphSetting.m_strYAxisTitle);

            // Only the measurement curve is visible at first; DrawGraph and UpDateGraph show the
            // overlays when data and settings allow.
            cGraph.ShowGraph(m_nMeasureGraphID, true);
            cGraph.ShowGraph(m_nGaussGraphID, false);
            cGraph.ShowGraph(m_nRefGraphID, false);

            // Both X axes are stored in ImageData. Every later redraw fetches them with
            // GetXaxisData and picks pixel or wavelength from m_bWaveLengthGraph.
            objImageData = m_pDataManager.GetImageData();
            objImageData.SetXaxisData(aryXPixel, aryXWavelength);
            m_pDataManager.SetImageData(objImageData);
        }

        private void ChildForm_Load(object sender, EventArgs e)
		{
            // The graph must exist before any tab update. CheckIsDispWaveLength runs after
            // UpDateMasureInfoTabData so it can force the pixel axis over a stored wavelength
            // setting. Cursor data is refreshed last, once cursors and axes are set.
            GraphInitialize();
            // Setting a radio's Checked in the info-tab update can raise
            // rbtnXWavelength_CheckedChanged, which runs ChageXaxis and redraws during load.
            UpDateParameterTab();
            UpDateEEPROMTab();
            UpDateCalibCoeffTab();

            UpDateGraphOptionTabData();
            UpDateMasureInfoTabData();
            CheckIsDispWaveLength();
            UpDateFormTitle();
            // DispGraphInfo toggles the info panel, so the window opens with that panel in the
            // opposite state from the designer layout.
            DispGraphInfo();
            UpdateGraphWindow();
            UpdateCorsorData();
		}

        /// <summary>
        /// 測定開始
        /// </summary>
        /// <param name="objDataType">測定モード</param>
        public void StartMeasure(DataType objDataType)
        {
            // Starts a run of the given type: clears its buffer, resets progress, adjusts the
            // correction flags, then starts the measure manager and switches the menu to its
            // measuring state.
            ImageData objImageData = null;
            CalcSetting objCalcSetting = null;
            string strMeasMode = "";

            // The target buffer is emptied and stamped with the current time before acquisition,
            // so counts and dates refer only to this run.
            objImageData = m_pDataManager.GetImageData();
            objImageData.ClearData(objDataType);
            objImageData.SetDataNowDate(objDataType);
            m_pDataManager.SetImageData(objImageData);

            // The correction flags below are changed on this fetched object.
            objCalcSetting = m_pDataManager.GetCalcSetting();
            m_pDataManager.GetParameterData();
            // The data type is stored before InitializeProgress and the manager start, which both
            // read it back from the DataManager.
            m_pDataManager.SetDataType(objDataType);

            // Progress is set up from the parameter scan count before the first scan can arrive.
            InitializeProgress(objDataType);

            // Any type not listed, such as NONE, shows an empty mode text.
            switch (objDataType)
            {
                case DataType.MONITOR:
                    strMeasMode = Properties.Resources.STR_MEASUREMODE_MONITOR;
                    break;
                case DataType.MEASURE:
                    strMeasMode = Properties.Resources.STR_MEASUREMODE_MEASURE;
                    break;
                case DataType.DARK:
                    strMeasMode = Properties.Resources.STR_MEASUREMODE_DARK;
                    break;
                case DataType.REFERENCE:
                    strMeasMode = Properties.Resources.STR_MEASUREMODE_REF;
                    break;
                default:
                    strMeasMode = "";
                    break;
            }
            edtMeasMode.Text = strMeasMode;

            // A new dark run turns dark subtraction off.
            if (objDataType == DataType.DARK)
            {
                objCalcSetting.m_bDarkSub = false;
            }

            // A new reference run turns off both the reference overlay and the ratio mode.
            if (objDataType == DataType.REFERENCE)
            {
                objCalcSetting.m_bDispRefData = false;
                objCalcSetting.m_bRatioRefData = false;
            }

            // A monitor run also empties the measurement buffer, so measurement counts do not
            // carry over stored frames.
            if (objDataType == DataType.MONITOR)
            {
                objImageData.ClearData(DataType.MEASURE);
            }


            // The manager is re-initialized before each start; this form is passed so it can
            // receive the InformMeasureData, InformMeasureEnd and InformError calls.
            m_objMeasureManager.Initialize(ref m_pCommUSB, ref m_pDataManager, this);
            m_objMeasureManager.StartMeasure(objDataType);

            // Shows the new time stamp in the dark or reference box; other types leave both boxes
            // unchanged.
            UpDateDate(objDataType);
            ChangeMenu((int)MenuStatus.MENU_MEASURING);
            SetStatusBarValue(true);
        }

        /// <summary>
        /// 測定中止
        /// </summary>
        public void StopMeasure()
        {
            // Only asks the manager to stop; menu, progress and message changes happen in
            // InformMeasureEnd.
            m_objMeasureManager.StopMeasure();
        }
        /// <summary>
		/// 測定データ通知関数
        /// Acqスレッドから受け取る
		/// </summary>
        public void InformMeasureData(uint unScanCount)
		{
            // One redraw for each reported scan, passing the scan number on for the progress
            // display.
            DrawGraph(unScanCount);
        }

        /// <summary>
        /// グラフ描画関数
        /// </summary>
        public void DrawGraph(uint unScanCount)
        {
            // Redraws after one scan: fetches the newest raw frame of the current type, corrects
            // it, stores it as display data, and refreshes cursors, progress, overlays and the
            // graph in one pass.
            ImageData objImageData = null;
            ushort[] aryusMeasureData = new ushort[m_pDataManager.GetEEPROMData().m_usPixelSize];
            
            ushort usPixelSize=m_pDataManager.GetEEPROMData().m_usPixelSize;

            double[] arydblConvMeasureData = new double[usPixelSize];
            double[] arydblConvRefData = new double[usPixelSize];

            ArrayList aryXdata = new ArrayList();
            ArrayList aryMeasData = new ArrayList();
            ArrayList aryRefData = null;
            ArrayList aryXAxisWavelength = new ArrayList();

            CalcSetting objCalcSetting = null;
            DataType objDataType = DataType.NONE;
            GraphSetting objGraphSetting = null;
            Color coLineColor = Color.Black;
            int nLineWidth = 0;
            DashStyle objLineStyle = DashStyle.Solid;
            bool bDispDarkSubAndPhoto = false;

            // Pixel count, run type and settings are read fresh on each call, so changes made
            // during a run apply from the next scan.
            usPixelSize = m_pDataManager.GetEEPROMData().m_usPixelSize;
            objDataType = m_pDataManager.GetDataType();
            objGraphSetting = m_pDataManager.GetGraphSetting();

            coLineColor = objGraphSetting.m_aryLineData[(int)LineDataType.MEASURE].m_coLineColor;
            nLineWidth = objGraphSetting.m_aryLineData[(int)LineDataType.MEASURE].m_nLineWidth;
            objLineStyle = objGraphSetting.m_aryLineData[(int)LineDataType.MEASURE].m_dashLineStyle;

            objImageData = m_pDataManager.GetImageData();
            // Copies the newest frame of the current type into the pixel-sized array.
            objImageData.GetNewData(ref aryusMeasureData, objDataType);


            // In auto mode the graph picks both ranges itself; otherwise the current ranges are
            // read back (index 0 is X, index 1 is Y) and set again as fixed, so a zoom survives
            // each scan.
            if (objGraphSetting.m_bAutoScale)
            {
                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Auto, 0, 0);
                cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Auto, 0, 0);
            }
            else
            {
                double[] arydblMinVal = { 0, 0 };
                double[] arydblMaxVal = { 0, 0 };

                cGraph.GetScale(ref arydblMinVal, ref arydblMaxVal);
                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, arydblMinVal[0], arydblMaxVal[0]);
                cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, arydblMinVal[1], arydblMaxVal[1]);
            }

            // GetXaxisData returns both axes; the wavelength axis replaces the pixel axis when the
            // wavelength setting is on.
            objImageData.GetXaxisData(ref aryXdata, ref aryXAxisWavelength);
            if (m_pDataManager.GetGraphSetting().m_bWaveLengthGraph)
            {
                aryXdata = aryXAxisWavelength;
            }
            objCalcSetting = m_pDataManager.GetCalcSetting();
            m_pDataManager.GetParameterData();

            // Only monitor and measure frames are corrected and get overlays; dark and reference
            // frames are drawn as raw counts.
            if (objDataType == DataType.MONITOR || objDataType == DataType.MEASURE)
            {
                bDispDarkSubAndPhoto = true;
            }
            else
            {
                bDispDarkSubAndPhoto = false;
            }
            // With the flag false, CalcData only widens the counts to double.
            CalcData(ref aryusMeasureData, ref arydblConvMeasureData, bDispDarkSubAndPhoto);

            aryMeasData = new ArrayList();
            for (int i = 0; i < usPixelSize; i++)
            {
                aryMeasData.Add(arydblConvMeasureData[i]);
            }
            // The stored display data is what UpdateCorsorData, GetDispData and UpdateGaussFitData
            // read later.
            objImageData.SetDispData(aryMeasData);

            // During a reference run the frame just drawn also becomes the reference display copy,
            // unless ratio mode is on.
            if (objDataType == DataType.REFERENCE)
            {
                if (!objCalcSetting.m_bRatioRefData)
                {
                    objImageData.SetDispRefData(aryMeasData);
                }
            }

            // Statistics run after SetDispData, so they describe this frame and not the previous
            // one.
            UpdateCorsorData();
            UpDateProgress(unScanCount);
            SetStatusBarValue(true);

            // Keeps the dark-subtraction checkbox in step with the run type.
            UpDataDarkSubCheck(objDataType);
            
            cGraph.UpdateGraphData(m_nMeasureGraphID, aryXdata, aryMeasData);

            // Overlays are considered only for corrected data; for dark and reference runs both
            // are hidden below.
            if (bDispDarkSubAndPhoto)
            {
                // The fit recomputes over the current cursor range on every scan while the fit
                // setting is on.
                if (objCalcSetting.m_bDispGaussFitData)
                {
                    DrawGaussGraph(aryXdata, aryMeasData, usPixelSize);
                }
                else
                {
                    cGraph.ShowGraph(m_nGaussGraphID, false);
                }

                // The overlay is drawn only when the reference is shown beside, not divided into,
                // the measurement; in ratio mode CalcData has already divided the curve.
                if (objCalcSetting.m_bDispRefData && !objCalcSetting.m_bRatioRefData)
                {
                    aryRefData = new ArrayList();
                    // With no stored reference frames, the overlay is hidden instead of drawing an
                    // empty curve.
                    if (objImageData.GetDataCount(DataType.REFERENCE) > 0)
                    {
                        // The reference average is dark-corrected with the same CalcData pass.
                        // Ratio mode is off on this branch, so the curve is not divided.
                        aryusMeasureData = objImageData.GetAverageData(DataType.REFERENCE);
                        CalcData(ref aryusMeasureData, ref arydblConvRefData, true);
                        for (int i = 0; i < usPixelSize; i++)
                        {
                            aryRefData.Add(arydblConvRefData[i]);
                        }

                        cGraph.ShowGraph(m_nRefGraphID, true);
                        cGraph.UpdateGraphData(m_nRefGraphID, aryXdata, aryRefData);
                        objImageData.SetDispRefData(aryRefData);
                    }
                    else
                    {
                        cGraph.ShowGraph(m_nRefGraphID, false);
                    }
                }
                else
                {
                    cGraph.ShowGraph(m_nRefGraphID, false);
                }
            }
            else
            {
                cGraph.ShowGraph(m_nGaussGraphID, false);
                cGraph.ShowGraph(m_nRefGraphID, false);
            }

            // One repaint after all series changes.
            cGraph.UpdateGraph();

        }

        /// <summary>
        /// ガウスフィットデータを表示するためのグラフを更新
        /// </summary>
        /// <param name="pAryXData">X軸データ</param>
        /// <param name="pAryYData">Y軸データ</param>
        /// <param name="usPixelCount">データのサイズ</param>
        public unsafe void DrawGaussGraph(ArrayList pAryXData, ArrayList pAryYData, ushort usPixelCount)
        {
            // Fits a Gaussian with a linear baseline to the samples between the two vertical
            // cursors, draws the fitted curve over that range, and shows width, peak and centre.
            // The callers pass the axis and data lists currently on screen.
            double** aryGaussData = null;
            double[] arydblXData = null;
            double[] arydblYData = null;
            double dblDist=0;
            double dblFWHM = 0;
            double dblPeak = 0;
            double dblCenter = 0;
            double dblCursor1XVal = 0;
            double dblCursor2XVal = 0;
            int nCursorIndex1=0;
            int nCursorIndex2 = 0;
            int nTemp=0;
            int nDataCount=0;

            // The lists are copied into plain arrays for the index search and the native fit; both
            // lists must hold at least usPixelCount entries.
            arydblXData = new double[usPixelCount];
            arydblYData = new double[usPixelCount];

            for (int i = 0; i < usPixelCount; i++)
            {
                arydblXData[i] = (double)pAryXData[i];
                arydblYData[i] = (double)pAryYData[i];
            }

            // Cursor values are in the units of the axis currently shown, matching the X data
            // passed in.
            dblCursor1XVal = cGraph.GetCursorData(m_nXCusor1,CCursor.VecType.Vertical);
            dblCursor2XVal=cGraph.GetCursorData(m_nXCusor2,CCursor.VecType.Vertical);

            // Each cursor is mapped to the index of its nearest sample. A result of -1 ends the
            // call with no fit, and the previous fit text stays on screen.
            nCursorIndex1 = Utility.GetNearestIndexFromValue(ref arydblXData,usPixelCount,dblCursor1XVal,ref dblDist);
            nCursorIndex2 = Utility.GetNearestIndexFromValue(ref arydblXData,usPixelCount,dblCursor2XVal,ref dblDist);

            if(nCursorIndex1==-1||nCursorIndex2==-1)
            {
                return;
            }

            // The cursors can be dragged past each other, so the indices are swapped to give an
            // ascending range.
            if(nCursorIndex1>nCursorIndex2)
            {
                nTemp=nCursorIndex1;
                nCursorIndex1=nCursorIndex2;
                nCursorIndex2=nTemp;
            }

            // The range is inclusive: indices 100 and 199 give 100 samples.
            nDataCount=nCursorIndex2-nCursorIndex1+1;
            // A 2-row matrix, with row 0 for X and row 1 for Y, is allocated outside the try and
            // freed after it with the same dimensions.
            aryGaussData = NumericalAnalysis.dmatrix(2, nDataCount);

            try
            {
                for (int i = 0; i < nDataCount; i++)
                {
                    aryGaussData[0][i] = arydblXData[(i+nCursorIndex1)];
                    aryGaussData[1][i] = arydblYData[i + nCursorIndex1];
                }

                // The 40-double buffer is pinned so the native-style fit can write its
                // coefficients through a pointer; param[0] to param[4] are read below.
                fixed (double* param = new double[40])
                {
                    if ((IntPtr)param == IntPtr.Zero)
                    {
                        return;
                    }

                    // The fit also writes FWHM, peak and centre through the pointers. Its return
                    // value is kept in dblDist, and only a result of 0 counts as a usable fit
                    // below.
                    dblDist = NumericalAnalysis.Gauss_NL_Regression(aryGaussData, nDataCount, param, &dblFWHM, &dblPeak, &dblCenter);

                    for (int i = 0; i < nDataCount; i++)
                    {
                        aryGaussData[0][i] = arydblXData[(i + nCursorIndex1)];
                        // Each fitted point is p0 + p1·x + p2·exp(−(x−p3)²/p4²). With p0=10, p1=0,
                        // p2=100, p3=500, p4=10 at x=510 this gives 10 + 100·e⁻¹ ≈ 46.79.
                        aryGaussData[1][i] = param[0] + param[1] * aryGaussData[0][i] + param[2] * Math.Exp(-(Math.Pow(aryGaussData[0][i] - param[3], 2)) / (Math.Pow(param[4],2)));

                        // Model values below zero are clipped to 0, so the drawn curve never goes
                        // under the axis.
                        if ((param[0] + param[1] * aryGaussData[0][i] + param[2] * Math.Exp(-(Math.Pow(aryGaussData[0][i] - param[3], 2)) / (Math.Pow(param[4], 2)))) < 0)
                        {
                            aryGaussData[1][i] = 0;
                        }
                    }
                }

                // On success only the cursor range is drawn, and its Y values are kept in
                // m_paryYGaussData.
                if (dblDist == 0)
                {
                    ArrayList paryNewXData = new ArrayList();
                    ArrayList paryNewYData = new ArrayList();

                    for (int i = 0; i < nDataCount; i++)
                    {
                        paryNewXData.Add(aryGaussData[0][i]);
                        paryNewYData.Add(aryGaussData[1][i]);
                    }

                    cGraph.ShowGraph(m_nGaussGraphID, true);
                    cGraph.UpdateGraphData(m_nGaussGraphID, paryNewXData, paryNewYData);
                    cGraph.UpdateGraph();

                    m_paryYGaussData = paryNewYData;
                }
                else
                {
                    // On failure the three readouts are zeroed (shown as "0.00") and the fit curve
                    // is hidden.
                    dblFWHM = 0;
                    dblCenter = 0;
                    dblPeak = 0;
                    cGraph.ShowGraph(m_nGaussGraphID, false);
                }
                // The readouts are refreshed on both branches.
                UpdateGaussDataInfo(dblFWHM, dblPeak, dblCenter);
            }
            catch (Exception)
            {
            }
            // Freed after the catch, so an exception thrown while fitting still releases the
            // matrix.
            NumericalAnalysis.free_dmatrix(aryGaussData, 2, nDataCount);
        }

        /// <summary>
        /// ガウスフィットデータを更新
        /// </summary>
        public void UpdateGaussFitData()
        {
            // Recomputes the fit from stored display data, without a new frame; cGraph_MouseMove
            // uses it after a cursor drag.
            ImageData objImageData = null;
            GraphSetting objGraphSetting = null;
            EEPROMData objEEPROMData = null;
            ArrayList aryXData = new ArrayList();
            ArrayList aryYData = new ArrayList();
            ArrayList aryYMeasData = new ArrayList();
            ArrayList aryXAxisData = null;

            objImageData = m_pDataManager.GetImageData();
            objGraphSetting = m_pDataManager.GetGraphSetting();
            objEEPROMData = m_pDataManager.GetEEPROMData();

            // Without stored display data there is nothing to fit, and the method returns.
            objImageData.GetDispData(ref aryYMeasData);

            if (aryYMeasData == null)
            {
                return;
            }

            // The second list from GetXaxisData is the wavelength axis, even though it is named
            // aryYData here.
            objImageData.GetXaxisData(ref aryXData, ref aryYData);
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                aryXAxisData = aryYData;
            }
            else
            {
                aryXAxisData = aryXData;
            }

            // The EEPROM pixel count tells DrawGaussGraph how many entries to copy from each list.
            DrawGaussGraph(aryXAxisData, aryYMeasData, objEEPROMData.m_usPixelSize);
        }



        /// <summary>
        /// ガウスフィットデータ情報エリアのテキスト更新
        /// </summary>
        /// <param name="dblFWHM">半値幅</param>
        /// <param name="dblPeak">ピーク</param>
        /// <param name="dblCenter">中点</param>
        public void UpdateGaussDataInfo(double dblFWHM, double dblPeak, double dblCenter)
        {
            // Two-decimal fixed format; a failed fit shows "0.00" in all three boxes.
            edtFWHM.Text = dblFWHM.ToString("F2");
            edtPeakCenter.Text = dblCenter.ToString("F2");
            edtPeakVal.Text = dblPeak.ToString("F2");
        }

        /// <summary>
        /// 補正計算処理
        /// </summary>
        /// <param name="aryusData">補正をかける前のデータ</param>
        /// <param name="arydblCalcData">補正後のデータ</param>
        /// <param name="bCalcData">補正計算をするかどうかのフラグ</param>
        /// <returns>処理の成功又は失敗</returns>
        public bool CalcData(ref ushort[] aryusData, ref double[] arydblCalcData, bool bCalcData)
        {
            // Turns a raw frame into display values: a plain widening copy, then (if asked) dark
            // subtraction and reference ratio, each applied only when its flag is on and the
            // needed averaged frames exist.
            ushort[] aryusDarkData = null;
            ushort[] aryusRefData = null;

            double dblTemp = 0;

            ImageData objImageData = null;
            CalcSetting objCalcSetting = null;

            // Every loop runs to the EEPROM pixel count, so both arrays must be at least that
            // long.
            ushort usPixelSize=m_pDataManager.GetEEPROMData().m_usPixelSize;

            // Null arrays give false and leave the output untouched.
            if (aryusData == null || arydblCalcData == null )
            {
                return false;
            }


            objImageData = m_pDataManager.GetImageData();
            objCalcSetting = m_pDataManager.GetCalcSetting();

            // The copy comes first, so with bCalcData false the caller receives the raw counts as
            // doubles.
            for (int i = 0; i < usPixelSize; i++)
            {
				arydblCalcData[i] = (double)aryusData[i];
            }

            // 補正演算フラグメータがオフならそのまま返す
            if (!bCalcData)
            {
                return true;
            }

            // 暗噪回音演算
            if (objCalcSetting.m_bDarkSub && objImageData.GetDataCount(DataType.DARK) > 0)
            {
                // Uses the averaged dark frame, floored at 1 so a log-scale graph can still plot
                // the point. Raw 1200 minus dark 200 gives 1000; raw 150 minus dark 200 gives 1.
                aryusDarkData = objImageData.GetAverageData(DataType.DARK);
                for (int i = 0; i < usPixelSize; i++)
                {
                    if (aryusData[i] <= aryusDarkData[i])
                    {
						// 負の値になることをさける
						// グラフのスケールが0の場合Logモードで表示できないため
                        arydblCalcData[i] = 1; 
                    }
                    else
                    {
                        arydblCalcData[i] = aryusData[i] - aryusDarkData[i];
                    }
                }
            }
            // 換算演算
            if (objCalcSetting.m_bDispRefData && objCalcSetting.m_bRatioRefData && objImageData.GetDataCount(DataType.REFERENCE) > 0)
            {
                // Expresses the value as a percent of the averaged reference. Measurement 1000
                // (already dark-corrected) against reference 2200 minus dark 200 (= 2000) gives
                // 50.
                aryusRefData = objImageData.GetAverageData(DataType.REFERENCE);
                for (int i = 0; i < usPixelSize; i++)
                {
                    // The reference is dark-corrected only when dark subtraction is on, with the
                    // same floor of 1 used for the measurement.
                    if (objCalcSetting.m_bDarkSub)
                    {
                        if (aryusRefData[i] <= aryusDarkData[i])
                        {
                            dblTemp = 1;
                        }
                        else
                        {
                            dblTemp = aryusRefData[i] - aryusDarkData[i];
                        }
                    }
                    else
                    {
                        // Without dark subtraction the raw reference is the divisor; a raw count
                        // of 0 gives an infinite or NaN double value, not an exception.
                        dblTemp = aryusRefData[i];
                    }

                    arydblCalcData[i] = (arydblCalcData[i] / dblTemp) * 100;
                }
            }
            // True whenever both arrays were given, whichever corrections applied.
            return true;
        }

        /// <summary>
        /// 測定データ取得時エラー通知関数
        /// </summary>
        /// <param name="usErrorCode">エラーコード</param>
        public void InformError(ushort usErrorCode)
        {
            // The run's UI is closed out first, then the error box opens; both calls come from the
            // measure manager's error report.
            InformMeasureEnd();
            DispErrorMSG(usErrorCode);
        }

        /// <summary>
        /// グラフデータ取得時エラーメッセージ表示関数
        /// </summary>
        /// <param name="nErrorCode">エラーコード</param>
        public void DispErrorMSG(int nErrorCode)
        {
            string strTitle = "";
            string strMessage = "";
            EEPROMData objEEPROMData=null;

            string strUnit="";
            string strSeriesName="";


            // The box title is "series name(unit)", built from the EEPROM unit string like the
            // window title.
            objEEPROMData = m_pDataManager.GetEEPROMData();
            strUnit=objEEPROMData.m_pDeviceInfo.m_strUnit;
            strSeriesName=VelviRa.Utility.GetSeriesName(strUnit);
            strTitle = strSeriesName + "(" + strUnit + ")";

            // The error code is turned into text by Utility.GetErrorMSG.
            strMessage = Utility.GetErrorMSG(nErrorCode);
            MessageBox.Show(strMessage, strTitle);
        }

        /// <summary>
        /// 測定終了通知
        /// </summary>
        public void InformMeasureEnd()
        {
            // Closes out a run: resets progress, picks the menu state from whether the run left
            // any data, clears the status bar and shows a short end message.
            ImageData objImageData = null;
            EEPROMData objEEPROMData = null;
            string strMessage = "";
            string strUnit="";
            string strName="";
            string strTitle="";
            DataType objDataType = DataType.NONE;
            bool bDispTitle = false;

            // Progress is reset first; for a monitor run this also returns the marquee to an empty
            // continuous bar.
            UnInitializeProgress();

            objImageData = m_pDataManager.GetImageData();
            objEEPROMData = m_pDataManager.GetEEPROMData();
            objDataType = m_pDataManager.GetDataType();

            // A monitor run always ends in the unmeasured menu state; the other types need at
            // least one stored frame of their type. NONE matches no case and also leads to the
            // unmeasured state.
            switch (objDataType) 
            {
                case DataType.MONITOR:
                    bDispTitle = false;
                    break;

                case DataType.MEASURE:
                    if (objImageData.GetDataCount(DataType.MEASURE) > 0)
                    {
                        bDispTitle = true;
                    }
                    else
                    {
                        bDispTitle = false;
                    }
                    break;

                case DataType.DARK:
                    if (objImageData.GetDataCount(DataType.DARK) > 0)
                    {
                        bDispTitle = true;
                    }
                    else
                    {
                        bDispTitle = false;
                    }
                    break;

                case DataType.REFERENCE:
                    if (objImageData.GetDataCount(DataType.REFERENCE) > 0)
                    {
                        bDispTitle = true;
                    }
                    else
                    {
                        bDispTitle = false;
                    }
                    break;
            }
            // The chosen state is also stored in m_nMenuStatus by ChangeMenu and re-applied
            // whenever the window is activated.
            if (bDispTitle)
            {
                ChangeMenu((int)MenuStatus.MENU_MEASURE_END);
            }
            else
            {
                ChangeMenu((int)MenuStatus.MENU_ALL_UNMEASURE);
            }
            // Passing false sends NONE with zero counts to the main form's status bar.
            SetStatusBarValue(false);

            strUnit = objEEPROMData.m_pDeviceInfo.m_strUnit;
            strName = Utility.GetSeriesName(strUnit);

            strTitle = strName + "(" + strUnit + ")";
            strMessage = Properties.Resources.STR_MEASURING_ENDMSG;
            // The end message is passed 1000 as its closing delay, so it needs no click.
            AutoClosingMessageBox.Show(strMessage, strTitle, 1000);
        }

        /// <summary>
        /// 測定の進行状況を表示するコントロールの初期化関数
        /// </summary>
        public void InitializeProgress(DataType objDataType)
        {
            // Sets the progress display for a new run: marquee with fixed bounds for monitor, or 0
            // to the scan count with a "/ total" label for counted runs.
            ParameterData objParam = null;
            objParam = m_pDataManager.GetParameterData();

            // The counter and bar restart at zero for each run.
            lblScanCount.Text = "0";
            progressBar1.Value = 0;
            if (objDataType == DataType.MONITOR)
            {
                // Monitor has no end count, so the bar only animates between the constant bounds.
                progressBar1.Style = ProgressBarStyle.Marquee;
                progressBar1.Minimum = VelviRaDef.D_PROGRESSBAR_MONITOR_MIN;
                progressBar1.Maximum = VelviRaDef.D_PROGRESSBAR_MONITOR_MAX;
                lblTotalScanCount.Text = "";
                lblTotalScanCount.Visible = false;
            }
            else
            {
                progressBar1.Style = ProgressBarStyle.Continuous;
                progressBar1.Minimum = 0;
                // A scan count of 50 gives a 0..50 bar and the label "/ 50".
                progressBar1.Maximum = (int)objParam.m_unScanCount;
                lblTotalScanCount.Text = "/ " + objParam.m_unScanCount.ToString();
                lblTotalScanCount.Visible = true;
            }
        }

        /// <summary>
        /// プログレス表示コントロールを更新する関数
        /// </summary>
        public void UpDateProgress(uint unScanCount)
        {
            // Writes the scan number into the label and, except in monitor mode, into the bar.
            DataType objDataType = DataType.NONE;

            objDataType = m_pDataManager.GetDataType();
            lblScanCount.Text = unScanCount.ToString();
            // In marquee style the Value is not set. For counted runs the scan number must not
            // exceed the bar's Maximum, or the ProgressBar setter throws.
            if (objDataType != DataType.MONITOR)
            {
                progressBar1.Value = (int)unScanCount;
            }

            // 子Windowを更新する
            this.Invalidate();
        }

        /// <summary>
        /// 測定時に使用したプログレスコントロールをリセット処理
        /// </summary>
        public void UnInitializeProgress()
        {
            // Only a monitor run switched the bar to marquee, so only that case needs the style
            // and value reset.
            DataType objDataType = DataType.NONE;

            objDataType = m_pDataManager.GetDataType();
            if (objDataType == DataType.MONITOR)
            {
                progressBar1.Style = ProgressBarStyle.Continuous;
                progressBar1.Value = 0;
            }
        }

        /// <summary>
        /// 測定パラメータを更新
        /// </summary>
        public void UpDateParameterTab()
        {
            // Fills the parameter tab from the current ParameterData.
            ParameterData objParam = null;
            objParam = m_pDataManager.GetParameterData();
            edtScanCount.Text = objParam.m_unScanCount.ToString();
            edtAverageCount.Text = objParam.m_unAverageCount.ToString();
            edtIntegrationTime.Text = objParam.m_ulIntegrationTime.ToString();
            // The gain value is compared with the Gain enumeration; any value other than LOW or
            // HIGH shows an empty box.
            switch ((int)objParam.m_ulGain)
            {
                case (int)Gain.LOW:
                    edtGain.Text = Properties.Resources.STR_GAIN_LOW;
                    break;
                case (int)Gain.HIGH:
                    edtGain.Text = Properties.Resources.STR_GAIN_HIGH;
                    break;
                default:
                    edtGain.Text = "";
                    break;
            }
        }

        /// <summary>
        /// EEPROM情報を更新
        /// </summary>
        public void UpDateEEPROMTab()
        {
            // Fills the EEPROM tab from the device and series information read from the device.
            EEPROMData objEEPROMData = null;
            objEEPROMData = m_pDataManager.GetEEPROMData();
            edtVendor.Text= objEEPROMData.m_pSeriesInfo.m_strVender;
            edtProduct.Text = objEEPROMData.m_pSeriesInfo.m_strProduct;
            edtSerialNumber.Text = objEEPROMData.m_pDeviceInfo.m_strSerial;
            edtFirmware.Text = objEEPROMData.m_pSeriesInfo.m_strFirmware;
            edtUnitID.Text = objEEPROMData.m_pDeviceInfo.m_strUnit;
            // Six coefficients in E9 notation; the EEPROM array must hold at least six values.
            edtWavelengthCoeffA0.Text = objEEPROMData.m_arydblCalibValue[0].ToString("E9");
            edtWavelengthCoeffA1.Text = objEEPROMData.m_arydblCalibValue[1].ToString("E9");
            edtWavelengthCoeffA2.Text = objEEPROMData.m_arydblCalibValue[2].ToString("E9");
            edtWavelengthCoeffA3.Text = objEEPROMData.m_arydblCalibValue[3].ToString("E9");
            edtWavelengthCoeffA4.Text = objEEPROMData.m_arydblCalibValue[4].ToString("E9");
            edtWavelengthCoeffA5.Text = objEEPROMData.m_arydblCalibValue[5].ToString("E9");
        }

        /// <summary>
        /// USB読み込み用補正係数データをテキストエディットコントロールを更新
        /// </summary>
        public void UpDateCalibCoeffTab()
        {
            // Shows the application's coefficients beside the EEPROM ones, so a difference between
            // the two sets is visible before closing.
            EEPROMData objEEPROMData=null;
            double[] arydblCalibValue=null;

            objEEPROMData=m_pDataManager.GetEEPROMData();
            arydblCalibValue = m_pDataManager.GetAppCalibCoeff();

            // The application set comes from the DataManager; this is the set FormClosing later
            // offers to write through CalibCoeffWriteDlg.
            edtAppA0.Text = arydblCalibValue[0].ToString("E9");
            edtAppB1.Text = arydblCalibValue[1].ToString("E9");
            edtAppB2.Text = arydblCalibValue[2].ToString("E9");
            edtAppB3.Text = arydblCalibValue[3].ToString("E9");
            edtAppB4.Text = arydblCalibValue[4].ToString("E9");
            edtAppB5.Text = arydblCalibValue[5].ToString("E9");

            // The same six EEPROM values shown on the EEPROM tab, repeated here for comparison.
            edtEEPROMA0.Text = objEEPROMData.m_arydblCalibValue[0].ToString("E9");
            edtEEPROMB1.Text = objEEPROMData.m_arydblCalibValue[1].ToString("E9");
            edtEEPROMB2.Text = objEEPROMData.m_arydblCalibValue[2].ToString("E9");
            edtEEPROMB3.Text = objEEPROMData.m_arydblCalibValue[3].ToString("E9");
            edtEEPROMB4.Text = objEEPROMData.m_arydblCalibValue[4].ToString("E9");
            edtEEPROMB5.Text = objEEPROMData.m_arydblCalibValue[5].ToString("E9");
        }
        
        /// <summary>
        /// グラフオプションタブ上のデータを更新
        /// </summary>
        public void UpDateGraphOptionTabData()
        {
            // Loads the colour, dash, width and title controls from the line setting picked by
            // m_nSelectLineIndex.
            GraphSetting objGraphSetting = null;
            LineData objLineData = null;

            int nSelectLineIndex = 0;
            int nLineWidth = 0;
            DashStyle objDashStyle = DashStyle.Solid;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            // The stored index picks both the combo entry and which of the three line settings the
            // controls show.
            nSelectLineIndex = objGraphSetting.m_nSelectLineIndex;
            objLineData = objGraphSetting.m_aryLineData[nSelectLineIndex];

            // Setting the combo indices here can raise their SelectedIndexChanged handlers, which
            // write the same values back into the settings and redraw the graph.
            cmbDataPlot.SelectedIndex = nSelectLineIndex;
            edtColor.BackColor = objLineData.m_coLineColor;

            objDashStyle = objLineData.m_dashLineStyle;
            // Maps the dash style to its list entry; any style not listed here is shown as solid.
            switch (objDashStyle)
            {
                case DashStyle.Solid:
                    cmbLineStyle.SelectedIndex = VelviRaDef.D_LINESTYLE_INDEX_SOLID;
                    break;
                case DashStyle.Dash:
                    cmbLineStyle.SelectedIndex = VelviRaDef.D_LINESTYLE_INDEX_DASH;
                    break;
                case DashStyle.Dot:
                    cmbLineStyle.SelectedIndex = VelviRaDef.D_LINESTYLE_INDEX_DOT;
                    break;
                case DashStyle.DashDot:
                    cmbLineStyle.SelectedIndex = VelviRaDef.D_LINESTYLE_INDEX_DASHDOT;
                    break;
                case DashStyle.DashDotDot:
                    cmbLineStyle.SelectedIndex = VelviRaDef.D_LINESTYLE_INDEX_DASHDOTDOT;
                    break;
                default:
                    cmbLineStyle.SelectedIndex = VelviRaDef.D_LINESTYLE_INDEX_SOLID;
                    break;
            }

            nLineWidth = objLineData.m_nLineWidth;
            // Maps the stored width value to its list entry; any other width shows the first
            // entry.
            switch (nLineWidth)
            {
                case VelviRaDef.D_LINEWEDTH_VALUE_1:
                    cmbLineWidth.SelectedIndex = VelviRaDef.D_LINEWEDTH_INDEX_1;
                    break;
                case VelviRaDef.D_LINEWEDTH_VALUE_2:
                    cmbLineWidth.SelectedIndex = VelviRaDef.D_LINEWEDTH_INDEX_2;
                    break;
                case VelviRaDef.D_LINEWEDTH_VALUE_3:
                    cmbLineWidth.SelectedIndex = VelviRaDef.D_LINEWEDTH_INDEX_3;
                    break;
                case VelviRaDef.D_LINEWEDTH_VALUE_4:
                    cmbLineWidth.SelectedIndex = VelviRaDef.D_LINEWEDTH_INDEX_4;
                    break;
                case VelviRaDef.D_LINEWEDTH_VALUE_5:
                    cmbLineWidth.SelectedIndex = VelviRaDef.D_LINEWEDTH_INDEX_5;
                    break;
                default:
                    cmbLineWidth.SelectedIndex = VelviRaDef.D_LINEWEDTH_INDEX_1;
                    break;
            }

            // Title boxes take the stored titles, which ChageXaxis may just have rewritten.
            edtGraphTitle.Text = objGraphSetting.m_strGraphTitle;
            edtXaxisTitle.Text = objGraphSetting.m_strXAxisTitle;
            edtYaxisTitle.Text = objGraphSetting.m_strYAxisTitle;
        }

        /// <summary>
        /// 測定情報タブ上のデータを更新
        /// </summary>
        public void UpDateMasureInfoTabData()
        {
            // Checks the radio that matches the stored axis mode; the change raises
            // rbtnXWavelength_CheckedChanged.
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                rbtnXWavelength.Checked = true;
            }
            else 
            {
                rbtnXPixel.Checked = true;
            }
        }

        /// <summary>
        /// 互換性のないデバイスを指した場合の処理
        /// </summary>
        public void CheckIsDispWaveLength()
        {
            // When the DataManager reports that wavelengths cannot be shown, the wavelength option
            // is disabled and the pixel axis forced.
            bool bDispWaveLength = false;

            bDispWaveLength = m_pDataManager.GetIsDispWaveLength();

            if (!bDispWaveLength)
            {
                rbtnXWavelength.Enabled = false;
                // Checking the pixel radio unchecks the wavelength radio and runs ChageXaxis,
                // which stores the pixel setting.
                rbtnXPixel.Checked = true;
            }
        }

        /// <summary>
        /// フォームタブを更新する。
        /// 各種測定ウィンドウのタブに何を測定しているか表示する。
        /// </summary>
        public void UpDateFormTitle()
        {
            // Window title is "series name(unit)", the same pattern used for the message box
            // titles.
            EEPROMData objEEPROMData = null;

            string strTitle = "";			// フォームタイトルに表示する情報
            string strName = "";			// 機種名
            string strCatalogUnitNo = "";	// カタログ品番

            objEEPROMData = m_pDataManager.GetEEPROMData();

            strCatalogUnitNo = objEEPROMData.m_pDeviceInfo.m_strUnit;
            strName = Utility.GetSeriesName(strCatalogUnitNo);
            strTitle = strName + "(" + strCatalogUnitNo + ")";
            this.Text = strTitle;
        }

        /// <summary>
        /// 測定基準のオートスケールの設定に戻す
        /// </summary>
        public void DefaultGraphScale()
        {
            // Resets the view: linear Y from 0 to the raw maximum, X across the full current axis,
            // and both auto-scale and log flags stored as off.
            GraphSetting objGraphSetting = null;
            double dblMinXScale = 0;
            double dblMaxXScale = 0;
            double dblMinYScale = 0;
            double dblMaxYScale = 0;
            ArrayList aryXaxisPixel = new ArrayList();
            ArrayList aryXaxisWaveLength = new ArrayList();
            ImageData objImageData = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            objImageData = m_pDataManager.GetImageData();

            // Log mode is turned off on the graph before the scales are set.
            cGraph.SetLogScale(false);

            // X軸倍率を設定
            objImageData.GetXaxisData(ref aryXaxisPixel, ref aryXaxisWaveLength);
            // The X span is the first and last element of whichever axis is shown, which requires
            // non-empty axis lists.
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                dblMinXScale = (double)aryXaxisWaveLength[0];
                dblMaxXScale = (double)aryXaxisWaveLength[aryXaxisWaveLength.Count - 1];
            }
            else
            {
                dblMinXScale = (double)aryXaxisPixel[0];
                dblMaxXScale = (double)aryXaxisPixel[aryXaxisPixel.Count - 1];
            }

            // Y軸倍率を設定
            dblMinYScale = 0;
            dblMaxYScale = VelviRaDef.D_GRAPH_YAXIS_MAX;

            cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, dblMinXScale, dblMaxXScale);
            cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, dblMinYScale, dblMaxYScale);

            // Flags are stored after the scales so later redraws keep these fixed ranges instead
            // of re-enabling auto or log.
            objGraphSetting.m_bAutoScale = false;
            objGraphSetting.m_bLogScale = false;


            m_pDataManager.SetGraphSetting(objGraphSetting);
        }

        /// <summary>
        /// 測定中にオートスケールのチェックボックスが変更したときの処理
        /// </summary>
        public void ChangeAutoScale()
        {
            // Toggles the stored auto-scale flag; UpDateGraph then applies Auto ranges or re-fixes
            // the current ones.
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            if (!objGraphSetting.m_bAutoScale)
            {
                objGraphSetting.m_bAutoScale = true;
            }
            else
            {
                objGraphSetting.m_bAutoScale = false;
            }
            m_pDataManager.SetGraphSetting(objGraphSetting);
            UpDateGraph();
        }

        /// <summary>
        /// 測定中にログスケールのチェックボックスの状態が変更したときの処理
        /// </summary>
        public void ChangeLogScale()
        {
            // Toggles the stored log flag; UpDateGraph sets a fixed 1..100000 Y range while log is
            // on.
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            if (!objGraphSetting.m_bLogScale)
            {
                objGraphSetting.m_bLogScale = true;
            }
            else
            {
                objGraphSetting.m_bLogScale = false;
            }
            m_pDataManager.SetGraphSetting(objGraphSetting);
            UpDateGraph();
            // Cursor statistics are refreshed after the scale change.
            UpdateCorsorData();
        }

        /// <summary>
        /// データマネージャのゲッター
        /// </summary>
        /// <returns>データマネージャ</returns>
        public DataManager GetDataManager()
        {
            // Returns the shared instance itself, not a copy.
            return m_pDataManager;
        }

        /// <summary>
        /// データマネージャのセッター
        /// </summary>
        /// <param name="pDataManager">データマネージャ</param>
        public void SetDataManager(ref DataManager pDataManager)
        {
            // Replaces the reference only; nothing is redrawn.
            m_pDataManager = pDataManager;
        }

        /// <summary>
        /// Exposes the manager created in Initialize; it is replaced only when Initialize runs
        /// again.
        /// </summary>
        public MeasureManager GetMeasureManager()
        {
            return m_objMeasureManager;
        }

        /// <summary>
        /// 子ウィンドウ終了時の欲処理
        /// </summary>
        /// <param name="e">終了できるかのフラグ</param>
        private void ChildForm_FormClosing(object sender, FormClosingEventArgs e)
        {
			// Blocks closing during a run. Otherwise, unless the device was removed, it offers to
			// write the application coefficients to the device, and anything but OK keeps the
			// window open.
			EEPROMData objEEPROMData = null;
            CalibCoeffWriteDlg calibCoeffWriteDlg = null;

			string strMsgTitle = "";
			string strUnit="";
			string strName="";
            double[] arydblCalibValue = null;

			// 問答無用で取れない。
			if (m_objMeasureManager.IsMeasure())
			{
				// The close is refused while measuring, and an explanatory message appears under
				// the usual "series(unit)" title.
				e.Cancel = true;
                objEEPROMData = m_pDataManager.GetEEPROMData();
				strUnit = objEEPROMData.m_pDeviceInfo.m_strUnit;
				strName = Utility.GetSeriesName(strUnit);
				strMsgTitle = strName + "(" + strUnit + ")";
				System.Windows.Forms.MessageBox.Show(Properties.Resources.STR_MEASURING_ERRMSG, strMsgTitle);
				return;
			}

            // Marked closed before the dialog; a cancelled dialog restores the flag, since the
            // window stays.
            m_bOpen = false;

            // After removal the device cannot take the coefficient write, so closing goes straight
            // through.
            if (!m_bRemoveEnd)
            {
                // The dialog gets the USB link and the application's coefficients.
                calibCoeffWriteDlg = new CalibCoeffWriteDlg();
                arydblCalibValue = m_pDataManager.GetAppCalibCoeff();

                calibCoeffWriteDlg.Initialize(ref m_pCommUSB, arydblCalibValue);
                if (calibCoeffWriteDlg.ShowDialog() != DialogResult.OK)
                {
                    // Cancelling the write keeps the window open.
                    e.Cancel = true;
                    m_bOpen = true;
                    return;
                }

                m_bOpen = false;
            }
        }
        /// <summary>
        /// ウィンドウが開いているかの判定
        /// </summary>
        /// <returns>開いているかどうか</returns>
        public bool IsOpen()
		{
			// False only once closing has got past both checks in FormClosing.
			return m_bOpen;
		}
        /// <summary>
        /// 測定データ取得関数
        /// </summary>
        /// <param name="paryXData">X軸データの配列</param>
        /// <param name="paryYData">Y軸データの配列</param>
        public void GetDispData(ref ArrayList paryXData, ref ArrayList paryYData,ref string strXAxisTitle,ref string strYAxisTitle)
        {
            // Hands out the shown X axis (pixel or wavelength), the display Y data and both axis
            // titles, for use outside this form.
            ImageData objImageData = null;
            GraphSetting objGraphSetting = null;
            ArrayList aryXData = new ArrayList();
            ArrayList aryWavelengthData = new ArrayList();
            ArrayList aryYData = new ArrayList();

            objImageData = m_pDataManager.GetImageData();
            objGraphSetting = m_pDataManager.GetGraphSetting();

            objImageData.GetXaxisData(ref aryXData, ref aryWavelengthData);
            // The X output is replaced by a reference to the chosen axis list.
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                paryXData = aryWavelengthData;
            }
            else 
            {
                paryXData = aryXData;
            }
            // The Y output comes straight from ImageData and can be null if nothing has been
            // stored yet.
            objImageData.GetDispData(ref paryYData);
            strXAxisTitle = objGraphSetting.m_strXAxisTitle;
            strYAxisTitle = objGraphSetting.m_strYAxisTitle;
        }

        /// <summary>
        /// 表示 X軸チェックボックスチェック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生したコントロール</param>
        /// <param name="e">イベントデータ</param>
        private void rbtnXWavelength_CheckedChanged(object sender, EventArgs e)
        {
            // Runs for both check and uncheck. ChageXaxis reads the current state, and the option
            // tab is then refreshed because the titles may have changed.
            ChageXaxis();
            UpDateGraphOptionTabData();
        }

        /// <summary>
        /// X軸を更新する
        /// </summary>
        public void ChageXaxis()
        {
            // Switches the X axis between pixel and wavelength: rewrites the axis and graph
            // titles, sets the X range, and moves both vertical cursors to the same sample in the
            // new units.
            GraphSetting objGraphSetting = null;
            CalcSetting objCalcSetting = null;
            ImageData objImageData = null;
            EEPROMData objEEPROMData=null;
            ArrayList arydblXdata = new ArrayList();
            ArrayList arydblWavelength = new ArrayList();
            double dblCursor1XVal = 0;
            double dblCursor2XVal = 0;
            double dblDist = 0;
            int nCursorIndex1 = 0;
            int nCursorIndex2 = 0;
            ushort usPixelSize;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            objCalcSetting = m_pDataManager.GetCalcSetting();
            objEEPROMData = m_pDataManager.GetEEPROMData();

            usPixelSize = objEEPROMData.m_usPixelSize;

            objImageData = m_pDataManager.GetImageData();
            objImageData.GetXaxisData(ref arydblXdata, ref arydblWavelength);

            // Cursor values are still in the old units at this point.
            dblCursor1XVal = cGraph.GetCursorData(m_nXCusor1, CCursor.VecType.Vertical);
            dblCursor2XVal = cGraph.GetCursorData(m_nXCusor2, CCursor.VecType.Vertical);

            if (rbtnXWavelength.Checked)
            {
                objGraphSetting.m_bWaveLengthGraph = true;
                objGraphSetting.m_strXAxisTitle = Properties.Resources.STR_WAVELENGTH;
                // In ratio mode the graph title uses the ratio variant.
                if (objCalcSetting.m_bRatioRefData)
                {
                    objGraphSetting.m_strGraphTitle = Properties.Resources.STR_TITLE_WAVELENGTH_RATIO;
                }
                else 
                {
                    objGraphSetting.m_strGraphTitle = Properties.Resources.STR_TITLE_WAVELENGTH;
                }

                // Old pixel positions are mapped to sample indices, then to that sample's
                // wavelength. A cursor at pixel 64.4 lies nearest sample 63 (pixel 64) and moves
                // to wavelength[63].
                nCursorIndex1 = Utility.GetNearestIndexFromValue(ref arydblXdata, usPixelSize, dblCursor1XVal, ref dblDist);
                nCursorIndex2 = Utility.GetNearestIndexFromValue(ref arydblXdata, usPixelSize, dblCursor2XVal, ref dblDist);

                // The X range spans the first to last wavelength.
                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, (double)arydblWavelength[0], (double)arydblWavelength[arydblWavelength.Count - 1]);
                cGraph.SetCursorData(m_nXCusor1, (double)arydblWavelength[nCursorIndex1], CCursor.VecType.Vertical);
                cGraph.SetCursorData(m_nXCusor2, (double)arydblWavelength[nCursorIndex2], CCursor.VecType.Vertical);
            }
            else
            {
                objGraphSetting.m_bWaveLengthGraph = false;
                objGraphSetting.m_strXAxisTitle = Properties.Resources.STR_PIXEL;

                if (objCalcSetting.m_bRatioRefData)
                {
                    objGraphSetting.m_strGraphTitle = Properties.Resources.STR_TITLE_PIXEL_RATIO;
                }
                else 
                {
                    objGraphSetting.m_strGraphTitle = Properties.Resources.STR_TITLE_PIXEL;
                }

                // The reverse mapping: old wavelength positions to indices, then to pixel numbers.
                nCursorIndex1 = Utility.GetNearestIndexFromValue(ref arydblWavelength, usPixelSize, dblCursor1XVal, ref dblDist);
                nCursorIndex2 = Utility.GetNearestIndexFromValue(ref arydblWavelength, usPixelSize, dblCursor2XVal, ref dblDist);

                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, (double)arydblXdata[0], (double)arydblXdata[arydblXdata.Count - 1]);
                cGraph.SetCursorData(m_nXCusor1, (double)arydblXdata[nCursorIndex1], CCursor.VecType.Vertical);
                cGraph.SetCursorData(m_nXCusor2, (double)arydblXdata[nCursorIndex2], CCursor.VecType.Vertical);
            }
            // The setting is stored before the redraw, which reads the axis mode back from it.
            m_pDataManager.SetGraphSetting(objGraphSetting);
            UpDateGraph();
        }

        /// <summary>
        /// グラフコントロールを更新する関数
        /// </summary>
        public void UpDateGraph()
        {
            // Applies titles, line styles and the log setting, then redraws the newest frame of
            // the current type with overlays. It is the common redraw for setting changes outside
            // a scan.
            EEPROMData objEEPROMData = m_pDataManager.GetEEPROMData();
            GraphSetting objGraphSetting = m_pDataManager.GetGraphSetting();
            CalcSetting objCalcSetting = m_pDataManager.GetCalcSetting();
            ImageData objImageData = m_pDataManager.GetImageData();

            int i = 0;
            double[] arydblMeasData = null;
            double[] arydblRefData = null;
            DataType objDataType = DataType.NONE;
            ushort[] aryusData = null;
            ArrayList arylXdata = new ArrayList();
            ArrayList arylWavelengthData = new ArrayList();
            ArrayList aryAxisData = null;
            ArrayList aryMeasData = null;
            ArrayList aryRefData = null;
            string strGraphTitle = "";
            string strXTitle = "";
            string strYTitle = "";
            LineData objLineData = null;
            Color coLineColor = Color.Black;
            int nLineWidth = 0;
            DashStyle objLineStyle = DashStyle.Solid;
            ushort usPixelSize = 0;
            double[] arydblMinVal = { 0, 0 };
            double[] arydblMaxVal = { 0, 0 };
            bool bDispDarkAndPhoto = false;

            strXTitle = objGraphSetting.m_strXAxisTitle;
            strYTitle = objGraphSetting.m_strYAxisTitle;
            strGraphTitle = objGraphSetting.m_strGraphTitle;

            // Titles and styles are applied even when the data checks below return early.
            cGraph.SetTitleStr(strGraphTitle);
            cGraph.SetUnitStr(strXTitle, strYTitle);

            objLineData = objGraphSetting.m_aryLineData[(int)LineDataType.MEASURE];
            coLineColor = objLineData.m_coLineColor;
            nLineWidth = objLineData.m_nLineWidth;
            objLineStyle = objLineData.m_dashLineStyle;
            cGraph.SetDataStyle(m_nMeasureGraphID, coLineColor, nLineWidth, objLineStyle);

            objLineData = objGraphSetting.m_aryLineData[(int)LineDataType.REFERENCE];
            coLineColor = objLineData.m_coLineColor;
            nLineWidth = objLineData.m_nLineWidth;
            objLineStyle = objLineData.m_dashLineStyle;
            cGraph.SetDataStyle(m_nRefGraphID, coLineColor, nLineWidth, objLineStyle);

            objLineData = objGraphSetting.m_aryLineData[(int)LineDataType.GAUSS];
            coLineColor = objLineData.m_coLineColor;
            nLineWidth = objLineData.m_nLineWidth;
            objLineStyle = objLineData.m_dashLineStyle;
            cGraph.SetDataStyle(m_nGaussGraphID, coLineColor, nLineWidth, objLineStyle);

            usPixelSize = objEEPROMData.m_usPixelSize;

            objImageData.GetXaxisData(ref arylXdata, ref arylWavelengthData);
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                aryAxisData = arylWavelengthData;
            }
            else
            {
                aryAxisData = arylXdata;
            }

            // Log mode fixes Y to 1..100000. When auto-scale is off, the fixed branch below reads
            // that range back and keeps it.
            if (objGraphSetting.m_bLogScale)
            {
                cGraph.SetLogScale(true);
                cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, 1, 100000);
            }
            else
            {
                cGraph.SetLogScale(false);
            }

            aryusData = new ushort[usPixelSize];
            arydblMeasData = new double[usPixelSize];
            arydblRefData = new double[usPixelSize];

            objDataType = m_pDataManager.GetDataType();
            // With no run type yet, the method returns before any data work and without a repaint
            // call.
            if (objDataType == DataType.NONE)
            {
                return;
            }

            // If the current type has no new frame, the method also returns without touching the
            // series.
            if (!objImageData.GetNewData(ref aryusData, objDataType))
            {
                return;
            }

            // Same rule as DrawGraph: only monitor and measure data is corrected and gets
            // overlays.
            if (objDataType == DataType.MONITOR || objDataType == DataType.MEASURE)
            {
                bDispDarkAndPhoto = true;
            }
            else
            {
                bDispDarkAndPhoto = false;
            }

            CalcData(ref aryusData, ref arydblMeasData, bDispDarkAndPhoto);
            aryMeasData = new ArrayList();
            for (i = 0; i < usPixelSize; i++)
            {
                aryMeasData.Add(arydblMeasData[i]);
            }
            // The display data is replaced here too, so cursor statistics follow the redrawn
            // curve.
            objImageData.SetDispData(aryMeasData);

            // グラフオプションの倍率を適用
            if (objGraphSetting.m_bAutoScale)
            {
                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Auto, 0, 0);
                cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Auto, 0, 0);
            }
            else
            {
                // Re-reads the current ranges (index 0 is X, 1 is Y) and sets them again as fixed.
                cGraph.GetScale(ref arydblMinVal, ref arydblMaxVal);
                cGraph.SetScale(CGraph.AxisType.X, CGraph.ScaleType.Fix, arydblMinVal[0], arydblMaxVal[0]);
                cGraph.SetScale(CGraph.AxisType.Y, CGraph.ScaleType.Fix, arydblMinVal[1], arydblMaxVal[1]);
            }

            cGraph.UpdateGraphData(m_nMeasureGraphID, aryAxisData, aryMeasData);

            UpDataDarkSubCheck(objDataType);

            if (bDispDarkAndPhoto)
            {
                if (objCalcSetting.m_bDispGaussFitData)
                {
                    // The fit series is shown before fitting; a failed fit hides it again.
                    cGraph.ShowGraph(m_nGaussGraphID, true);
                    DrawGaussGraph(aryAxisData, aryMeasData, objEEPROMData.m_usPixelSize);
                }
                else
                {
                    cGraph.ShowGraph(m_nGaussGraphID, false);
                }

                if (!objCalcSetting.m_bRatioRefData && objCalcSetting.m_bDispRefData)
                {
                    // With no reference frames, the reference series keeps whatever visibility it
                    // already had.
                    if (objImageData.GetDataCount(DataType.REFERENCE) > 0)
                    {
                        aryRefData = new ArrayList();
                        aryusData = objImageData.GetAverageData(DataType.REFERENCE);
                        CalcData(ref aryusData, ref arydblRefData, true);
                        for (i = 0; i < usPixelSize; i++)
                        {
                            aryRefData.Add(arydblRefData[i]);
                        }
                        cGraph.ShowGraph(m_nRefGraphID, true);
                        cGraph.UpdateGraphData(m_nRefGraphID, aryAxisData, aryRefData);
                    }
                }
                else
                {
                    cGraph.ShowGraph(m_nRefGraphID, false);
                }
            }
            else
            {
                cGraph.ShowGraph(m_nGaussGraphID, false);
                cGraph.ShowGraph(m_nRefGraphID, false);
            }

            // One repaint after all changes.
            cGraph.UpdateGraph();
        }

        /// <summary>
        /// データプロットのコンボボックスの内容が変更した場合のイベント処理
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void cmbDataPlot_SelectedIndexChanged(object sender, EventArgs e)
        {
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            // Only the choice of line is stored; the tab is then reloaded with that line's colour,
            // dash and width.
            objGraphSetting.m_nSelectLineIndex = cmbDataPlot.SelectedIndex;
            m_pDataManager.SetGraphSetting(objGraphSetting);
            UpDateGraphOptionTabData();
        }

        /// <summary>
        /// 表示線種のコンボボックスの内容が変更した場合のイベント処理
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void cmbLineStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            GraphSetting objGraphSetting = null;
            int nSelectIndex = 0;
            LineData objLineData = null;

            // Writes the chosen dash style into the currently selected line setting and redraws.
            objGraphSetting = m_pDataManager.GetGraphSetting();
            nSelectIndex = objGraphSetting.m_nSelectLineIndex;
            objLineData = objGraphSetting.m_aryLineData[nSelectIndex];

            // Any index outside the known constants stores solid.
            switch (cmbLineStyle.SelectedIndex)
            {
                case VelviRaDef.D_LINESTYLE_INDEX_SOLID:
                    objLineData.m_dashLineStyle = DashStyle.Solid;
                    break;
                case VelviRaDef.D_LINESTYLE_INDEX_DASH:
                    objLineData.m_dashLineStyle = DashStyle.Dash;
                    break;
                case VelviRaDef.D_LINESTYLE_INDEX_DOT:
                    objLineData.m_dashLineStyle = DashStyle.Dot;
                    break;
                case VelviRaDef.D_LINESTYLE_INDEX_DASHDOT:
                    objLineData.m_dashLineStyle = DashStyle.DashDot;
                    break;
                case VelviRaDef.D_LINESTYLE_INDEX_DASHDOTDOT:
                    objLineData.m_dashLineStyle = DashStyle.DashDotDot;
                    break;
                default:
                    objLineData.m_dashLineStyle = DashStyle.Solid;
                    break;
            }
            // Stored back under the same index before the settings are saved.
            objGraphSetting.m_aryLineData[nSelectIndex] = objLineData;
            m_pDataManager.SetGraphSetting(objGraphSetting);
            UpDateGraph();
        }

        /// <summary>
        /// 表示線の長さが変更した場合のイベント処理
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void cmbLineWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            GraphSetting objGraphSetting = null;
            int nSelectIndex = 0;
            LineData objLineData = null;

            // Writes the chosen width into the currently selected line setting and redraws.
            objGraphSetting = m_pDataManager.GetGraphSetting();
            nSelectIndex = objGraphSetting.m_nSelectLineIndex;
            objLineData = objGraphSetting.m_aryLineData[nSelectIndex];

            // Any index outside the known constants stores the first width value.
            switch (cmbLineWidth.SelectedIndex)
            {
                case VelviRaDef.D_LINEWEDTH_INDEX_1:
                    objLineData.m_nLineWidth = VelviRaDef.D_LINEWEDTH_VALUE_1;
                    break;
                case VelviRaDef.D_LINEWEDTH_INDEX_2:
                    objLineData.m_nLineWidth = VelviRaDef.D_LINEWEDTH_VALUE_2;
                    break;
                case VelviRaDef.D_LINEWEDTH_INDEX_3:
                    objLineData.m_nLineWidth = VelviRaDef.D_LINEWEDTH_VALUE_3;
                    break;
                case VelviRaDef.D_LINEWEDTH_INDEX_4:
                    objLineData.m_nLineWidth = VelviRaDef.D_LINEWEDTH_VALUE_4;
                    break;
                case VelviRaDef.D_LINEWEDTH_INDEX_5:
                    objLineData.m_nLineWidth = VelviRaDef.D_LINEWEDTH_VALUE_5;
                    break;
                default:
                    objLineData.m_nLineWidth = VelviRaDef.D_LINEWEDTH_VALUE_1;
                    break;
            }
            objGraphSetting.m_aryLineData[nSelectIndex] = objLineData;
            m_pDataManager.SetGraphSetting(objGraphSetting);
            UpDateGraph();
        }

        /// <summary>
        /// 表示線種のコンボボックス再描画のイベント処理
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void cmbLineStyle_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {

            // Index -1 means there is no item to paint, so nothing is drawn.
            if (e.Index == -1)
            {
                return;
            }

            // Highlight background for the selected entry, window background otherwise.
            e.Graphics.FillRectangle(((e.State & DrawItemState.Selected) != 0) ?
                SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);

            // The line-style image with the same index is drawn at the item's top-left corner.
            imageListLineStyle.Draw(e.Graphics, e.Bounds.X, e.Bounds.Y, e.Index);

            // Text starts 16 + 5 = 21 pixels right of the item edge and 2 pixels down, clear of
            // the image.
            e.Graphics.DrawString(
                ((ComboBox)sender).Items[e.Index].ToString(), e.Font,
                SystemBrushes.ControlText, e.Bounds.X + 16 + 5, e.Bounds.Y + 2);
        }

        /// <summary>
        /// 表示色の「…」ボタンを押した場合のイベント処理
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void btnColor_Click(object sender, EventArgs e)
        {
            // Lets the user pick a colour for the selected line; cancelling changes nothing.
            GraphSetting objGraphSetting = null;
            int nSelectIndex = 0;
            LineData objLineData = null;

            Color coSelectColor = Color.Black;
            Color coColor = Color.Black;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            nSelectIndex = objGraphSetting.m_nSelectLineIndex;
            objLineData = objGraphSetting.m_aryLineData[nSelectIndex];

            // The dialog starts from the swatch's current colour.
            coSelectColor = edtColor.BackColor;
            m_ColorDlg.Color = coSelectColor;
            if (m_ColorDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            coColor = m_ColorDlg.Color;
            // Swatch, line setting and stored settings are all updated before the redraw.
            edtColor.BackColor = coColor;
            objLineData.m_coLineColor = coColor;
            objGraphSetting.m_aryLineData[nSelectIndex] = objLineData;

            m_pDataManager.SetGraphSetting(objGraphSetting);

            UpDateGraph();
        }

        /// <summary>
        /// グラフタイトル入力後にキーボードからフォーカスが外れた
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void edtGraphTitle_Leave(object sender, EventArgs e)
        {
            // Commits the graph title when the box loses focus; typing alone changes nothing.
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            objGraphSetting.m_strGraphTitle = edtGraphTitle.Text;
            m_pDataManager.SetGraphSetting(objGraphSetting);
            UpDateGraph();
        }

        /// <summary>
        /// X軸入力後にキーボードからフォーカスが外れた
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void edtXaxisTitle_Leave(object sender, EventArgs e)
        {
            // Commits the X axis title on focus loss. ChageXaxis overwrites it the next time the
            // axis is switched.
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            objGraphSetting.m_strXAxisTitle = edtXaxisTitle.Text;
            m_pDataManager.SetGraphSetting(objGraphSetting);
            UpDateGraph();
        }

        /// <summary>
        /// Y軸入力後にキーボードからフォーカスが外れた
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void edtYaxisTitle_Leave(object sender, EventArgs e)
        {
            // Commits the Y axis title on focus loss.
            GraphSetting objGraphSetting = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            objGraphSetting.m_strYAxisTitle = edtYaxisTitle.Text;
            m_pDataManager.SetGraphSetting(objGraphSetting);
            UpDateGraph();
        }

        /// <summary>
        /// グラフコントロール上でマウスポインタが移動した
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void cGraph_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Refreshes cursor statistics, and for monitor or measure data also the fit, on every
            // third mouse move over the graph.
            CalcSetting objCalcSetting = null;

            bool bDispDarkSubAndPhoto = false;
            DataType objDataType = DataType.NONE;

            objCalcSetting = m_pDataManager.GetCalcSetting();

            objDataType = m_pDataManager.GetDataType();
            if (objDataType == DataType.MONITOR || objDataType == DataType.MEASURE)
            {
                bDispDarkSubAndPhoto = true;
            }
            else
            {
                bDispDarkSubAndPhoto = false;
            }


            // The counter goes 1, 2, 3; on the third move it is reset to 0 and the work runs, so a
            // drag recomputes one time in three.
            m_nUpdateCount++;
            if (m_nUpdateCount > 2)
            {
                m_nUpdateCount = 0;
                UpdateCorsorData();
                // The fit is redone from stored display data only when it is both allowed for the
                // run type and switched on.
                if (bDispDarkSubAndPhoto && objCalcSetting.m_bDispGaussFitData)
                {
                    UpdateGaussFitData();
                }
            }
        }

        /// <summary>
        /// カーソルの表示数値の更新
        /// </summary>
        public void UpdateCorsorData()
        {
            // Reads the four cursors, shows them in order, then computes maximum, minimum, mean
            // and standard deviation of the display data between the vertical cursors.
            double dblXCursor1 = 0;         // カーソルの数値
            double dblXCursor2 = 0;         // カーソルの数値
            double dblYCursor1 = 0;         // カーソルの数値
            double dblYCursor2 = 0;         // カーソルの数値
            double dblYMax = 0;
            double dblYMin = 0;
            double[] arydblX = null;
            double[] arydblY = null;
            double dblDist = 0;
            double dblAverage = 0;
            double dblSum = 0;
            double dblSd = 0;
            int nDataCount = 0;
            int nCursorIndex1 = 0;
            int nCursorIndex2 = 0;
            GraphSetting objGraphSetting = null;
            EEPROMData objEEPROMData = null;
            ArrayList aryXData = null;
            ArrayList aryAxisData = null;
            ushort usPixelSize=0;

            ArrayList arydblXdata = new ArrayList();
            ArrayList arydblWavelength = new ArrayList();
            ArrayList aryMeasData = new ArrayList();
            ImageData objImageData = null;

            objGraphSetting = m_pDataManager.GetGraphSetting();
            objEEPROMData = m_pDataManager.GetEEPROMData();
            objImageData = m_pDataManager.GetImageData();

            usPixelSize=objEEPROMData.m_usPixelSize;

            // カーソル表示数値の更新
            dblXCursor1 = cGraph.GetCursorData(m_nXCusor1, CCursor.VecType.Vertical);
            dblXCursor2 = cGraph.GetCursorData(m_nXCusor2, CCursor.VecType.Vertical);
            dblYCursor1 = cGraph.GetCursorData(m_nYCusor1, CCursor.VecType.Horizon);
            dblYCursor2 = cGraph.GetCursorData(m_nYCusor2, CCursor.VecType.Horizon);


            // カーソルの表示
            if (dblXCursor1 > dblXCursor2)
            {
                // dblDist serves as swap space so that cursor 1 holds the smaller value of each
                // pair.
                dblDist = dblXCursor1;
                dblXCursor1 = dblXCursor2;
                dblXCursor2 = dblDist;
            }
            if (dblYCursor1 > dblYCursor2)
            {
                dblDist = dblYCursor1;
                dblYCursor1 = dblYCursor2;
                dblYCursor2 = dblDist;
            }

            // The ordered cursor values are written with two decimals.
            edtXCursor1X.Text = dblXCursor1.ToString("F2");
            edtXCursor2Y.Text = dblYCursor1.ToString("F2");
            edtXCursor2X.Text = dblXCursor2.ToString("F2");
            edtXCursor1Y.Text = dblYCursor2.ToString("F2");

            // グラフ情報抽出
            objImageData.GetDispData(ref aryMeasData);
            // Without display data only the cursor boxes change, and the statistics keep their
            // previous text.
            if (aryMeasData == null)
            {
                return;
            }
            objImageData.GetXaxisData(ref arydblXdata, ref arydblWavelength);

            // Statistics use the axis currently shown, so cursor values and axis values are in the
            // same units.
            if (objGraphSetting.m_bWaveLengthGraph)
            {
                aryAxisData = arydblWavelength;
            }
            else
            {
                aryAxisData = arydblXdata;
            }

            objImageData.GetDispData(ref aryMeasData);
            aryXData = aryMeasData;

            // Both arrays are filled to the pixel count, so the axis and display lists must each
            // hold at least that many entries.
            arydblX = new double[usPixelSize];
            arydblY = new double[usPixelSize];
            for (int i = 0; i < usPixelSize; i++)
            {
                arydblX[i] = (double)aryAxisData[i];
                arydblY[i] = (double)aryXData[i];
            }
            // The ordered X cursors map to the nearest sample indices, which bound the range
            // below.
            nCursorIndex1 = Utility.GetNearestIndexFromValue(ref arydblX, usPixelSize, dblXCursor1, ref dblDist);
            nCursorIndex2 = Utility.GetNearestIndexFromValue(ref arydblX, usPixelSize, dblXCursor2, ref dblDist);
            Utility.GetNearestIndexFromValue(ref arydblY, usPixelSize, dblYCursor1, ref dblDist);
            Utility.GetNearestIndexFromValue(ref arydblY, usPixelSize, dblYCursor2, ref dblDist);

            // The range is inclusive, so equal indices still give one sample.
            nDataCount = nCursorIndex2 - nCursorIndex1 + 1;
            // Min and max start at the first sample in the range.
            dblYMax = (double)aryXData[nCursorIndex1];
            dblYMin = (double)aryXData[nCursorIndex1];

            // One pass collects minimum, maximum and sum.
            for (int i = nCursorIndex1; i <= nCursorIndex2; i++)
            {
                if (dblYMax < (double)aryXData[i])
                {
                    dblYMax = (double)aryXData[i];
                }
                if (dblYMin > (double)aryXData[i])
                {
                    dblYMin = (double)aryXData[i];
                }

                dblSum += (double)aryXData[i];
            }
            // The mean divides by the inclusive sample count.
            dblAverage = dblSum / nDataCount;

            for (int i = nCursorIndex1; i <= nCursorIndex2; i++)
            {
                dblSd += Math.Pow(((double)aryXData[i] - dblAverage), 2);
            }
            // Population deviation, dividing by n: the values 2, 4, 6 give mean 4, squared
            // deviations summing to 8, 8/3 ≈ 2.667 and a deviation of about 1.63.
            dblSd /= nDataCount;
            dblSd = Math.Sqrt(dblSd);

            edtYAxisMax.Text = dblYMax.ToString("F2");
            edtYAxisMin.Text = dblYMin.ToString("F2");
            edtAverage.Text = dblAverage.ToString("F2");
            edtStandDeviation.Text = dblSd.ToString("F2");

            // Forces an immediate repaint so the boxes update during a drag.
            this.Update();
        }

        /// <summary>
        /// ダークデータの更新
        /// </summary>
        public void UpDataDarkSubCheck(DataType objDataType)
        {
            // For monitor and measure runs the box mirrors the dark-subtraction flag. For dark and
            // reference runs it is cleared, because those frames are not corrected.
            if (objDataType == DataType.MONITOR || objDataType == DataType.MEASURE)
            {
                chkDarkSub.Checked = m_pDataManager.GetCalcSetting().m_bDarkSub;
            }
            else
            {
                chkDarkSub.Checked = false;
            }
        }

        /// <summary>
        /// 測定情報タブダークデータ、リファレンスデータの時刻を設定
        /// </summary>
        public void UpDateDate(DataType objDataType)
        {
            ImageData objImageData = null;
            // DateTime(0) marks "no data": a buffer that was never stamped returns this value and
            // leaves the box empty.
            DateTime dtDate = new DateTime(0);
            DateTime dtNoData = new DateTime(0);

            objImageData = m_pDataManager.GetImageData();
            dtDate = objImageData.GetDataDate(objDataType);

            // Only dark and reference runs have date boxes; other types change nothing.
            if (objDataType == DataType.DARK)
            {
                if (dtNoData != dtDate)
                {
                    // The date format gives, for example, "2000/01/31 14:05 " followed by the
                    // resource suffix.
                    edtDarkData.Text = dtDate.ToString("yyyy/MM/dd HH:mm ") + Properties.Resources.STR_MEASUREDATA;
                }
                else
                {
                    edtDarkData.Text = "";
                }
            }
            else if (objDataType == DataType.REFERENCE)
            {
                if (dtNoData != dtDate)
                {
                    edtReferenceData.Text = dtDate.ToString("yyyy/MM/dd HH:mm ") + Properties.Resources.STR_MEASUREDATA;
                }
                else
                {
                    edtReferenceData.Text = "";
                }
            }


        }

        /// <summary>
        /// 子画面がアクティブになったときの処理
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void ChildForm_Activated(object sender, EventArgs e)
        {
            // Re-applies this window's menu state and status, since another child may have changed
            // them on the main form.
            ChangeMenu(m_nMenuStatus);
            SetStatusBarValue(m_objMeasureManager.IsMeasure());
        }

        /// <summary>
        /// 背景色の変更
        /// </summary>
        /// <param name="bActive">アクティブかどうか</param>
        public void ChangeGraphColor(bool bActive)
        {
            // An active window gets a darker outer background; the inner colour stays the same.
            if (bActive)
            {
                cGraph.SetBackColor(Color.DarkGray, Color.WhiteSmoke);
            }
            else
            {
                cGraph.SetBackColor(Color.LightGray, Color.WhiteSmoke);
            }

            // A full redraw applies the new colours.
            UpDateGraph();
        }

        /// <summary>
        /// メニューコントロールを有効・無効にする処理
        /// </summary>
        public void ChangeMenu(int nState)
        {
            // The main form gets the state first, and the copy kept here is what
            // ChildForm_Activated replays.
            m_pMainForm.ChangeEnableMenu(nState);
			m_nMenuStatus = nState;
        }

        /// <summary>
        /// 画面下部のステータスバーにデータ進行状況を表示するよう値を設定する
        /// </summary>
        public void SetStatusBarValue(bool bMeasure)
        {
            // Sends the main form the current type with its stored-frame count and the scan count,
            // or NONE and zeros when not measuring.
            ParameterData objParam = null;
            ImageData objImageData = null;

            DataType objDataType = DataType.NONE;
            uint unMeasureGraphCount = 0;
            uint unMaeasureGraphMaxCount = 0;

            if (bMeasure)
            {
                objParam = m_pDataManager.GetParameterData();
                objImageData = m_pDataManager.GetImageData();
                unMaeasureGraphMaxCount = objParam.m_unScanCount;
                objDataType = m_pDataManager.GetDataType();
                // The count is the number of stored frames of the current type, read from
                // ImageData.
                unMeasureGraphCount = (uint)objImageData.GetDataCount(objDataType);
            }
            else
            {
                unMaeasureGraphMaxCount = 0;
                unMeasureGraphCount = 0;
                objDataType = DataType.NONE;
            }

            m_pMainForm.SetStatusBarValue(objDataType, unMeasureGraphCount, unMaeasureGraphMaxCount);
        }

        /// <summary>
        /// 測定終了の取得
        /// </summary>
        /// <returns>測定中かどうかのフラグ</returns>
        public bool IsMeasure()
        {
            // Passes through to the measure manager, the same check FormClosing uses.
            return m_objMeasureManager.IsMeasure();
        }

        /// <summary>
        /// ウィンドウがリサイズされたときのイベント処理
        /// </summary>
        /// <param name="sender">イベント発生したコンポーネント</param>
        /// <param name="e">イベントデータ</param>
        private void ChildForm_Resize(object sender, EventArgs e)
        {
            // Re-fits the splitter and repaints on every resize.
            UpdateGraphWindow();
        }

        /// <summary>
        /// グラフ情報エリアの切り替え
        /// </summary>
        public void DispGraphInfo()
        {
            // Each call flips the info panel between collapsed and shown, then re-fits the layout.
            if (splitContainer1.Panel2Collapsed == true)
            {
                splitContainer1.Panel2Collapsed = false;
            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
            }
            UpdateGraphWindow();
        }

        /// <summary>
        /// ウィンドウがリサイズされたときのイベント処理
        /// </summary>
        public void UpdateGraphWindow()
        {
            // The outer splitter is sized to the client area and both the graph and the form are
            // invalidated.
            splitContainer1.Width = this.ClientRectangle.Width;
            splitContainer1.Height = this.ClientRectangle.Height;
            cGraph.Invalidate();
            this.Invalidate();
        }

        /// <summary>
        /// システムコールを会得し、判断からウィンドウを再リサイズする
        /// </summary>
        /// <param name="msg"></param>
        protected override void WndProc(ref Message msg)
        {
            // The base handles the message first; the menu check runs afterwards.
            base.WndProc(ref msg);

            // Runs after a text change or an MDI menu update.
            if (msg.Msg == 0x0d /*WM_SETTEXT*/ || msg.Msg == 0x0222 /*WM_MDISETMENU*/)
            {
                // When the parent's main menu strip holds exactly nine items, its first item is
                // hidden.
                if (this.MdiParent.MainMenuStrip != null && this.MdiParent.MainMenuStrip.Items.Count == 9)
                {
                    this.MdiParent.MainMenuStrip.Items[0].Visible = false;
                }
            }
        }

        /// <summary>
        /// 装置取外し後の動作
        /// </summary>
        public void SetRemoveEndFlag()
        {
            // One-way flag; nothing in this form clears it.
            m_bRemoveEnd = true;
        }

        /// <summary>
        /// 装置チェック
        /// </summary>
        /// <returns></returns>
        public bool CheckDevice()
        {
            // Any code other than HMS_success reads as a missing or failed device; the initial
            // value of 1 is always overwritten.
            long ret = 1;

            ret = m_pCommUSB.CheckDevice();
            if (ret != (long)MELTAVO.E_HMSErrCode.HMS_success)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// USBデバイス再接続: closes the device and the library, then initializes, lists and opens
        /// it again as the start does. A device that lost power starts at its default gain, so
        /// the window's gain is sent again; the integration time goes with every capture.
        /// </summary>
        public void ResetDevice()
        {
            // The steps run in this order. If Initialize, GetDeviceList or OpenDevice fails, the
            // remaining steps and the gain write are skipped, and the caller gets no result.
            m_pCommUSB.CloseDevice();
            m_pCommUSB.Uninitialize();
            if (m_pCommUSB.Initialize() && m_pCommUSB.GetDeviceList() && m_pCommUSB.OpenDevice())
            {
                // The gain comes from the stored parameter data, the same value the parameter tab
                // shows.
                m_pCommUSB.SetGain(m_pDataManager.GetParameterData().m_ulGain);
            }
        }

    }
}
