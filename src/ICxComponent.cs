namespace Cx.Interfaces
{
    /// <summary>
    /// A configured component and the instance created for it.
    /// </summary>
    public interface ICxComponent
    {
        ICxComponentClass Instance { get; }
    }
}
