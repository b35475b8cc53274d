namespace Cx.Interfaces
{
    /// <summary>
    /// A configured visual component; Location names the DockStyle it takes on the main form.
    /// </summary>
    public interface ICxVisualComponent : ICxComponent
    {
        string Location { get; }
    }
}
