using Melmedex.ACT.Interfaces.Graphics;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// The ExtAPI that the Fluent solver hands to extension scripts.
    /// </summary>
    public interface IFluentExtAPI : IExtAPI, IApplicationExtAPI<IFluentApplication>, IGraphicsExtAPI<IGraphics>
    {
    }
}
