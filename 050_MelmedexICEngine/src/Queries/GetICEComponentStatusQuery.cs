/*
 * Decides whether an IC engine component's required input files exist and reports its state. It
 * reads the container's first ICEData reference under read locks, checks the scheme file, then
 * checks the lift curve file unless the simulation settings waive it. Each missing file adds a
 * localized label to a list, and any entry yields an Error state instead of UpToDate. With no
 * ICEData, DefaultState is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Melmedex.Core;
using Locale = Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ICEngine.Data;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ICEngine.Queries
{

    [Query("GetICEComponentStatus")]
    public partial class GetICEComponentStatusQuery : IQuery
    {
        /// <summary>
        /// Every property read below holds a read lock on this container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public ComponentState DefaultState;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
            Project project = context.Project;

            // Stays DefaultState unless an ICEData reference is found.
            ComponentState esCheckState = DefaultState;

            DataReference iceData;
            // Only the count of entries decides the state; the labels themselves go no further
            // here.
            List<string> missingInputs = new List<string>();

            using (context.ContainerReadLock(Container))
            {
                // Only the first ICEData reference is checked; an empty result list yields null,
                // which the check below handles.
                iceData = project.GetDataReferencesByType(Container, "ICEData").FirstOrDefault();
            }

            if (iceData != null)
            {
                String path;
                using (context.ContainerReadLock(Container))
                {
                    // This path is not joined to the design point directory, so File.Exists
                    // resolves a relative value against the process's current directory.
                    path = (String)project.GetProperty(iceData, "SchemeFilePath");
                }

                if (String.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    missingInputs.Add(Locale.Message.Format("Scheme File"));
                }

                using (context.ContainerReadLock(Container))
                {
                    // The lift curve is required unless one of the two waivers below applies.
                    bool needsLiftCurve = true;

                    if ((enumICSimulationType)project.GetProperty(iceData, "ICSimulationType") == enumICSimulationType.eICSimulationPortFLow)
                    {
                        needsLiftCurve = false;
                    }

                    // For example, Combustion with a non full-cycle combustion type and the
                    // ICIVCandEVO option skips the lift curve; Combustion with
                    // eICFullEngineFullCycle still needs it.
                    if ((enumICSimulationType)project.GetProperty(iceData, "ICSimulationType") == enumICSimulationType.eICSimulationCombustion
                        && (enumICCombustionSimulationType)project.GetProperty(iceData, "ICCombustionSimulationType") != enumICCombustionSimulationType.eICFullEngineFullCycle
                        && (enumICIVCandEVOoption)project.GetProperty(iceData, "ICIVCandEVOOption") == enumICIVCandEVOoption.eICIVCandEVO)
                    {
                        needsLiftCurve = false;
                    }

                    if (needsLiftCurve)
                    {
                        path = (String)project.GetProperty(iceData, "LiftCurvePath");
                        if (path != null)
                        {
                            // Path.Combine returns the stored path itself when it is rooted; a
                            // null property skips joining and is counted as missing below.
                            path = Path.Combine(project.FileManager.GetActiveDesignPointDirectoryPath(), path);
                        }

                        if (String.IsNullOrEmpty(path) || !File.Exists(path))
                        {
                            missingInputs.Add(Locale.Message.Format("Lift Curve File under Engine Inputs"));
                        }
                    }
                }

                // The scheme and lift curve checks can each add one entry, so the count is 0 to 2.
                bool isComplete = missingInputs.Count == 0;

                if (!isComplete)
                {
                    esCheckState = new ComponentState(Melmedex.ProjectSchematic.State.Error, "wb2qh_iceunful");
                }
                else
                {
                    esCheckState = new ComponentState(Melmedex.ProjectSchematic.State.UpToDate, "wb2qh_iceup2date");
                }
            }

            // Publishes the result, DefaultState when no ICEData was found.
            State.SetIfNotNull(esCheckState);
        }
    }
}
