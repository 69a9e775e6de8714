/*
 * Declares a renderer that exposes its graphics scene as a read-only IGraphicsCollection and takes
 * two background strings, Background and Background2.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
    [Published]
    [PublishedApplication("All")]
    public interface ISceneGraphComponent : IComponentRenderer
    {
        IGraphicsCollection Scene { get; }
        string Background { get; set; }
        string Background2 { get; set; }
    }
}
