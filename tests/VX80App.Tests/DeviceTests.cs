/*
 * Drives the VX80App main form against a Stub serial endpoint, clicking toolbar buttons and
 * reading private fields and controls through App to check the device workflow end to end. Each
 * test starts a fresh Stub and App pair. Device state persists inside one Stub, so a profile
 * stored with &W is what later reads return. Stub.LogPath lists the commands the form sent, one
 * per line in lowercase, and the write test inspects them in order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VX80App.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void ConnectionCheckReadsVersionAndEnablesDeviceControls()
        {
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                app.Click("btnOpnPort");
                // The version comes from the ATI3 banner, which ends in "Version 1.23" as the
                // typed-command test shows; the connection check is expected to keep just the
                // number.
                Assert.Equal("1.23", app.Get<string>("pb_s1230Ver"));
                Assert.Equal(115200, app.Get<int>("pb_nRate"));
                Assert.Contains(">> VX-80の接続確認 完了", app.Monitor);
                Assert.True(app.Run(() => app.Get<ToolStripButton>("btnSet").Enabled && app.Get<ToolStripButton>("btnClosePort").Enabled));
                // A successful check is expected to store the opened port's path in the user
                // registry settings.
                Assert.Equal(stub.PortPath, AppPub.GetStringReg(AppOrg.m_rrtRegRoot_Usr, AppOrg.m_sRegKey_Usr_Set, AppOrg.ST_REGVAL_COMPORT));
            }
        }

        [Fact]
        public void ReadAllSettingsFillsTheFormWithTheDevicesBitFields()
        {
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                app.Click("btnOpnPort");
                // echo on, P, &C0, &S1 and S40 = 64 (&K0) stored as the profile that ATZ loads
                Assert.True(app.Query("ATE1P&C0&S1S40=64S2=44&W", "OK", -1));
                // Clearing the collected message boxes lets the next assertion prove that the read
                // showed none.
                app.Messages.Clear();
                app.Click("btnOpnPortRead");
                Assert.Empty(app.Messages);
                // 44 and the combo indexes come from the stored profile, while the DTMF, F3, sa_nb
                // and cmbVF values are the Stub's own, since this test never wrote them.
                Assert.Equal(44, app.Ctrl<NumericUpDown>("numBoxATS2").Value);
                Assert.Equal("123#", app.Ctrl<TextBox>("txtBoxDTMF0").Text);
                Assert.Equal("", app.Ctrl<TextBox>("txtBoxDTMF1").Text);
                Assert.Equal(1150, app.Ctrl<NumericUpDown>("numBoxF3").Value);
                Assert.Equal(31, app.Ctrl<NumericUpDown>("sa_nb_15_31").Value);
                Assert.Equal(15, app.Ctrl<ComboBox>("cmbVF_15").SelectedIndex);
                // Traced by name order: E1 gives 1 for cmbATE, P gives 1 for cmbATP_ATT, &C0 gives
                // 0, &S1 gives 1 for cmbAT_S, and S40=64 leaves cmbAT_K and cmbATS40_ex at 0 while
                // ticking chkBoxATS40_ex64.
                Assert.Equal(new[] { 1, 1, 0, 1, 1, 0, 0 }, app.Run(() => new[] { "cmbATE", "cmbATP_ATT", "cmbAT_C", "cmbAT_D", "cmbAT_S", "cmbAT_K", "cmbATS40_ex" }
                    .Select(n => app.Ctrl<ComboBox>(n).SelectedIndex).ToArray()));
                Assert.True(app.Ctrl<CheckBox>("chkBoxATS40_ex64").Checked);
                Assert.Equal("Last loaded：本体から", app.Get<ToolStripStatusLabel>("toolStripStatusLblNoLoad").Text);
                // the read turned echo off and back on
                Assert.True(app.Query("ATS14?", "NUMDAM"));
                // pb_sNum holds the number parsed from the last NUMDAM query, here S14 read back
                // after the read ends.
                Assert.Equal("34", app.Get<string>("pb_sNum"));
            }
            // a reply out of range ends the read, and the form keeps its settings
            using (Stub stub = new Stub("ATS2?", "300"))
            using (App app = App.Start(stub.PortPath))
            {
                // 50 differs from both the Stub's usual 43 for S2 and the 300 sent here, so an
                // unchanged 50 afterwards shows that nothing from the failed read reached the
                // form.
                app.Run(() => app.Ctrl<NumericUpDown>("numBoxATS2").Value = 50);
                app.Click("btnOpnPortRead");
                Assert.Equal("VX-80から設定を読み込めませんでした。", app.Messages.Last());
                Assert.Equal(50, app.Ctrl<NumericUpDown>("numBoxATS2").Value);
            }
        }

        [Fact]
        public void StopButtonEndsTheReadAndKeepsTheFormsSettings()
        {
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                app.Run(() => app.Ctrl<NumericUpDown>("numBoxATS2").Value = 50);
                // Stop is pressed only while the wait panel shows the reading caption, so the
                // click lands mid-read. The handler is cleared after the click returns so that no
                // later tick presses Stop again.
                app.OnTick = () =>
                {
                    if (app.Get<Label>("lblWait").Text == "本体から設定読込中..." && app.Get<Panel>("panelWaitBox").Visible)
                        app.Get<Button>("btnStop").PerformClick();
                };
                app.Click("btnOpnPortRead");
                app.OnTick = null;
                Assert.Contains("VX-80からの設定読込を中止しました。", app.Messages);
                Assert.Equal(50, app.Ctrl<NumericUpDown>("numBoxATS2").Value);
                Assert.False(app.Get<Panel>("panelWaitBox").Visible);
            }
        }

        [Fact]
        public void WriteSendsOnlyChangesThenRateAndSaveAndReopensAtTheNewRate()
        {
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                app.Click("btnOpnPort");
                app.Run(() =>
                {
                    app.Ctrl<NumericUpDown>("numBoxATS9").Value = 7;
                    app.Ctrl<TextBox>("txtBoxDTMF5").Text = "9*";
                    app.Ctrl<NumericUpDown>("numBoxF2").Value = 55.5m;
                    app.Ctrl<NumericUpDown>("zz_nb_3_4").Value = 200;
                    app.Ctrl<ComboBox>("cmbATS41_ex").SelectedIndex = 6;
                });
                // Truncating the log leaves only the commands the write sends.
                File.WriteAllText(stub.LogPath, "");
                app.Messages.Clear();
                app.Click("btnSet");
                Assert.Contains("VX-80への書込は正常に終了しました。", app.Messages);
                string[] sent = File.ReadAllLines(stub.LogPath);
                // Assignment lines are the setting writes; at!w= lines are left out because the
                // reopened port's rate checks that change instead.
                string[] writes = sent.Where(l => l.Contains("=") && !l.StartsWith("at!w=")).ToArray();
                // Only the five edited items are sent, in this order, and the save rides on the
                // last one as &w instead of going out alone.
                Assert.Equal(new[] { "ats9=7", "at&z5=9*", "at!f2=32879", "at!z4=200", "ats41=96&w" }, writes);
                // Walking back from the end past the reconnect's at and ati3 lines must land on
                // the save line, so nothing else was sent after saving.
                Assert.Equal("ats41=96&w", Enumerable.Reverse(sent).SkipWhile(l => l == "at" || l == "ati3").First());
                // reopened at 57,600 bps and checked again
                Assert.Equal(57600, app.Get<int>("pb_nRate"));
                Assert.Equal(57600, app.Get<SerialPort>("serialPort1").BaudRate);
                // These queries go out at 57,600 bps; reading 200 for !Z4 after ATZ shows the
                // written value was kept.
                Assert.True(app.Query("ATZ!W=3", "OK", -1));
                Assert.True(app.Query("AT!Z4?", "NUMDAM"));
                Assert.Equal("200", app.Get<string>("pb_sNum"));
            }
        }

        [Fact]
        public void TypedCommandRepliesInTheMonitorAndClearEmptiesIt()
        {
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                app.Click("btnOpnPort");
                app.Run(() => app.Get<ToolStripTextBox>("txtBoxCmd").Text = "ATS3?");
                app.Click("btnSend");
                // The reply to ATS3? appears as 13, an empty line and OK; the monitor text is
                // passed as the failure message.
                Assert.True(app.WaitFor(() => app.Monitor.Contains("13\n\nOK")), app.Monitor);
                app.Run(() => app.Get<ToolStripTextBox>("txtBoxCmd").Text = "ATI3");
                // Enter in the command box goes through txtBoxCmd_KeyDown and must send the
                // command just as the Send button does.
                app.Run(() => app.Call("txtBoxCmd_KeyDown", null, new KeyEventArgs(Keys.Enter)));
                Assert.True(app.WaitFor(() => app.Monitor.Contains("ELRAVO Tone Processor Version 1.23")), app.Monitor);
                app.Click("btnClear");
                Assert.Equal("", app.Monitor);
            }
        }

        [Fact]
        public void ClosePortClosesItAndDisablesDeviceControls()
        {
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                app.Click("btnOpnPort");
                app.Click("btnClosePort");
                Assert.False(app.Get<SerialPort>("serialPort1").IsOpen);
                Assert.Contains(">> COMポートを閉じました", app.Monitor);
                Assert.False(app.Run(() => app.Get<ToolStripButton>("btnSet").Enabled || app.Get<ToolStripButton>("btnClosePort").Enabled));
            }
        }

        [Fact]
        public void ReceiveMatchingRules()
        {
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                app.Click("btnOpnPort");
                // a wait count asks for exactly that many characters: "43" is not a 1-character number
                Assert.True(app.Query("ATS2?", "NUMDAM", 2));
                // With a count of 1 the two-character "43" never matches, so the query fails once
                // its 300 ms limit runs out.
                Assert.False(app.Query("ATS2?", "NUMDAM", 1, 300, 0));
                // two empty lines in a row are an empty &Z entry
                Assert.True(app.Query("AT&Z1?", "DTMF28DAM", -1));
                Assert.Equal("", app.Get<string>("pb_sDTMF28"));
                // ERROR ends the wait early only when the mask names it
                Stopwatch sw = Stopwatch.StartNew();
                // With a 3000 ms limit and mask 2, ERROR returns within 2500 ms; with mask 1 and a
                // 1500 ms limit the whole limit is waited out.
                Assert.False(app.Query("ATS99?", "NUMDAM", 0, 3000, 2));
                Assert.True(sw.ElapsedMilliseconds < 2500);
                sw.Restart();
                Assert.False(app.Query("ATS99?", "NUMDAM", 0, 1500, 1));
                Assert.True(sw.ElapsedMilliseconds >= 1500);
                // a recorded result is never overwritten by a later reply
                app.Run(() =>
                {
                    // With pb_sWaitString already holding RSV_OVER, the ATS2? reply must be
                    // ignored.
                    app.Set("pb_sNum", "");
                    app.Set("pb_nWaitNum", (short)0);
                    app.Set("pb_sWaitString", "RSV_OVER");
                    app.Call("SendString", "ATS2?");
                });
                // The sleep lets the reply arrive, and DoEvents runs any queued UI work that could
                // record it before the fields are checked.
                System.Threading.Thread.Sleep(300);
                app.Run(() => Application.DoEvents());
                Assert.Equal("RSV_OVER", app.Get<string>("pb_sWaitString"));
                Assert.Equal("", app.Get<string>("pb_sNum"));
            }
        }
    }
}
