namespace Cx.Interfaces
{
    /// <summary>
    /// A configured business component.
    /// </summary>
    public interface ICxBusinessComponent : ICxComponent
    {
    }
}
