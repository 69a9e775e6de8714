// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core
{
    /// <summary>
    /// The host's factory of graphic views (the renderer is not rebuilt): it records the chart
    /// model asked for and draws nothing.
    /// </summary>
    public partial class SceneGraphicsFactory
    {
        private static readonly SceneGraphicsFactory instance = new SceneGraphicsFactory();

        public static SceneGraphicsFactory Instance { get { return instance; } }

        public bool HasChartModel { get; private set; }

        public void CreateChartModel() { HasChartModel = true; }
    }
}
