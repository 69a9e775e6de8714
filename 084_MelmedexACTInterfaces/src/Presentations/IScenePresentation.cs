using Melmedex.ACT.Interfaces.Graphics;

namespace Melmedex.ACT.Interfaces.Presentations
{
    /// <summary>
    /// Describes a 3D Scene
    /// </summary>
    /// <seealso cref="Melmedex.ACT.Interfaces.Presentations.IPresentation" />
    public interface IScenePresentation : IPresentation
    {
        /// <summary>
        /// Gets the graphical scene.
        /// </summary>
        /// <value>
        /// The scene.
        /// </value>
        IGraphicsCollection Scene { get; }
    }
}
