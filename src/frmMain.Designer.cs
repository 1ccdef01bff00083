namespace GalmeMex
{
    partial class FrmMain
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.ni = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsNotify = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsShow = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbar = new System.Windows.Forms.ToolStrip();
            this.tbarbDownload = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbarbExit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbarbSearch = new System.Windows.Forms.ToolStripButton();
            this.tbarbTest = new System.Windows.Forms.ToolStripButton();
            this.tbarbTopMost = new System.Windows.Forms.ToolStripButton();
            this.tbarbOldFilm = new System.Windows.Forms.ToolStripButton();
            this.sbar = new System.Windows.Forms.StatusStrip();
            this.sbarlDownload = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbarlSucceed = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbarlFailed = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tbarlCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbarlMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbarlVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbarlDelete = new System.Windows.Forms.ToolStripStatusLabel();
            this.gbCase = new System.Windows.Forms.GroupBox();
            this.gbContent = new System.Windows.Forms.GroupBox();
            this.tbLog = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbContentInfo = new System.Windows.Forms.TextBox();
            this.pbContent = new System.Windows.Forms.ProgressBar();
            this.tbContent = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbCaseInfo = new System.Windows.Forms.TextBox();
            this.pbCase = new System.Windows.Forms.ProgressBar();
            this.tbCase = new System.Windows.Forms.TextBox();
            this.tabs = new System.Windows.Forms.TabControl();
            this.tabpDownload = new System.Windows.Forms.TabPage();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gbInfo = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbInfoRequestId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbInfoCaseId = new System.Windows.Forms.TextBox();
            this.timStart = new System.Windows.Forms.Timer(this.components);
            this.timRepeat = new System.Windows.Forms.Timer(this.components);
            this.timDowload = new System.Windows.Forms.Timer(this.components);
            this.timClose = new System.Windows.Forms.Timer(this.components);
            this.timCopyData = new System.Windows.Forms.Timer(this.components);
            this.bgwLoadDown = new System.ComponentModel.BackgroundWorker();
            this.bgwFileDelete = new System.ComponentModel.BackgroundWorker();
            this.cmsNotify.SuspendLayout();
            this.tbar.SuspendLayout();
            this.sbar.SuspendLayout();
            this.gbCase.SuspendLayout();
            this.gbContent.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabs.SuspendLayout();
            this.tabpDownload.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gbInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // ni
            // 
            this.ni.ContextMenuStrip = this.cmsNotify;
            this.ni.Icon = ((System.Drawing.Icon)(resources.GetObject("ni.Icon")));
            this.ni.Text = "GalmeMex";
            this.ni.Visible = true;
            this.ni.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ni_MouseDoubleClick);
            // 
            // cmsNotify
            // 
            this.cmsNotify.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsShow,
            this.cmsDownload,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.cmsNotify.Name = "cmsNotify";
            this.cmsNotify.Size = new System.Drawing.Size(105, 76);
            this.cmsNotify.Opening += new System.ComponentModel.CancelEventHandler(this.cmsNotify_Opening);
            // 
            // cmsShow
            // 
            this.cmsShow.Name = "cmsShow";
            this.cmsShow.Size = new System.Drawing.Size(104, 22);
            this.cmsShow.Tag = "SHOW";
            this.cmsShow.Text = "Show";
            this.cmsShow.Click += new System.EventHandler(this.ToolStrip_Click);
            // 
            // cmsDownload
            // 
            this.cmsDownload.Name = "cmsDownload";
            this.cmsDownload.Size = new System.Drawing.Size(104, 22);
            this.cmsDownload.Tag = "DOWNLOAD";
            this.cmsDownload.Text = "Start";
            this.cmsDownload.Click += new System.EventHandler(this.ToolStrip_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(101, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
            this.exitToolStripMenuItem.Tag = "EXIT";
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ToolStrip_Click);
            // 
            // tbar
            // 
            this.tbar.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.tbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbarbDownload,
            this.toolStripSeparator1,
            this.tbarbExit,
            this.toolStripSeparator2,
            this.tbarbSearch,
            this.tbarbTest,
            this.tbarbTopMost,
            this.tbarbOldFilm});
            this.tbar.Location = new System.Drawing.Point(0, 0);
            this.tbar.Name = "tbar";
            this.tbar.Size = new System.Drawing.Size(447, 25);
            this.tbar.TabIndex = 0;
            this.tbar.Text = "Menu";
            // 
            // tbarbDownload
            // 
            this.tbarbDownload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbarbDownload.Image = ((System.Drawing.Image)(resources.GetObject("tbarbDownload.Image")));
            this.tbarbDownload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbarbDownload.Name = "tbarbDownload";
            this.tbarbDownload.Size = new System.Drawing.Size(36, 22);
            this.tbarbDownload.Tag = "DOWNLOAD";
            this.tbarbDownload.Text = "Start";
            this.tbarbDownload.Click += new System.EventHandler(this.ToolStrip_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbarbExit
            // 
            this.tbarbExit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbarbExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbarbExit.Image = ((System.Drawing.Image)(resources.GetObject("tbarbExit.Image")));
            this.tbarbExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbarbExit.Name = "tbarbExit";
            this.tbarbExit.Size = new System.Drawing.Size(30, 22);
            this.tbarbExit.Tag = "EXIT";
            this.tbarbExit.Text = "Exit";
            this.tbarbExit.Click += new System.EventHandler(this.ToolStrip_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tbarbSearch
            // 
            this.tbarbSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbarbSearch.Image = ((System.Drawing.Image)(resources.GetObject("tbarbSearch.Image")));
            this.tbarbSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbarbSearch.Name = "tbarbSearch";
            this.tbarbSearch.Size = new System.Drawing.Size(47, 22);
            this.tbarbSearch.Tag = "SEARCH";
            this.tbarbSearch.Text = "Search";
            this.tbarbSearch.Click += new System.EventHandler(this.ToolStrip_Click);
            // 
            // tbarbTest
            // 
            this.tbarbTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbarbTest.Image = ((System.Drawing.Image)(resources.GetObject("tbarbTest.Image")));
            this.tbarbTest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbarbTest.Name = "tbarbTest";
            this.tbarbTest.Size = new System.Drawing.Size(36, 22);
            this.tbarbTest.Tag = "TEST";
            this.tbarbTest.Text = "TEST";
            this.tbarbTest.Click += new System.EventHandler(this.ToolStrip_Click);
            // 
            // tbarbTopMost
            // 
            this.tbarbTopMost.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbarbTopMost.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbarbTopMost.Image = ((System.Drawing.Image)(resources.GetObject("tbarbTopMost.Image")));
            this.tbarbTopMost.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbarbTopMost.Name = "tbarbTopMost";
            this.tbarbTopMost.Size = new System.Drawing.Size(58, 22);
            this.tbarbTopMost.Tag = "TOPMOST";
            this.tbarbTopMost.Text = "TopMost";
            this.tbarbTopMost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tbarbTopMost.Click += new System.EventHandler(this.ToolStrip_Click);
            // 
            // tbarbOldFilm
            // 
            this.tbarbOldFilm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbarbOldFilm.Image = ((System.Drawing.Image)(resources.GetObject("tbarbOldFilm.Image")));
            this.tbarbOldFilm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbarbOldFilm.Name = "tbarbOldFilm";
            this.tbarbOldFilm.Size = new System.Drawing.Size(112, 22);
            this.tbarbOldFilm.Tag = "OLDFILM";
            this.tbarbOldFilm.Text = "Download old film";
            this.tbarbOldFilm.Click += new System.EventHandler(this.ToolStrip_Click);
            // 
            // sbar
            // 
            this.sbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbarlDownload,
            this.sbarlSucceed,
            this.sbarlFailed,
            this.toolStripStatusLabel2,
            this.tbarlCount,
            this.sbarlMsg,
            this.sbarlVersion,
            this.sbarlDelete});
            this.sbar.Location = new System.Drawing.Point(0, 349);
            this.sbar.Name = "sbar";
            this.sbar.Size = new System.Drawing.Size(447, 22);
            this.sbar.TabIndex = 1;
            this.sbar.Text = "Status";
            // 
            // sbarlDownload
            // 
            this.sbarlDownload.Name = "sbarlDownload";
            this.sbarlDownload.Size = new System.Drawing.Size(14, 17);
            this.sbarlDownload.Text = "0";
            // 
            // sbarlSucceed
            // 
            this.sbarlSucceed.Name = "sbarlSucceed";
            this.sbarlSucceed.Size = new System.Drawing.Size(14, 17);
            this.sbarlSucceed.Text = "0";
            // 
            // sbarlFailed
            // 
            this.sbarlFailed.Name = "sbarlFailed";
            this.sbarlFailed.Size = new System.Drawing.Size(14, 17);
            this.sbarlFailed.Text = "0";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(12, 17);
            this.toolStripStatusLabel2.Text = "/";
            // 
            // tbarlCount
            // 
            this.tbarlCount.Name = "tbarlCount";
            this.tbarlCount.Size = new System.Drawing.Size(14, 17);
            this.tbarlCount.Text = "0";
            // 
            // sbarlMsg
            // 
            this.sbarlMsg.Name = "sbarlMsg";
            this.sbarlMsg.Size = new System.Drawing.Size(274, 17);
            this.sbarlMsg.Spring = true;
            // 
            // sbarlVersion
            // 
            this.sbarlVersion.Name = "sbarlVersion";
            this.sbarlVersion.Size = new System.Drawing.Size(49, 17);
            this.sbarlVersion.Text = "141671";
            this.sbarlVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.sbarlVersion.ToolTipText = "Version";
            // 
            // sbarlDelete
            // 
            this.sbarlDelete.Name = "sbarlDelete";
            this.sbarlDelete.Size = new System.Drawing.Size(41, 17);
            this.sbarlDelete.Text = "Delete";
            // 
            // gbCase
            // 
            this.gbCase.Controls.Add(this.gbContent);
            this.gbCase.Controls.Add(this.panel1);
            this.gbCase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbCase.Location = new System.Drawing.Point(3, 3);
            this.gbCase.Name = "gbCase";
            this.gbCase.Size = new System.Drawing.Size(433, 292);
            this.gbCase.TabIndex = 2;
            this.gbCase.TabStop = false;
            this.gbCase.Text = "Study";
            // 
            // gbContent
            // 
            this.gbContent.Controls.Add(this.tbLog);
            this.gbContent.Controls.Add(this.panel2);
            this.gbContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbContent.Location = new System.Drawing.Point(3, 129);
            this.gbContent.Name = "gbContent";
            this.gbContent.Size = new System.Drawing.Size(427, 160);
            this.gbContent.TabIndex = 3;
            this.gbContent.TabStop = false;
            this.gbContent.Text = "Image";
            // 
            // tbLog
            // 
            this.tbLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbLog.Location = new System.Drawing.Point(3, 107);
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ReadOnly = true;
            this.tbLog.Size = new System.Drawing.Size(421, 47);
            this.tbLog.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbContentInfo);
            this.panel2.Controls.Add(this.pbContent);
            this.panel2.Controls.Add(this.tbContent);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 17);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.panel2.Size = new System.Drawing.Size(421, 84);
            this.panel2.TabIndex = 0;
            // 
            // tbContentInfo
            // 
            this.tbContentInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbContentInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbContentInfo.Location = new System.Drawing.Point(9, 49);
            this.tbContentInfo.Multiline = true;
            this.tbContentInfo.Name = "tbContentInfo";
            this.tbContentInfo.ReadOnly = true;
            this.tbContentInfo.Size = new System.Drawing.Size(403, 28);
            this.tbContentInfo.TabIndex = 3;
            // 
            // pbContent
            // 
            this.pbContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbContent.Location = new System.Drawing.Point(9, 23);
            this.pbContent.Name = "pbContent";
            this.pbContent.Size = new System.Drawing.Size(403, 23);
            this.pbContent.TabIndex = 1;
            // 
            // tbContent
            // 
            this.tbContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbContent.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbContent.Location = new System.Drawing.Point(5, 3);
            this.tbContent.Name = "tbContent";
            this.tbContent.ReadOnly = true;
            this.tbContent.Size = new System.Drawing.Size(411, 14);
            this.tbContent.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbCaseInfo);
            this.panel1.Controls.Add(this.pbCase);
            this.panel1.Controls.Add(this.tbCase);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.panel1.Size = new System.Drawing.Size(427, 112);
            this.panel1.TabIndex = 0;
            // 
            // tbCaseInfo
            // 
            this.tbCaseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCaseInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCaseInfo.Location = new System.Drawing.Point(9, 52);
            this.tbCaseInfo.Multiline = true;
            this.tbCaseInfo.Name = "tbCaseInfo";
            this.tbCaseInfo.ReadOnly = true;
            this.tbCaseInfo.Size = new System.Drawing.Size(409, 54);
            this.tbCaseInfo.TabIndex = 2;
            // 
            // pbCase
            // 
            this.pbCase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCase.Location = new System.Drawing.Point(9, 23);
            this.pbCase.MarqueeAnimationSpeed = 50;
            this.pbCase.Name = "pbCase";
            this.pbCase.Size = new System.Drawing.Size(409, 23);
            this.pbCase.Step = 20;
            this.pbCase.TabIndex = 1;
            // 
            // tbCase
            // 
            this.tbCase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCase.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbCase.Location = new System.Drawing.Point(5, 3);
            this.tbCase.Name = "tbCase";
            this.tbCase.ReadOnly = true;
            this.tbCase.Size = new System.Drawing.Size(417, 14);
            this.tbCase.TabIndex = 0;
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.tabpDownload);
            this.tabs.Controls.Add(this.tabPage1);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(0, 25);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(447, 324);
            this.tabs.TabIndex = 3;
            // 
            // tabpDownload
            // 
            this.tabpDownload.BackColor = System.Drawing.SystemColors.Control;
            this.tabpDownload.Controls.Add(this.gbCase);
            this.tabpDownload.Location = new System.Drawing.Point(4, 22);
            this.tabpDownload.Name = "tabpDownload";
            this.tabpDownload.Padding = new System.Windows.Forms.Padding(3);
            this.tabpDownload.Size = new System.Drawing.Size(439, 298);
            this.tabpDownload.TabIndex = 0;
            this.tabpDownload.Text = "Download";
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.gbInfo);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(439, 298);
            this.tabPage1.TabIndex = 1;
            // 
            // gbInfo
            // 
            this.gbInfo.Controls.Add(this.label2);
            this.gbInfo.Controls.Add(this.label1);
            this.gbInfo.Controls.Add(this.tbInfoRequestId);
            this.gbInfo.Controls.Add(this.tbInfoCaseId);
            this.gbInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbInfo.Location = new System.Drawing.Point(3, 3);
            this.gbInfo.Name = "gbInfo";
            this.gbInfo.Size = new System.Drawing.Size(433, 77);
            this.gbInfo.TabIndex = 0;
            this.gbInfo.TabStop = false;
            this.gbInfo.Text = "Information";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "RequestId:";
            // 
            // tbInfoRequestId
            // 
            this.tbInfoRequestId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInfoRequestId.Location = new System.Drawing.Point(61, 41);
            this.tbInfoRequestId.Name = "tbInfoRequestId";
            this.tbInfoRequestId.ReadOnly = true;
            this.tbInfoRequestId.Size = new System.Drawing.Size(366, 21);
            this.tbInfoRequestId.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "CaseId:";
            // 
            // tbInfoCaseId
            // 
            this.tbInfoCaseId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInfoCaseId.Location = new System.Drawing.Point(77, 14);
            this.tbInfoCaseId.Name = "tbInfoCaseId";
            this.tbInfoCaseId.Size = new System.Drawing.Size(350, 21);
            this.tbInfoCaseId.TabIndex = 0;
            this.tbInfoCaseId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbInfoCaseId_KeyDown);
            // 
            // timStart
            // 
            this.timStart.Tick += new System.EventHandler(this.timStart_Tick);
            // 
            // timRepeat
            // 
            this.timRepeat.Tick += new System.EventHandler(this.timRepeat_Tick);
            // 
            // timDowload
            // 
            this.timDowload.Interval = 1;
            this.timDowload.Tick += new System.EventHandler(this.timDowload_Tick);
            // 
            // timClose
            // 
            this.timClose.Tick += new System.EventHandler(this.timClose_Tick);
            // 
            // timCopyData
            // 
            this.timCopyData.Interval = 10;
            this.timCopyData.Tick += new System.EventHandler(this.timCopyData_Tick);
            // 
            // bgwLoadDown
            // 
            this.bgwLoadDown.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoadDown_DoWork);
            this.bgwLoadDown.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoadDown_RunWorkerCompleted);
            // 
            // bgwFileDelete
            // 
            this.bgwFileDelete.WorkerSupportsCancellation = true;
            this.bgwFileDelete.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwFileDelete_DoWork);
            this.bgwFileDelete.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwFileDelete_RunWorkerCompleted);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(447, 371);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.sbar);
            this.Controls.Add(this.tbar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.Text = "GalmeMex";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.ResizeEnd += new System.EventHandler(this.FrmMain_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.FrmMain_SizeChanged);
            this.cmsNotify.ResumeLayout(false);
            this.tbar.ResumeLayout(false);
            this.tbar.PerformLayout();
            this.sbar.ResumeLayout(false);
            this.sbar.PerformLayout();
            this.gbCase.ResumeLayout(false);
            this.gbContent.ResumeLayout(false);
            this.gbContent.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabs.ResumeLayout(false);
            this.tabpDownload.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.gbInfo.ResumeLayout(false);
            this.gbInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        private System.Windows.Forms.NotifyIcon ni;
        private System.Windows.Forms.ToolStrip tbar;
        private System.Windows.Forms.StatusStrip sbar;
        private System.Windows.Forms.GroupBox gbCase;
        private System.Windows.Forms.GroupBox gbContent;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ProgressBar pbContent;
        private System.Windows.Forms.TextBox tbContent;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ProgressBar pbCase;
        private System.Windows.Forms.TextBox tbCase;
        private System.Windows.Forms.ToolStripButton tbarbDownload;
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage tabpDownload;
        private System.Windows.Forms.TextBox tbCaseInfo;
        private System.Windows.Forms.TextBox tbLog;
        private System.Windows.Forms.TextBox tbContentInfo;
        private System.Windows.Forms.Timer timStart;
        private System.Windows.Forms.Timer timRepeat;
        private System.Windows.Forms.ContextMenuStrip cmsNotify;
        private System.Windows.Forms.ToolStripMenuItem cmsDownload;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Timer timDowload;
        private System.Windows.Forms.ToolStripStatusLabel sbarlDownload;
        private System.Windows.Forms.ToolStripStatusLabel sbarlSucceed;
        private System.Windows.Forms.ToolStripStatusLabel sbarlFailed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbarbExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox gbInfo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbInfoRequestId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbInfoCaseId;
        private System.Windows.Forms.ToolStripStatusLabel sbarlMsg;
        private System.Windows.Forms.ToolStripStatusLabel sbarlVersion;
        private System.Windows.Forms.Timer timClose;
        private System.Windows.Forms.Timer timCopyData;
        private System.Windows.Forms.ToolStripButton tbarbSearch;
        private System.Windows.Forms.ToolStripButton tbarbTest;
        private System.Windows.Forms.ToolStripMenuItem cmsShow;
        private System.Windows.Forms.ToolStripButton tbarbTopMost;
        private System.Windows.Forms.ToolStripButton tbarbOldFilm;
        private System.ComponentModel.BackgroundWorker bgwLoadDown;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel tbarlCount;
        private System.ComponentModel.BackgroundWorker bgwFileDelete;
        private System.Windows.Forms.ToolStripStatusLabel sbarlDelete;
    }
}
