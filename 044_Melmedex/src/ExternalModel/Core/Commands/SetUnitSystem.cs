/*
 * Validates a unit system name and stores it in the "UnitSystem" property of the referenced data
 * object, setting that object's length unit from the same system first when asked to.
 * ExecuteCommand checks the reference, reads the current value and rejects names the unit system
 * lookup does not know. It then runs the SetLengthUnit command when that flag is on, and writes
 * the property only when the value differs. InvokeAndWait builds a command from its arguments,
 * runs it and blocks until it finishes.
 */
namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    /// Changes the Unit System on the FileDataProperty
    /// </summary>
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelFileDataProperty", "SetUnitSystem")]
    [Melmedex.Core.Commands.CommandAttribute("SetUnitSystem", Namespace = "ExternalModel", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Release)]
    public  partial class SetUnitSystem: Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// FileDataProperty that needs to be modified
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute()]
        public Melmedex.Core.DataModel.DataReference FileDataProperty;
    
        /// <summary>
        /// New Unit System for the FileDataProperty
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute()]
        public  string System;
    
        /// <summary>
        /// Optional parameter that defaults to true, so callers that omit it also get the length
        /// unit updated.
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute(Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Obsolete,IsOptional = true, Default=true)]
        public  bool SetLengthUnit;
        
        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            if (FileDataProperty == null)
            {
                throw new System.ArgumentException("FileDataProperty is null");
            }
    
            // Read before validation so the comparison at the end can skip a write when nothing
            // changes.
            string currentUnitSystem = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, FileDataProperty, "UnitSystem");
            if (!Melmedex.ExternalLoad.Common.CommonHelper.CheckIfUnitSystemExistsUsingInternalName(this.System))
            {
                throw new Melmedex.Core.Commands.UserReadableFailureException(Melmedex.Core.Locale.Message.Format("Attempting to set a unit system of \"{0}\" to a file in the container {1}, which is not a valid unit system name.", this.System, FileDataProperty.Container.Name));
            }
            // Runs even when the unit system is unchanged, so the length unit is reapplied from
            // the system each time.
            if (SetLengthUnit)
            {
                string lengthUnitFromUnitSystem = Melmedex.ExternalLoad.Core.Addin.GetUnitForUnitSystem("Length", this.System);
                // Call the journalable command "SetLengthUnit" while recording is disabled
                using (context.DisableRecording())
                {
                    // Waits for completion, so the length unit is already set before UnitSystem is
                    // written below.
                    Melmedex.ExternalModel.Core.Commands.SetLengthUnit.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, FileDataProperty, lengthUnitFromUnitSystem, false);
                }
            }
            // Ordinal string comparison: setting the same name again leaves the property
            // untouched, and a different case, such as "si" against "SI", counts as a change.
            if (currentUnitSystem != this.System)
            {
                Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<string>(context, FileDataProperty, "UnitSystem", this.System);
            }
        }
        /// <summary>
        /// Left empty; the null check and the name validation are done at the start of
        /// ExecuteCommand instead.
        /// </summary>
        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {

        }

        /// <summary>Runs the SetUnitSystem command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty, string System, bool SetLengthUnit)
        {
            var command = new SetUnitSystem { FileDataProperty = FileDataProperty, System = System, SetLengthUnit = SetLengthUnit };
            // Blocks the caller until the command has finished; a failure inside the command
            // surfaces through Wait.
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
}
