/*
 * Drives menu and toolbar actions against a Stub serial device. It reads what was sent from the
 * stub's log file and what came back from the form's private fields. Every test except the DIP
 * copy opens the port first, because those actions talk to the device. Messages collects the texts
 * the form shows, so error paths are checked by their message text.
 */
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Xunit;

namespace VX80App.Tests
{
    public class UnstartedTests
    {
        [Fact]
        public void SerialRateChangeSetsS41AndReopensAtTheNewRate()
        {
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                app.Click("btnOpnPort");
                // Index 5 is expected to produce S41=80 and 38400 baud, and both are checked
                // below.
                app.RateIndex = 5;
                app.Click("chgSerRateToolStripMenuItem");
                Assert.Contains("ats41=80&w", File.ReadAllLines(stub.LogPath));
                Assert.Equal(38400, app.Get<SerialPort>("serialPort1").BaudRate);
                // Resetting the device and then querying S41 shows that the value was stored with
                // &w, not only set for the session.
                Assert.True(app.Query("ATZ", "OK", -1));
                Assert.True(app.Query("ATS41?", "NUMDAM"));
                Assert.Equal("80", app.Get<string>("pb_sNum"));
                // no rate chosen
                app.RateIndex = -1;
                app.Click("chgSerRateToolStripMenuItem");
                Assert.Contains("通信速度を選択してください。", app.Messages);
            }
        }

        [Fact]
        public void InitialisationRestoresAndStoresTheFactorySettings()
        {
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                app.Click("btnOpnPort");
                Assert.True(app.Query("AT&Z7=1", "OK", -1));
                Assert.True(app.Query("ATS2=50&W", "OK", -1));
                // Clearing first makes Messages[1] the second message shown by the initialisation
                // itself.
                app.Messages.Clear();
                app.Click("initVX80ToolStripMenuItem");
                Assert.Equal("VX-80本体を初期化しました。 ", app.Messages[1]);
                // S2 was stored as 50 above, so reading 43 after a reset shows that the factory
                // value was written back.
                Assert.True(app.Query("ATZ", "OK", -1));
                Assert.True(app.Query("ATS2?", "NUMDAM"));
                Assert.Equal("43", app.Get<string>("pb_sNum"));
                Assert.True(app.Query("AT&Z7?", "DTMF28DAM", -1));
                Assert.Equal("", app.Get<string>("pb_sDTMF28"));
            }
        }

        [Fact]
        public void ToneOutputAndLastTone()
        {
            using (Stub stub = new Stub())
            using (App app = App.Start(stub.PortPath))
            {
                app.Click("btnOpnPort");
                app.Run(() =>
                {
                    app.Get<ToolStripComboBox>("cmbVTS").SelectedIndex = 1;
                    app.Get<ToolStripTextBox>("txtBoxVTS").Text = "12#a";
                });
                app.Click("btnVTS");
                // The command reaches the device in lower case.
                Assert.Contains("at#vts12=12#a", File.ReadAllLines(stub.LogPath));
                app.Run(() => app.Get<ToolStripTextBox>("txtBoxVTS").Text = "");
                app.Click("btnLastVTS");
                // Recalling the last tone fills the box in upper case, unlike the text that was
                // sent.
                Assert.Equal("12#A", app.Run(() => app.Get<ToolStripTextBox>("txtBoxVTS").Text));
                // an empty tone string
                app.Run(() => app.Get<ToolStripTextBox>("txtBoxVTS").Text = " ");
                app.Click("btnVTS");
                Assert.Contains("音の指定がありません。", app.Messages);
            }
        }

        [Fact]
        public void DipCopyToOneSetAndToAll()
        {
            using (App app = App.Start())
            {
                app.Run(() =>
                {
                    app.Ctrl<NumericUpDown>("sa_nb_2_0").Value = 99;
                    app.Ctrl<ComboBox>("cmbVF_2").SelectedIndex = 7;
                    app.Ctrl<ComboBox>("st_cmb_2_31").SelectedIndex = 1;
                    app.Get<ToolStripComboBox>("cmbDipFrom").SelectedIndex = 2;
                    app.Get<ToolStripComboBox>("cmbDipTo").SelectedIndex = 5;
                });
                // Clearing the flag first makes the later check show that the copy itself marked
                // the form as changed.
                app.Set("bChanged", false);
                app.Click("btnDipCopy");
                Assert.Equal(99, app.Ctrl<NumericUpDown>("sa_nb_5_0").Value);
                Assert.Equal(7, app.Ctrl<ComboBox>("cmbVF_5").SelectedIndex);
                Assert.Equal(1, app.Ctrl<ComboBox>("st_cmb_5_31").SelectedIndex);
                // Sets 4 and 6 stay at 0, so only the target set was written.
                Assert.Equal(0, app.Ctrl<NumericUpDown>("sa_nb_4_0").Value);
                Assert.Equal(0, app.Ctrl<NumericUpDown>("sa_nb_6_0").Value);
                Assert.True(app.Get<bool>("bChanged"));
                // Index 16 is past the last set number and copies to all sixteen sets, as the loop
                // checks.
                app.Run(() => app.Get<ToolStripComboBox>("cmbDipTo").SelectedIndex = 16);
                app.Click("btnDipCopy");
                for (int n = 0; n < 16; n++)
                {
                    Assert.Equal(99, app.Ctrl<NumericUpDown>("sa_nb_" + n + "_0").Value);
                    Assert.Equal(7, app.Ctrl<ComboBox>("cmbVF_" + n).SelectedIndex);
                }
            }
        }
    }
}
