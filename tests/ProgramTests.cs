/*
 * Runs Cx's real entry point on a configuration with two views, then, from an Idle handler,
 * records the main form's controls and closes the form so that Application.Run returns.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Cx
{
    /// <summary>
    /// Starts Cx.exe's Main on a configuration the test writes and closes its main window once shown.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void MainShowsVisualComponentsDockedInConfigurationOrder()
        {
            string here = typeof(TestView).Assembly.Location;
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<Cx><Components>"
                + "<VisualComponent Name='Side' Assembly='" + here + "' Location='Left' />"
                + "<VisualComponent Name='Main' Assembly='" + here + "' Location='Fill' />"
                + "</Components></Cx>");
            Control[] shown = null;
            EventHandler close = null;
            // The handler removes itself first so it runs once, and closing the only form ends the
            // message loop.
            close = (sender, e) =>
            {
                Application.Idle -= close;
                Form form = Application.OpenForms[0];
                shown = form.Controls.Cast<Control>().ToArray();
                form.Close();
            };
            Application.Idle += close;

            typeof(CxApp).Assembly.EntryPoint.Invoke(null, new object[] { new[] { path } });

            Assert.Equal(2, shown.Length);
            Control side = shown.Single(c => c.Dock == DockStyle.Left);
            Control main = shown.Single(c => c.Dock == DockStyle.Fill);
            Assert.IsType<TestView>(side);
            // Side, added first, docks to the left edge and Main fills what remains, so Main
            // starts where Side ends.
            Assert.Equal(side.Right, main.Left);
        }
    }
}
