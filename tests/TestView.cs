using System.Windows.Forms;
using Cx.Interfaces;

namespace Cx
{
    /// <summary>
    /// The test assembly's one visual component: its button field produces Click, and the
    /// non-public ShowCount consumes TestCounter.Counted.
    /// </summary>
    public class TestView : UserControl, ICxVisualComponentClass
    {
        public Button button = new Button();
        public int Shown;

        private void ShowCount(int count)
        {
            Shown = count;
        }
    }
}
