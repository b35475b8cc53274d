using System.Windows.Forms;
using Cx.Interfaces;

namespace Cx
{
    /// <summary>
    /// Example visual component: a button that Cx.xml wires to Counter.Count, and a label that
    /// ShowCount fills when Counter raises Counted.
    /// </summary>
    public class CounterView : UserControl, ICxVisualComponentClass
    {
        private Button button;
        private Label label;

        public CounterView()
        {
            button = new Button();
            button.Text = "Count";
            button.Dock = DockStyle.Top;
            label = new Label();
            label.Text = "Count: 0";
            label.Dock = DockStyle.Top;
            Controls.Add(label);
            Controls.Add(button);
        }

        private void ShowCount(int count)
        {
            label.Text = "Count: " + count;
        }
    }
}
