/*
 * Adds nothing to UIRenderer: it only passes the application context to the base constructor and
 * overrides no member.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppLauncher
{
    public class BatchRenderer : Melmedex.ACT.Core.UI.UIRenderer
    {
        public BatchRenderer(ApplicationContext applicationContext) : base(applicationContext) { }
    }
}
