using System;
using System.Windows.Forms;
using Cx.Interfaces;

namespace Cx
{
    /// <summary>
    /// Starts Cx: loads the configuration named by the one argument, wires its components and shows
    /// every visual component on one main form, docked by its Location in the configuration's order.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            CxApp app = new CxApp();
            app.LoadXml(args[0]);
            app.LoadVisualComponents();
            app.LoadBusinessComponents();
            app.WireUpComponents();

            Form form = new Form();
            foreach (ICxVisualComponent vc in app.VisualComponents)
            {
                Control control = (Control)vc.Instance;
                control.Dock = (DockStyle)Enum.Parse(typeof(DockStyle), vc.Location);
                form.Controls.Add(control);
                // Docking starts from the back of the z-order, so each later component goes in front.
                control.BringToFront();
            }
            Application.Run(form);
        }
    }
}
