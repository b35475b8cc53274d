using System;
using Cx.Interfaces;

namespace Cx
{
    /// <summary>
    /// Example business component: counts each call of Count and raises Counted with the total.
    /// </summary>
    public class Counter : ICxBusinessComponentClass
    {
        private int count;

        public event Action<int> Counted;

        public void Count(object sender, EventArgs e)
        {
            count++;
            Counted?.Invoke(count);
        }
    }
}
