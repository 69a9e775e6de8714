using System;
using Melmedex.ACT.Interfaces.Graphics;

namespace Melmedex.ACT.Fluent.Graphics
{
    /// <summary>
    /// The graphics of the Fluent ExtAPI. The solver draws its own scene, which ACT does not reach:
    /// only the suspension of redraws is served.
    /// </summary>
    internal class FluentGraphics : IGraphics
    {
        private SuspendController _suspended;

        public IGraphicsCollection Scene { get { return null; } }

        public ICamera Camera { get { return null; } }

        public string Unit { get { return null; } }

        public IPixelPoint CreatePixelPoint(int x, int y) { throw new NotSupportedException(); }

        public IWorldPoint CreateWorldPoint(double x, double y, double z) { throw new NotSupportedException(); }

        public IVector3D CreateVector3D(double x, double y, double z) { throw new NotSupportedException(); }

        public ISuspendController Suspend()
        {
            var controller = new SuspendController();
            controller.Resumed += (s, e) => { if (_suspended == s) _suspended = null; };
            return _suspended = controller;
        }

        public void ForceResume()
        {
            if (_suspended != null)
                _suspended.Resume();
        }

        public void Redraw() { }

        public void ExportScreenToImage(string filePath) { throw new NotSupportedException(); }
    }
}
