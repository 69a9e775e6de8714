/*
 * Stops or interrupts the solver jobs named in AllToStop for an analysis, then reconnects to its
 * solution. For each entry it asks the task information provider for a dictionary and requires a
 * "JobId" key before acting. When the analysis's Mechanical connection runs a UI and exposes an
 * application API, the request goes through that API by environment id; otherwise it goes to the
 * RSM client by job id. InterruptType chooses between stopping and interrupting on both routes.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.JobManager;
using Melmedex.Core.Units;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Solving.Rsm;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Stops the solution for all solvers.
    /// </summary>
    [Command("StopSolution", Exposure = ExposureLevel.Hidden, Namespace = "Mechanical")]
    public class StopSolution : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Collaborators for job control, task lookup and reconnection; the public constructor
        /// creates defaults and the internal one takes them as supplied.
        /// </summary>
        RsmClientProvider client;
        AddinTaskInformationQueryProvider addinTaskInformationQuery;
        ReconnectSolution reconnectObject;
        /// <summary>
        /// Initializes a new instance of the <see cref="StopSolution"/> class.
        /// </summary>
        public StopSolution()
        {
            client = new RsmClientProvider();
            addinTaskInformationQuery = new AddinTaskInformationQueryProvider();
            reconnectObject = new ReconnectSolution();
        }

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="addinTaskInformationQuery"></param>
        /// <param name="reconnectObject"></param>
        internal StopSolution(RsmClientProvider client, AddinTaskInformationQueryProvider addinTaskInformationQuery, ReconnectSolution reconnectObject)
        {
            this.client = client;
            this.addinTaskInformationQuery = addinTaskInformationQuery;
            this.reconnectObject = reconnectObject;
        }

        /// <summary>
        /// The container/analysis.
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Interrupt type
        /// </summary>
        [Parameter]
        public CommandCancellationStatus InterruptType;

        /// <summary>
        /// List of tasks to abort.
        /// </summary>
        [Parameter]
        public List<string> AllToStop;

        /// <summary>
        /// Execute the Command
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // AllToStop must not be null; an empty list skips straight to the reconnect.
            foreach(var toStop in AllToStop)
            {
                Dictionary<string, string> addinTaskInformation = null;
                try
                {
                    // Only CommandFailedException skips an entry; any other exception ends the
                    // command before the reconnect runs.
                    addinTaskInformation = addinTaskInformationQuery.GetAddinTaskInformation(context, toStop);
                }
                catch(Melmedex.Core.Commands.CommandFailedException)
                {
                    continue;
                }
                
                // Entries with no information or no "JobId" key are passed over without any stop
                // request.
                if (addinTaskInformation != null && addinTaskInformation.ContainsKey("JobId"))
                {
                    string jobid = addinTaskInformation["JobId"];

                    var dataSourceHelper = new DataSourceHelper(context);
                    var mechanicalModel = dataSourceHelper.GetEntity(Entity.Container, "MechanicalModel");
                    // The connection is found by resolving the MechanicalModel in the analysis
                    // container, then the SimulationConnection in the model's container; this
                    // lookup repeats for every entry.
                    var simulationconnectionReference = dataSourceHelper.GetEntity(mechanicalModel.Container, "SimulationConnection");
                    var connectionObject = Addin.GetSimulationConnectionObject(context, simulationconnectionReference);


                    // Both conditions are needed for the UI route; if either fails, the RSM client
                    // is used with the job id instead.
                    if (connectionObject.IsRunningUI() && connectionObject.MechanicalApplicationApi != null)
                    {
                        var simulationsetup = dataSourceHelper.GetEntity(Entity.Container, dataSourceHelper.GetSimulationSetupEntityType(Entity.Container));
                        // On this route the job id is not used; the environment id comes from the
                        // simulation setup entity.
                        var jobid_environment = DataModelHelper.GetProperty<int>(context, simulationsetup, "EnvironmentId");
                        
                        // An environment id of -1 sends nothing, and the RSM route is not tried in
                        // its place.
                        if (jobid_environment != -1)
                        {
                            // Cancelling maps to a full stop; any other status value, for example
                            // an interrupt request, maps to an interrupt.
                            if (InterruptType == CommandCancellationStatus.Cancelling)
                            {
                                connectionObject.MechanicalApplicationApi.StopSolutionOnEnvironment(jobid_environment);
                            }
                            else
                            {
                                connectionObject.MechanicalApplicationApi.InterruptSolutionOnEnvironment(jobid_environment);
                            }
                        }
                    }
                    else
                    {
                        // Same mapping as the UI route: Cancelling aborts the job, every other
                        // status interrupts it.
                        if (InterruptType == CommandCancellationStatus.Cancelling)
                        {
                            client.AbortJob(jobid);
                        }
                        else
                        {
                            client.InterruptJob(jobid);
                        }
                    }
                }
            }
            // After StopSolution makes sense to connect, so that output is archived
            reconnectObject.Entity = Entity;
            // The reconnect runs once after the loop, whether or not any job was stopped.
            reconnectObject.ExecuteCommand(context);
        }

        /// <summary>
        /// Validates the Arguments
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        { }
    }
}
