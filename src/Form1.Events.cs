/*
 * Handles the main form's events: serial input, port and file commands, field checks, printing and
 * export. The port's receive handler runs off the UI thread. It tests each incoming line against
 * pb_sWaitString and the capture flags, and reports the outcome by overwriting pb_sWaitString with
 * an AppOrg result code; timer1 and the error handler also write codes there. Received text
 * reaches richTextBox1 only through BeginInvoke. Printing and preview both draw through
 * pd_PrintPage, which keeps its page position in pb_curPageNum and pb_nextPos; each menu handler
 * resets these before a job starts. Several command handlers refuse to run while pb_bExec is set.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;
using VX80App.Properties;
#pragma warning disable CS0169
#pragma warning disable CS0414

namespace VX80App
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The port raises this on a worker thread. It reads every complete line it can and tests
        /// each one against the wait state (pb_sWaitString, pb_bWait1230Ver, pb_bWaitDTMF28,
        /// pb_nWaitNum, pb_nOverResults). When a line settles the wait, it stores an AppOrg code in
        /// pb_sWaitString. It then passes the collected text to the UI thread.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string res = "";
            string sLog = "";
            // Hiding is decided once per call from the two flags; only the exception path below
            // can undo it.
            bool isHidden = pb_bHidden | pb_bHiddenEx;
            
            try
            {
                // The loop runs while bytes are buffered. With the short sleep at its end, it also
                // picks up data that arrives within about 20 ms, so a burst of lines is handled in
                // one call.
                while (serialPort1.BytesToRead > 0)
                {
                    // These flags tell the handler to drop everything still buffered. After the
                    // version line is found, pb_bVerReceived causes the lines that follow to be
                    // thrown away unread.
                    if (pb_bDelInBuf || pb_bVerReceived)
                    {
                        serialPort1.DiscardInBuffer();
                        return;
                    }
                    // ReadLine returns the text before the port's NewLine sequence, so a blank
                    // device line arrives here as an empty string.
                    res = serialPort1.ReadLine();
                    // Each line is added to the log before any matching, whatever the wait state.
                    sLog += res + "\n";
                    // Lines are tested only while IsInAppCode(pb_sWaitString, true) returns false;
                    // otherwise they are only logged.
                    if (!IsInAppCode(pb_sWaitString, true))
                    {
                        // Empty lines are skipped unless the DTMF28 capture is active, because
                        // that capture counts blank lines.
                        if (!string.IsNullOrEmpty(res) || pb_bWaitDTMF28)
                        {
                            // resV is a working copy that the capture steps below may replace with
                            // a fixed token; res keeps the raw text for the log.
                            string resV = res;
                            if (pb_bWait1230Ver)
                            {
                                // Example: a line made of the banner followed by " 1.02" leaves
                                // "1.02" in pb_s1230Ver after the Replace and Trim.
                                if (!string.IsNullOrEmpty(resV) && resV.IndexOf("ELRAVO Tone Processor Version") >= 0)
                                {
                                    pb_bWait1230Ver = false;
                                    pb_s1230Ver = resV.Replace("ELRAVO Tone Processor Version", "");
                                    pb_s1230Ver = pb_s1230Ver.Trim();

                                    // The line is reduced to the bare banner, so a wait string
                                    // equal to the banner matches below whatever version followed
                                    // it.
                                    resV = "ELRAVO Tone Processor Version";
                                    pb_bVerReceived = true; // EmptyおよびRef_Setを受信しないようにする
                                }
                            }

                            // This capture takes precedence: while it is active, pb_nWaitNum is
                            // not examined.
                            if (pb_bWaitDTMF28)
                            {
                                bool is28 = false;
                                // pb_nEmptyCnt counts consecutive empty lines and stops at 2; any
                                // non-empty line resets it. Trace: "", "" gives 1 then 2; "", "x",
                                // "" gives 1, 0, 1.
                                if (resV == "")
                                {
                                    if (pb_nEmptyCnt == 0) pb_nEmptyCnt = 1;
                                    else pb_nEmptyCnt = 2;
                                }
                                else pb_nEmptyCnt = 0;
                                // The capture ends on a second consecutive blank line, or on a
                                // non-empty line that ChkDTMFStr(1, resV, 28) accepts.
                                if (resV == "")
                                {
                                    if (pb_nEmptyCnt == 2) is28 = true;
                                }
                                else if (ChkDTMFStr(1, resV, 28)) is28 = true;
                                if (is28)
                                {
                                    pb_bWaitDTMF28 = false;
                                    pb_sDTMF28 = resV;
                                    // The captured text is kept in pb_sDTMF28 ("" for the blank
                                    // case). resV becomes AppOrg.DTMF28_1230_OK_DAMMY, so a wait
                                    // for that token matches at the comparison below.
                                    resV = AppOrg.DTMF28_1230_OK_DAMMY;
                                }
                            }
                            else if (pb_nWaitNum >= 0)
                            {
                                // A pb_nWaitNum below 0 disables this capture. A value of 0
                                // accepts any length; a positive value demands exactly that many
                                // characters after trimming.
                                bool isNum = false;
                                string trimV = resV.Trim();
                                if (!string.IsNullOrEmpty(trimV))
                                {
                                    // Example: with pb_nWaitNum = 4, the line " 1234 " trims to
                                    // "1234" and passes the length test. It is then checked as hex
                                    // when pb_bHexWait is set, otherwise with ChkDTMFStr(0, trimV,
                                    // 0).
                                    if (pb_nWaitNum == 0 || trimV.Length == pb_nWaitNum)
                                    {
                                        if (pb_bHexWait)
                                        {
                                            // ChkHexStr reports failure as -1; any other return
                                            // accepts the text.
                                            if (ChkHexStr(trimV, -1, false, "", "") != -1)
                                                isNum = true;
                                        }
                                        else if (ChkDTMFStr(0, trimV, 0)) isNum = true;
                                    }
                                }
                                if (isNum)
                                {
                                    // Resetting pb_nWaitNum to -1 makes the capture one-shot. The
                                    // trimmed text is kept in pb_sNum, and the line becomes
                                    // AppOrg.NUM_1230_OK_DAMMY for the match below.
                                    pb_nWaitNum = -1;
                                    pb_sNum = trimV;
                                    resV = AppOrg.NUM_1230_OK_DAMMY;
                                }
                            }
                            // Both sides are lowered, so the match ignores letter case.
                            if (resV.ToLower() == pb_sWaitString.ToLower())
                            {
                                // A match is signalled by overwriting the wait string with
                                // AppOrg.APPCD_RECIEVE_MATCH. Bytes still buffered at that moment
                                // are dropped, so they are neither logged nor tested.
                                pb_sWaitString = AppOrg.APPCD_RECIEVE_MATCH;
                                serialPort1.DiscardInBuffer();
                            }
                            else if (pb_nOverResults > 0)
                            {
                                // pb_nOverResults is a bit mask of AppOrg.CD1230_ flags. A line
                                // equal to an RES1230_ value whose bit is set stores
                                // AppOrg.APPCD_RECIEVE_OVER. Example: with the CD1230_BUSY bit
                                // set, a RES1230_BUSY line ends the wait as "over"; with the bit
                                // clear, it is only logged.
                                switch (resV)
                                {
                                    case AppOrg.RES1230_OK:
                                        if ((pb_nOverResults & AppOrg.CD1230_OK) > 0)
                                        {
                                            pb_sWaitString = AppOrg.APPCD_RECIEVE_OVER;
                                        }
                                    break;
                                    case AppOrg.RES1230_ERR:
                                        if ((pb_nOverResults & AppOrg.CD1230_ERR) > 0)
                                        {
                                            pb_sWaitString = AppOrg.APPCD_RECIEVE_OVER;
                                        }
                                    break;
                                    case AppOrg.RES1230_VCON:
                                        if ((pb_nOverResults & AppOrg.CD1230_VCON) > 0)
                                        {
                                            pb_sWaitString = AppOrg.APPCD_RECIEVE_OVER;
                                        }
                                    break;
                                    case AppOrg.RES1230_NO_CARRIER:
                                        if ((pb_nOverResults & AppOrg.CD1230_NO_CARRIER) > 0)
                                        {
                                            pb_sWaitString = AppOrg.APPCD_RECIEVE_OVER;
                                        }
                                    break;
                                    case AppOrg.RES1230_BUSY:
                                        if ((pb_nOverResults & AppOrg.CD1230_BUSY) > 0)
                                        {
                                            pb_sWaitString = AppOrg.APPCD_RECIEVE_OVER;
                                        }
                                    break;
                                    case AppOrg.RES1230_CONN:
                                        if ((pb_nOverResults & AppOrg.CD1230_CONN) > 0)
                                        {
                                            pb_sWaitString = AppOrg.APPCD_RECIEVE_OVER;
                                        }
                                    break;
                                }
                            }
                        }
                    }
                    // Sleeping only when the buffer is empty gives the device a short window to
                    // send more before the loop condition is tested again.
                    if (serialPort1.BytesToRead == 0) Thread.Sleep(20);
                }

            }
            catch(Exception ex)
            {
                // The exception text is appended with the message tag, after the lines already
                // read in this call.
                sLog += APPMSG_BGN_TAG + ex.Message + "\n";
                // An exception ends a pending wait as a receive error, but does not overwrite a
                // code that is already stored.
                if (!IsInAppCode(pb_sWaitString, true))
                    pb_sWaitString = AppOrg.APPCD_RECIEVE_ERR;
                // Errors are shown even when only pb_bHidden was set; pb_bHiddenEx keeps them
                // hidden as well.
                if (!pb_bHiddenEx) isHidden = false;
            }
            // Every line read in this call is logged, in order.
            if (!isHidden)
            {
                // BeginInvoke queues AddRecievedData on the control's UI thread without waiting,
                // because this handler runs off that thread.
                AddRecievedDataDelegate d = new AddRecievedDataDelegate(AddRecievedData);
                this.richTextBox1.BeginInvoke(d, new object[] { sLog });
            }
        }
        /// <summary>
        /// Unlike the data handler, this always writes its error line to the log, whatever the
        /// hidden flags are.
        /// </summary>
        private void serialPort1_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Same guard as the data handler: a pending wait ends with AppOrg.APPCD_RECIEVE_ERR,
            // and an earlier result is kept.
            if (!IsInAppCode(pb_sWaitString, true))
                pb_sWaitString = AppOrg.APPCD_RECIEVE_ERR;
            AddRecievedDataDelegate d = new AddRecievedDataDelegate(AddRecievedData);
            this.richTextBox1.BeginInvoke(d
                , new object[] { APPMSG_BGN_TAG + "SerialPort : Error Received\n" });
        }
        private void btnOpnPort_Click(object sender, EventArgs e)
        {
            // While pb_bExec is set, this and the other guarded handlers only beep and return
            // without acting.
            if (pb_bExec) { Console.Beep(); return; }
            OpenAndConnect(false, true, 0);
        }
        private void btnOpnPortRead_Click(object sender, EventArgs e)
        {
            if (pb_bExec) { Console.Beep(); return; }
            // The two open buttons differ only in the arguments they pass to OpenAndConnect: this
            // one passes true first and the current pb_nRate third.
            OpenAndConnect(true, false, pb_nRate);
        }
        private void btnClosePort_Click(object sender, EventArgs e)
        {
            if (pb_bExec) { Console.Beep(); return; }
            // After closing, both port and device controls are disabled and the form repaints, so
            // the closed state shows at once.
            ComPortClose(true, true);
            ChgPortCtrlsEnabled(false);
            ChgDeviceCtrlsEnabled(false);
            this.Refresh();
        }
        private void btnSend_Click(object sender, EventArgs e)
        {
            SendFormString();
        }
        private void txtBoxCmd_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the command box sends the text the same way the Send button does.
            if (e.KeyCode == Keys.Enter)
                SendFormString();
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Any failure while clearing the monitor is ignored.
            try
            {
                richTextBox1.Clear();
            }
            catch { }
        }
        private void btnSet_Click(object sender, EventArgs e)
        {
            // Writing requires an open port. If the port is closed, the port controls are disabled
            // and the user is told to open it first.
            if (!serialPort1.IsOpen)
            {
                ChgPortCtrlsEnabled(false);
                MessageBox.Show("この操作は先にCOMポートを開いてから行ってください。 ", this.ProductName
                    , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The prompt states that the current device settings are read first and only changed
            // items are written.
            if (MessageBox.Show("VX-80への設定書込を行いますか？\n\n※先に本体の現在設定を確認し、変更箇所があれば書込を行います。 ", this.ProductName
                , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // pb_nInt is cleared before WriteFormSet, so only a value set by that call
                // triggers the reconnect. A positive value is passed as OpenAndConnect's third
                // argument.
                pb_nInt = 0;
                WriteFormSet();
                if (pb_nInt > 0)
                {
                    OpenAndConnect(true, true, pb_nInt);
                }
            }
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // timer1 is one-shot: the tick turns itself off and stores AppOrg.APPCD_WAIT_TIMEOUT.
            // Unlike the serial handlers, it does not consult IsInAppCode first.
            timer1.Enabled = false;
            pb_sWaitString = AppOrg.APPCD_WAIT_TIMEOUT;
        }
        private void showVerWnd(object sender, EventArgs e)
        {
            // When AppPub.ChkFormOpened returns true, no new dialog is created.
            if (AppPub.ChkFormOpened("AboutBoxSytanix1", 1)) return;
            AboutBoxSytanix1 frm = new AboutBoxSytanix1();
            frm.Show(this);
        }
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pb_bExec) { Console.Beep(); return; }
            // If bChanged is set, the user must press OK to discard the unsaved changes before a
            // file is opened.
            if (bChanged)
            {
                if (MessageBox.Show("現在の内容は保存されていません。 \n現在の内容を破棄して他のファイルを開きますか？ ", this.ProductName
                    , MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) return;
            }
            OpenFile();
        }
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pb_bExec) { Console.Beep(); return; }
            // An overwrite prompt appears only when a file is already open, and Cancel aborts. Any
            // exception while building the prompt is swallowed and the save goes ahead. With no
            // open file, SaveFile gets the same empty path that Save As passes.
            if (!string.IsNullOrEmpty(curOpenFile))
            {
                try
                {
                    string fileName = Path.GetFileName(curOpenFile);
                    if (MessageBox.Show(fileName + " を現在の内容で上書きしますか？", this.ProductName
                        , MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK) return;
                }
                catch { }
            }
            SaveFile(curOpenFile);
        }
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pb_bExec) { Console.Beep(); return; }
            SaveFile("");
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        private void allMinToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        private void NumUd_A_Validated(object sender, EventArgs e)
        {
            // Each NumUd_*_Validated handler warns only when the value differs from pb_dcMem. It
            // never changes or clamps the value. Example: a box entered at 2 and left alone stays
            // silent; changed to 3, it warns.
            NumericUpDown nud = (NumericUpDown)sender;
            if (pb_dcMem == nud.Value) return;
            if (nud.Value < 4 || nud.Value > 65535)
            {
                MessageBox.Show("この項目は通常 4 ～ 65535 の間で指定します。 ", this.ProductName
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void NumUd_B_Validated(object sender, EventArgs e)
        {
            NumericUpDown nud = (NumericUpDown)sender;
            if (pb_dcMem == nud.Value) return;
            if (nud.Value < 300 || nud.Value > 3500)
            {
                MessageBox.Show("この項目は通常 300 ～ 3500 の間で指定します。 ", this.ProductName
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void NumUd_C_Validated(object sender, EventArgs e)
        {
            NumericUpDown nud = (NumericUpDown)sender;
            if (pb_dcMem == nud.Value) return;
            // Only the upper bound is tested in this handler.
            if (nud.Value > 15)
            {
                MessageBox.Show("この項目は通常 0 ～ 15 の間で指定します。 ", this.ProductName
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void NumUd_D_Validated(object sender, EventArgs e)
        {
            NumericUpDown nud = (NumericUpDown)sender;
            if (pb_dcMem == nud.Value) return;
            if (nud.Value < 1 || nud.Value > 65535)
            {
                MessageBox.Show("この項目は通常 1 ～ 65535 の間で指定します。 ", this.ProductName
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// pb_dcMem is a single field shared by every numeric box. NumUd_Before must run for a
        /// control before its Validated handler, so the comparison refers to that control's earlier
        /// value.
        /// </summary>
        private void NumUd_Before(object sender, EventArgs e)
        {
            NumericUpDown nud = (NumericUpDown)sender;
            pb_dcMem = nud.Value;
        }
        private void DtmfTxt_Validated(object sender, EventArgs e)
        {
            // An empty box is allowed. Other text must pass ChkDTMFStr(1, text, 28), the same test
            // the receive handler applies to DTMF28 lines; otherwise it is cleared after a
            // warning.
            if (string.IsNullOrEmpty(((TextBox)sender).Text)) return;
            if (!ChkDTMFStr(1, ((TextBox)sender).Text, 28))
            {
                MessageBox.Show("入力値が不正です。 ", this.ProductName
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ((TextBox)sender).Text = "";
            }
        }
        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (pb_bExec) { Console.Beep(); return; }
                // Preview needs settings loaded from the device or from a file, as bLoaded
                // records.
                if (!bLoaded)
                {
                    MessageBox.Show("印刷プレビューを表示できません。 \n先に本体から設定を読み込むか、設定ファイル（.vxa）を開いてください。 ", this.ProductName
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (MessageBox.Show("印刷はA4サイズの用紙を指定してください。 \nすべて印刷すると" + N_MAX_PAGE + "ページになりますのでご注意ください。 \n印刷プレビューを表示しますか？ ", this.ProductName
                    , MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK) return;

                // Both fields are reset before each job because pd_PrintPage advances them as it
                // draws.
                pb_curPageNum = 1;
                pb_nextPos = 0;
                PrintDocument pd = new PrintDocument();
                pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);

                PrintDialog pDialog = new PrintDialog();
                pDialog.Document = pd;
                // The dialog offers pages 1 to N_MAX_PAGE and selects the whole range by default.
                // pd_PrintPage reads the chosen range back through PrinterSettings.
                pDialog.AllowSomePages = true;
                pDialog.PrinterSettings.MinimumPage = 1;
                pDialog.PrinterSettings.MaximumPage = N_MAX_PAGE;
                pDialog.PrinterSettings.FromPage = pDialog.PrinterSettings.MinimumPage;
                pDialog.PrinterSettings.ToPage = pDialog.PrinterSettings.MaximumPage;

                if (pDialog.ShowDialog() != DialogResult.OK) return;

                // The preview renders the document the print dialog configured, so a chosen page
                // range also limits the preview.
                PrintPreviewDialog pdp = new PrintPreviewDialog();
                pdp.ShowIcon = false;
                pdp.Document = pDialog.Document;
                pdp.SetBounds(0, 0, 480, 640);
                pdp.WindowState = FormWindowState.Maximized;
                pdp.ShowDialog();
            }
            catch
            {
                MessageBox.Show("印刷プレビュー中にエラーが発生しました。 ", this.ProductName
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (pb_bExec) { Console.Beep(); return; }
                if (!bLoaded)
                {
                    MessageBox.Show("印刷できません。 \n先に本体から設定を読み込むか、設定ファイル（.vxa）を開いてください。 ", this.ProductName
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (MessageBox.Show("印刷はA4サイズの用紙を指定してください。 \nすべて印刷すると" + N_MAX_PAGE + "ページになりますのでご注意ください。 \n印刷しますか？ ", this.ProductName
                    , MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK) return;

                pb_curPageNum = 1;
                pb_nextPos = 0;
                PrintDocument pd = new PrintDocument();
                pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);

                PrintDialog pDialog = new PrintDialog();
                pDialog.Document = pd;
                pDialog.AllowSomePages = true;
                pDialog.PrinterSettings.MinimumPage = 1;
                pDialog.PrinterSettings.MaximumPage = N_MAX_PAGE;
                pDialog.PrinterSettings.FromPage = pDialog.PrinterSettings.MinimumPage;
                pDialog.PrinterSettings.ToPage = pDialog.PrinterSettings.MaximumPage;

                if (pDialog.ShowDialog() == DialogResult.OK)
                {
                    // Print calls pd_PrintPage once per page until it reports no more pages.
                    pd.Print();
                }
            }
            catch
            {
                MessageBox.Show("印刷中にエラーが発生しました。 ", this.ProductName
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Each call draws one page of GetPrintSetAry rows: up to 100 per page, in two halves of
        /// 50. pb_curPageNum and pb_nextPos carry the position to the next call.
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            Image img = null;
            try
            {
                int showNum = 100; // 1Pの表示件数
                // For a page range, the first call jumps straight to FromPage. Example: FromPage =
                // 3 gives pb_nextPos = 200, so the page starts at row 0201.
                if (pb_curPageNum == 1 && e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages)
                {
                    pb_curPageNum = e.PageSettings.PrinterSettings.FromPage;
                    pb_nextPos = (pb_curPageNum - 1) * showNum;
                }
                Brush brush = Brushes.Black;                    // ブラシ
                Brush brushG = Brushes.Gainsboro;               // グレー
                Brush brushGG = Brushes.WhiteSmoke;             // 薄いグレー
                Pen pen = Pens.LightSlateGray;                  // 印刷に使うペン
                Font fontB = new Font("ＭＳ 明朝", 14, FontStyle.Bold);  // 太字フォント
                Font fontNorm = new Font("ＭＳ 明朝", 9);        // 通常フォント

                StringFormat sf = new StringFormat();
                int x1 = e.MarginBounds.Left + 2;
                int y1 = e.MarginBounds.Top + 2;
                int x2 = e.MarginBounds.Right - 2;
                int lw = x2 - x1;

                int imgW = 0;
                int imgH = 0;
                // A logo file beside the executable is used if present; otherwise the embedded
                // resource is used.
                if (File.Exists(Application.StartupPath + "\\images\\logoPrint.png"))
                {
                    img = Image.FromFile(Application.StartupPath + "\\images\\logoPrint.png");
                }
                if (img == null)
                {
                    img = Resources.logoPrint;
                }
                // The logo takes a fifth of the printable width and keeps its aspect ratio.
                // Example: lw = 600 and a 400×100 image give imgW = 120 and imgH = 30.
                imgW = lw / 5;
                imgH = img.Height * imgW / img.Width;

                int xL1 = 0;
                int xL2 = 0;
                int xL3 = 0;
                int xR1 = 0;
                int xR2 = 0;
                int xR3 = 0;
                /*  図の描画  */
                Rectangle rcImg = new Rectangle(
                    x2 - imgW, y1, imgW, imgH);
                e.Graphics.DrawImage( // ロゴ
                    img,
                    rcImg
                );
                // The title starts 13 units above the logo's bottom edge, or at the logo's top
                // when the logo is shorter than 13.
                if ((imgH - 13) >= 0) y1 += imgH - 13;

                // Page 1's title shows the version the serial handler captured in pb_s1230Ver;
                // later pages show the page number instead.
                if (pb_curPageNum == 1)
                    e.Graphics.DrawString("VX-80 設定シート （本体 Ver：" + pb_s1230Ver + "）", fontB,
                        brush, x1, y1, sf);
                else
                    e.Graphics.DrawString("VX-80 設定シート （page:" + pb_curPageNum + "）", fontB,
                        brush, x1, y1, sf);
                y1 += 22;

                y1 += 2;
                xL1 = x1 + 1;
                xR3 = x2 - 1;
                lw = xR3 - xL1;
                // These offsets are relative to xL1, and the division happens first. Example: lw =
                // 645 gives lw/10 = 64, so xL2 = 256, xR1 = 322 and xR2 = 576.
                xL2 = 4 * (lw / 10);
                xR1 = lw / 2;
                xR2 = 9 * (lw / 10);

                int y1T = y1;
                int dH = 4;
                int pH = 14;
                // The header band is dH + pH + 2 = 20 units high: 4 above the text, 14 for it, and
                // 2 for the double rule below.
                e.Graphics.FillRectangle(brushG, xL1, y1, lw, (dH + pH + 2));
                e.Graphics.DrawLine(pen, xL1, y1, xR3, y1);
                y1 += dH;
                e.Graphics.DrawString("No.", fontNorm,
                    brush, xL1 + 5, y1, sf);
                e.Graphics.DrawString("設定項目", fontNorm,
                    brush, xL1 + 50 + 8, y1, sf);
                e.Graphics.DrawString("設定値", fontNorm,
                    brush, xL1 + xL2 + 8, y1, sf);

                e.Graphics.DrawString("No.", fontNorm,
                    brush, xL1 + xR1 + 5, y1, sf);
                e.Graphics.DrawString("設定項目", fontNorm,
                    brush, xL1 + xR1 + 50 + 8, y1, sf);
                e.Graphics.DrawString("設定値", fontNorm,
                    brush, xL1 + xR2 + 8, y1, sf);

                y1 += pH;
                e.Graphics.DrawLine(pen, xL1, y1, xR3, y1);
                y1 += 2;
                e.Graphics.DrawLine(pen, xL1, y1, xR3, y1);

                string[,] printAry = GetPrintSetAry();
                if (printAry != null)
                {
                    // Length on a two-dimensional array counts every element, so halving it gives
                    // the number of label/value rows.
                    int nMax = printAry.Length / 2;
                    int xf = 0;
                    int x1f = xL2;
                    int yF = y1;
                    int nNoColW = 50;

                    int nP = 0;
                    int nHalfRows = showNum / 2;
                    int i;
                    for (i = 0; i < nMax; i++)
                    {
                        // Rows from pb_curPageNum * 100 onward belong to a later page. The first
                        // such index is saved in pb_nextPos and ends this page. Example: page 2
                        // draws rows 100 to 199 and stops at i = 200.
                        if (i >= (pb_curPageNum * showNum))
                        {
                            pb_nextPos = i;
                            break;
                        }
                        // Earlier rows are skipped. A pb_nextPos of 0 or less means page 1, where
                        // drawing starts at row 0.
                        if (pb_nextPos <= 0 || i >= pb_nextPos)
                        {
                            nP += 1;
                            // The 51st row sends y1 back to the first data line, y1T + 20, just
                            // under the header.
                            if (nP == (nHalfRows + 1)) y1 = y1T + dH + pH + 2;
                            // From the 51st row on a page (nHalfRows + 1, with nHalfRows = 50), the
                            // label and value columns move to the right half, at xR1 and xR2,
                            // starting again at the top of the first row (below the header). The
                            // first 50 rows use the left half.
                            if (nP >= (nHalfRows + 1))
                            {
                                xf = xR1;
                                x1f = xR2;
                            }
                            // Grid lines and shading for both halves are drawn only while the left
                            // half is filled. Right-half rows then add text only, into cells
                            // already ruled.
                            if (xf == 0)
                            {
                                e.Graphics.FillRectangle(brushGG, xL1, y1 + 1, nNoColW, dH + pH);
                                e.Graphics.FillRectangle(brushGG, xL1 + xR1, y1 + 1, nNoColW, dH + pH);
                            }
                            y1 += dH;
                            // Row numbers are global and padded to four digits: index 0 prints as
                            // 0001 on page 1, and index 100 as 0101 on page 2.
                            e.Graphics.DrawString((i + 1).ToString("0000"), fontNorm,
                                brush, xL1 + xf + 5, y1, sf);
                            e.Graphics.DrawString(printAry[i, 0], fontNorm,
                                brush, xL1 + xf + nNoColW + 8, y1, sf);
                            e.Graphics.DrawString(printAry[i, 1], fontNorm,
                                brush, xL1 + x1f + 8, y1, sf);
                            y1 += pH;
                            if (xf == 0)
                            {
                                e.Graphics.DrawLine(pen, xL1, y1, xR3, y1);
                                e.Graphics.DrawLine(pen, xL1, yF, xL1, y1);
                                e.Graphics.DrawLine(pen, xL1 + nNoColW, yF, xL1 + nNoColW, y1);
                                e.Graphics.DrawLine(pen, xL1 + xL2, yF, xL1 + xL2, y1);
                                e.Graphics.DrawLine(pen, xL1 + xR1, yF, xL1 + xR1, y1);
                                e.Graphics.DrawLine(pen, xL1 + xR1 + nNoColW, yF, xL1 + xR1 + nNoColW, y1);
                                e.Graphics.DrawLine(pen, xL1 + xR2, yF, xL1 + xR2, y1);
                                e.Graphics.DrawLine(pen, xR3, yF, xR3, y1);
                            }
                            // yF holds the top of the next row, so each row's vertical rules span
                            // exactly its height.
                            yF = y1;
                        }
                    }
                    // Another page follows only when the loop stopped early, N_MAX_PAGE has not
                    // been reached, and a selected range does not end at this page.
                    if ((i < nMax) && (pb_curPageNum < N_MAX_PAGE))
                    {
                        if ((e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages) && (e.PageSettings.PrinterSettings.ToPage <= pb_curPageNum))
                        {
                            e.HasMorePages = false;
                        }
                        else
                        {
                            e.HasMorePages = true;
                        }
                    }
                    else
                    {
                        e.HasMorePages = false;
                    }
                }
                else
                {
                    e.HasMorePages = false;
                }
                // The counter advances after every page, including the last. Once HasMorePages is
                // false, the finally block resets both fields so the next job starts at page 1.
                pb_curPageNum++;

                fontB.Dispose();
                fontNorm.Dispose();
                sf.Dispose();
            }
            catch (Exception ex)
            {
                // A drawing error shows its message and ends the job.
                e.HasMorePages = false;
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The logo is released here, so a failed page does not keep its file open.
                if (img != null) img.Dispose();
                if (!e.HasMorePages)
                {
                    pb_curPageNum = 1;
                    pb_nextPos = 0;
                }
            }

        }
        private void outTxtSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (pb_bExec) { Console.Beep(); return; }
                if (!bLoaded)
                {
                    MessageBox.Show("CSV出力できません。 \n先に本体から設定を読み込むか、設定ファイル（.vxa）を開いてください。 ", this.ProductName
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                SaveFileDialog sfd = new SaveFileDialog();

                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                sfd.Filter = "CSV ファイル (*.csv)|*.csv";

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    string fileName = sfd.FileName;
                    if (fileName.Length > 0)
                    {
                        int i;
                        // The CSV holds the same rows as the printed sheet: a header line, then
                        // one line per row with a four-digit number, label and value.
                        string lines = "No.,設定項目,設定値\n";
                        string[,] printAry = GetPrintSetAry();
                        if (printAry != null)
                        {
                            int nMax = printAry.Length / 2;
                            for (i = 0; i < nMax; i++)
                                lines += (i + 1).ToString("0000") + "," + printAry[i, 0] + "," + printAry[i, 1] + "\n";

                            // The file is written in Shift_JIS, and an existing file is replaced
                            // (append is false).
                            using (StreamWriter sw = new StreamWriter(
                                fileName, false, Encoding.GetEncoding("Shift_JIS")))
                            {
                                sw.Write(lines);
                                sw.Close();
                            }

                            MessageBox.Show("CSV出力しました。 ", this.ProductName
                            , MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // If GetPrintSetAry returns null, nothing is written and an error is
                            // shown.
                            MessageBox.Show("出力データがありません。 ", this.ProductName
                            , MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void monitorCopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing true keeps the copied text on the clipboard after the program exits.
                Clipboard.SetDataObject(this.richTextBox1.Text, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void monitorOutputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                sfd.Filter = "テキスト ファイル (*.txt)|*.txt";
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    string fileName = sfd.FileName;
                    if (fileName.Length > 0)
                    {
                        // The monitor text is saved in Shift_JIS, overwriting any existing file.
                        StreamWriter sw = new StreamWriter(
                            fileName, false, Encoding.GetEncoding("Shift_JIS"));
                        sw.Write(this.richTextBox1.Text);
                        sw.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from opening the help file are shown in a message box instead of being
                // thrown.
                Help.ShowHelp(this, "HelpVX80App.chm");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void indexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Help.ShowHelpIndex(this, "HelpVX80App.chm");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void manu1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start receives the address string; any failure to start it is reported
                // in a message box.
                Process.Start(URL_WEB_MANUAL1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void manu2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(URL_WEB_MANUAL2);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void appPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(URL_WEB_APP_PAGE);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void monitorMaxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each monitor menu item passes a different level to SetLogAreaSize: 2 for this item,
            // 1 for the normal item and 0 for the min item.
            SetLogAreaSize(2);
        }

        private void monitorNmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetLogAreaSize(1);
        }

        private void monitorMinToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetLogAreaSize(0);
        }
    }
}
