using System;
using Melmedex.ACT.Interfaces.Graphics;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    /// <summary>
    /// Holds an entity's redraws back until it is resumed.
    /// </summary>
    public class SuspendController : ISuspendController
    {
        public event EventHandler Resumed;

        public void Resume()
        {
            if (Resumed != null)
                Resumed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Leaving a using block resumes.
        /// </summary>
        public void Dispose()
        {
            Resume();
        }
    }
}
