// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System;
using Melviren.SceneGraph.Components;

namespace Melviren.SceneGraph
{
    /// <summary>The rendering engine of a process: it keeps its configuration and error handler; it draws nothing.</summary>
    public partial class Engine : IDisposable
    {
        public Engine(IConfiguration configuration, IErrorHandler errorHandler)
        {
            Configuration = configuration;
            ErrorHandler = errorHandler;
        }

        public IConfiguration Configuration { get; private set; }
        public IErrorHandler ErrorHandler { get; private set; }
        public bool IsDisposed { get; private set; }

        public void Dispose() { IsDisposed = true; }
    }
}
