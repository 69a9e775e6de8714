// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

#pragma warning disable CS0067
namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEvents
    {
        /// <summary>Raised before the project goes back to its saved state; the stand-in host never reverts.</summary>
        public event EventHandler<FrameworkEventArgs> ProjectAboutToRevert;

        /// <summary>Raised before the project is archived; the stand-in host never archives.</summary>
        public event EventHandler<FrameworkEventArgs> ProjectAboutToArchive;

        /// <summary>Raised before an archive is opened; the stand-in host opens none.</summary>
        public event EventHandler<FrameworkEventArgs> ProjectAboutToUnarchive;

        /// <summary>Raised when another project replaced the open one; the stand-in host opens no other project.</summary>
        public event EventHandler<FrameworkEventArgs> ProjectReplaced;
    }
}
