using Xunit;

namespace ElnoTra.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensAsTheLimitedVersion()
        {
            using (ElnoTra window = Gui.OpenMainWindow())
            {
                Assert.Contains("(Limited Version) v", window.Text);
                Assert.NotNull(Gui.Field<System.Windows.Forms.TreeView>(window, "mailBoxTreeView"));
            }
        }
    }
}
