/*
 * Sets the unit on every column of a file data property whose data type matches the requested
 * coordinate name, as a journaled command. ExecuteCommand checks the property reference, accepts
 * only the three coordinate names, and passes on to ChangeCooridnateUnit, which walks the
 * property's column list. InvokeAndWait fills the three parameters and blocks until the context
 * has run the command.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Changes the Data Type on the specified X,Y,Z coordinate
    /// </summary>
    [Command("SetDimensionLengthUnit", Namespace = "ExternalLoad", Exposure = default(ExposureLevel))]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "SetDimensionLengthUnit")]
    public partial class SetCoordinateLengthUnit : CommandHelper
    {
        /// <summary>FileDataProperty that needs to be modified</summary>
        [Parameter]
        public DataReference FileDataProperty;

        /// <summary>New Length Unit for the FileDataProperty</summary>
        [Parameter]
        public string Unit;

        /// <summary>Coordinate X,Y,Z</summary>
        [Parameter]
        public string Coordinate;

        public override void ExecuteCommand(IFullContext context)
        {
            if (FileDataProperty == null)
                throw new System.ArgumentException("FileDataProperty is null");

            // Only the exact strings for X, Y or Z are acted on; any other value, including null
            // or a differently cased name, returns without changes or error.
            if(Coordinate == "X Coordinate" || Coordinate =="Y Coordinate" || Coordinate== "Z Coordinate")
                ChangeCooridnateUnit(context);   
        }

        /// <summary>
        /// No argument checks happen here; the null check on FileDataProperty runs in
        /// ExecuteCommand.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }

        private void ChangeCooridnateUnit(IFullContext context)
        {
            var dataReferences = context.GetProperty<List<DataReference>>(FileDataProperty, "ColumnsData");
            foreach (DataReference dataReference in dataReferences)
            {
                var dataType = context.GetProperty<string>(dataReference, "DataType");
                // Matching is plain string equality, so with Coordinate "Y Coordinate" and columns
                // typed "X Coordinate" and "Y Coordinate", only the second gets Unit; if several
                // columns share the type, each is updated.
                if (dataType == Coordinate)
                {
                    context.SetProperty(dataReference, "Unit", Unit);
                }
            }
        }

        /// <summary>Runs the SetCoordinateLengthUnit command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty, string Unit, string Coordinate)
        {
            var command = new SetCoordinateLengthUnit { FileDataProperty = FileDataProperty, Unit = Unit, Coordinate = Coordinate };
            // WillBeWaitedFor tells the context the caller will block, and Wait() holds this
            // thread until the command finishes.
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
}
