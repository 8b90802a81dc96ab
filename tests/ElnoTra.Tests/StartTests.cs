/*
 * Smoke tests for the main window: it opens as the limited edition with its mailbox tree, and the
 * toolbar Exit button hides it.
 */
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

        [Fact]
        public void ExitClosesTheMainWindow()
        {
            using (ElnoTra window = Gui.OpenMainWindow())
            {
                Gui.Field<System.Windows.Forms.ToolStrip>(window, "mainToolStrip").Items["exitButton"].PerformClick();
                // Visibility is polled with WaitFor rather than checked right after the click.
                Gui.WaitFor(() => !window.Visible);
            }
        }
    }
}
