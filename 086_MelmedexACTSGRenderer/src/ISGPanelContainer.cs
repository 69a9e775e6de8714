namespace Melmedex.ACT.SGRenderer
{
    /// <summary>
    /// A container that holds a scene window and makes viewports in it for the scene-graph
    /// components of its pages.
    /// </summary>
    public interface ISGPanelContainer
    {
        SGViewport CreateViewport(string name);
    }
}
