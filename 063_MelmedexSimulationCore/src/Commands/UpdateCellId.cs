/*
 * Sends new cell ids to a running Mechanical application for one model. Execute resolves the
 * MechanicalModel and SimulationConnection entities of the Model container. It returns without
 * doing anything if either entity is missing or the model id is -1. If the connection is running,
 * it flattens ContainerNameCellIdDictionary into one pair per container name and passes that to
 * ChangeDataCellIdSetAtWB1. Every exception is caught and only written to the exception trace, so
 * the command never fails to its caller.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Messaging;
using Melmedex.Simulation.Core.DataModel;
using System;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Update the cell ids in the Mechanical
    /// </summary>
    [Command("UpdateCellId",
        Exposure = ExposureLevel.Journaling,
        Namespace = "Mechanical"
    )]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "UpdateCellId")]
    public class UpdateCellId : ICommand
    {
        /// <summary>
        ///  Model container
        /// </summary>
        [Parameter]
        public DataContainerReference Model;

        /// <summary>
        ///  Container name to cell id dictionary
        /// </summary>
        [Parameter]
        public Dictionary<string, Dictionary<string, string>> ContainerNameCellIdDictionary;

        public void Execute(IFullContext context)
        {
            try
            {
                DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                DataReference mechanicalModelReference = dataSourceHelper.GetEntity(Model, "MechanicalModel");
                if (mechanicalModelReference == null)
                {
                    return;
                }

                int mechanicalModelId = DataModelHelper.GetProperty<int>(context, mechanicalModelReference, "ModelId");
                // A ModelId of -1 means there is no Mechanical model to update, so the command
                // returns quietly.
                if (mechanicalModelId == -1)
                {
                    return;
                }

                DataReference systemConnectionReference = dataSourceHelper.GetEntity(Model, "SimulationConnection");
                if (systemConnectionReference == null)
                {
                    return;
                }

                var systemConnectionObject = Addin.GetSimulationConnectionObject(context, systemConnectionReference);
                // When the connection is not running, the ids are not sent and nothing is kept for
                // later.
                if (systemConnectionObject.IsRunning())
                {
                    var changedValueDictionary = ConvertConatainerNameCellIdDictionary();
                    systemConnectionObject.MechanicalApplicationApi.ChangeDataCellIdSetAtWB1(mechanicalModelId, changedValueDictionary);
                }
            }
            catch (Exception ex)
            {
                // Exceptions end here, including any from the conversion below; the text is
                // written only when TraceExceptions is set.
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
        }

        /// <summary>
        /// Flattens the nested map: for example, {"Geom": {"A": "B"}} gives {"Geom": ("A", "B")}.
        /// Each outer key can be added only once, so an inner dictionary with two or more pairs
        /// makes Add throw ArgumentException. An empty inner dictionary leaves its key out.
        /// </summary>
        private Dictionary<string, KeyValuePair<string, string>> ConvertConatainerNameCellIdDictionary()
        {
            var changedValueDictionary = new Dictionary<string, KeyValuePair<string, string>>();
            // A null ContainerNameCellIdDictionary throws here, and Execute's handler catches it.
            foreach (var containerNameCellIdPairs in ContainerNameCellIdDictionary)
            {
                foreach (var cellIdPair in containerNameCellIdPairs.Value)
                {
                    changedValueDictionary.Add(containerNameCellIdPairs.Key, new KeyValuePair<string, string>(cellIdPair.Key, cellIdPair.Value));
                }
            }

            return changedValueDictionary;
        }
    }
}
