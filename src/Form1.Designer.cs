namespace VX80App
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
            // Mono の SerialPort は DataReceived を発生させないため、受信を監視するスレッドから呼ぶ
            if (System.Type.GetType("Mono.Runtime") != null)
            {
                System.Threading.Thread th = new System.Threading.Thread(MonoRecvLoop);
                th.IsBackground = true;
                th.Start();
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outTxtSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSep7 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chgSerRateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.initVX80ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.monitorMaxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorNmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorMinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allMinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.manu1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manu2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpSep6 = new System.Windows.Forms.ToolStripSeparator();
            this.verToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPort = new System.Windows.Forms.ToolStrip();
            this.toolStripLblPort = new System.Windows.Forms.ToolStripLabel();
            this.cmbBoxPort = new System.Windows.Forms.ToolStripComboBox();
            this.btnOpnPort = new System.Windows.Forms.ToolStripButton();
            this.btnOpnPortRead = new System.Windows.Forms.ToolStripButton();
            this.btnSet = new System.Windows.Forms.ToolStripButton();
            this.btnClosePort = new System.Windows.Forms.ToolStripButton();
            this.toolStripTool = new System.Windows.Forms.ToolStrip();
            this.toolStripLblVTS = new System.Windows.Forms.ToolStripLabel();
            this.txtBoxVTS = new System.Windows.Forms.ToolStripTextBox();
            this.cmbVTS = new System.Windows.Forms.ToolStripComboBox();
            this.btnVTS = new System.Windows.Forms.ToolStripButton();
            this.btnLastVTS = new System.Windows.Forms.ToolStripButton();
            this.toolStripSepTool = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLblDipCopy = new System.Windows.Forms.ToolStripLabel();
            this.cmbDipFrom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLblDipTo = new System.Windows.Forms.ToolStripLabel();
            this.cmbDipTo = new System.Windows.Forms.ToolStripComboBox();
            this.btnDipCopy = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLblNoLoad = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelLog = new System.Windows.Forms.Panel();
            this.toolStripCmd = new System.Windows.Forms.ToolStrip();
            this.toolStripLblCmd = new System.Windows.Forms.ToolStripLabel();
            this.txtBoxCmd = new System.Windows.Forms.ToolStripTextBox();
            this.btnSend = new System.Windows.Forms.ToolStripButton();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.panelMain = new System.Windows.Forms.Panel();
            this.listBoxView = new System.Windows.Forms.ListBox();
            this.panelSet = new System.Windows.Forms.Panel();
            this.panelNoDip = new System.Windows.Forms.Panel();
            this.tabCtrlNoDip = new System.Windows.Forms.TabControl();
            this.tabPageBasic = new System.Windows.Forms.TabPage();
            this.tabPageDTMF = new System.Windows.Forms.TabPage();
            this.tabPageTime = new System.Windows.Forms.TabPage();
            this.panelDip = new System.Windows.Forms.Panel();
            this.tabCtrlDip0 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip1 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip2 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip3 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip4 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip5 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip6 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip7 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip8 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip9 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip10 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip11 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip12 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip13 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip14 = new System.Windows.Forms.TabControl();
            this.tabCtrlDip15 = new System.Windows.Forms.TabControl();
            this.panelWaitBox = new System.Windows.Forms.Panel();
            this.lblWait = new System.Windows.Forms.Label();
            this.progressBarWait = new System.Windows.Forms.ProgressBar();
            this.btnStop = new System.Windows.Forms.Button();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cmbATE = new System.Windows.Forms.ComboBox();
            this.lblATE = new System.Windows.Forms.Label();
            this.cmbATP_ATT = new System.Windows.Forms.ComboBox();
            this.lblATP_ATT = new System.Windows.Forms.Label();
            this.numBoxATS2 = new System.Windows.Forms.NumericUpDown();
            this.lblATS2 = new System.Windows.Forms.Label();
            this.numBoxATS3 = new System.Windows.Forms.NumericUpDown();
            this.lblATS3 = new System.Windows.Forms.Label();
            this.numBoxATS4 = new System.Windows.Forms.NumericUpDown();
            this.lblATS4 = new System.Windows.Forms.Label();
            this.numBoxATS5 = new System.Windows.Forms.NumericUpDown();
            this.lblATS5 = new System.Windows.Forms.Label();
            this.numBoxATS9 = new System.Windows.Forms.NumericUpDown();
            this.lblATS9 = new System.Windows.Forms.Label();
            this.numBoxATS10 = new System.Windows.Forms.NumericUpDown();
            this.lblATS10 = new System.Windows.Forms.Label();
            this.numBoxATS12 = new System.Windows.Forms.NumericUpDown();
            this.lblATS12 = new System.Windows.Forms.Label();
            this.numBoxATS25 = new System.Windows.Forms.NumericUpDown();
            this.lblATS25 = new System.Windows.Forms.Label();
            this.numBoxATS30 = new System.Windows.Forms.NumericUpDown();
            this.lblATS30 = new System.Windows.Forms.Label();
            this.cmbATS38_ex = new System.Windows.Forms.ComboBox();
            this.lblATS38_ex = new System.Windows.Forms.Label();
            this.cmbATS39_exS = new System.Windows.Forms.ComboBox();
            this.lblATS39_exS = new System.Windows.Forms.Label();
            this.cmbATS39_exR = new System.Windows.Forms.ComboBox();
            this.lblATS39_exR = new System.Windows.Forms.Label();
            this.cmbATS40_ex = new System.Windows.Forms.ComboBox();
            this.lblATS40_ex = new System.Windows.Forms.Label();
            this.chkBoxATS40_ex32 = new System.Windows.Forms.CheckBox();
            this.chkBoxATS40_ex64 = new System.Windows.Forms.CheckBox();
            this.cmbATS41_ex = new System.Windows.Forms.ComboBox();
            this.lblATS41_ex = new System.Windows.Forms.Label();
            this.cmbAT_C = new System.Windows.Forms.ComboBox();
            this.lblAT_C = new System.Windows.Forms.Label();
            this.cmbAT_D = new System.Windows.Forms.ComboBox();
            this.lblAT_D = new System.Windows.Forms.Label();
            this.cmbAT_K = new System.Windows.Forms.ComboBox();
            this.lblAT_K = new System.Windows.Forms.Label();
            this.cmbAT_S = new System.Windows.Forms.ComboBox();
            this.lblAT_S = new System.Windows.Forms.Label();
            this.numBoxAT_P0 = new System.Windows.Forms.NumericUpDown();
            this.lblAT_P0 = new System.Windows.Forms.Label();
            this.numBoxAT_P1 = new System.Windows.Forms.NumericUpDown();
            this.lblAT_P1 = new System.Windows.Forms.Label();
            this.numBoxAT_T0 = new System.Windows.Forms.NumericUpDown();
            this.lblAT_T0 = new System.Windows.Forms.Label();
            this.numBoxAT_T1 = new System.Windows.Forms.NumericUpDown();
            this.lblAT_T1 = new System.Windows.Forms.Label();
            this.cmbAT_CLS = new System.Windows.Forms.ComboBox();
            this.lblAT_CLS = new System.Windows.Forms.Label();
            this.numBoxAT_SPK0 = new System.Windows.Forms.NumericUpDown();
            this.lblAT_SPK0 = new System.Windows.Forms.Label();
            this.numBoxAT_SPK1 = new System.Windows.Forms.NumericUpDown();
            this.lblAT_SPK1 = new System.Windows.Forms.Label();
            this.numBoxAT_TC0 = new System.Windows.Forms.NumericUpDown();
            this.lblAT_TC0 = new System.Windows.Forms.Label();
            this.numBoxAT_TC1 = new System.Windows.Forms.NumericUpDown();
            this.lblAT_TC1 = new System.Windows.Forms.Label();
            this.numBoxAT_TG0 = new System.Windows.Forms.NumericUpDown();
            this.lblAT_TG0 = new System.Windows.Forms.Label();
            this.numBoxAT_TG1 = new System.Windows.Forms.NumericUpDown();
            this.lblAT_TG1 = new System.Windows.Forms.Label();
            this.numBoxAT_TL = new System.Windows.Forms.NumericUpDown();
            this.lblAT_TL = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.toolStripPort.SuspendLayout();
            this.toolStripTool.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panelLog.SuspendLayout();
            this.toolStripCmd.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelSet.SuspendLayout();
            this.panelNoDip.SuspendLayout();
            this.tabCtrlNoDip.SuspendLayout();
            this.tabPageBasic.SuspendLayout();
            this.panelDip.SuspendLayout();
            this.panelWaitBox.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.fileToolStripMenuItem, this.toolToolStripMenuItem, this.monitorToolStripMenuItem, this.windowToolStripMenuItem, this.helpToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            //
            // fileToolStripMenuItem
            //
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.openToolStripMenuItem, this.saveToolStripMenuItem, this.saveAsToolStripMenuItem, this.fileSep3, this.printPreviewToolStripMenuItem, this.printToolStripMenuItem, this.outTxtSetToolStripMenuItem, this.fileSep7, this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "ファイル(&F)";
            //
            // openToolStripMenuItem
            //
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Text = "開く(&O)...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            //
            // saveToolStripMenuItem
            //
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Text = "上書き保存(&S)";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            //
            // saveAsToolStripMenuItem
            //
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "名前を付けて保存(&A)...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            //
            // printPreviewToolStripMenuItem
            //
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Text = "印刷プレビュー(&V)...";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            //
            // printToolStripMenuItem
            //
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Text = "印刷(&P)...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            //
            // outTxtSetToolStripMenuItem
            //
            this.outTxtSetToolStripMenuItem.Name = "outTxtSetToolStripMenuItem";
            this.outTxtSetToolStripMenuItem.Text = "設定をCSV出力(&C)...";
            this.outTxtSetToolStripMenuItem.Click += new System.EventHandler(this.outTxtSetToolStripMenuItem_Click);
            //
            // exitToolStripMenuItem
            //
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "終了(&X)";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            //
            // toolToolStripMenuItem
            //
            this.toolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.chgSerRateToolStripMenuItem, this.initVX80ToolStripMenuItem});
            this.toolToolStripMenuItem.Name = "toolToolStripMenuItem";
            this.toolToolStripMenuItem.Text = "ツール(&T)";
            //
            // chgSerRateToolStripMenuItem
            //
            this.chgSerRateToolStripMenuItem.Name = "chgSerRateToolStripMenuItem";
            this.chgSerRateToolStripMenuItem.Text = "VX-80本体のシリアル通信速度設定を変更(&R)...";
            this.chgSerRateToolStripMenuItem.Click += new System.EventHandler(this.chgSerRateToolStripMenuItem_Click);
            //
            // initVX80ToolStripMenuItem
            //
            this.initVX80ToolStripMenuItem.Name = "initVX80ToolStripMenuItem";
            this.initVX80ToolStripMenuItem.Text = "VX-80本体をまるごと初期化(&I)...";
            this.initVX80ToolStripMenuItem.Click += new System.EventHandler(this.initVX80ToolStripMenuItem_Click);
            //
            // monitorToolStripMenuItem
            //
            this.monitorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.monitorCopyToolStripMenuItem, this.monitorOutputToolStripMenuItem, this.monitorSep2, this.monitorMaxToolStripMenuItem, this.monitorNmlToolStripMenuItem, this.monitorMinToolStripMenuItem});
            this.monitorToolStripMenuItem.Name = "monitorToolStripMenuItem";
            this.monitorToolStripMenuItem.Text = "モニタ(&M)";
            //
            // monitorCopyToolStripMenuItem
            //
            this.monitorCopyToolStripMenuItem.Name = "monitorCopyToolStripMenuItem";
            this.monitorCopyToolStripMenuItem.Text = "モニタの内容をコピー(&C)";
            this.monitorCopyToolStripMenuItem.Click += new System.EventHandler(this.monitorCopyToolStripMenuItem_Click);
            //
            // monitorOutputToolStripMenuItem
            //
            this.monitorOutputToolStripMenuItem.Name = "monitorOutputToolStripMenuItem";
            this.monitorOutputToolStripMenuItem.Text = "モニタの内容をテキスト出力(&O)...";
            this.monitorOutputToolStripMenuItem.Click += new System.EventHandler(this.monitorOutputToolStripMenuItem_Click);
            //
            // monitorMaxToolStripMenuItem
            //
            this.monitorMaxToolStripMenuItem.Name = "monitorMaxToolStripMenuItem";
            this.monitorMaxToolStripMenuItem.Text = "モニタを最大化(&X)";
            this.monitorMaxToolStripMenuItem.Click += new System.EventHandler(this.monitorMaxToolStripMenuItem_Click);
            //
            // monitorNmlToolStripMenuItem
            //
            this.monitorNmlToolStripMenuItem.Name = "monitorNmlToolStripMenuItem";
            this.monitorNmlToolStripMenuItem.Text = "モニタを通常サイズ(&N)";
            this.monitorNmlToolStripMenuItem.Click += new System.EventHandler(this.monitorNmlToolStripMenuItem_Click);
            //
            // monitorMinToolStripMenuItem
            //
            this.monitorMinToolStripMenuItem.Name = "monitorMinToolStripMenuItem";
            this.monitorMinToolStripMenuItem.Text = "モニタを最小化(&M)";
            this.monitorMinToolStripMenuItem.Click += new System.EventHandler(this.monitorMinToolStripMenuItem_Click);
            //
            // windowToolStripMenuItem
            //
            this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.allMinToolStripMenuItem});
            this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
            this.windowToolStripMenuItem.Text = "ウィンドウ(&W)";
            //
            // allMinToolStripMenuItem
            //
            this.allMinToolStripMenuItem.Name = "allMinToolStripMenuItem";
            this.allMinToolStripMenuItem.Text = "すべて最小化(&M)";
            this.allMinToolStripMenuItem.Click += new System.EventHandler(this.allMinToolStripMenuItem_Click);
            //
            // helpToolStripMenuItem
            //
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.contentsToolStripMenuItem, this.indexToolStripMenuItem, this.helpSep2, this.manu1ToolStripMenuItem, this.manu2ToolStripMenuItem, this.appPageToolStripMenuItem, this.helpSep6, this.verToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "ヘルプ(&H)";
            //
            // contentsToolStripMenuItem
            //
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Text = "目次(&C)";
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            //
            // indexToolStripMenuItem
            //
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            this.indexToolStripMenuItem.Text = "索引(&I)";
            this.indexToolStripMenuItem.Click += new System.EventHandler(this.indexToolStripMenuItem_Click);
            //
            // manu1ToolStripMenuItem
            //
            this.manu1ToolStripMenuItem.Name = "manu1ToolStripMenuItem";
            this.manu1ToolStripMenuItem.Text = "Webマニュアル 1";
            this.manu1ToolStripMenuItem.Click += new System.EventHandler(this.manu1ToolStripMenuItem_Click);
            //
            // manu2ToolStripMenuItem
            //
            this.manu2ToolStripMenuItem.Name = "manu2ToolStripMenuItem";
            this.manu2ToolStripMenuItem.Text = "Webマニュアル 2";
            this.manu2ToolStripMenuItem.Click += new System.EventHandler(this.manu2ToolStripMenuItem_Click);
            //
            // appPageToolStripMenuItem
            //
            this.appPageToolStripMenuItem.Name = "appPageToolStripMenuItem";
            this.appPageToolStripMenuItem.Text = "アプリケーションのページ";
            this.appPageToolStripMenuItem.Click += new System.EventHandler(this.appPageToolStripMenuItem_Click);
            //
            // verToolStripMenuItem
            //
            this.verToolStripMenuItem.Name = "verToolStripMenuItem";
            this.verToolStripMenuItem.Text = "バージョン情報(&A)";
            this.verToolStripMenuItem.Click += new System.EventHandler(this.showVerWnd);
            //
            // toolStripPort
            //
            this.toolStripPort.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.toolStripLblPort, this.cmbBoxPort, this.btnOpnPort, this.btnOpnPortRead, this.btnSet, this.btnClosePort});
            this.toolStripPort.Name = "toolStripPort";
            this.toolStripLblPort.Name = "toolStripLblPort";
            this.toolStripLblPort.Text = "COMポート:";
            this.cmbBoxPort.Name = "cmbBoxPort";
            this.cmbBoxPort.Size = new System.Drawing.Size(160, 25);
            //
            // btnOpnPort
            //
            this.btnOpnPort.Name = "btnOpnPort";
            this.btnOpnPort.Text = "接続確認";
            this.btnOpnPort.Click += new System.EventHandler(this.btnOpnPort_Click);
            //
            // btnOpnPortRead
            //
            this.btnOpnPortRead.Name = "btnOpnPortRead";
            this.btnOpnPortRead.Text = "本体から設定読込";
            this.btnOpnPortRead.Click += new System.EventHandler(this.btnOpnPortRead_Click);
            //
            // btnSet
            //
            this.btnSet.Name = "btnSet";
            this.btnSet.Text = "設定書込";
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            //
            // btnClosePort
            //
            this.btnClosePort.Name = "btnClosePort";
            this.btnClosePort.Text = "COMポートを閉じる";
            this.btnClosePort.Click += new System.EventHandler(this.btnClosePort_Click);
            //
            // toolStripTool
            //
            this.toolStripTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.toolStripLblVTS, this.txtBoxVTS, this.cmbVTS, this.btnVTS, this.btnLastVTS, this.toolStripSepTool, this.toolStripLblDipCopy, this.cmbDipFrom, this.toolStripLblDipTo, this.cmbDipTo, this.btnDipCopy});
            this.toolStripTool.Name = "toolStripTool";
            this.toolStripLblVTS.Name = "toolStripLblVTS";
            this.toolStripLblVTS.Text = "発音:";
            this.txtBoxVTS.Name = "txtBoxVTS";
            this.txtBoxVTS.Size = new System.Drawing.Size(160, 25);
            this.txtBoxVTS.TextBox.MinimumSize = new System.Drawing.Size(160, 0);
            this.cmbVTS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVTS.Items.AddRange(new object[] {"AT#VTS", "AT#VTS12"});
            this.cmbVTS.Name = "cmbVTS";
            this.cmbVTS.Size = new System.Drawing.Size(90, 25);
            this.btnVTS.Name = "btnVTS";
            this.btnVTS.Text = "発音";
            this.btnVTS.Click += new System.EventHandler(this.btnVTS_Click);
            this.btnLastVTS.Name = "btnLastVTS";
            this.btnLastVTS.Text = "最後の発音を取得";
            this.btnLastVTS.Click += new System.EventHandler(this.btnLastVTS_Click);
            this.toolStripSepTool.Name = "toolStripSepTool";
            this.toolStripLblDipCopy.Name = "toolStripLblDipCopy";
            this.toolStripLblDipCopy.Text = "DIP設定のコピー:";
            this.cmbDipFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDipFrom.Items.AddRange(new object[] {"DIP 0", "DIP 1", "DIP 2", "DIP 3", "DIP 4", "DIP 5", "DIP 6", "DIP 7", "DIP 8", "DIP 9", "DIP 10", "DIP 11", "DIP 12", "DIP 13", "DIP 14", "DIP 15"});
            this.cmbDipFrom.Name = "cmbDipFrom";
            this.cmbDipFrom.Size = new System.Drawing.Size(75, 25);
            this.toolStripLblDipTo.Name = "toolStripLblDipTo";
            this.toolStripLblDipTo.Text = "→";
            this.cmbDipTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDipTo.Items.AddRange(new object[] {"DIP 0", "DIP 1", "DIP 2", "DIP 3", "DIP 4", "DIP 5", "DIP 6", "DIP 7", "DIP 8", "DIP 9", "DIP 10", "DIP 11", "DIP 12", "DIP 13", "DIP 14", "DIP 15", "すべて"});
            this.cmbDipTo.Name = "cmbDipTo";
            this.cmbDipTo.Size = new System.Drawing.Size(75, 25);
            this.btnDipCopy.Name = "btnDipCopy";
            this.btnDipCopy.Text = "コピー";
            this.btnDipCopy.Click += new System.EventHandler(this.btnDipCopy_Click);
            //
            // statusStrip1
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.toolStripStatusLblNoLoad});
            this.statusStrip1.Name = "statusStrip1";
            this.toolStripStatusLblNoLoad.Name = "toolStripStatusLblNoLoad";
            this.toolStripStatusLblNoLoad.Text = "フォームに設定は読み込まれていません";
            //
            // panelLog
            //
            this.panelLog.Controls.Add(this.richTextBox1);
            this.panelLog.Controls.Add(this.toolStripCmd);
            this.panelLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLog.Name = "panelLog";
            this.panelLog.Size = new System.Drawing.Size(944, 200);
            //
            // toolStripCmd
            //
            this.toolStripCmd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.toolStripLblCmd, this.txtBoxCmd, this.btnSend, this.btnClear});
            this.toolStripCmd.Name = "toolStripCmd";
            this.toolStripLblCmd.Name = "toolStripLblCmd";
            this.toolStripLblCmd.Text = "コマンド:";
            this.txtBoxCmd.Name = "txtBoxCmd";
            this.txtBoxCmd.Size = new System.Drawing.Size(300, 25);
            this.txtBoxCmd.TextBox.MinimumSize = new System.Drawing.Size(300, 0);
            this.txtBoxCmd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBoxCmd_KeyDown);
            this.btnSend.Name = "btnSend";
            this.btnSend.Text = "送信";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            this.btnClear.Name = "btnClear";
            this.btnClear.Text = "クリア";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            //
            // richTextBox1
            //
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            //
            // panelMain
            //
            this.panelMain.Controls.Add(this.panelSet);
            this.panelMain.Controls.Add(this.listBoxView);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Name = "panelMain";
            //
            // listBoxView
            //
            this.listBoxView.Dock = System.Windows.Forms.DockStyle.Left;
            this.listBoxView.Items.AddRange(new object[] {"基本設定", "DIP 0", "DIP 1", "DIP 2", "DIP 3", "DIP 4", "DIP 5", "DIP 6", "DIP 7", "DIP 8", "DIP 9", "DIP 10", "DIP 11", "DIP 12", "DIP 13", "DIP 14", "DIP 15"});
            this.listBoxView.Name = "listBoxView";
            this.listBoxView.Size = new System.Drawing.Size(100, 400);
            this.listBoxView.SelectedIndexChanged += new System.EventHandler(this.listBoxView_SelectedIndexChanged);
            //
            // panelSet
            //
            this.panelSet.Controls.Add(this.panelNoDip);
            this.panelSet.Controls.Add(this.panelDip);
            this.panelSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSet.Name = "panelSet";
            //
            // panelNoDip
            //
            this.panelNoDip.Controls.Add(this.tabCtrlNoDip);
            this.panelNoDip.Name = "panelNoDip";
            //
            // tabCtrlNoDip
            //
            this.tabCtrlNoDip.Controls.Add(this.tabPageBasic);
            this.tabCtrlNoDip.Controls.Add(this.tabPageDTMF);
            this.tabCtrlNoDip.Controls.Add(this.tabPageTime);
            this.tabCtrlNoDip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrlNoDip.Name = "tabCtrlNoDip";
            //
            // tabPageBasic
            //
            this.tabPageBasic.Controls.Add(this.lblATE);
            this.tabPageBasic.Controls.Add(this.cmbATE);
            this.tabPageBasic.Controls.Add(this.lblATP_ATT);
            this.tabPageBasic.Controls.Add(this.cmbATP_ATT);
            this.tabPageBasic.Controls.Add(this.lblATS2);
            this.tabPageBasic.Controls.Add(this.numBoxATS2);
            this.tabPageBasic.Controls.Add(this.lblATS3);
            this.tabPageBasic.Controls.Add(this.numBoxATS3);
            this.tabPageBasic.Controls.Add(this.lblATS4);
            this.tabPageBasic.Controls.Add(this.numBoxATS4);
            this.tabPageBasic.Controls.Add(this.lblATS5);
            this.tabPageBasic.Controls.Add(this.numBoxATS5);
            this.tabPageBasic.Controls.Add(this.lblATS9);
            this.tabPageBasic.Controls.Add(this.numBoxATS9);
            this.tabPageBasic.Controls.Add(this.lblATS10);
            this.tabPageBasic.Controls.Add(this.numBoxATS10);
            this.tabPageBasic.Controls.Add(this.lblATS12);
            this.tabPageBasic.Controls.Add(this.numBoxATS12);
            this.tabPageBasic.Controls.Add(this.lblATS25);
            this.tabPageBasic.Controls.Add(this.numBoxATS25);
            this.tabPageBasic.Controls.Add(this.lblATS30);
            this.tabPageBasic.Controls.Add(this.numBoxATS30);
            this.tabPageBasic.Controls.Add(this.lblATS38_ex);
            this.tabPageBasic.Controls.Add(this.cmbATS38_ex);
            this.tabPageBasic.Controls.Add(this.lblATS39_exS);
            this.tabPageBasic.Controls.Add(this.cmbATS39_exS);
            this.tabPageBasic.Controls.Add(this.lblATS39_exR);
            this.tabPageBasic.Controls.Add(this.cmbATS39_exR);
            this.tabPageBasic.Controls.Add(this.lblATS40_ex);
            this.tabPageBasic.Controls.Add(this.cmbATS40_ex);
            this.tabPageBasic.Controls.Add(this.chkBoxATS40_ex32);
            this.tabPageBasic.Controls.Add(this.chkBoxATS40_ex64);
            this.tabPageBasic.Controls.Add(this.lblATS41_ex);
            this.tabPageBasic.Controls.Add(this.cmbATS41_ex);
            this.tabPageBasic.Controls.Add(this.lblAT_C);
            this.tabPageBasic.Controls.Add(this.cmbAT_C);
            this.tabPageBasic.Controls.Add(this.lblAT_D);
            this.tabPageBasic.Controls.Add(this.cmbAT_D);
            this.tabPageBasic.Controls.Add(this.lblAT_K);
            this.tabPageBasic.Controls.Add(this.cmbAT_K);
            this.tabPageBasic.Controls.Add(this.lblAT_S);
            this.tabPageBasic.Controls.Add(this.cmbAT_S);
            this.tabPageBasic.Controls.Add(this.lblAT_P0);
            this.tabPageBasic.Controls.Add(this.numBoxAT_P0);
            this.tabPageBasic.Controls.Add(this.lblAT_P1);
            this.tabPageBasic.Controls.Add(this.numBoxAT_P1);
            this.tabPageBasic.Controls.Add(this.lblAT_T0);
            this.tabPageBasic.Controls.Add(this.numBoxAT_T0);
            this.tabPageBasic.Controls.Add(this.lblAT_T1);
            this.tabPageBasic.Controls.Add(this.numBoxAT_T1);
            this.tabPageBasic.Controls.Add(this.lblAT_CLS);
            this.tabPageBasic.Controls.Add(this.cmbAT_CLS);
            this.tabPageBasic.Controls.Add(this.lblAT_SPK0);
            this.tabPageBasic.Controls.Add(this.numBoxAT_SPK0);
            this.tabPageBasic.Controls.Add(this.lblAT_SPK1);
            this.tabPageBasic.Controls.Add(this.numBoxAT_SPK1);
            this.tabPageBasic.Controls.Add(this.lblAT_TC0);
            this.tabPageBasic.Controls.Add(this.numBoxAT_TC0);
            this.tabPageBasic.Controls.Add(this.lblAT_TC1);
            this.tabPageBasic.Controls.Add(this.numBoxAT_TC1);
            this.tabPageBasic.Controls.Add(this.lblAT_TG0);
            this.tabPageBasic.Controls.Add(this.numBoxAT_TG0);
            this.tabPageBasic.Controls.Add(this.lblAT_TG1);
            this.tabPageBasic.Controls.Add(this.numBoxAT_TG1);
            this.tabPageBasic.Controls.Add(this.lblAT_TL);
            this.tabPageBasic.Controls.Add(this.numBoxAT_TL);
            this.tabPageBasic.AutoScroll = true;
            this.tabPageBasic.Name = "tabPageBasic";
            this.tabPageBasic.Text = "基本設定";
            //
            // cmbATE
            //
            this.lblATE.AutoSize = true;
            this.lblATE.Location = new System.Drawing.Point(12, 17);
            this.lblATE.Name = "lblATE";
            this.lblATE.Text = "ATE";
            this.cmbATE.Location = new System.Drawing.Point(107, 14);
            this.cmbATE.Name = "cmbATE";
            this.cmbATE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbATE.Size = new System.Drawing.Size(120, 21);
            this.cmbATE.Items.AddRange(new object[] {"ATE0", "ATE1"});
            //
            // cmbATP_ATT
            //
            this.lblATP_ATT.AutoSize = true;
            this.lblATP_ATT.Location = new System.Drawing.Point(12, 47);
            this.lblATP_ATT.Name = "lblATP_ATT";
            this.lblATP_ATT.Text = "ATP / ATT";
            this.cmbATP_ATT.Location = new System.Drawing.Point(107, 44);
            this.cmbATP_ATT.Name = "cmbATP_ATT";
            this.cmbATP_ATT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbATP_ATT.Size = new System.Drawing.Size(120, 21);
            this.cmbATP_ATT.Items.AddRange(new object[] {"ATT", "ATP"});
            //
            // numBoxATS2
            //
            this.lblATS2.AutoSize = true;
            this.lblATS2.Location = new System.Drawing.Point(12, 77);
            this.lblATS2.Name = "lblATS2";
            this.lblATS2.Text = "ATS2";
            this.numBoxATS2.Location = new System.Drawing.Point(107, 74);
            this.numBoxATS2.Name = "numBoxATS2";
            this.numBoxATS2.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxATS2.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxATS3
            //
            this.lblATS3.AutoSize = true;
            this.lblATS3.Location = new System.Drawing.Point(12, 107);
            this.lblATS3.Name = "lblATS3";
            this.lblATS3.Text = "ATS3";
            this.numBoxATS3.Location = new System.Drawing.Point(107, 104);
            this.numBoxATS3.Name = "numBoxATS3";
            this.numBoxATS3.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxATS3.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxATS4
            //
            this.lblATS4.AutoSize = true;
            this.lblATS4.Location = new System.Drawing.Point(12, 137);
            this.lblATS4.Name = "lblATS4";
            this.lblATS4.Text = "ATS4";
            this.numBoxATS4.Location = new System.Drawing.Point(107, 134);
            this.numBoxATS4.Name = "numBoxATS4";
            this.numBoxATS4.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxATS4.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxATS5
            //
            this.lblATS5.AutoSize = true;
            this.lblATS5.Location = new System.Drawing.Point(12, 167);
            this.lblATS5.Name = "lblATS5";
            this.lblATS5.Text = "ATS5";
            this.numBoxATS5.Location = new System.Drawing.Point(107, 164);
            this.numBoxATS5.Name = "numBoxATS5";
            this.numBoxATS5.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxATS5.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxATS9
            //
            this.lblATS9.AutoSize = true;
            this.lblATS9.Location = new System.Drawing.Point(12, 197);
            this.lblATS9.Name = "lblATS9";
            this.lblATS9.Text = "ATS9";
            this.numBoxATS9.Location = new System.Drawing.Point(107, 194);
            this.numBoxATS9.Name = "numBoxATS9";
            this.numBoxATS9.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxATS9.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxATS10
            //
            this.lblATS10.AutoSize = true;
            this.lblATS10.Location = new System.Drawing.Point(12, 227);
            this.lblATS10.Name = "lblATS10";
            this.lblATS10.Text = "ATS10";
            this.numBoxATS10.Location = new System.Drawing.Point(107, 224);
            this.numBoxATS10.Name = "numBoxATS10";
            this.numBoxATS10.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxATS10.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxATS12
            //
            this.lblATS12.AutoSize = true;
            this.lblATS12.Location = new System.Drawing.Point(12, 257);
            this.lblATS12.Name = "lblATS12";
            this.lblATS12.Text = "ATS12";
            this.numBoxATS12.Location = new System.Drawing.Point(107, 254);
            this.numBoxATS12.Name = "numBoxATS12";
            this.numBoxATS12.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxATS12.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxATS25
            //
            this.lblATS25.AutoSize = true;
            this.lblATS25.Location = new System.Drawing.Point(12, 287);
            this.lblATS25.Name = "lblATS25";
            this.lblATS25.Text = "ATS25";
            this.numBoxATS25.Location = new System.Drawing.Point(107, 284);
            this.numBoxATS25.Name = "numBoxATS25";
            this.numBoxATS25.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxATS25.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxATS30
            //
            this.lblATS30.AutoSize = true;
            this.lblATS30.Location = new System.Drawing.Point(12, 317);
            this.lblATS30.Name = "lblATS30";
            this.lblATS30.Text = "ATS30";
            this.numBoxATS30.Location = new System.Drawing.Point(107, 314);
            this.numBoxATS30.Name = "numBoxATS30";
            this.numBoxATS30.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxATS30.Size = new System.Drawing.Size(120, 20);
            //
            // cmbATS38_ex
            //
            this.lblATS38_ex.AutoSize = true;
            this.lblATS38_ex.Location = new System.Drawing.Point(12, 347);
            this.lblATS38_ex.Name = "lblATS38_ex";
            this.lblATS38_ex.Text = "ATS38";
            this.cmbATS38_ex.Location = new System.Drawing.Point(107, 344);
            this.cmbATS38_ex.Name = "cmbATS38_ex";
            this.cmbATS38_ex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbATS38_ex.Size = new System.Drawing.Size(120, 21);
            this.cmbATS38_ex.Items.AddRange(new object[] {"0", "1", "2", "3", "4", "5", "8", "9", "10", "11", "12", "13", "16"});
            //
            // cmbATS39_exS
            //
            this.lblATS39_exS.AutoSize = true;
            this.lblATS39_exS.Location = new System.Drawing.Point(247, 17);
            this.lblATS39_exS.Name = "lblATS39_exS";
            this.lblATS39_exS.Text = "ATS39 (送信)";
            this.cmbATS39_exS.Location = new System.Drawing.Point(342, 14);
            this.cmbATS39_exS.Name = "cmbATS39_exS";
            this.cmbATS39_exS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbATS39_exS.Size = new System.Drawing.Size(120, 21);
            this.cmbATS39_exS.Items.AddRange(new object[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15"});
            //
            // cmbATS39_exR
            //
            this.lblATS39_exR.AutoSize = true;
            this.lblATS39_exR.Location = new System.Drawing.Point(247, 47);
            this.lblATS39_exR.Name = "lblATS39_exR";
            this.lblATS39_exR.Text = "ATS39 (受信)";
            this.cmbATS39_exR.Location = new System.Drawing.Point(342, 44);
            this.cmbATS39_exR.Name = "cmbATS39_exR";
            this.cmbATS39_exR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbATS39_exR.Size = new System.Drawing.Size(120, 21);
            this.cmbATS39_exR.Items.AddRange(new object[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15"});
            //
            // cmbATS40_ex
            //
            this.lblATS40_ex.AutoSize = true;
            this.lblATS40_ex.Location = new System.Drawing.Point(247, 77);
            this.lblATS40_ex.Name = "lblATS40_ex";
            this.lblATS40_ex.Text = "ATS40";
            this.cmbATS40_ex.Location = new System.Drawing.Point(342, 74);
            this.cmbATS40_ex.Name = "cmbATS40_ex";
            this.cmbATS40_ex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbATS40_ex.Size = new System.Drawing.Size(120, 21);
            this.cmbATS40_ex.Items.AddRange(new object[] {"0", "1", "2", "3", "4", "5", "16", "17", "18", "19", "20", "21", "22", "23", "24", "25", "26", "27", "28", "29", "30", "31"});
            //
            // chkBoxATS40_ex32
            //
            this.chkBoxATS40_ex32.Location = new System.Drawing.Point(247, 104);
            this.chkBoxATS40_ex32.Name = "chkBoxATS40_ex32";
            this.chkBoxATS40_ex32.AutoSize = true;
            this.chkBoxATS40_ex32.Text = "ATS40 +32";
            //
            // chkBoxATS40_ex64
            //
            this.chkBoxATS40_ex64.Location = new System.Drawing.Point(247, 134);
            this.chkBoxATS40_ex64.Name = "chkBoxATS40_ex64";
            this.chkBoxATS40_ex64.AutoSize = true;
            this.chkBoxATS40_ex64.Text = "ATS40 +64";
            //
            // cmbATS41_ex
            //
            this.lblATS41_ex.AutoSize = true;
            this.lblATS41_ex.Location = new System.Drawing.Point(247, 167);
            this.lblATS41_ex.Name = "lblATS41_ex";
            this.lblATS41_ex.Text = "ATS41 (通信速度)";
            this.cmbATS41_ex.Location = new System.Drawing.Point(342, 164);
            this.cmbATS41_ex.Name = "cmbATS41_ex";
            this.cmbATS41_ex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbATS41_ex.Size = new System.Drawing.Size(120, 21);
            this.cmbATS41_ex.Items.AddRange(new object[] {"1,200 bps", "2,400 bps", "4,800 bps", "9,600 bps", "19,200 bps", "38,400 bps", "57,600 bps", "115,200 bps"});
            //
            // cmbAT_C
            //
            this.lblAT_C.AutoSize = true;
            this.lblAT_C.Location = new System.Drawing.Point(247, 197);
            this.lblAT_C.Name = "lblAT_C";
            this.lblAT_C.Text = "AT&&C";
            this.cmbAT_C.Location = new System.Drawing.Point(342, 194);
            this.cmbAT_C.Name = "cmbAT_C";
            this.cmbAT_C.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAT_C.Size = new System.Drawing.Size(120, 21);
            this.cmbAT_C.Items.AddRange(new object[] {"AT&C0", "AT&C1"});
            //
            // cmbAT_D
            //
            this.lblAT_D.AutoSize = true;
            this.lblAT_D.Location = new System.Drawing.Point(247, 227);
            this.lblAT_D.Name = "lblAT_D";
            this.lblAT_D.Text = "AT&&D";
            this.cmbAT_D.Location = new System.Drawing.Point(342, 224);
            this.cmbAT_D.Name = "cmbAT_D";
            this.cmbAT_D.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAT_D.Size = new System.Drawing.Size(120, 21);
            this.cmbAT_D.Items.AddRange(new object[] {"AT&D0", "AT&D1"});
            //
            // cmbAT_K
            //
            this.lblAT_K.AutoSize = true;
            this.lblAT_K.Location = new System.Drawing.Point(247, 257);
            this.lblAT_K.Name = "lblAT_K";
            this.lblAT_K.Text = "AT&&K";
            this.cmbAT_K.Location = new System.Drawing.Point(342, 254);
            this.cmbAT_K.Name = "cmbAT_K";
            this.cmbAT_K.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAT_K.Size = new System.Drawing.Size(120, 21);
            this.cmbAT_K.Items.AddRange(new object[] {"AT&K0", "AT&K1", "AT&K2", "AT&K3"});
            this.cmbAT_K.Enabled = false;
            //
            // cmbAT_S
            //
            this.lblAT_S.AutoSize = true;
            this.lblAT_S.Location = new System.Drawing.Point(247, 287);
            this.lblAT_S.Name = "lblAT_S";
            this.lblAT_S.Text = "AT&&S";
            this.cmbAT_S.Location = new System.Drawing.Point(342, 284);
            this.cmbAT_S.Name = "cmbAT_S";
            this.cmbAT_S.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAT_S.Size = new System.Drawing.Size(120, 21);
            this.cmbAT_S.Items.AddRange(new object[] {"AT&S0", "AT&S1"});
            //
            // numBoxAT_P0
            //
            this.lblAT_P0.AutoSize = true;
            this.lblAT_P0.Location = new System.Drawing.Point(482, 17);
            this.lblAT_P0.Name = "lblAT_P0";
            this.lblAT_P0.Text = "AT!P0";
            this.numBoxAT_P0.Location = new System.Drawing.Point(577, 14);
            this.numBoxAT_P0.Name = "numBoxAT_P0";
            this.numBoxAT_P0.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.numBoxAT_P0.Size = new System.Drawing.Size(120, 20);
            this.numBoxAT_P0.Enter += new System.EventHandler(this.NumUd_Before);
            this.numBoxAT_P0.Validated += new System.EventHandler(this.NumUd_D_Validated);
            //
            // numBoxAT_P1
            //
            this.lblAT_P1.AutoSize = true;
            this.lblAT_P1.Location = new System.Drawing.Point(482, 47);
            this.lblAT_P1.Name = "lblAT_P1";
            this.lblAT_P1.Text = "AT!P1";
            this.numBoxAT_P1.Location = new System.Drawing.Point(577, 44);
            this.numBoxAT_P1.Name = "numBoxAT_P1";
            this.numBoxAT_P1.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.numBoxAT_P1.Size = new System.Drawing.Size(120, 20);
            this.numBoxAT_P1.Enter += new System.EventHandler(this.NumUd_Before);
            this.numBoxAT_P1.Validated += new System.EventHandler(this.NumUd_D_Validated);
            //
            // numBoxAT_T0
            //
            this.lblAT_T0.AutoSize = true;
            this.lblAT_T0.Location = new System.Drawing.Point(482, 77);
            this.lblAT_T0.Name = "lblAT_T0";
            this.lblAT_T0.Text = "AT!T0";
            this.numBoxAT_T0.Location = new System.Drawing.Point(577, 74);
            this.numBoxAT_T0.Name = "numBoxAT_T0";
            this.numBoxAT_T0.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxAT_T0.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxAT_T1
            //
            this.lblAT_T1.AutoSize = true;
            this.lblAT_T1.Location = new System.Drawing.Point(482, 107);
            this.lblAT_T1.Name = "lblAT_T1";
            this.lblAT_T1.Text = "AT!T1";
            this.numBoxAT_T1.Location = new System.Drawing.Point(577, 104);
            this.numBoxAT_T1.Name = "numBoxAT_T1";
            this.numBoxAT_T1.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxAT_T1.Size = new System.Drawing.Size(120, 20);
            //
            // cmbAT_CLS
            //
            this.lblAT_CLS.AutoSize = true;
            this.lblAT_CLS.Location = new System.Drawing.Point(482, 137);
            this.lblAT_CLS.Name = "lblAT_CLS";
            this.lblAT_CLS.Text = "AT#CLS";
            this.cmbAT_CLS.Location = new System.Drawing.Point(577, 134);
            this.cmbAT_CLS.Name = "cmbAT_CLS";
            this.cmbAT_CLS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAT_CLS.Size = new System.Drawing.Size(120, 21);
            this.cmbAT_CLS.Items.AddRange(new object[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"});
            //
            // numBoxAT_SPK0
            //
            this.lblAT_SPK0.AutoSize = true;
            this.lblAT_SPK0.Location = new System.Drawing.Point(482, 167);
            this.lblAT_SPK0.Name = "lblAT_SPK0";
            this.lblAT_SPK0.Text = "AT#SPK0";
            this.numBoxAT_SPK0.Location = new System.Drawing.Point(577, 164);
            this.numBoxAT_SPK0.Name = "numBoxAT_SPK0";
            this.numBoxAT_SPK0.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxAT_SPK0.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxAT_SPK1
            //
            this.lblAT_SPK1.AutoSize = true;
            this.lblAT_SPK1.Location = new System.Drawing.Point(482, 197);
            this.lblAT_SPK1.Name = "lblAT_SPK1";
            this.lblAT_SPK1.Text = "AT#SPK1";
            this.numBoxAT_SPK1.Location = new System.Drawing.Point(577, 194);
            this.numBoxAT_SPK1.Name = "numBoxAT_SPK1";
            this.numBoxAT_SPK1.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxAT_SPK1.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxAT_TC0
            //
            this.lblAT_TC0.AutoSize = true;
            this.lblAT_TC0.Location = new System.Drawing.Point(482, 227);
            this.lblAT_TC0.Name = "lblAT_TC0";
            this.lblAT_TC0.Text = "AT#TC0";
            this.numBoxAT_TC0.Location = new System.Drawing.Point(577, 224);
            this.numBoxAT_TC0.Name = "numBoxAT_TC0";
            this.numBoxAT_TC0.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxAT_TC0.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxAT_TC1
            //
            this.lblAT_TC1.AutoSize = true;
            this.lblAT_TC1.Location = new System.Drawing.Point(482, 257);
            this.lblAT_TC1.Name = "lblAT_TC1";
            this.lblAT_TC1.Text = "AT#TC1";
            this.numBoxAT_TC1.Location = new System.Drawing.Point(577, 254);
            this.numBoxAT_TC1.Name = "numBoxAT_TC1";
            this.numBoxAT_TC1.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxAT_TC1.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxAT_TG0
            //
            this.lblAT_TG0.AutoSize = true;
            this.lblAT_TG0.Location = new System.Drawing.Point(482, 287);
            this.lblAT_TG0.Name = "lblAT_TG0";
            this.lblAT_TG0.Text = "AT#TG0";
            this.numBoxAT_TG0.Location = new System.Drawing.Point(577, 284);
            this.numBoxAT_TG0.Name = "numBoxAT_TG0";
            this.numBoxAT_TG0.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxAT_TG0.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxAT_TG1
            //
            this.lblAT_TG1.AutoSize = true;
            this.lblAT_TG1.Location = new System.Drawing.Point(482, 317);
            this.lblAT_TG1.Name = "lblAT_TG1";
            this.lblAT_TG1.Text = "AT#TG1";
            this.numBoxAT_TG1.Location = new System.Drawing.Point(577, 314);
            this.numBoxAT_TG1.Name = "numBoxAT_TG1";
            this.numBoxAT_TG1.Maximum = new decimal(new int[] {255, 0, 0, 0});
            this.numBoxAT_TG1.Size = new System.Drawing.Size(120, 20);
            //
            // numBoxAT_TL
            //
            this.lblAT_TL.AutoSize = true;
            this.lblAT_TL.Location = new System.Drawing.Point(482, 347);
            this.lblAT_TL.Name = "lblAT_TL";
            this.lblAT_TL.Text = "AT#TL";
            this.numBoxAT_TL.Location = new System.Drawing.Point(577, 344);
            this.numBoxAT_TL.Name = "numBoxAT_TL";
            this.numBoxAT_TL.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.numBoxAT_TL.Size = new System.Drawing.Size(120, 20);
            this.numBoxAT_TL.Enter += new System.EventHandler(this.NumUd_Before);
            this.numBoxAT_TL.Validated += new System.EventHandler(this.NumUd_D_Validated);
            //
            // tabPageDTMF
            //
            this.tabPageDTMF.AutoScroll = true;
            this.tabPageDTMF.Name = "tabPageDTMF";
            this.tabPageDTMF.Text = "DTMF";
            //
            // tabPageTime
            //
            this.tabPageTime.AutoScroll = true;
            this.tabPageTime.Name = "tabPageTime";
            this.tabPageTime.Text = "AT!E !F !I !L !O";
            //
            // panelDip
            //
            this.panelDip.Controls.Add(this.tabCtrlDip0);
            this.panelDip.Controls.Add(this.tabCtrlDip1);
            this.panelDip.Controls.Add(this.tabCtrlDip2);
            this.panelDip.Controls.Add(this.tabCtrlDip3);
            this.panelDip.Controls.Add(this.tabCtrlDip4);
            this.panelDip.Controls.Add(this.tabCtrlDip5);
            this.panelDip.Controls.Add(this.tabCtrlDip6);
            this.panelDip.Controls.Add(this.tabCtrlDip7);
            this.panelDip.Controls.Add(this.tabCtrlDip8);
            this.panelDip.Controls.Add(this.tabCtrlDip9);
            this.panelDip.Controls.Add(this.tabCtrlDip10);
            this.panelDip.Controls.Add(this.tabCtrlDip11);
            this.panelDip.Controls.Add(this.tabCtrlDip12);
            this.panelDip.Controls.Add(this.tabCtrlDip13);
            this.panelDip.Controls.Add(this.tabCtrlDip14);
            this.panelDip.Controls.Add(this.tabCtrlDip15);
            this.panelDip.Name = "panelDip";
            //
            // tabCtrlDip0
            //
            this.tabCtrlDip0.Name = "tabCtrlDip0";
            //
            // tabCtrlDip1
            //
            this.tabCtrlDip1.Name = "tabCtrlDip1";
            //
            // tabCtrlDip2
            //
            this.tabCtrlDip2.Name = "tabCtrlDip2";
            //
            // tabCtrlDip3
            //
            this.tabCtrlDip3.Name = "tabCtrlDip3";
            //
            // tabCtrlDip4
            //
            this.tabCtrlDip4.Name = "tabCtrlDip4";
            //
            // tabCtrlDip5
            //
            this.tabCtrlDip5.Name = "tabCtrlDip5";
            //
            // tabCtrlDip6
            //
            this.tabCtrlDip6.Name = "tabCtrlDip6";
            //
            // tabCtrlDip7
            //
            this.tabCtrlDip7.Name = "tabCtrlDip7";
            //
            // tabCtrlDip8
            //
            this.tabCtrlDip8.Name = "tabCtrlDip8";
            //
            // tabCtrlDip9
            //
            this.tabCtrlDip9.Name = "tabCtrlDip9";
            //
            // tabCtrlDip10
            //
            this.tabCtrlDip10.Name = "tabCtrlDip10";
            //
            // tabCtrlDip11
            //
            this.tabCtrlDip11.Name = "tabCtrlDip11";
            //
            // tabCtrlDip12
            //
            this.tabCtrlDip12.Name = "tabCtrlDip12";
            //
            // tabCtrlDip13
            //
            this.tabCtrlDip13.Name = "tabCtrlDip13";
            //
            // tabCtrlDip14
            //
            this.tabCtrlDip14.Name = "tabCtrlDip14";
            //
            // tabCtrlDip15
            //
            this.tabCtrlDip15.Name = "tabCtrlDip15";
            //
            // panelWaitBox
            //
            this.panelWaitBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelWaitBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelWaitBox.Controls.Add(this.lblWait);
            this.panelWaitBox.Controls.Add(this.progressBarWait);
            this.panelWaitBox.Controls.Add(this.btnStop);
            this.panelWaitBox.Location = new System.Drawing.Point(300, 260);
            this.panelWaitBox.Name = "panelWaitBox";
            this.panelWaitBox.Size = new System.Drawing.Size(344, 110);
            this.panelWaitBox.Visible = false;
            this.lblWait.AutoSize = true;
            this.lblWait.Location = new System.Drawing.Point(14, 12);
            this.lblWait.Name = "lblWait";
            this.progressBarWait.Location = new System.Drawing.Point(14, 38);
            this.progressBarWait.Name = "progressBarWait";
            this.progressBarWait.Size = new System.Drawing.Size(314, 20);
            this.btnStop.Location = new System.Drawing.Point(253, 70);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 25);
            this.btnStop.Text = "中止";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            //
            // serialPort1
            //
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            this.serialPort1.ErrorReceived += new System.IO.Ports.SerialErrorReceivedEventHandler(this.serialPort1_ErrorReceived);
            //
            // timer1
            //
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            //
            // Form1
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(944, 749);
            this.Controls.Add(this.panelWaitBox);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelLog);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStripTool);
            this.Controls.Add(this.toolStripPort);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "VX80App";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripPort.ResumeLayout(false);
            this.toolStripPort.PerformLayout();
            this.toolStripTool.ResumeLayout(false);
            this.toolStripTool.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStripCmd.ResumeLayout(false);
            this.toolStripCmd.PerformLayout();
            this.panelLog.ResumeLayout(false);
            this.panelLog.PerformLayout();
            this.tabPageBasic.ResumeLayout(false);
            this.tabPageBasic.PerformLayout();
            this.panelWaitBox.ResumeLayout(false);
            this.panelWaitBox.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelSet.ResumeLayout(false);
            this.panelNoDip.ResumeLayout(false);
            this.tabCtrlNoDip.ResumeLayout(false);
            this.panelDip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator fileSep3;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outTxtSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator fileSep7;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chgSerRateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem initVX80ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem monitorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem monitorCopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem monitorOutputToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator monitorSep2;
        private System.Windows.Forms.ToolStripMenuItem monitorMaxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem monitorNmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem monitorMinToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allMinToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator helpSep2;
        private System.Windows.Forms.ToolStripMenuItem manu1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manu2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator helpSep6;
        private System.Windows.Forms.ToolStripMenuItem verToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStripPort;
        private System.Windows.Forms.ToolStripLabel toolStripLblPort;
        private System.Windows.Forms.ToolStripButton btnOpnPort;
        private System.Windows.Forms.ToolStripButton btnOpnPortRead;
        private System.Windows.Forms.ToolStripButton btnSet;
        private System.Windows.Forms.ToolStripButton btnClosePort;
        private System.Windows.Forms.ToolStrip toolStripTool;
        private System.Windows.Forms.ToolStripLabel toolStripLblVTS;
        private System.Windows.Forms.ToolStripTextBox txtBoxVTS;
        private System.Windows.Forms.ToolStripComboBox cmbVTS;
        private System.Windows.Forms.ToolStripButton btnVTS;
        private System.Windows.Forms.ToolStripButton btnLastVTS;
        private System.Windows.Forms.ToolStripSeparator toolStripSepTool;
        private System.Windows.Forms.ToolStripLabel toolStripLblDipCopy;
        private System.Windows.Forms.ToolStripComboBox cmbDipFrom;
        private System.Windows.Forms.ToolStripLabel toolStripLblDipTo;
        private System.Windows.Forms.ToolStripComboBox cmbDipTo;
        private System.Windows.Forms.ToolStripButton btnDipCopy;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLblNoLoad;
        private System.Windows.Forms.Panel panelLog;
        private System.Windows.Forms.ToolStrip toolStripCmd;
        private System.Windows.Forms.ToolStripLabel toolStripLblCmd;
        private System.Windows.Forms.ToolStripButton btnSend;
        private System.Windows.Forms.ToolStripButton btnClear;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.ListBox listBoxView;
        private System.Windows.Forms.Panel panelSet;
        private System.Windows.Forms.TabControl tabCtrlNoDip;
        private System.Windows.Forms.TabPage tabPageBasic;
        private System.Windows.Forms.TabPage tabPageDTMF;
        private System.Windows.Forms.TabPage tabPageTime;
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.ProgressBar progressBarWait;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.ComboBox cmbATE;
        private System.Windows.Forms.Label lblATE;
        private System.Windows.Forms.ComboBox cmbATP_ATT;
        private System.Windows.Forms.Label lblATP_ATT;
        private System.Windows.Forms.NumericUpDown numBoxATS2;
        private System.Windows.Forms.Label lblATS2;
        private System.Windows.Forms.NumericUpDown numBoxATS3;
        private System.Windows.Forms.Label lblATS3;
        private System.Windows.Forms.NumericUpDown numBoxATS4;
        private System.Windows.Forms.Label lblATS4;
        private System.Windows.Forms.NumericUpDown numBoxATS5;
        private System.Windows.Forms.Label lblATS5;
        private System.Windows.Forms.NumericUpDown numBoxATS9;
        private System.Windows.Forms.Label lblATS9;
        private System.Windows.Forms.NumericUpDown numBoxATS10;
        private System.Windows.Forms.Label lblATS10;
        private System.Windows.Forms.NumericUpDown numBoxATS12;
        private System.Windows.Forms.Label lblATS12;
        private System.Windows.Forms.NumericUpDown numBoxATS25;
        private System.Windows.Forms.Label lblATS25;
        private System.Windows.Forms.NumericUpDown numBoxATS30;
        private System.Windows.Forms.Label lblATS30;
        private System.Windows.Forms.ComboBox cmbATS38_ex;
        private System.Windows.Forms.Label lblATS38_ex;
        private System.Windows.Forms.ComboBox cmbATS39_exS;
        private System.Windows.Forms.Label lblATS39_exS;
        private System.Windows.Forms.ComboBox cmbATS39_exR;
        private System.Windows.Forms.Label lblATS39_exR;
        private System.Windows.Forms.ComboBox cmbATS40_ex;
        private System.Windows.Forms.Label lblATS40_ex;
        private System.Windows.Forms.CheckBox chkBoxATS40_ex32;
        private System.Windows.Forms.CheckBox chkBoxATS40_ex64;
        private System.Windows.Forms.ComboBox cmbATS41_ex;
        private System.Windows.Forms.Label lblATS41_ex;
        private System.Windows.Forms.ComboBox cmbAT_C;
        private System.Windows.Forms.Label lblAT_C;
        private System.Windows.Forms.ComboBox cmbAT_D;
        private System.Windows.Forms.Label lblAT_D;
        private System.Windows.Forms.ComboBox cmbAT_K;
        private System.Windows.Forms.Label lblAT_K;
        private System.Windows.Forms.ComboBox cmbAT_S;
        private System.Windows.Forms.Label lblAT_S;
        private System.Windows.Forms.NumericUpDown numBoxAT_P0;
        private System.Windows.Forms.Label lblAT_P0;
        private System.Windows.Forms.NumericUpDown numBoxAT_P1;
        private System.Windows.Forms.Label lblAT_P1;
        private System.Windows.Forms.NumericUpDown numBoxAT_T0;
        private System.Windows.Forms.Label lblAT_T0;
        private System.Windows.Forms.NumericUpDown numBoxAT_T1;
        private System.Windows.Forms.Label lblAT_T1;
        private System.Windows.Forms.ComboBox cmbAT_CLS;
        private System.Windows.Forms.Label lblAT_CLS;
        private System.Windows.Forms.NumericUpDown numBoxAT_SPK0;
        private System.Windows.Forms.Label lblAT_SPK0;
        private System.Windows.Forms.NumericUpDown numBoxAT_SPK1;
        private System.Windows.Forms.Label lblAT_SPK1;
        private System.Windows.Forms.NumericUpDown numBoxAT_TC0;
        private System.Windows.Forms.Label lblAT_TC0;
        private System.Windows.Forms.NumericUpDown numBoxAT_TC1;
        private System.Windows.Forms.Label lblAT_TC1;
        private System.Windows.Forms.NumericUpDown numBoxAT_TG0;
        private System.Windows.Forms.Label lblAT_TG0;
        private System.Windows.Forms.NumericUpDown numBoxAT_TG1;
        private System.Windows.Forms.Label lblAT_TG1;
        private System.Windows.Forms.NumericUpDown numBoxAT_TL;
        private System.Windows.Forms.Label lblAT_TL;
    }
}
