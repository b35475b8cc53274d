/*
 * A visual component record that also holds the Location attribute.
 */
using Cx.Interfaces;

namespace Cx
{
    public class CxVisualComponent : CxComponent, ICxVisualComponent
    {
        public string Location { get; set; }
    }
}
