/*
 * Smoke test: the form starts without a file argument, builds its setting controls and ten DIP
 * tabs, and reports an empty open-file name.
 */
using System.Windows.Forms;
using Xunit;

namespace VX80App.Tests
{
    public class StartTests
    {
        [Fact]
        public void FormLoadsWithItsSettingControlsAndNoFileArgument()
        {
            using (App app = App.Start())
            {
                Assert.NotNull(app.Ctrl<TextBox>("txtBoxDTMF79"));
                Assert.NotNull(app.Ctrl<NumericUpDown>("numBoxO15"));
                Assert.Equal(10, app.Ctrl<TabControl>("tabCtrlDip15").TabCount);
                Assert.Equal("", app.Call("ChkAppFileOpn"));
            }
        }
    }
}
