namespace Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.RSM
{
using System.Collections.Generic;
using System.Linq;
using Commands = Melmedex.Core.Commands;
using DataModel = Melmedex.Core.DataModel;

/// <summary>
/// Updates the information shown in the Solution Information view.
/// </summary>
internal static class UpdateSolutionInformation
{
    /// <summary>
    /// Updates Solution Information entity based on active design point directory and syslog file.
    /// </summary>
    /// <param name="eventInformation">The event object raised when monitored add-in files are updated.</param>
    internal static void UpdateSystemCouplingLog(Melmedex.Core.Events.IEvent eventInformation)
    {
        // Only the monitored-files event carries the command context and working directories read
        // below; every other event is ignored.
        if (eventInformation.Name != "AddinMonitorFilesUpdated")
        {
            return;
        }

        var context = (Commands.IProtectedContext)eventInformation.GetData("CommandContext");
        var dpdirectories = (Dictionary<DataModel.DataReference, string>)eventInformation.GetData("WorkingDirectories");

        bool updated = false;
        foreach (var scContainer in context.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Solution"))
        {
            var scContainerObject = (DataModel.DataObjects.DataObjectContainer)context.Project.GetContainerObject(scContainer, Core.SCConstants.MagicKey);
            var informationModel = Core.Core.SolutionInformationModel.GetInstance(scContainer);
            if (scContainerObject == null || informationModel == null)
            {
                // A missing container object or model skips this container; the remaining
                // containers are still processed and refreshed.
                continue;
            }

            var solutionInformationEntities = scContainerObject.GetDataObjectsByType<Core.DataModel.DataObjects.SolutionInformationEntity>();
            var scSolutionInformationEntity = solutionInformationEntities.FirstOrDefault(
                (Core.DataModel.DataObjects.SolutionInformationEntity solutionInformationEntity) =>
                    {
                        return solutionInformationEntity.IsDefault;
                    });
            // Only the entity flagged as default is bound to the coupling log; without one the
            // container is skipped and the remaining containers are still processed.
            if (scSolutionInformationEntity == null)
            {
                continue;
            }

            // The log path is relative: system directory, then "SC", then the scratch file name.
            // It is later joined onto each design point working directory.
            var sclLogFile = System.IO.Path.Combine(System.IO.Path.Combine(context.Project.GetUniqueSystemDirectoryName(scContainer), "SC"), Core.Core.FilesHandler.ScratchSCLFileName);
            DataModel.DataReference activeDpDataReference = null;
            try
            {
                // If only the owning project is open, an error is thrown, catch and ignore.
                activeDpDataReference = Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait();
            }
            catch
            {
            }

            // When the active design point has a working directory, only that directory is
            // searched, so a log left in another design point's directory is not picked up.
            if (activeDpDataReference != null && dpdirectories.ContainsKey(activeDpDataReference))
            {
                // A one-entry dictionary lets the same search helper serve both the single active
                // directory and the full set.
                var activeDpDirectory = new Dictionary<DataModel.DataReference, string>
                {
                    { activeDpDataReference, dpdirectories[activeDpDataReference] }
                };
                if (UpdateSystemCouplingLog(activeDpDirectory, sclLogFile, informationModel, scSolutionInformationEntity))
                {
                    updated = true;
                }
            }
            else if (UpdateSystemCouplingLog(dpdirectories, sclLogFile, informationModel, scSolutionInformationEntity))
            {
                updated = true;
            }
        }

        // The view is refreshed once after all containers are processed, and only if at least one
        // log file was found.
        if (updated)
        {
            Addin.RefreshSolutionInformationView();
        }
    }

    /// <summary>
    /// Updates the SolutionInformationEntity to use the file defined by the directory and logfilename, if it exists.
    /// </summary>
    /// <param name="dpdirectories">Collection of working directories where directory with file might exist.</param>
    /// <param name="sclLogFile">Path to SystemCoupling.log file.</param>
    /// <param name="informationModel">Solution information model.</param>
    /// <param name="scSolnInformationEntity">Solution information entity of the file.</param>
    /// <returns>True if an update was successful and should be called.</returns>
    private static bool UpdateSystemCouplingLog(Dictionary<DataModel.DataReference, string> dpdirectories, string sclLogFile, Core.Core.SolutionInformationModel informationModel, Core.DataModel.DataObjects.SolutionInformationEntity scSolnInformationEntity)
    {
        // The first directory that holds the log wins. Dictionary order decides which one when
        // several do.
        foreach (var dpWorkingDir in dpdirectories)
        {
            var filepath = System.IO.Path.Combine(dpWorkingDir.Value, sclLogFile);
            if (System.IO.File.Exists(filepath))
            {
                // Binding the entity to a new path resets both the entity and the model only when
                // the relative path actually changes, so the same file reached by another absolute
                // path keeps its state.
                if (scSolnInformationEntity.FilePath == null || scSolnInformationEntity.FilePath != filepath)
                {
                    var newRelativePath = string.IsNullOrEmpty(filepath) ? null : Core.Utilities.GetRelativePath(filepath, scSolnInformationEntity.FilesHandler.AddinDirectory);
                    if (scSolnInformationEntity.RelativePath != newRelativePath)
                    {
                        scSolnInformationEntity.Reset();
                        informationModel.Reset();
                    }

                    scSolnInformationEntity.FilePath = filepath;
                }

                // The model is refreshed on every call that finds the file, even when the path is
                // unchanged, so new log text is picked up each time.
                informationModel.Refresh(true);
                return true;
            }
        }

        // False means no directory held the log, and the caller then skips the view refresh.
        return false;
    }
}
}
