namespace VelviRa
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.MenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMeasDataFileRead = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTextDataSave = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAppEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMeasure = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMeasureData = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDark = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemReference = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMeasureStop = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTool = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCalcSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCoeffcient = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemAutoZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemLog = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDefaultGraph = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemGraphInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDisp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDispStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDispMainToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDispMasuerToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDispFuncToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDispGraphToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSystemInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemVersionInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.toolStripStatusLabelMeasStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusMeasure = new System.Windows.Forms.StatusStrip();
            this.toolStripStatuslblState = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripMesureProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripFunction = new System.Windows.Forms.ToolStrip();
            this.ToolbtnParameter = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnCalcSetting = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnCoeffcient = new System.Windows.Forms.ToolStripButton();
            this.toolStripGraph = new System.Windows.Forms.ToolStrip();
            this.ToolbtnAutoZoom = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnLog = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnDefaultGraph = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnGraphInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripMeasure = new System.Windows.Forms.ToolStrip();
            this.ToolbtnMonitor = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnReference = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnMeasureData = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnDark = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnMeasureStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.ToolbtnMeasDataFileRead = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnTextDataSave = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnSystemInfo = new System.Windows.Forms.ToolStripButton();
            this.ToolbtnVersionInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripPanel1 = new System.Windows.Forms.ToolStripPanel();
            this.menuMain.SuspendLayout();
            this.statusMeasure.SuspendLayout();
            this.toolStripFunction.SuspendLayout();
            this.toolStripGraph.SuspendLayout();
            this.toolStripMeasure.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.toolStripPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.AccessibleDescription = null;
            this.menuMain.AccessibleName = null;
            resources.ApplyResources(this.menuMain, "menuMain");
            this.menuMain.BackgroundImage = null;
            this.menuMain.Font = null;
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemFile,
            this.MenuItemMeasure,
            this.MenuItemTool,
            this.MenuItemDisp,
            this.MenuItemHelp});
            this.menuMain.Name = "menuMain";
            // 
            // MenuItemFile
            // 
            this.MenuItemFile.AccessibleDescription = null;
            this.MenuItemFile.AccessibleName = null;
            resources.ApplyResources(this.MenuItemFile, "MenuItemFile");
            this.MenuItemFile.BackgroundImage = null;
            this.MenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemMeasDataFileRead,
            this.MenuItemTextDataSave,
            this.MenuItemAppEnd});
            this.MenuItemFile.Name = "MenuItemFile";
            this.MenuItemFile.ShortcutKeyDisplayString = null;
            // 
            // MenuItemMeasDataFileRead
            // 
            this.MenuItemMeasDataFileRead.AccessibleDescription = null;
            this.MenuItemMeasDataFileRead.AccessibleName = null;
            resources.ApplyResources(this.MenuItemMeasDataFileRead, "MenuItemMeasDataFileRead");
            this.MenuItemMeasDataFileRead.BackgroundImage = null;
            this.MenuItemMeasDataFileRead.Image = global::VelviRa.Properties.Resources.ico0004;
            this.MenuItemMeasDataFileRead.Name = "MenuItemMeasDataFileRead";
            this.MenuItemMeasDataFileRead.ShortcutKeyDisplayString = null;
            this.MenuItemMeasDataFileRead.Click += new System.EventHandler(this.MenuItemMeasDataFileRead_Click);
            // 
            // MenuItemTextDataSave
            // 
            this.MenuItemTextDataSave.AccessibleDescription = null;
            this.MenuItemTextDataSave.AccessibleName = null;
            resources.ApplyResources(this.MenuItemTextDataSave, "MenuItemTextDataSave");
            this.MenuItemTextDataSave.BackgroundImage = null;
            this.MenuItemTextDataSave.Image = global::VelviRa.Properties.Resources.ico0005;
            this.MenuItemTextDataSave.Name = "MenuItemTextDataSave";
            this.MenuItemTextDataSave.ShortcutKeyDisplayString = null;
            this.MenuItemTextDataSave.Click += new System.EventHandler(this.MenuItemTextDataSave_Click);
            // 
            // MenuItemAppEnd
            // 
            this.MenuItemAppEnd.AccessibleDescription = null;
            this.MenuItemAppEnd.AccessibleName = null;
            resources.ApplyResources(this.MenuItemAppEnd, "MenuItemAppEnd");
            this.MenuItemAppEnd.BackgroundImage = null;
            this.MenuItemAppEnd.Name = "MenuItemAppEnd";
            this.MenuItemAppEnd.ShortcutKeyDisplayString = null;
            this.MenuItemAppEnd.Click += new System.EventHandler(this.MenuItemAppEnd_Click);
            // 
            // MenuItemMeasure
            // 
            this.MenuItemMeasure.AccessibleDescription = null;
            this.MenuItemMeasure.AccessibleName = null;
            resources.ApplyResources(this.MenuItemMeasure, "MenuItemMeasure");
            this.MenuItemMeasure.BackgroundImage = null;
            this.MenuItemMeasure.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemMonitor,
            this.MenuItemMeasureData,
            this.MenuItemDark,
            this.MenuItemReference,
            this.MenuItemMeasureStop});
            this.MenuItemMeasure.Name = "MenuItemMeasure";
            this.MenuItemMeasure.ShortcutKeyDisplayString = null;
            // 
            // MenuItemMonitor
            // 
            this.MenuItemMonitor.AccessibleDescription = null;
            this.MenuItemMonitor.AccessibleName = null;
            resources.ApplyResources(this.MenuItemMonitor, "MenuItemMonitor");
            this.MenuItemMonitor.BackgroundImage = null;
            this.MenuItemMonitor.Image = global::VelviRa.Properties.Resources.ico0009;
            this.MenuItemMonitor.Name = "MenuItemMonitor";
            this.MenuItemMonitor.ShortcutKeyDisplayString = null;
            this.MenuItemMonitor.Click += new System.EventHandler(this.MenuItemMonitor_Click);
            // 
            // MenuItemMeasureData
            // 
            this.MenuItemMeasureData.AccessibleDescription = null;
            this.MenuItemMeasureData.AccessibleName = null;
            resources.ApplyResources(this.MenuItemMeasureData, "MenuItemMeasureData");
            this.MenuItemMeasureData.BackgroundImage = null;
            this.MenuItemMeasureData.Image = global::VelviRa.Properties.Resources.ico0010;
            this.MenuItemMeasureData.Name = "MenuItemMeasureData";
            this.MenuItemMeasureData.ShortcutKeyDisplayString = null;
            this.MenuItemMeasureData.Click += new System.EventHandler(this.MenuItemMeasureData_Click);
            // 
            // MenuItemDark
            // 
            this.MenuItemDark.AccessibleDescription = null;
            this.MenuItemDark.AccessibleName = null;
            resources.ApplyResources(this.MenuItemDark, "MenuItemDark");
            this.MenuItemDark.BackgroundImage = null;
            this.MenuItemDark.Image = global::VelviRa.Properties.Resources.ico0011;
            this.MenuItemDark.Name = "MenuItemDark";
            this.MenuItemDark.ShortcutKeyDisplayString = null;
            this.MenuItemDark.Click += new System.EventHandler(this.MenuItemDark_Click);
            // 
            // MenuItemReference
            // 
            this.MenuItemReference.AccessibleDescription = null;
            this.MenuItemReference.AccessibleName = null;
            resources.ApplyResources(this.MenuItemReference, "MenuItemReference");
            this.MenuItemReference.BackgroundImage = null;
            this.MenuItemReference.Image = global::VelviRa.Properties.Resources.ico0012;
            this.MenuItemReference.Name = "MenuItemReference";
            this.MenuItemReference.ShortcutKeyDisplayString = null;
            this.MenuItemReference.Click += new System.EventHandler(this.MenuItemReference_Click);
            // 
            // MenuItemMeasureStop
            // 
            this.MenuItemMeasureStop.AccessibleDescription = null;
            this.MenuItemMeasureStop.AccessibleName = null;
            resources.ApplyResources(this.MenuItemMeasureStop, "MenuItemMeasureStop");
            this.MenuItemMeasureStop.BackgroundImage = null;
            this.MenuItemMeasureStop.Image = global::VelviRa.Properties.Resources.ico0013;
            this.MenuItemMeasureStop.Name = "MenuItemMeasureStop";
            this.MenuItemMeasureStop.ShortcutKeyDisplayString = null;
            this.MenuItemMeasureStop.Click += new System.EventHandler(this.MenuItemMeasureStop_Click);
            // 
            // MenuItemTool
            // 
            this.MenuItemTool.AccessibleDescription = null;
            this.MenuItemTool.AccessibleName = null;
            resources.ApplyResources(this.MenuItemTool, "MenuItemTool");
            this.MenuItemTool.BackgroundImage = null;
            this.MenuItemTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemParameter,
            this.MenuItemCalcSetting,
            this.MenuItemCoeffcient,
            this.MenuItemAutoZoom,
            this.MenuItemLog,
            this.MenuItemDefaultGraph,
            this.MenuItemGraphInfo});
            this.MenuItemTool.Name = "MenuItemTool";
            this.MenuItemTool.ShortcutKeyDisplayString = null;
            // 
            // MenuItemParameter
            // 
            this.MenuItemParameter.AccessibleDescription = null;
            this.MenuItemParameter.AccessibleName = null;
            resources.ApplyResources(this.MenuItemParameter, "MenuItemParameter");
            this.MenuItemParameter.BackgroundImage = null;
            this.MenuItemParameter.Image = global::VelviRa.Properties.Resources.ico0015;
            this.MenuItemParameter.Name = "MenuItemParameter";
            this.MenuItemParameter.ShortcutKeyDisplayString = null;
            this.MenuItemParameter.Click += new System.EventHandler(this.MenuItemParameter_Click);
            // 
            // MenuItemCalcSetting
            // 
            this.MenuItemCalcSetting.AccessibleDescription = null;
            this.MenuItemCalcSetting.AccessibleName = null;
            resources.ApplyResources(this.MenuItemCalcSetting, "MenuItemCalcSetting");
            this.MenuItemCalcSetting.BackgroundImage = null;
            this.MenuItemCalcSetting.Image = global::VelviRa.Properties.Resources.ico0016;
            this.MenuItemCalcSetting.Name = "MenuItemCalcSetting";
            this.MenuItemCalcSetting.ShortcutKeyDisplayString = null;
            this.MenuItemCalcSetting.Click += new System.EventHandler(this.MenuItemCalcSetting_Click);
            // 
            // MenuItemCoeffcient
            // 
            this.MenuItemCoeffcient.AccessibleDescription = null;
            this.MenuItemCoeffcient.AccessibleName = null;
            resources.ApplyResources(this.MenuItemCoeffcient, "MenuItemCoeffcient");
            this.MenuItemCoeffcient.BackgroundImage = null;
            this.MenuItemCoeffcient.Image = global::VelviRa.Properties.Resources.Wave;
            this.MenuItemCoeffcient.Name = "MenuItemCoeffcient";
            this.MenuItemCoeffcient.ShortcutKeyDisplayString = null;
            this.MenuItemCoeffcient.Click += new System.EventHandler(this.MenuItemCoeffcient_Click);
            // 
            // MenuItemAutoZoom
            // 
            this.MenuItemAutoZoom.AccessibleDescription = null;
            this.MenuItemAutoZoom.AccessibleName = null;
            resources.ApplyResources(this.MenuItemAutoZoom, "MenuItemAutoZoom");
            this.MenuItemAutoZoom.BackgroundImage = null;
            this.MenuItemAutoZoom.CheckOnClick = true;
            this.MenuItemAutoZoom.Image = global::VelviRa.Properties.Resources.ico0025;
            this.MenuItemAutoZoom.Name = "MenuItemAutoZoom";
            this.MenuItemAutoZoom.ShortcutKeyDisplayString = null;
            this.MenuItemAutoZoom.Click += new System.EventHandler(this.MenuItemAutoZoom_Click);
            // 
            // MenuItemLog
            // 
            this.MenuItemLog.AccessibleDescription = null;
            this.MenuItemLog.AccessibleName = null;
            resources.ApplyResources(this.MenuItemLog, "MenuItemLog");
            this.MenuItemLog.BackgroundImage = null;
            this.MenuItemLog.Image = global::VelviRa.Properties.Resources.ico0028;
            this.MenuItemLog.Name = "MenuItemLog";
            this.MenuItemLog.ShortcutKeyDisplayString = null;
            this.MenuItemLog.Click += new System.EventHandler(this.MenuItemLog_Click);
            // 
            // MenuItemDefaultGraph
            // 
            this.MenuItemDefaultGraph.AccessibleDescription = null;
            this.MenuItemDefaultGraph.AccessibleName = null;
            resources.ApplyResources(this.MenuItemDefaultGraph, "MenuItemDefaultGraph");
            this.MenuItemDefaultGraph.BackgroundImage = null;
            this.MenuItemDefaultGraph.Image = global::VelviRa.Properties.Resources.ico0027;
            this.MenuItemDefaultGraph.Name = "MenuItemDefaultGraph";
            this.MenuItemDefaultGraph.ShortcutKeyDisplayString = null;
            this.MenuItemDefaultGraph.Click += new System.EventHandler(this.MenuItemDefaultGraph_Click);
            // 
            // MenuItemGraphInfo
            // 
            this.MenuItemGraphInfo.AccessibleDescription = null;
            this.MenuItemGraphInfo.AccessibleName = null;
            resources.ApplyResources(this.MenuItemGraphInfo, "MenuItemGraphInfo");
            this.MenuItemGraphInfo.BackgroundImage = null;
            this.MenuItemGraphInfo.Image = global::VelviRa.Properties.Resources.ico0038;
            this.MenuItemGraphInfo.Name = "MenuItemGraphInfo";
            this.MenuItemGraphInfo.ShortcutKeyDisplayString = null;
            this.MenuItemGraphInfo.Click += new System.EventHandler(this.MenuItemGraphInfo_Click);
            // 
            // MenuItemDisp
            // 
            this.MenuItemDisp.AccessibleDescription = null;
            this.MenuItemDisp.AccessibleName = null;
            resources.ApplyResources(this.MenuItemDisp, "MenuItemDisp");
            this.MenuItemDisp.BackgroundImage = null;
            this.MenuItemDisp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemDispStatusBar,
            this.MenuItemDispMainToolBar,
            this.MenuItemDispMasuerToolBar,
            this.MenuItemDispFuncToolBar,
            this.MenuItemDispGraphToolBar});
            this.MenuItemDisp.Name = "MenuItemDisp";
            this.MenuItemDisp.ShortcutKeyDisplayString = null;
            // 
            // MenuItemDispStatusBar
            // 
            this.MenuItemDispStatusBar.AccessibleDescription = null;
            this.MenuItemDispStatusBar.AccessibleName = null;
            resources.ApplyResources(this.MenuItemDispStatusBar, "MenuItemDispStatusBar");
            this.MenuItemDispStatusBar.BackgroundImage = null;
            this.MenuItemDispStatusBar.Checked = true;
            this.MenuItemDispStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemDispStatusBar.Name = "MenuItemDispStatusBar";
            this.MenuItemDispStatusBar.ShortcutKeyDisplayString = null;
            this.MenuItemDispStatusBar.Click += new System.EventHandler(this.MenuItemDispStatusBar_Click);
            // 
            // MenuItemDispMainToolBar
            // 
            this.MenuItemDispMainToolBar.AccessibleDescription = null;
            this.MenuItemDispMainToolBar.AccessibleName = null;
            resources.ApplyResources(this.MenuItemDispMainToolBar, "MenuItemDispMainToolBar");
            this.MenuItemDispMainToolBar.BackgroundImage = null;
            this.MenuItemDispMainToolBar.Checked = true;
            this.MenuItemDispMainToolBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemDispMainToolBar.Name = "MenuItemDispMainToolBar";
            this.MenuItemDispMainToolBar.ShortcutKeyDisplayString = null;
            this.MenuItemDispMainToolBar.Click += new System.EventHandler(this.MenuItemDispMainToolBar_Click);
            // 
            // MenuItemDispMasuerToolBar
            // 
            this.MenuItemDispMasuerToolBar.AccessibleDescription = null;
            this.MenuItemDispMasuerToolBar.AccessibleName = null;
            resources.ApplyResources(this.MenuItemDispMasuerToolBar, "MenuItemDispMasuerToolBar");
            this.MenuItemDispMasuerToolBar.BackgroundImage = null;
            this.MenuItemDispMasuerToolBar.Checked = true;
            this.MenuItemDispMasuerToolBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemDispMasuerToolBar.Name = "MenuItemDispMasuerToolBar";
            this.MenuItemDispMasuerToolBar.ShortcutKeyDisplayString = null;
            this.MenuItemDispMasuerToolBar.Click += new System.EventHandler(this.MenuItemDispMasuerToolBar_Click);
            // 
            // MenuItemDispFuncToolBar
            // 
            this.MenuItemDispFuncToolBar.AccessibleDescription = null;
            this.MenuItemDispFuncToolBar.AccessibleName = null;
            resources.ApplyResources(this.MenuItemDispFuncToolBar, "MenuItemDispFuncToolBar");
            this.MenuItemDispFuncToolBar.BackgroundImage = null;
            this.MenuItemDispFuncToolBar.Checked = true;
            this.MenuItemDispFuncToolBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemDispFuncToolBar.Name = "MenuItemDispFuncToolBar";
            this.MenuItemDispFuncToolBar.ShortcutKeyDisplayString = null;
            this.MenuItemDispFuncToolBar.Click += new System.EventHandler(this.MenuItemDispFuncToolBar_Click);
            // 
            // MenuItemDispGraphToolBar
            // 
            this.MenuItemDispGraphToolBar.AccessibleDescription = null;
            this.MenuItemDispGraphToolBar.AccessibleName = null;
            resources.ApplyResources(this.MenuItemDispGraphToolBar, "MenuItemDispGraphToolBar");
            this.MenuItemDispGraphToolBar.BackgroundImage = null;
            this.MenuItemDispGraphToolBar.Checked = true;
            this.MenuItemDispGraphToolBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemDispGraphToolBar.Name = "MenuItemDispGraphToolBar";
            this.MenuItemDispGraphToolBar.ShortcutKeyDisplayString = null;
            this.MenuItemDispGraphToolBar.Click += new System.EventHandler(this.MenuItemDispGraphToolBar_Click);
            // 
            // MenuItemHelp
            // 
            this.MenuItemHelp.AccessibleDescription = null;
            this.MenuItemHelp.AccessibleName = null;
            resources.ApplyResources(this.MenuItemHelp, "MenuItemHelp");
            this.MenuItemHelp.BackgroundImage = null;
            this.MenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemSystemInfo,
            this.MenuItemVersionInfo});
            this.MenuItemHelp.Name = "MenuItemHelp";
            this.MenuItemHelp.ShortcutKeyDisplayString = null;
            // 
            // MenuItemSystemInfo
            // 
            this.MenuItemSystemInfo.AccessibleDescription = null;
            this.MenuItemSystemInfo.AccessibleName = null;
            resources.ApplyResources(this.MenuItemSystemInfo, "MenuItemSystemInfo");
            this.MenuItemSystemInfo.BackgroundImage = null;
            this.MenuItemSystemInfo.Image = global::VelviRa.Properties.Resources.ico0040;
            this.MenuItemSystemInfo.Name = "MenuItemSystemInfo";
            this.MenuItemSystemInfo.ShortcutKeyDisplayString = null;
            this.MenuItemSystemInfo.Click += new System.EventHandler(this.MenuItemSystemInfo_Click);
            // 
            // MenuItemVersionInfo
            // 
            this.MenuItemVersionInfo.AccessibleDescription = null;
            this.MenuItemVersionInfo.AccessibleName = null;
            resources.ApplyResources(this.MenuItemVersionInfo, "MenuItemVersionInfo");
            this.MenuItemVersionInfo.BackgroundImage = null;
            this.MenuItemVersionInfo.Image = global::VelviRa.Properties.Resources.ico0041;
            this.MenuItemVersionInfo.Name = "MenuItemVersionInfo";
            this.MenuItemVersionInfo.ShortcutKeyDisplayString = null;
            this.MenuItemVersionInfo.Click += new System.EventHandler(this.MenuItemVersionInfo_Click);
            // 
            // BottomToolStripPanel
            // 
            this.BottomToolStripPanel.AccessibleDescription = null;
            this.BottomToolStripPanel.AccessibleName = null;
            resources.ApplyResources(this.BottomToolStripPanel, "BottomToolStripPanel");
            this.BottomToolStripPanel.BackgroundImage = null;
            this.BottomToolStripPanel.Font = null;
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // TopToolStripPanel
            // 
            this.TopToolStripPanel.AccessibleDescription = null;
            this.TopToolStripPanel.AccessibleName = null;
            resources.ApplyResources(this.TopToolStripPanel, "TopToolStripPanel");
            this.TopToolStripPanel.BackgroundImage = null;
            this.TopToolStripPanel.Font = null;
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // RightToolStripPanel
            // 
            this.RightToolStripPanel.AccessibleDescription = null;
            this.RightToolStripPanel.AccessibleName = null;
            resources.ApplyResources(this.RightToolStripPanel, "RightToolStripPanel");
            this.RightToolStripPanel.BackgroundImage = null;
            this.RightToolStripPanel.Font = null;
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // LeftToolStripPanel
            // 
            this.LeftToolStripPanel.AccessibleDescription = null;
            this.LeftToolStripPanel.AccessibleName = null;
            resources.ApplyResources(this.LeftToolStripPanel, "LeftToolStripPanel");
            this.LeftToolStripPanel.BackgroundImage = null;
            this.LeftToolStripPanel.Font = null;
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // ContentPanel
            // 
            this.ContentPanel.AccessibleDescription = null;
            this.ContentPanel.AccessibleName = null;
            resources.ApplyResources(this.ContentPanel, "ContentPanel");
            this.ContentPanel.BackgroundImage = null;
            this.ContentPanel.Font = null;
            // 
            // toolStripStatusLabelMeasStatus
            // 
            this.toolStripStatusLabelMeasStatus.AccessibleDescription = null;
            this.toolStripStatusLabelMeasStatus.AccessibleName = null;
            resources.ApplyResources(this.toolStripStatusLabelMeasStatus, "toolStripStatusLabelMeasStatus");
            this.toolStripStatusLabelMeasStatus.BackgroundImage = null;
            this.toolStripStatusLabelMeasStatus.Name = "toolStripStatusLabelMeasStatus";
            // 
            // statusMeasure
            // 
            this.statusMeasure.AccessibleDescription = null;
            this.statusMeasure.AccessibleName = null;
            resources.ApplyResources(this.statusMeasure, "statusMeasure");
            this.statusMeasure.BackgroundImage = null;
            this.statusMeasure.Font = null;
            this.statusMeasure.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelMeasStatus,
            this.toolStripStatuslblState,
            this.toolStripMesureProgress});
            this.statusMeasure.Name = "statusMeasure";
            // 
            // toolStripStatuslblState
            // 
            this.toolStripStatuslblState.AccessibleDescription = null;
            this.toolStripStatuslblState.AccessibleName = null;
            resources.ApplyResources(this.toolStripStatuslblState, "toolStripStatuslblState");
            this.toolStripStatuslblState.BackgroundImage = null;
            this.toolStripStatuslblState.Name = "toolStripStatuslblState";
            // 
            // toolStripMesureProgress
            // 
            this.toolStripMesureProgress.AccessibleDescription = null;
            this.toolStripMesureProgress.AccessibleName = null;
            resources.ApplyResources(this.toolStripMesureProgress, "toolStripMesureProgress");
            this.toolStripMesureProgress.MarqueeAnimationSpeed = 1;
            this.toolStripMesureProgress.Maximum = 5000;
            this.toolStripMesureProgress.Name = "toolStripMesureProgress";
            // 
            // toolStripFunction
            // 
            this.toolStripFunction.AccessibleDescription = null;
            this.toolStripFunction.AccessibleName = null;
            resources.ApplyResources(this.toolStripFunction, "toolStripFunction");
            this.toolStripFunction.BackgroundImage = null;
            this.toolStripFunction.Font = null;
            this.toolStripFunction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolbtnParameter,
            this.ToolbtnCalcSetting,
            this.ToolbtnCoeffcient});
            this.toolStripFunction.Name = "toolStripFunction";
            // 
            // ToolbtnParameter
            // 
            this.ToolbtnParameter.AccessibleDescription = null;
            this.ToolbtnParameter.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnParameter, "ToolbtnParameter");
            this.ToolbtnParameter.BackgroundImage = null;
            this.ToolbtnParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnParameter.Image = global::VelviRa.Properties.Resources.ico0015;
            this.ToolbtnParameter.Name = "ToolbtnParameter";
            this.ToolbtnParameter.Click += new System.EventHandler(this.ToolbtnParameter_Click);
            // 
            // ToolbtnCalcSetting
            // 
            this.ToolbtnCalcSetting.AccessibleDescription = null;
            this.ToolbtnCalcSetting.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnCalcSetting, "ToolbtnCalcSetting");
            this.ToolbtnCalcSetting.BackgroundImage = null;
            this.ToolbtnCalcSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnCalcSetting.Image = global::VelviRa.Properties.Resources.ico0016;
            this.ToolbtnCalcSetting.Name = "ToolbtnCalcSetting";
            this.ToolbtnCalcSetting.Click += new System.EventHandler(this.ToolbtnCalcSetting_Click);
            // 
            // ToolbtnCoeffcient
            // 
            this.ToolbtnCoeffcient.AccessibleDescription = null;
            this.ToolbtnCoeffcient.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnCoeffcient, "ToolbtnCoeffcient");
            this.ToolbtnCoeffcient.BackgroundImage = null;
            this.ToolbtnCoeffcient.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnCoeffcient.Image = global::VelviRa.Properties.Resources.Wave;
            this.ToolbtnCoeffcient.Name = "ToolbtnCoeffcient";
            this.ToolbtnCoeffcient.Click += new System.EventHandler(this.ToolbtnCoeffcient_Click);
            // 
            // toolStripGraph
            // 
            this.toolStripGraph.AccessibleDescription = null;
            this.toolStripGraph.AccessibleName = null;
            resources.ApplyResources(this.toolStripGraph, "toolStripGraph");
            this.toolStripGraph.BackgroundImage = null;
            this.toolStripGraph.Font = null;
            this.toolStripGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolbtnAutoZoom,
            this.ToolbtnLog,
            this.ToolbtnDefaultGraph,
            this.ToolbtnGraphInfo});
            this.toolStripGraph.Name = "toolStripGraph";
            // 
            // ToolbtnAutoZoom
            // 
            this.ToolbtnAutoZoom.AccessibleDescription = null;
            this.ToolbtnAutoZoom.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnAutoZoom, "ToolbtnAutoZoom");
            this.ToolbtnAutoZoom.BackgroundImage = null;
            this.ToolbtnAutoZoom.CheckOnClick = true;
            this.ToolbtnAutoZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnAutoZoom.Image = global::VelviRa.Properties.Resources.ico0025;
            this.ToolbtnAutoZoom.Name = "ToolbtnAutoZoom";
            this.ToolbtnAutoZoom.Click += new System.EventHandler(this.ToolbtnAutoZoom_Click);
            // 
            // ToolbtnLog
            // 
            this.ToolbtnLog.AccessibleDescription = null;
            this.ToolbtnLog.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnLog, "ToolbtnLog");
            this.ToolbtnLog.BackgroundImage = null;
            this.ToolbtnLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnLog.Image = global::VelviRa.Properties.Resources.ico0028;
            this.ToolbtnLog.Name = "ToolbtnLog";
            this.ToolbtnLog.Click += new System.EventHandler(this.ToolbtnLog_Click);
            // 
            // ToolbtnDefaultGraph
            // 
            this.ToolbtnDefaultGraph.AccessibleDescription = null;
            this.ToolbtnDefaultGraph.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnDefaultGraph, "ToolbtnDefaultGraph");
            this.ToolbtnDefaultGraph.BackgroundImage = null;
            this.ToolbtnDefaultGraph.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnDefaultGraph.Image = global::VelviRa.Properties.Resources.ico0027;
            this.ToolbtnDefaultGraph.Name = "ToolbtnDefaultGraph";
            this.ToolbtnDefaultGraph.Click += new System.EventHandler(this.ToolbtnDefaultGraph_Click);
            // 
            // ToolbtnGraphInfo
            // 
            this.ToolbtnGraphInfo.AccessibleDescription = null;
            this.ToolbtnGraphInfo.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnGraphInfo, "ToolbtnGraphInfo");
            this.ToolbtnGraphInfo.BackgroundImage = null;
            this.ToolbtnGraphInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnGraphInfo.Image = global::VelviRa.Properties.Resources.ico0038;
            this.ToolbtnGraphInfo.Name = "ToolbtnGraphInfo";
            this.ToolbtnGraphInfo.Click += new System.EventHandler(this.ToolbtnGraphInfo_Click);
            // 
            // toolStripMeasure
            // 
            this.toolStripMeasure.AccessibleDescription = null;
            this.toolStripMeasure.AccessibleName = null;
            resources.ApplyResources(this.toolStripMeasure, "toolStripMeasure");
            this.toolStripMeasure.BackgroundImage = null;
            this.toolStripMeasure.Font = null;
            this.toolStripMeasure.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolbtnMonitor,
            this.ToolbtnReference,
            this.ToolbtnMeasureData,
            this.ToolbtnDark,
            this.ToolbtnMeasureStop});
            this.toolStripMeasure.Name = "toolStripMeasure";
            // 
            // ToolbtnMonitor
            // 
            this.ToolbtnMonitor.AccessibleDescription = null;
            this.ToolbtnMonitor.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnMonitor, "ToolbtnMonitor");
            this.ToolbtnMonitor.BackgroundImage = null;
            this.ToolbtnMonitor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnMonitor.Image = global::VelviRa.Properties.Resources.ico0009;
            this.ToolbtnMonitor.Name = "ToolbtnMonitor";
            this.ToolbtnMonitor.Click += new System.EventHandler(this.ToolbtnMonitor_Click);
            // 
            // ToolbtnReference
            // 
            this.ToolbtnReference.AccessibleDescription = null;
            this.ToolbtnReference.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnReference, "ToolbtnReference");
            this.ToolbtnReference.BackgroundImage = null;
            this.ToolbtnReference.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnReference.Image = global::VelviRa.Properties.Resources.ico0012;
            this.ToolbtnReference.Name = "ToolbtnReference";
            this.ToolbtnReference.Click += new System.EventHandler(this.ToolbtnReference_Click);
            // 
            // ToolbtnMeasureData
            // 
            this.ToolbtnMeasureData.AccessibleDescription = null;
            this.ToolbtnMeasureData.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnMeasureData, "ToolbtnMeasureData");
            this.ToolbtnMeasureData.BackgroundImage = null;
            this.ToolbtnMeasureData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnMeasureData.Image = global::VelviRa.Properties.Resources.ico0010;
            this.ToolbtnMeasureData.Name = "ToolbtnMeasureData";
            this.ToolbtnMeasureData.Click += new System.EventHandler(this.ToolbtnMeasureData_Click);
            // 
            // ToolbtnDark
            // 
            this.ToolbtnDark.AccessibleDescription = null;
            this.ToolbtnDark.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnDark, "ToolbtnDark");
            this.ToolbtnDark.BackgroundImage = null;
            this.ToolbtnDark.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnDark.Image = global::VelviRa.Properties.Resources.ico0011;
            this.ToolbtnDark.Name = "ToolbtnDark";
            this.ToolbtnDark.Click += new System.EventHandler(this.ToolbtnDark_Click);
            // 
            // ToolbtnMeasureStop
            // 
            this.ToolbtnMeasureStop.AccessibleDescription = null;
            this.ToolbtnMeasureStop.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnMeasureStop, "ToolbtnMeasureStop");
            this.ToolbtnMeasureStop.BackgroundImage = null;
            this.ToolbtnMeasureStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnMeasureStop.Image = global::VelviRa.Properties.Resources.ico0013;
            this.ToolbtnMeasureStop.Name = "ToolbtnMeasureStop";
            this.ToolbtnMeasureStop.Click += new System.EventHandler(this.ToolbtnMeasureStop_Click);
            // 
            // toolStripMain
            // 
            this.toolStripMain.AccessibleDescription = null;
            this.toolStripMain.AccessibleName = null;
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.BackgroundImage = null;
            this.toolStripMain.Font = null;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolbtnMeasDataFileRead,
            this.ToolbtnTextDataSave,
            this.ToolbtnSystemInfo,
            this.ToolbtnVersionInfo});
            this.toolStripMain.Name = "toolStripMain";
            // 
            // ToolbtnMeasDataFileRead
            // 
            this.ToolbtnMeasDataFileRead.AccessibleDescription = null;
            this.ToolbtnMeasDataFileRead.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnMeasDataFileRead, "ToolbtnMeasDataFileRead");
            this.ToolbtnMeasDataFileRead.BackgroundImage = null;
            this.ToolbtnMeasDataFileRead.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnMeasDataFileRead.Image = global::VelviRa.Properties.Resources.ico0004;
            this.ToolbtnMeasDataFileRead.Name = "ToolbtnMeasDataFileRead";
            this.ToolbtnMeasDataFileRead.Click += new System.EventHandler(this.ToolbtnMeasDataFileRead_Click);
            // 
            // ToolbtnTextDataSave
            // 
            this.ToolbtnTextDataSave.AccessibleDescription = null;
            this.ToolbtnTextDataSave.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnTextDataSave, "ToolbtnTextDataSave");
            this.ToolbtnTextDataSave.BackgroundImage = null;
            this.ToolbtnTextDataSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnTextDataSave.Image = global::VelviRa.Properties.Resources.ico0005;
            this.ToolbtnTextDataSave.Name = "ToolbtnTextDataSave";
            this.ToolbtnTextDataSave.Click += new System.EventHandler(this.ToolbtnTextDataSave_Click);
            // 
            // ToolbtnSystemInfo
            // 
            this.ToolbtnSystemInfo.AccessibleDescription = null;
            this.ToolbtnSystemInfo.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnSystemInfo, "ToolbtnSystemInfo");
            this.ToolbtnSystemInfo.BackgroundImage = null;
            this.ToolbtnSystemInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnSystemInfo.Image = global::VelviRa.Properties.Resources.ico0040;
            this.ToolbtnSystemInfo.Name = "ToolbtnSystemInfo";
            this.ToolbtnSystemInfo.Click += new System.EventHandler(this.ToolbtnSystemInfo_Click);
            // 
            // ToolbtnVersionInfo
            // 
            this.ToolbtnVersionInfo.AccessibleDescription = null;
            this.ToolbtnVersionInfo.AccessibleName = null;
            resources.ApplyResources(this.ToolbtnVersionInfo, "ToolbtnVersionInfo");
            this.ToolbtnVersionInfo.BackgroundImage = null;
            this.ToolbtnVersionInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolbtnVersionInfo.Image = global::VelviRa.Properties.Resources.ico0041;
            this.ToolbtnVersionInfo.Name = "ToolbtnVersionInfo";
            this.ToolbtnVersionInfo.Click += new System.EventHandler(this.ToolbtnVersionInfo_Click);
            // 
            // toolStripPanel1
            // 
            this.toolStripPanel1.AccessibleDescription = null;
            this.toolStripPanel1.AccessibleName = null;
            resources.ApplyResources(this.toolStripPanel1, "toolStripPanel1");
            this.toolStripPanel1.BackgroundImage = null;
            this.toolStripPanel1.Controls.Add(this.toolStripMain);
            this.toolStripPanel1.Controls.Add(this.toolStripMeasure);
            this.toolStripPanel1.Controls.Add(this.toolStripFunction);
            this.toolStripPanel1.Controls.Add(this.toolStripGraph);
            this.toolStripPanel1.Font = null;
            this.toolStripPanel1.Name = "toolStripPanel1";
            this.toolStripPanel1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.toolStripPanel1.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // MainForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.toolStripPanel1);
            this.Controls.Add(this.statusMeasure);
            this.Controls.Add(this.menuMain);
            this.Font = null;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuMain;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.statusMeasure.ResumeLayout(false);
            this.statusMeasure.PerformLayout();
            this.toolStripFunction.ResumeLayout(false);
            this.toolStripFunction.PerformLayout();
            this.toolStripGraph.ResumeLayout(false);
            this.toolStripGraph.PerformLayout();
            this.toolStripMeasure.ResumeLayout(false);
            this.toolStripMeasure.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.toolStripPanel1.ResumeLayout(false);
            this.toolStripPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

        #region フォーム要素

        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem MenuItemMeasDataFileRead;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTextDataSave;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAppEnd;
        private System.Windows.Forms.ToolStripMenuItem MenuItemMeasure;
        private System.Windows.Forms.ToolStripMenuItem MenuItemMonitor;
        private System.Windows.Forms.ToolStripMenuItem MenuItemMeasureData;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDark;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTool;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDisp;
        private System.Windows.Forms.ToolStripMenuItem MenuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem MenuItemReference;
        private System.Windows.Forms.ToolStripMenuItem MenuItemMeasureStop;
        private System.Windows.Forms.ToolStripMenuItem MenuItemParameter;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCalcSetting;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAutoZoom;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDefaultGraph;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDispStatusBar;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDispMainToolBar;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDispMasuerToolBar;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDispFuncToolBar;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDispGraphToolBar;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSystemInfo;
        private System.Windows.Forms.ToolStripMenuItem MenuItemVersionInfo;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMeasStatus;
        private System.Windows.Forms.StatusStrip statusMeasure;
        private System.Windows.Forms.ToolStripMenuItem MenuItemGraphInfo;

        private System.Windows.Forms.ToolStripStatusLabel toolStripStatuslblState;
        private System.Windows.Forms.ToolStripProgressBar toolStripMesureProgress;
        private System.Windows.Forms.ToolStrip toolStripFunction;
        private System.Windows.Forms.ToolStripButton ToolbtnParameter;
        private System.Windows.Forms.ToolStripButton ToolbtnCalcSetting;
        private System.Windows.Forms.ToolStrip toolStripGraph;
        private System.Windows.Forms.ToolStripButton ToolbtnAutoZoom;
        private System.Windows.Forms.ToolStripButton ToolbtnDefaultGraph;
        private System.Windows.Forms.ToolStripButton ToolbtnGraphInfo;
        private System.Windows.Forms.ToolStrip toolStripMeasure;
        private System.Windows.Forms.ToolStripButton ToolbtnMonitor;
        private System.Windows.Forms.ToolStripButton ToolbtnReference;
        private System.Windows.Forms.ToolStripButton ToolbtnMeasureData;
        private System.Windows.Forms.ToolStripButton ToolbtnDark;
        private System.Windows.Forms.ToolStripButton ToolbtnMeasureStop;
        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton ToolbtnMeasDataFileRead;
        private System.Windows.Forms.ToolStripButton ToolbtnTextDataSave;
        private System.Windows.Forms.ToolStripButton ToolbtnSystemInfo;
        private System.Windows.Forms.ToolStripButton ToolbtnVersionInfo;
        private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
        private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
        private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
        private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
        private System.Windows.Forms.ToolStripContentPanel ContentPanel;
        private System.Windows.Forms.ToolStripPanel toolStripPanel1;
        private System.Windows.Forms.ToolStripButton ToolbtnLog;
        private System.Windows.Forms.ToolStripMenuItem MenuItemLog;


        private System.Windows.Forms.ToolStripButton ToolbtnCoeffcient;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCoeffcient;
        #endregion
    }
}
