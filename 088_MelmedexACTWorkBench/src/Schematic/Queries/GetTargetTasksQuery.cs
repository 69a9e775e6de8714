/*
 * Finds the tasks downstream of a given schematic task: every component, in every system, whose
 * container lists the task's container among its sources. It scans systems, then their components,
 * then each component's source lists, collecting matching component containers once each. Each
 * collected container is then turned into a task object, and the list goes out through Targets.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    [QueryAttribute("GetTargetTasks", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Script)]
    public partial class GetTargetTasksQuery : IQuery
    {
        [ParameterAttribute]
        public object  Task = default(object);
        [ParameterAttribute(IsReturnValue = true)]
        public Output<List<object>>  Targets;

        public void Execute(IQueryContext context)
        {
            List<object> targets=new List<object>();
            List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> sourceComponents=new List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            // A null Task, or one that is not a schematic Task, skips the scan and returns an
            // empty list.
            if(Task!=null)
            {
                if(Task is ACT.WorkBench.Schematic.Task)
                {
                    ACT.WorkBench.Schematic.Task dxtask=(ACT.WorkBench.Schematic.Task)Task;
                    // The task's data container is what component source lists hold, so it is the
                    // value to look for.
                    DataContainerReference dxtaskcontainer=(DataContainerReference)dxtask.InternalObject;
                    if(dxtaskcontainer!=null)
                    {
                        List<DataReference> systemList=Melmedex.ProjectSchematic.Queries.GetAllSystemsQuery.InvokeAndWait();
                        foreach(DataReference systemRef in systemList)
                        {
                            List<DataReference> compList;
                            // The Components property is read while holding a read lock on the
                            // system's container; the lock is released before the slower
                            // per-component queries run.
                            using (((IReadLockContainer)context).ContainerReadLock(systemRef.Container))
                            {
                                compList = (List<Melmedex.Core.DataModel.DataReference>)context.Project.GetProperty(systemRef, "Components");
                            }
                            foreach(DataReference component in compList)
                            {
                                DataContainerReference componentContainer = Melmedex.ProjectSchematic.Queries.GetContainerForComponentQuery.InvokeAndWait(component);
                                Melmedex.Utilities.Collections.ReadOnlyDictionary<string, List<DataContainerReference>> componentSources = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(componentContainer);
                                // Sources are grouped by key in a dictionary, so a match may sit
                                // in any of its lists.
                                foreach (List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> sources in componentSources.Values)
                                {
                                    // The Contains check keeps a component from being added twice
                                    // when it appears under more than one system.
                                    if(sources.Contains(dxtaskcontainer)&&!sourceComponents.Contains(componentContainer))
                                    {
                                        sourceComponents.Add(componentContainer);
                                        // Leaves only the loop over this component's source lists,
                                        // because one match is enough for it.
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }
            }
            // Containers are resolved to tasks in the order they were found.
            foreach(DataContainerReference containerRef in sourceComponents)
            {
                object target= Queries.GetTaskForContainerQuery.InvokeAndWait(containerRef);
                targets.Add(target);
            }
            // The list is always set, even when empty.
            Targets.Set(targets);
        }
    }
}
