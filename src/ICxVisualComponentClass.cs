namespace Cx.Interfaces
{
    /// <summary>
    /// Implemented by the one public class of a visual component assembly.
    /// </summary>
    public interface ICxVisualComponentClass : ICxComponentClass
    {
    }
}
