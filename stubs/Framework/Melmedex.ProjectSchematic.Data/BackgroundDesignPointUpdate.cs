// Stand-in of the host framework (see README): plain working replacement, written from its callers.
// This host updates design points in the foreground: no background session is ever made.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>A background session updating design points.</summary>
    public interface IBackgroundDesignPointUpdate
    {
        /// <summary>Ends the session once every design point of it has completed.</summary>
        void DisposeIfComplete(IProtectedContext context);
    }

    public static class BackgroundDesignPointUpdateSessionEntityReader
    {
        /// <summary>The spec of the update action the session runs (its ActionId property).</summary>
        public static object GetActionId(DataReference session, Project project)
        {
            return project.GetProperty(session, "ActionId");
        }
    }
}

namespace Melmedex.ProjectSchematic.Commands
{
    public static class ResumeBackgroundDesignPointUpdateCommand
    {
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference session)
        {
            throw new System.InvalidOperationException("This host runs no background design-point update to resume: " + session);
        }
    }
}
