using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Hosts and shows panels and reports mouse positions.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("All")]
    public interface IContainer
    {
        /// <summary>
        /// Replaces whatever panel is currently shown in this container.
        /// </summary>
        [PublishedAttribute]
        void ShowPanel(IPanel panel);

        [PublishedAttribute]
        void Hide();

        /// <summary>
        /// The container's renderer instance.
        /// </summary>
        [PublishedAttribute]
        IRenderer Renderer
        {
            get;
        }

        /// <summary>
        /// Converts widget local coordinates to global coordinates based on the renderer's context coordinates system.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="xOut">The x out.</param>
        /// <param name="yOut">The y out.</param>
        [PublishedAttribute]
        void LocalToGlobal(int x, int y, out int xOut, out int yOut);

        /// <summary>
        /// Identifies the container.
        /// </summary>
        [PublishedAttribute]
        string Name
        {
            get;
        }

        /// <summary>
        /// Given in the container's local coordinates; pass it through LocalToGlobal for global
        /// ones.
        /// </summary>
        [PublishedAttribute]
        int LastMouseX
        {
            get;
        }

        [PublishedAttribute]
        int LastMouseY
        {
            get;
        }

        /// <summary>
        /// The panel that is currently shown, or the value from before it if none is.
        /// </summary>
        IPanelComponent CurrentPanel
        {
            get;
        }
    }
}
