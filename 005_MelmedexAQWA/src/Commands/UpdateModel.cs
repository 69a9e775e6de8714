using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Collections;
using static Melmedex.AQWA.CoreAddin;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.AQWA.Commands
{
    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Default, Namespace = "AQWA", Name = "UpdateModel")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "Update")]
    /// <summary>
    /// <para>Open the AQWA editor, load the project or create a new project if none available.
    /// Update to the fullest extent possible the Model open in the editor.
    /// Update will stop at any point it cannot continue due to missing requirements; for example cannot solve without PMAS defined etc.
    /// If no mesh is generated it will generate one.
    /// </para>
    /// <para>The extent of the update also depends on the depth of update required 
    /// i.e., update Model does mesh but not solve, update Setup, Solution or Results will attempt to solve the solution.
    /// </para>
    /// </summary>
    /// <remarks>Open the AQWA editor, load the project or create a new project if none available.</remarks>
    public class UpdateModel : ICommand
    {
        /// <summary>
        /// Data Container required to associate an editor.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The containers downstream of this one that still need to be updated.
        /// </summary>
        [Parameter]
        public System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers;

        /// <summary>
        /// Finds the AqwaModel and its Geometry, first on this container, then on an upstream
        /// solution, then on a solution upstream of a hydrodynamic response setup. It then opens
        /// the editor, refreshes the model and meshes when needed.
        /// </summary>
        public void Execute(IFullContext context)
        {
            DataContainerReference dataContainerReference = Container;
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            // Resolves the system reference from the container.
            DataReference dataReference = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, dataContainerReference);
            DataReference model = dataSourceHelper.GetEntity(dataContainerReference, "AqwaModel");
            if (model == null)
            {
                SourceContainerDictionary sourceContainerDictionary = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
                foreach (var v in sourceContainerDictionary)
                {
                    foreach (var v2 in v.Value)
                    {
                        if ((context.Project.GetContainerType(v2) == "Melmedex.AQWA.CoreAddin:AqwaSolution"))
                        {
                            // The last matching solution overwrites earlier ones, and a solution
                            // without an AqwaModel can set model back to null.
                            model = dataSourceHelper.GetEntity(v2, "AqwaModel");
                            // Switching dataContainerReference here makes the geometry lookup
                            // start from the solution that owns the model instead of the original
                            // container.
                            dataContainerReference = v2;
                        }
                    }
                }
            }

            // This second search runs only when no direct upstream solution supplied a model, for
            // example when the path runs through a setup.
            if (model == null)
            {
                SourceContainerDictionary sourceContainerDictionary = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
                foreach (var v in sourceContainerDictionary)
                {
                    foreach (var v1 in v.Value)
                    {
                        if ((context.Project.GetContainerType(v1) == "Melmedex.AQWA.CoreAddin:AqwaSetup"))
                        {
                            DataReference drSetup = dataSourceHelper.GetEntity(v1, "AqwaSetup");
                            // The property is read without a null check, so a setup with no
                            // ResultType fails on Equals.
                            string resultName = DataModelHelper.GetProperty<string>(context, drSetup, "ResultType");
                            // Only a setup whose ResultType is "Hydrodynamic Response" is followed
                            // further upstream; any other setup type throws at once, even if a
                            // later source could still supply the model.
                            if (resultName.Equals("Hydrodynamic Response"))
                            {
                                SourceContainerDictionary sourceContainerDictionary1 = GetSourcesForContainerQuery.InvokeAndWait(context, v1);
                                foreach (var v2 in sourceContainerDictionary1)
                                {
                                    foreach (var v3 in v2.Value)
                                    {
                                        if ((context.Project.GetContainerType(v3) == "Melmedex.AQWA.CoreAddin:AqwaSolution"))
                                        {
                                            // When several upstream solutions match, the last one
                                            // found wins for both the model and the container used
                                            // to look up geometry.
                                            model = dataSourceHelper.GetEntity(v3, "AqwaModel");
                                            dataContainerReference = v3;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // This throw happens inside the loop, so a non-response setup
                                // aborts the command before the remaining sources are checked.
                                throw new Exception("Could not detect Upstream Model Object");
                            }
                        }
                    }
                }
            }


            // Geometry is read from whichever container supplied the model, which may differ from
            // Container.
            DataReference geometry = dataSourceHelper.GetEntity(dataContainerReference, "Geometry");
            if (geometry == null)
            {
                // The fallback queries the sources of the original Container, not of the container
                // the model came from.
                SourceContainerDictionary sourceContainerDictionary = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
                foreach (var v in sourceContainerDictionary)
                {
                    foreach (var v1 in v.Value)
                    {
                        if ((context.Project.GetContainerType(v1) == "Melmedex.AQWA.CoreAddin:AqwaSolution"))
                        {
                            geometry = dataSourceHelper.GetEntity(v1, "Geometry");
                        }
                    }
                }
            }
            if (geometry == null)
            {
                SourceContainerDictionary sourceContainerDictionary = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
                foreach (var v in sourceContainerDictionary)
                {
                    foreach (var v1 in v.Value)
                    {
                        if ((context.Project.GetContainerType(v1) == "Melmedex.AQWA.CoreAddin:AqwaSetup"))
                        {
                            DataReference drSetup = dataSourceHelper.GetEntity(v1, "AqwaSetup");
                            string resultName = DataModelHelper.GetProperty<string>(context, drSetup, "ResultType");
                            // The same ResultType check as the model search; a non-response setup
                            // throws instead of skipping.
                            if (resultName.Equals("Hydrodynamic Response"))
                            {
                                SourceContainerDictionary sourceContainerDictionary1 = GetSourcesForContainerQuery.InvokeAndWait(context, v1);
                                foreach (var v2 in sourceContainerDictionary1)
                                {
                                    foreach (var v3 in v2.Value)
                                    {
                                        if ((context.Project.GetContainerType(v3) == "Melmedex.AQWA.CoreAddin:AqwaSolution"))
                                        {
                                            // This reads Geometry from the solution container v3
                                            // that was just matched.
                                            geometry = dataSourceHelper.GetEntity(v3, "Geometry");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                throw new Exception("Could not detect Upstream Geometry Object");
                            }
                        }
                    }
                }
            }

            // The editor connection is disposed when this block ends, so the refresh and mesh
            // steps must stay inside it.
            using (EditorConnectionHelper eh = new EditorConnectionHelper(context, Container, RemainingDownstreamContainers))
            {
                // The model is refreshed before the solve state is read, so that state reflects
                // the updated model.
                RefreshModelInvoker.InvokeAndWait(context, Container);
                                
                AddinConnectionManager addinConnectionManager = eh.AddinConnectionManager;

                int canSolve = addinConnectionManager._melvirenHelper.WB2getCanSolve();
                // Mesh generation runs only when WB2getCanSolve returns 1 or 2; zero, negative
                // values and values of 3 or more skip it.
                if (canSolve < 3 && canSolve > 0) //* Only Generate mesh if system can solve but doesnt have a mesh
                {
                    addinConnectionManager._melvirenHelper.GenerateMesh();
                }
            }
        }
    }
}
