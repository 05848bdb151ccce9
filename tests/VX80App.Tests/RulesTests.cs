/*
 * Checks two rules of the settings form. The save-file loader accepts only data whose types come
 * from the application's own assembly. The packed setting fields survive a trip from a SettingObj
 * into the form controls and back. Each test starts an App and reaches private Form1 members by
 * name, so renaming GetFormSet, SetFormSet, DeSerilizeFromFile or a named control breaks these
 * tests even when behaviour is unchanged.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace VX80App.Tests
{
    public class RulesTests
    {
        [Fact]
        public void SaveFileBinderRefusesTypesFromOutsideTheAssembly()
        {
            // The file is written with a plain BinaryFormatter, so it holds only framework types
            // (an ArrayList and a string), which the loader's binder must reject.
            string path = Path.Combine(Path.GetTempPath(), "vx80-foreign.vxa");
            using (FileStream fs = File.Create(path))
                new BinaryFormatter().Serialize(fs, new ArrayList { "VX80App" });
            using (App app = App.Start())
            {
                // False means the foreign file was refused; loading the bundled default set on the
                // next line shows that the loader itself still works.
                Assert.False((bool)app.Call("DeSerilizeFromFile", path, false));
                Assert.True((bool)app.Call("DeSerilizeFromFile", Path.Combine(Stub.Repo, "src", "data", "DefSet.vxa"), true));
            }
        }

        [Fact]
        public void FormRoundTripsThePackedFields()
        {
            using (App app = App.Start())
            {
                // Because the object starts freshly initialised, every field the test does not set
                // keeps its default, and the final comparison depends only on the values written
                // below.
                SettingObj so = AppOrg.NewInitSetObj();
                Assert.True(app.Run(() =>
                {
                    object[] args = { so };
                    // GetFormSet receives the SettingObj through the args array, so the object is
                    // read back out of args after Invoke rather than taken from the local
                    // variable.
                    bool ok = (bool)typeof(Form1).GetMethod("GetFormSet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(app.Form, args);
                    so = (SettingObj)args[0];
                    return ok;
                }));
                so.ATS38 = 16;                       // index 12
                // 0x5A splits into a high nibble of 5 and a low nibble of 0xA, which is 10.
                so.ATS39 = 0x5A;                     // send 5, receive 10
                so.ATS40 = 64 + 21;                  // +64 and index 11
                so.ATS41 = 0x50;                     // index 5
                so.F_ARY[0] = 0x8000 + 111;          // 55.5
                so.F_ARY[1] = 2000;
                Assert.True((bool)app.Call("SetFormSet", so));
                Assert.Equal(12, app.Ctrl<ComboBox>("cmbATS38_ex").SelectedIndex);
                Assert.Equal(5, app.Ctrl<ComboBox>("cmbATS39_exS").SelectedIndex);
                Assert.Equal(10, app.Ctrl<ComboBox>("cmbATS39_exR").SelectedIndex);
                Assert.Equal(11, app.Ctrl<ComboBox>("cmbATS40_ex").SelectedIndex);
                Assert.True(app.Ctrl<CheckBox>("chkBoxATS40_ex64").Checked);
                Assert.False(app.Ctrl<CheckBox>("chkBoxATS40_ex32").Checked);
                Assert.Equal(5, app.Ctrl<ComboBox>("cmbATS41_ex").SelectedIndex);
                Assert.Equal(55.5m, app.Ctrl<NumericUpDown>("numBoxF0").Value);
                SettingObj back = AppOrg.NewInitSetObj();
                app.Run(() =>
                {
                    object[] args = { back };
                    typeof(Form1).GetMethod("GetFormSet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(app.Form, args);
                    back = (SettingObj)args[0];
                });
                // AT_K is never set by the test, so its expected 3 comes from the form; every
                // packed value must come back exactly as it was written.
                Assert.Equal(new[] { 16, 0x5A, 85, 0x50, 0x8000 + 111, 2000, 3 },
                    new int[] { back.ATS38, back.ATS39, back.ATS40, back.ATS41, back.F_ARY[0], back.F_ARY[1], back.AT_K });
            }
        }
    }
}
