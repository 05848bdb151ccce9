/*
 * Checks the form's file, monitor, print-free UI and helper functions, mostly without a device.
 * SaveFile builds save files from the shipped DefSet.vxa, deserialized with BinaryFormatter and
 * rewritten with new header fields, so each open test controls exactly which check a file fails.
 * Tests drive menu items through App: file dialogs are answered with App.FileAnswer, message boxes
 * take answers from the App.Answers queue, and the texts shown appear in App.Messages. The static
 * AppPub and AppOrg helpers are called directly for the registry, update-check, wave and
 * encryption tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace VX80App.Tests
{
    public class FilesTests
    {
        /// <summary>
        /// All temp files share one vx80files folder, created if missing. The file itself is not
        /// created, so callers write or delete it themselves.
        /// </summary>
        static string Temp(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "vx80files");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>A copy of the shipped defaults file with its header fields changed.</summary>
        static string SaveFile(string name, string appName, string appVer, string devVer, Action<AppSaveObj> change = null)
        {
            // Deserializing the shipped defaults gives a complete AppSaveObj, so only the header
            // fields and the optional change differ from it.
            AppSaveObj o;
            using (FileStream fs = File.OpenRead(Path.Combine(Stub.Repo, "src", "data", "DefSet.vxa")))
                o = (AppSaveObj)new BinaryFormatter().Deserialize(fs);
            o.sv_sAppName = appName;
            o.sv_sAppVer = appVer;
            o.sv_sTK1230Ver = devVer;
            change?.Invoke(o);
            string path = Temp(name);
            using (FileStream fs = File.Create(path))
                new BinaryFormatter().Serialize(fs, o);
            return path;
        }

        [Fact]
        public void OpenLoadsAFileAndRefusesOthersInOrder()
        {
            // 77 differs from the form's starting 50 for S12, so that field shows whether the good
            // file was loaded.
            string good = SaveFile("good.vxa", "VX80App", "1.1.0.0", "1.22", o => o.sv_setObj.ATS12 = 77);
            using (App app = App.Start())
            {
                // The form is told the device reports 1.23, so a file made for 1.22 triggers the
                // version question.
                app.Set("pb_s1230Ver", "1.23");
                // another program's file, a newer version's file: refused, the form keeps its values
                foreach (string f in new[] { SaveFile("other.vxa", "OtherApp", "9.9.0.0", "1.22"), SaveFile("newer.vxa", "VX80App", "1.10.0.0", "1.22") })
                {
                    app.FileAnswer = f;
                    app.Click("openToolStripMenuItem");
                }
                Assert.Equal(new[] { "このアプリケーション用の保存ファイルではありません。 ", "新しいバージョンのアプリケーションで作成された保存ファイルは開けません。 " }, app.Messages);
                Assert.Equal(50, app.Ctrl<NumericUpDown>("numBoxATS12").Value);
                // another device version asks; No keeps the form, Yes loads it (a file no one may write to)
                app.FileAnswer = good;
                // chattr +i makes the file immutable, so loading must only read it. The finally
                // block removes the flag so the file can be rewritten or deleted later.
                Process.Start("chattr", "+i " + good).WaitForExit();
                try
                {
                    // The queued No answers the version question for the first open; the second
                    // open has nothing queued and is expected to load.
                    app.Answers.Enqueue(DialogResult.No);
                    app.Click("openToolStripMenuItem");
                    Assert.StartsWith("この保存ファイルは、現在接続されている VX-80 とは異なるバージョン", app.Messages.Last());
                    Assert.Equal(50, app.Ctrl<NumericUpDown>("numBoxATS12").Value);
                    app.Click("openToolStripMenuItem");
                    Assert.Equal(77, app.Ctrl<NumericUpDown>("numBoxATS12").Value);
                }
                finally { Process.Start("chattr", "-i " + good).WaitForExit(); }
                // A successful open records the path as the current file, which Save later
                // overwrites.
                Assert.Equal(good, app.Get<string>("curOpenFile"));
                Assert.Equal("Last loaded：ファイルから", app.Get<ToolStripStatusLabel>("toolStripStatusLblNoLoad").Text);
            }
        }

        [Fact]
        public void SaveAsThenSaveOverwritesAfterAskingAndClearsTheChangedFlag()
        {
            string path = Temp("saved.vxa");
            // Deleting first makes Save As create the file anew on each run.
            File.Delete(path);
            using (App app = App.Start())
            {
                app.Run(() => app.Ctrl<TextBox>("txtBoxDTMF9").Text = "555");
                Assert.True(app.Get<bool>("bChanged"));
                app.FileAnswer = path;
                app.Click("saveAsToolStripMenuItem");
                Assert.False(app.Get<bool>("bChanged"));
                Assert.Equal(path, app.Get<string>("curOpenFile"));
                app.Run(() => app.Ctrl<NumericUpDown>("numBoxATS10").Value = 20);
                // Cancel on the overwrite question leaves bChanged set. The next Save, with
                // nothing queued, overwrites the file and clears the flag, and its question names
                // only the file, not the folder.
                app.Answers.Enqueue(DialogResult.Cancel);
                app.Click("saveToolStripMenuItem");
                Assert.True(app.Get<bool>("bChanged"));
                app.Click("saveToolStripMenuItem");
                Assert.Equal("saved.vxa を現在の内容で上書きしますか？", app.Messages.Last());
                Assert.False(app.Get<bool>("bChanged"));
            }
            // A fresh App reopens the file to show that both edits were written, the one from Save
            // As and the one from Save.
            using (App app = App.Start())
            {
                app.FileAnswer = path;
                app.Click("openToolStripMenuItem");
                Assert.Equal("555", app.Ctrl<TextBox>("txtBoxDTMF9").Text);
                Assert.Equal(20, app.Ctrl<NumericUpDown>("numBoxATS10").Value);
                // nothing loaded: saving is refused
                app.Set("bLoaded", false);
                app.Set("curOpenFile", "");
                app.Click("saveAsToolStripMenuItem");
                Assert.StartsWith("設定をファイルに保存できません。", app.Messages.Last());
            }
        }

        [Fact]
        public void CsvExportWritesEveryRowInShiftJis()
        {
            string path = Temp("set.csv");
            File.Delete(path);
            using (App app = App.Start())
            {
                app.FileAnswer = path;
                app.Click("outTxtSetToolStripMenuItem");
                Assert.Equal("CSV出力しました。 ", app.Messages.Last());
            }
            // The CSV is read as Shift_JIS. Line n starts with row number n in four digits, so
            // 4912 lines are the header plus rows 0001 to 4911.
            string[] lines = File.ReadAllLines(path, Encoding.GetEncoding("Shift_JIS"));
            Assert.Equal(4912, lines.Length);
            Assert.Equal("No.,設定項目,設定値", lines[0]);
            Assert.Equal("0003,ATS2,43", lines[3]);
            Assert.Equal("4911,（DIP 15） AT!Z31,0", lines[4911]);
        }

        [Fact]
        public void MonitorCopySaveAndSizes()
        {
            string path = Temp("monitor.txt");
            File.Delete(path);
            using (App app = App.Start())
            {
                // AddRecievedData appends to the monitor, giving copy and save a known text; the
                // trailing newline must survive both.
                app.Run(() => app.Call("AddRecievedData", ">> 接続テスト\n"));
                app.Click("monitorCopyToolStripMenuItem");
                Assert.Equal(">> 接続テスト\n", app.Run(() => Clipboard.GetText()));
                app.FileAnswer = path;
                app.Click("monitorOutputToolStripMenuItem");
                Assert.Equal(">> 接続テスト\n", File.ReadAllText(path, Encoding.GetEncoding("Shift_JIS")));
                Panel log = app.Get<Panel>("panelLog");
                // Only the order of the three log-panel heights is checked, not their pixel
                // values.
                app.Click("monitorMaxToolStripMenuItem");
                int max = app.Run(() => log.Height);
                app.Click("monitorMinToolStripMenuItem");
                int min = app.Run(() => log.Height);
                app.Click("monitorNmlToolStripMenuItem");
                int nml = app.Run(() => log.Height);
                Assert.True(min < nml && nml < max, min + " " + nml + " " + max);
            }
        }

        [Fact]
        public void InputWarningsOnlyForChangedOutOfRangeValuesAndBadDtmfIsCleared()
        {
            using (App app = App.Start())
            {
                app.Run(() =>
                {
                    NumericUpDown f = app.Ctrl<NumericUpDown>("numBoxF0");
                    // NumUd_Before records the starting 1000, and NumUd_B_Validated compares
                    // against it. So the first validation stays silent, while 100 draws the
                    // 300–3500 warning.
                    app.Call("NumUd_Before", f, EventArgs.Empty);
                    app.Call("NumUd_B_Validated", f, EventArgs.Empty);   // unchanged 1000: silent
                    f.Value = 100;
                    app.Call("NumUd_B_Validated", f, EventArgs.Empty);
                    TextBox t = app.Ctrl<TextBox>("txtBoxDTMF3");
                    // A DTMF text containing E is rejected with a message, and the box is emptied.
                    t.Text = "12E";
                    app.Call("DtmfTxt_Validated", t, EventArgs.Empty);
                });
                Assert.Equal(new[] { "この項目は通常 300 ～ 3500 の間で指定します。 ", "入力値が不正です。 " }, app.Messages);
                Assert.Equal("", app.Ctrl<TextBox>("txtBoxDTMF3").Text);
            }
        }

        [Fact]
        public void ClosingAsksToSaveChangesAndClosesThePort()
        {
            string path = Temp("closing.vxa");
            File.Delete(path);
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                // Opening the port first lets the test check that closing the form closes it too.
                app.Click("btnOpnPort");
                app.Run(() => app.Ctrl<NumericUpDown>("numBoxATS25").Value = 9);
                app.FileAnswer = path;
                // Closing with unsaved edits asks to save. With nothing queued, the form saves to
                // FileAnswer, so the file exists afterwards.
                app.Run(() => app.Form.Close());
                Assert.Equal("現在の内容は保存されていません。 \n保存しますか？ ", app.Messages.Last());
                Assert.True(File.Exists(path));
                Assert.False(app.Get<System.IO.Ports.SerialPort>("serialPort1").IsOpen);
            }
        }

        [Fact]
        public void ClosingWhileAnOperationRunsAsksFirst()
        {
            using (App app = App.Start())
            {
                // pb_bExec set to true makes Close ask first; answering No must cancel the close
                // and leave the form undisposed.
                app.Set("pb_bExec", true);
                app.Answers.Enqueue(DialogResult.No);
                app.Run(() => app.Form.Close());
                Assert.StartsWith("現在実行中の処理があります。", app.Messages.Last());
                Assert.False(app.Run(() => app.Form.IsDisposed), string.Join("|", app.Messages));
            }
        }

        [Fact]
        public void VersionWindowOpensOnce()
        {
            using (App app = App.Start())
            {
                // A second click must reuse the open About window. It is closed at the end so it
                // does not outlive the App.
                app.Click("verToolStripMenuItem");
                app.Click("verToolStripMenuItem");
                Assert.Equal(1, app.Run(() => Application.OpenForms.OfType<AboutBoxSytanix1>().Count()));
                Assert.Contains(Application.OpenForms.OfType<AboutBoxSytanix1>().First().Controls.Cast<Control>(), c => c.Text == "バージョン 1.2.0.0");
                app.Run(() => Application.OpenForms.OfType<AboutBoxSytanix1>().First().Close());
            }
        }

        [Fact]
        public void UpdateCheckAsksWhenTheServerHasANewerVersion()
        {
            string dir = "/fileserver.example/GroupDoc/VX80App セットアップ";
            // The update check reads LatestVer.dat from this folder. The whole tree is removed
            // once the App has closed.
            Directory.CreateDirectory(dir);
            using (App app = App.Start())
            {
                File.WriteAllText(Path.Combine(dir, "LatestVer.dat"), "1.2.0.0");
                Assert.False(app.Run(() => AppOrg.ChkNewVerLocal()));
                Assert.DoesNotContain(app.Messages, m => m.Contains("インストールしますか"));
                File.WriteAllText(Path.Combine(dir, "LatestVer.dat"), "1.10.0.0");
                app.Answers.Enqueue(DialogResult.Cancel);
                Assert.False(app.Run(() => AppOrg.ChkNewVerLocal()));
                Assert.StartsWith("現在のバージョン 1.2.0.0 より新しいバージョン 1.10.0.0 が見つかりました。", app.Messages.Last());
            }
            Directory.Delete("/fileserver.example", true);
        }

        [Fact]
        public void StartRegistersTheFileTypeAndVersion()
        {
            Registry.ClassesRoot.DeleteSubKeyTree(AppOrg.APP_F_EXT, false);
            AppPub.SetStringReg(AppOrg.m_rrtRegRoot_Usr, AppOrg.m_sRegKey_Usr_Set, AppOrg.ST_REGVAL_APPVER, "1.0.0.0");
            AppPub.ChkSetAppVer();
            Assert.Equal("1.2.0.0", AppPub.GetStringReg(AppOrg.m_rrtRegRoot_Usr, AppOrg.m_sRegKey_Usr_Set, AppOrg.ST_REGVAL_APPVER));
            // The extension maps to the VX80App class, whose open command ends with the quoted
            // executable followed by %1, the path of the file being opened.
            Assert.Equal("VX80App", Registry.ClassesRoot.OpenSubKey(AppOrg.APP_F_EXT).GetValue(""));
            Assert.EndsWith("\" %1", (string)Registry.ClassesRoot.OpenSubKey(@"VX80App\shell\open\command").GetValue(""));
        }

        [Fact]
        public void WaveHeaderFileBytesAndEncryption()
        {
            string wav = Temp("a.wav");
            // A minimal PCM wave: a 44-byte header (RIFF size 36 + 8000, 16-byte fmt chunk, format
            // 1, 1 channel, 8000 Hz, 8000 bytes/s, block align 1, 8 bits), then 8000 data bytes.
            using (BinaryWriter w = new BinaryWriter(File.Create(wav)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + 8000); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(8000); w.Write(new byte[8000]);
            }
            short res = 0;
            WaveHeaderObj wh = AppPub.ReadWaveHeader(wav, ref res);
            Assert.Equal(1, res);
            // 8000 data bytes at 8000 bytes per second play for 1000 ms; res set to 1 marks
            // success.
            Assert.Equal(1000, wh.PlayTimeMs);
            Assert.True(AppPub.ChkWaveHeader(wh, 1, 1, 8000, 8));
            // Changing only the second expected value from 1 to 2 makes the check fail.
            Assert.False(AppPub.ChkWaveHeader(wh, 1, 2, 8000, 8));
            File.WriteAllText(Temp("b.wav"), "not a wave file at all");
            AppPub.ReadWaveHeader(Temp("b.wav"), ref res);
            // Plain text is not a wave file, so res becomes -1.
            Assert.Equal(-1, res);
            // ReadFileBin returns the whole file, 44 + 8000 = 8044 bytes. A missing file gives an
            // empty array and res 0.
            Assert.Equal(8044, AppPub.ReadFileBin(wav, ref res).Length);
            Assert.Equal(1, res);
            Assert.Empty(AppPub.ReadFileBin(Temp("none.bin"), ref res));
            Assert.Equal(0, res);
            // Encrypting and decrypting with the same key must round-trip text that mixes ASCII
            // and Japanese.
            string enc = AppPub.EncryptString("VX-80 設定", AppPub.ST_CRYP_KEYPWD_64);
            Assert.NotEqual("VX-80 設定", enc);
            Assert.Equal("VX-80 設定", AppPub.DecryptString(enc, AppPub.ST_CRYP_KEYPWD_64));
            // a new IV each time: the same text never gives the same cipher text
            Assert.NotEqual(enc, AppPub.EncryptString("VX-80 設定", AppPub.ST_CRYP_KEYPWD_64));
        }
    }
}
