/*
 * Builds and drives the settings editor of the main form. It creates the &Z text boxes, the !E–!O
 * number boxes and a set of DIP tabs for each of the 16 tab controls, wires their change events to
 * the changed flag, and switches the visible panel from the list box. It also runs the progress
 * panel, whose stop button posts a stop request, and enables control groups by port, device and
 * load state. The tool-menu actions are dispatched here as well. HookChgEvent reaches only
 * controls that already exist, so CreateAppCtrls must run before initForm.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VX80App.Properties;

namespace VX80App
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		// 印刷の全ページ数（GetPrintSetAry の 4911 行を 1 ページ 100 行で）
		private const int N_MAX_PAGE = 50;
		// モニタに出すアプリ側メッセージの先頭
		private const string APPMSG_BGN_TAG = ">> ";
		// 進捗表示の文言
		private const string BAR_CONN_CHKING = "VX-80の接続確認中...";
		private const string BAR_CONN_CHK_FIN = "VX-80の接続確認 完了";
		private const string BAR_SET_READING = "本体から設定読込中...";
		private const string BAR_SET_READ_FIN = "本体から設定読込 完了";
		private const string BAR_CUR_SET_CHKING = "VX-80の現在設定を確認中...";
		private const string BAR_CUR_SET_CHK_FIN = "VX-80の現在設定の確認 完了";
		private const string BAR_SET_WRITING = "VX-80へ設定書込中...";
		private const string BAR_SET_WRITE_FIN = "VX-80へ設定書込 完了";
		// Webページ
		private const string URL_WEB_MANUAL1 = "http://www.example.com/vx80app/manual1.html";
		private const string URL_WEB_MANUAL2 = "http://www.example.com/vx80app/manual2.html";
		private const string URL_WEB_APP_PAGE = "http://www.example.com/vx80app/";
		// 動的に作るコントロールの名前
		private const string NM_TXTBOX_DTMF = "txtBoxDTMF";
		/// <summary>
		/// Each name gets an index appended, such as numBoxF3 for the !F box in row 3 or
		/// tabPageDipSA7 for DIP 7.
		/// </summary>
		private const string NM_NUMBOX_TIME = "numBoxE";
		private const string NM_NUMBOX_FREQ = "numBoxF";
		private const string NM_NUMBOX_TIME_A = "numBoxI";
		private const string NM_NUMBOX_VOL = "numBoxL";
		private const string NM_NUMBOX_TIME_B = "numBoxO";
		private const string NM_TABPAGE_DIP_OTH = "tabPageDipV";
		private const string NM_TABPAGE_DIP_A = "tabPageDipSA";
		private const string NM_TABPAGE_DIP_B = "tabPageDipSB";
		private const string NM_TABPAGE_DIP_E = "tabPageDipSE";
		private const string NM_TABPAGE_DIP_S = "tabPageDipSF";
		private const string NM_TABPAGE_DIP_M = "tabPageDipSS";
		private const string NM_TABPAGE_DIP_R = "tabPageDipST";
		private const string NM_TABPAGE_DIP_ON = "tabPageDipX";
		private const string NM_TABPAGE_DIP_OFF = "tabPageDipY";
		private const string NM_TABPAGE_DIP_OPT = "tabPageDipZ";

		private bool bLoaded;					// フォームに設定を読み込んだか
		private string curOpenFile = "";		// 開いているファイル
		public bool pb_bHidden;					// 受信データをモニタに出さない
		public bool pb_bHiddenEx;
		private decimal pb_dcMem;				// 入力前の値
		private int pb_curPageNum = 1;			// 印刷中のページ
		private int pb_nextPos;					// 次のページの先頭行

		/// <summary>
		/// Mono 用：ポートが開いていて受信データがあれば受信処理を呼ぶ
		/// </summary>
		private void MonoRecvLoop()
		{
			// Polls forever on a background thread. After handling data it loops again without
			// sleeping, so a burst is drained quickly, and it sleeps 5 ms only when the port is
			// closed, empty or has thrown.
			while (true)
			{
				// Any exception is swallowed, for example when the port closes between the two
				// checks, and the loop simply sleeps and retries.
				try
				{
					if (serialPort1.IsOpen && serialPort1.BytesToRead > 0)
					{
						// Null event args are passed, and this runs on the polling thread, not the
						// UI thread. The handler must therefore not read e and must not touch
						// controls directly.
						serialPort1_DataReceived(serialPort1, null);
						continue;
					}
				}
				catch
				{
				}
				Thread.Sleep(5);
			}
		}

		/// <summary>
		/// 設定項目のコントロールを作る（&Z、!E～!O、DIP 0～15）
		/// </summary>
		private void CreateAppCtrls()
		{
			int i, j, n;
			// Lays out 80 rows in four columns of 20. For i = 45, x = 12 + 2*220 = 452 and y = 14
			// + 5*26 = 144, and the text box sits 50 px to the right of its label.
			for (i = 0; i < 80; i++)
			{
				int x = 12 + (i / 20) * 220;
				int y = 14 + (i % 20) * 26;
				AddLabel(tabPageDTMF, "&Z" + i.ToString(), x, y);
				TextBox tb = new TextBox();
				tb.Name = NM_TXTBOX_DTMF + i.ToString();
				tb.SetBounds(x + 50, y, 160, 20);
				tb.Validated += new EventHandler(DtmfTxt_Validated);
				tabPageDTMF.Controls.Add(tb);
			}

			string[] sTimeNm = { NM_NUMBOX_TIME, NM_NUMBOX_FREQ, NM_NUMBOX_TIME_A, NM_NUMBOX_VOL, NM_NUMBOX_TIME_B };
			string[] sTimeCmd = { "!E", "!F", "!I", "!L", "!O" };
			EventHandler[] ehTime = { NumUd_A_Validated, NumUd_B_Validated, NumUd_D_Validated, NumUd_C_Validated, NumUd_D_Validated };
			for (j = 0; j < 5; j++)
			{
				for (i = 0; i < 16; i++)
				{
					// Lays out 16 rows per command with columns 170 px apart. For example, row 2
					// of !L (j = 3) is at x = 12 + 3*170 = 522, y = 66.
					int x = 12 + j * 170;
					int y = 14 + i * 26;
					AddLabel(tabPageTime, sTimeCmd[j] + i.ToString(), x, y);
					NumericUpDown nb = AddNumBox(tabPageTime, sTimeNm[j] + i.ToString(), 65535, x + 40, y);
					nb.Width = 110;
					if (j == 1)
					{
						// !F は 0.5 単位
						nb.Maximum = 16383.5m;
						nb.DecimalPlaces = 1;
						nb.Increment = 0.5m;
					}
					// Enter fires before Validated for the same box, so NumUd_Before runs before
					// any edit of the value is validated.
					nb.Enter += new EventHandler(NumUd_Before);
					nb.Validated += ehTime[j];
				}
			}

			// DIP のページ：名前、見出し、コントロール名の頭、コンボの項目数（0 は数値ボックス）
			string[] sPageNm = { NM_TABPAGE_DIP_A, NM_TABPAGE_DIP_B, NM_TABPAGE_DIP_E, NM_TABPAGE_DIP_S, NM_TABPAGE_DIP_M, NM_TABPAGE_DIP_R, NM_TABPAGE_DIP_ON, NM_TABPAGE_DIP_OFF, NM_TABPAGE_DIP_OPT };
			// These arrays are parallel to sPageNm by page index j. An nCmbItems value of 0
			// selects a 0–255 number box instead of a combo.
			string[] sPageCmd = { "!SA", "!SB", "!SE", "!SF", "!SS", "!ST", "!X", "!Y", "!Z" };
			string[] sCtrlNm = { "sa_nb_", "sb_nb_", "se_cmb_", "sf_cmb_", "ss_cmb_", "st_cmb_", "xx_nb_", "yy_nb_", "zz_nb_" };
			int[] nCmbItems = { 0, 0, 16, 16, 2, 2, 0, 0, 0 };
			string[] sVNm = { "cmbVC_", "cmbVD_", "cmbVF_", "cmbVM_", "cmbVP_", "cmbVQ_", "cmbVR_" };
			for (n = 0; n < 16; n++)
			{
				TabControl tc = getTabCtrl((short)n);
				tc.SuspendLayout();
				// Added first, so !V is always the first tab of each DIP tab control.
				TabPage tpOth = AddTabPage(tc, NM_TABPAGE_DIP_OTH + n.ToString(), "!V");
				for (i = 0; i < sVNm.Length; i++)
				{
					// Substring(4, 1) takes the fifth character of the prefix, so "cmbVF_" gives
					// "F" and the label reads "!VF".
					AddLabel(tpOth, "!V" + sVNm[i].Substring(4, 1), 12, 14 + i * 30);
					// i == 2 is cmbVF_, the only !V combo with 16 items; all the others have two.
					AddCmb(tpOth, sVNm[i] + n.ToString(), (i == 2) ? 16 : 2, 60, 14 + i * 30);
				}
				for (j = 0; j < sPageNm.Length; j++)
				{
					TabPage tp = AddTabPage(tc, sPageNm[j] + n.ToString(), sPageCmd[j]);
					for (i = 0; i < 32; i++)
					{
						// Lays out 32 controls per page in four rows of eight. For i = 13, x = 100
						// + 5*80 = 500 and y = 14 + 1*30 = 44.
						int x = 100 + (i % 8) * 80;
						int y = 14 + (i / 8) * 30;
						// A label is added only at the start of each row, for example "!SA8～15"
						// for i = 8.
						if (i % 8 == 0)
						{
							AddLabel(tp, sPageCmd[j] + i.ToString() + "～" + (i + 7).ToString(), 12, y);
						}
						// For example, control 13 of DIP 3 on the SE page is named se_cmb_3_13.
						string sNm = sCtrlNm[j] + n.ToString() + "_" + i.ToString();
						if (nCmbItems[j] > 0)
						{
							AddCmb(tp, sNm, nCmbItems[j], x, y).Width = 70;
						}
						else
						{
							AddNumBox(tp, sNm, 255, x, y).Width = 70;
						}
					}
				}
				// Matches the SuspendLayout above. Passing false skips an immediate layout pass.
				tc.ResumeLayout(false);
			}
		}
		private Label AddLabel(Control parent, string sText, int x, int y)
		{
			Label lbl = new Label();
			lbl.AutoSize = true;
			// Keeps & in texts such as "&Z5" as a visible character instead of turning it into a
			// mnemonic underline.
			lbl.UseMnemonic = false;
			lbl.Text = sText;
			// Labels sit 3 px below the row's y, while the boxes beside them use y unchanged.
			lbl.Location = new Point(x, y + 3);
			parent.Controls.Add(lbl);
			return lbl;
		}
		private NumericUpDown AddNumBox(Control parent, string sName, int nMax, int x, int y)
		{
			NumericUpDown nb = new NumericUpDown();
			nb.Name = sName;
			nb.Maximum = nMax;
			nb.Location = new Point(x, y);
			parent.Controls.Add(nb);
			return nb;
		}
		private ComboBox AddCmb(Control parent, string sName, int nItems, int x, int y)
		{
			ComboBox cmb = new ComboBox();
			cmb.Name = sName;
			cmb.DropDownStyle = ComboBoxStyle.DropDownList;
			for (int i = 0; i < nItems; i++)
			{
				// Each item's text equals its index, so SelectedIndex is the selected value. Until
				// something is selected, SelectedIndex is -1.
				cmb.Items.Add(i.ToString());
			}
			cmb.Location = new Point(x, y);
			parent.Controls.Add(cmb);
			return cmb;
		}
		private TabPage AddTabPage(TabControl tc, string sName, string sText)
		{
			TabPage tp = new TabPage(sText);
			tp.Name = sName;
			tp.AutoScroll = true;
			tc.Controls.Add(tp);
			return tp;
		}

		/// <summary>
		/// 設定項目の変更で変更フラグを立てる
		/// </summary>
		private void HookChgEvent(Control parent)
		{
			// Recurses into containers such as panels, tab controls and pages. Labels take the
			// recursive branch too, but they have no children, so they add nothing.
			foreach (Control c in parent.Controls)
			{
				// Calling this twice on the same tree adds a second handler to every control. Both
				// handlers only set the flag.
				if (c is NumericUpDown) ((NumericUpDown)c).ValueChanged += new EventHandler(SetCtrl_Changed);
				else if (c is ComboBox) ((ComboBox)c).SelectedIndexChanged += new EventHandler(SetCtrl_Changed);
				else if (c is TextBox) c.TextChanged += new EventHandler(SetCtrl_Changed);
				else if (c is CheckBox) ((CheckBox)c).CheckedChanged += new EventHandler(SetCtrl_Changed);
				else HookChgEvent(c);
			}
		}
		private void SetCtrl_Changed(object sender, EventArgs e)
		{
			// These events also fire when code sets a value, so filling the form programmatically
			// marks it changed unless the flag is cleared afterwards.
			SetDataChgFlg(true);
		}

		private void initForm()
		{
			HookChgEvent(panelNoDip);
			HookChgEvent(panelDip);
			// Setting index 0 raises listBoxView_SelectedIndexChanged, which brings the basic
			// settings panel to the front.
			listBoxView.SelectedIndex = 0;
			cmbVTS.SelectedIndex = 0;
			cmbDipFrom.SelectedIndex = 0;
			cmbDipTo.SelectedIndex = 0;
			SetLogAreaSize(1);
			txtBoxCmd.Focus();
		}

		private void LoadImg()
		{
			this.Icon = Resources.AppIcon;
			openToolStripMenuItem.Image = Resources.open;
			saveToolStripMenuItem.Image = Resources.btnSave;
			btnClosePort.Image = Resources.close;
			btnSend.Image = Resources.Enter;
			btnClear.Image = Resources.clear;
		}

		/// <summary>
		/// コマンドラインで指定された .vxa ファイル（なければ ""）
		/// </summary>
		private string ChkAppFileOpn()
		{
			string[] args = Environment.GetCommandLineArgs();
			// Element 0 is the program itself, so the scan starts at 1. The first argument with
			// the extension wins, compared without regard to case.
			for (int i = 1; i < args.Length; i++)
			{
				if (args[i].EndsWith(AppOrg.APP_F_EXT, StringComparison.OrdinalIgnoreCase))
				{
					return args[i];
				}
			}
			return "";
		}

		/// <summary>
		/// 一覧で選んだ基本設定または DIP n を表示する
		/// </summary>
		private void listBoxView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// <= 0 covers both the basic entry at index 0 and -1, which means nothing is selected.
			if (listBoxView.SelectedIndex <= 0)
			{
				panelNoDip.BringToFront();
			}
			else
			{
				panelDip.BringToFront();
				// Entry k ≥ 1 is DIP k−1. For example, index 2 raises tabCtrlDip1 above the other
				// tab controls stacked in panelDip.
				getTabCtrl((short)(listBoxView.SelectedIndex - 1)).BringToFront();
			}
		}

		private TabControl getTabCtrl(short nDip)
		{
			// The string indexer looks the control up by Name and returns null when no control has
			// that name.
			return (TabControl)panelDip.Controls["tabCtrlDip" + nDip.ToString()];
		}

		/// <summary>
		/// 待機表示（進捗バーと中止ボタン）
		/// </summary>
		private void ChgProgressBarStat(bool bShow, string sMsg, int nPercent, bool bRefresh)
		{
			lblWait.Text = sMsg;
			// Clamps into the bar's 0–100 range, so 130 shows as 100 and -5 as 0; the bar would
			// throw for values outside its range.
			progressBarWait.Value = Math.Max(0, Math.Min(100, nPercent));
			panelWaitBox.Visible = bShow;
			if (bRefresh)
			{
				// Paints the panel immediately, so the message and percentage show even while the
				// UI thread stays busy in a long operation.
				panelWaitBox.Refresh();
			}
		}
		private void btnStop_Click(object sender, EventArgs e)
		{
			// Only records the request; the running operation has to poll pb_StopReq to act on it.
			pb_StopReq = StopReqStat.On;
		}

		// COMポートが開いている
		private void ChgPortCtrlsEnabled(bool bEnabled)
		{
			// The port selector is locked while a port is open and unlocked again when it closes.
			cmbBoxPort.Enabled = !bEnabled;
			btnClosePort.Enabled = bEnabled;
			txtBoxCmd.Enabled = bEnabled;
			btnSend.Enabled = bEnabled;
		}
		// VX-80が応答した
		private void ChgDeviceCtrlsEnabled(bool bEnabled)
		{
			btnSet.Enabled = bEnabled;
			chgSerRateToolStripMenuItem.Enabled = bEnabled;
			initVX80ToolStripMenuItem.Enabled = bEnabled;
			btnVTS.Enabled = bEnabled;
			btnLastVTS.Enabled = bEnabled;
		}
		// フォームに設定が読み込まれた（コピー機能も）
		private void ChgSettingCtrlsEnabled(bool bEnabled)
		{
			panelNoDip.Enabled = bEnabled;
			panelDip.Enabled = bEnabled;
			cmbDipFrom.Enabled = bEnabled;
			cmbDipTo.Enabled = bEnabled;
			btnDipCopy.Enabled = bEnabled;
		}

		private void chgSerRateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// While pb_bExec is set, another operation is running, so the menu just beeps and
			// returns.
			if (pb_bExec) { Console.Beep(); return; }
			// Set to -1 before the dialog, so ChgSerRateVX80 receives -1 if nothing stores a rate
			// in pb_nInt meanwhile.
			pb_nInt = -1;
			FormComSet frmChild = new FormComSet();
			frmChild.ShowDialog(this);
			int nRate = ChgSerRateVX80(pb_nInt);
			// Only a positive rate reopens the port at that rate; zero or a negative value leaves
			// the port as it is.
			if (nRate > 0)
			{
				// VX-80 が新しい速度になったので、その速度で開き直す
				OpenAndConnect(true, true, nRate);
			}
		}
		private void initVX80ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (pb_bExec) { Console.Beep(); return; }
			if (MessageBox.Show("VX-80本体の設定をすべて工場出荷時の設定に戻して保存します。 \nよろしいですか？ ", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;
			if (InitVX80())
			{
				MessageBox.Show("VX-80本体を初期化しました。 ", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show("VX-80本体を初期化できませんでした。 ", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		private void btnVTS_Click(object sender, EventArgs e)
		{
			// true means the second entry, AT#VTS12, is chosen.
			outputVTS(cmbVTS.SelectedIndex == 1, txtBoxVTS.Text);
		}
		private void btnLastVTS_Click(object sender, EventArgs e)
		{
			txtBoxVTS.Text = getLastVTS();
		}
		private void btnDipCopy_Click(object sender, EventArgs e)
		{
			SettingObj so = AppOrg.NewInitSetObj();
			// GetFormSet fills the fresh object from the form by ref. If it fails, nothing is
			// copied and the changed flag is left alone.
			if (!GetFormSet(ref so))
			{
				MessageBox.Show("フォームの設定読込が失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// [コピー先]の「すべて」は 255
			byte nTo = (cmbDipTo.SelectedIndex == 16) ? (byte)255 : (byte)cmbDipTo.SelectedIndex;
			// The source is always a single DIP from 0 to 15, and the changed flag is set only
			// when the copy succeeds.
			if (CopyDip(so, (byte)cmbDipFrom.SelectedIndex, nTo))
			{
				SetDataChgFlg(true);
			}
		}

		/// <summary>
		/// モニタの大きさ 0:最小化 1:通常 2:最大化
		/// </summary>
		private void SetLogAreaSize(int nSize)
		{
			switch (nSize)
			{
				case 0:
					panelLog.Height = toolStripCmd.Height;
					break;
				case 2:
					// The maximised height subtracts the menu, both tool strips, the status strip
					// and 30 px from the client height. Size 0 leaves only the command strip's
					// height, and any other value, including 1, gives 200 px.
					panelLog.Height = ClientSize.Height - menuStrip1.Height - toolStripPort.Height - toolStripTool.Height - statusStrip1.Height - 30;
					break;
				default:
					panelLog.Height = 200;
					break;
			}
		}

		private void SetCurOpenFile(string sPath)
		{
			curOpenFile = sPath;
		}
		private void SetDataChgFlg(bool bChg)
		{
			bChanged = bChg;
		}
		private int GetShiftJisBytes(string s)
		{
			// Returns the encoded length rather than the character count, so "ABC" counts 3 and
			// each full-width kana counts 2.
			return Encoding.GetEncoding("Shift_JIS").GetByteCount(s);
		}
	}
}
