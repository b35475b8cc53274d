using System;
using Cx.Interfaces;

namespace Cx
{
    /// <summary>
    /// The test assembly's one business component: the non-public Count raises Counted with the total.
    /// </summary>
    public class TestCounter : ICxBusinessComponentClass
    {
        public event Action<int> Counted;

        private int total;

        private void Count(object sender, EventArgs e)
        {
            total++;
            Counted(total);
        }
    }
}
