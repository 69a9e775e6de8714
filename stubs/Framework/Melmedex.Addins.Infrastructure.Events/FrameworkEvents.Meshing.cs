// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

#pragma warning disable CS0067
namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEvents
    {

        /// <summary>Raised before the project is archived; the stand-in host never archives.</summary>
        public event EventHandler<FrameworkEventArgs> ProjectAboutToArchive;

        /// <summary>Raised before an archive is opened; the stand-in host opens none.</summary>
        public event EventHandler<FrameworkEventArgs> ProjectAboutToUnarchive;

    }
}
