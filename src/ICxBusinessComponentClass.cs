namespace Cx.Interfaces
{
    /// <summary>
    /// Implemented by the one public class of a business component assembly.
    /// </summary>
    public interface ICxBusinessComponentClass : ICxComponentClass
    {
    }
}
