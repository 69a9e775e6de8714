/*
 * Finds or creates, under a write lock on the Icepak container, the ParameterAdapter whose
 * ParameterName equals Name, and stores Value in it as a Quantity. Only when the adapter is new
 * does it afterwards call the ParameterManager's CreateParameterCommand to make the adapter's
 * "Value" property a project parameter. InvokeAndWait runs the command and returns the adapter
 * reference to the caller.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.IcePak.Core;
using Melmedex.IcePak.DataModel;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// Command registered for internal use; it keeps a variable Icepak published in the setup
    /// container (a ParameterAdapter of that name, made once and updated after) and exposes its
    /// value as an input or output parameter of the project.
    /// </summary>
    [Command("CreateParameter", Exposure = ExposureLevel.Internal)]
    public class CreateParameterCommand : ICommand
    {
        [Parameter] public DataContainerReference Container;

        [Parameter] public string Name;

        [Parameter] public double Value;

        /// <summary>
        /// When omitted it stays false, so the parameter is not created as an output.
        /// </summary>
        [Parameter(IsOptional = true)] public bool isOutput;

        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> ParameterAdapterReference;

        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            // A fresh Output is assigned so that Execute has somewhere to store the reference that
            // the return line reads.
            CreateParameterCommand command = new CreateParameterCommand { Container = Container, Name = Name, Value = Value, isOutput = isOutput, ParameterAdapterReference = new Output<DataReference>() };
            // The call blocks until the command finishes, so the output is set before Get runs.
            context.InvokeAsync(command).Wait();
            return command.ParameterAdapterReference.Get();
        }

        public void Execute(IFullContext context)
        {
            DataObjectContainer container = context.Project.GetContainerObject(Container, Addin.IcepakContainerKey);
            ParameterAdapter adapter;
            // Later calls with the same Name only update the value and never register a second
            // parameter.
            bool created = false;
            using (context.ContainerWriteLock(Container))
            {
                // Matching is on exact ParameterName, and Find takes the first adapter that
                // matches.
                adapter = container.GetDataObjectsByType<ParameterAdapter>().Find(a => a.ParameterName == Name);
                if (adapter == null)
                {
                    adapter = new ParameterAdapter("ParameterAdapter", container) { ParameterName = Name };
                    created = true;
                }
                adapter.Value = new Quantity(Value);
            }
            // This runs only after the write lock has been released, and passes the adapter's
            // reference and Name as the parameter's name.
            if (created)
                Melmedex.ParameterManager.Commands.CreateParameterCommand.InvokeAndWait(context, adapter.GetDataReference(), "Value", null, isOutput, null, Name);
            Output.SetIfNotNull(ParameterAdapterReference, adapter.GetDataReference());
        }
    }
}
