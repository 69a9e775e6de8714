using System;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Queries;
using Melmedex.MultiphysicsCoupling.Core.Rules;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Creates a data transfer.
    /// </summary>
    /// <example> 
    /// <para>The following example demonstrates creation of a data transfer. It is assumed that user had created two participants 
    /// (e.g. Transient Structural and Fluid Flow(Fluent) and connected to System Coupling System. 
    /// System Coupling User's Guide in help documentation provides information on "Tutorial: Oscillating Plate with Two-Way Fluid-Structure Interaction". The same information can 
    /// be referred to see how two participants can be setup and connect to System Coupling System.  
    /// </para>
    /// <code>
    /// # Get System Couplng Setup  
    /// system1 = GetSystem(Name="SC")
    /// setup1 = system1.GetContainer(ComponentName="Setup")
    /// <para>
    /// # Get source participant (e.g. Transient Structural) , source region and source variable 
    /// participant1 = setup1.GetParticipant(Name="Solution")
    /// region1 = participant1.GetRegion(Name="Fluid Solid Interface")
    /// variable1 = region1.GetVariable(Name="Incremental Displacement")
    /// </para>
    ///  <para>
    /// # Get target participant (e.g. Fluid Flow(Fluent), target region and target variable
    /// participant2 = setup1.GetParticipant(Name="Solution 1")
    /// region2 = participant2.GetRegion(Name="wall_deforming")
    /// variable2 = region2.GetVariable(Name="displacement")
    /// </para>
    /// # Create a data transfer 
    ///  dataTransfer1 = setup1.CreateDataTransfer(
    ///    Name="Data Transfer",
    ///    SourceParticipant=participant1,
    ///    SourceRegion=region1,
    ///    SourceVariable=variable1,
    ///    TargetParticipant=participant2,
    ///    TargetRegion=region2,
    ///    TargetVariable=variable2)
    /// </code>
    /// </example>
    
    [Command("CreateDataTransfer", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.UserInteraction), DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "CreateDataTransfer")]
    public class CreateDataTransfer : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        ///<summary> 
        /// <para>The container to operate on.</para> 
        /// </summary> 
        [Parameter]
        public DataContainerReference Container;
        
        ///<summary> 
        /// <para>The name for this data transfer.</para> 
        /// </summary> 
        [Parameter]
        public string Name;
        
        ///<summary> 
        /// <para>The source of this data transfer.</para> 
        /// </summary> 
        [Parameter(IsOptional=true, Default=null)]
        public DataReference SourceParticipant;
        
        ///<summary> 
        /// <para>The source Region for this data transfer.</para> 
        /// </summary> 
        [Parameter(IsOptional=true, Default=null)]
        public DataReference SourceRegion;
        
        ///<summary> 
        /// <para>The source Variable for this data transfer.</para> 
        /// </summary> 
        [Parameter(IsOptional=true, Default=null)]
        public DataReference SourceVariable;
        
        ///<summary> 
        /// <para>The destination for this data transfer.</para> 
        /// </summary> 
        [Parameter(IsOptional=true, Default=null)]
        public DataReference TargetParticipant;
        
        ///<summary> 
        /// <para>The destination region for this data transfer.</para> 
        /// </summary> 
        [Parameter(IsOptional=true, Default=null)]
        public DataReference TargetRegion;
        
        ///<summary> 
        /// <para>The destination variable for this data transfer.</para> 
        /// </summary> 
        [Parameter(IsOptional=true, Default=null)]
        public DataReference TargetVariable;
        
        ///<summary> 
        /// <para>The new data transfer that was created.</para> 
        /// </summary> 
        [Parameter(IsReturnValue=true, IsOptional=true, ReturnValueVariableName="dataTransfer")]
        public Output<DataReference> DataTransfer;

        /// <summary>
        /// Executes command
        /// </summary>
        /// <param name="context">Context</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // The write lock covers creating, filling and validating the entity, so other writers
            // cannot change the container between these steps.
            using (context.ContainerWriteLock(Container))
            {
                DataObjectContainer container = context.Project.GetContainerObject(Container, SCConstants.MagicKey) as DataObjectContainer;
                // Every source and target reference is set before validation, so the rules below
                // see the complete link.
                DataTransferEntity dataTransferEntity = new DataTransferEntity(Name, container, true)
                {
                    SourceParticipant = SourceParticipant,
                    SourceRegion = SourceRegion,
                    SourceVariable = SourceVariable,
                    TargetParticipant = TargetParticipant,
                    TargetRegion = TargetRegion,
                    TargetVariable = TargetVariable
                };

                // Rules run on the stored entity, after the argument checks in ValidateArguments.
                SCRulesManager.GetInstance().Validate(dataTransferEntity.GetDataReference());
                // The reference is only written when the caller asked for the DataTransfer output.
                Output.SetIfNotNull(DataTransfer, dataTransferEntity.GetDataReference());
            }
        }

        /// <summary>
        /// Validate the input.
        /// </summary>
        /// <param name="context">Context</param>
        public override void ValidateArguments(IFullContext context)
        {
            Queries.QueryHelper.ValidateContainerArgument(Container);

            // A null or empty name is rejected before any container or participant is looked at.
            if (string.IsNullOrEmpty(Name))
            {
                throw new ArgumentException(Message.Format("The name for this DataTransfer is not valid"));
            }

            // Only a given source participant is compared. If both participants are omitted, this
            // check passes and the link is created without either side.
            if ((SourceParticipant != null) && (SourceParticipant == TargetParticipant))
            {
                throw new ArgumentException(Message.Format("The Source and Target Participant should be different"));
            }

            // The source side is checked as Output and the target side as Input, so a source
            // variable must be one its region publishes for output, and a target variable one it
            // publishes for input.
            ValidateParticipantRelation(context, SourceParticipant, SourceRegion, SourceVariable, InputOutput.Output);
            ValidateParticipantRelation(context, TargetParticipant, TargetRegion, TargetVariable, InputOutput.Input);
        }

        private static void ValidateParticipantRelation(IFullContext context, DataReference particpant, DataReference region, DataReference variable, InputOutput type)
        {
            // Input marks the target side. Any other value is labelled as the source side.
            var sourceTarget = type == InputOutput.Input ? "Target" : "Source";

            // Region and variable membership are only checked when both the participant and the
            // region are given. If either is omitted, a variable passed for that side is not
            // checked here.
            if (particpant != null && region != null)
            {
                // The region is checked before the variable, so a region from the wrong
                // participant is reported alone and its variable is never tested.
                if (!DataTransferUtilities.ParticipantHasRegion(particpant, region))
                {
                    var participant = context.Project.TryBind<Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant>(particpant);
                    var regionObj = context.Project.TryBind<Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingRegion>(region);
                    // The side label is written twice, for example "Source Region ... does not
                    // belong to SOURCE participant ...".
                    throw new ArgumentException(Message.Format("{0} Region {1} does not belong to {2} participant {3}", sourceTarget, regionObj.DisplayText, sourceTarget.ToUpperInvariant(), participant.DisplayText));
                }

                // A region may be given without a variable. The variable is only checked against
                // the region when it is supplied.
                if (variable != null)
                {
                    if (!DataTransferUtilities.RegionHasVariable(region, variable, type))
                    {
                        var regionObj = context.Project.TryBind<Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingRegion>(region);
                        var variableObj = context.Project.TryBind<Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingVariable>(variable);
                        // The enum name is upper-cased into the message, so a source variable
                        // error reads "... is not one of the OUTPUT variables published by ...".
                        throw new ArgumentException(Message.Format("{0} Variable {1} is not one of the {2} variables published by {3}", sourceTarget, variableObj.DisplayText, type.ToString().ToUpperInvariant(), regionObj.DisplayText));
                    }
                }
            }
        }
    }
}
