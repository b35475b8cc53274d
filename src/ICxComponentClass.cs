namespace Cx.Interfaces
{
    /// <summary>
    /// Marks an object that CxApp creates from a component assembly.
    /// </summary>
    public interface ICxComponentClass
    {
    }
}
