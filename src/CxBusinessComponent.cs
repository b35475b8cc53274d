/*
 * A component record for business-logic classes, with no extra data.
 */
using Cx.Interfaces;

namespace Cx {
    public class CxBusinessComponent : CxComponent, ICxBusinessComponent {
    }
}
