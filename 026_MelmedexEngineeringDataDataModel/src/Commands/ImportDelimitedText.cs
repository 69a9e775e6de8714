// Missing from the first commit (the EngineeringData command assembly): the delimited-text import the GUI add-in's
// "Import Delimited Data ..." (031) runs, written from its calls: the provider is 026's DelimitedDataObject, whose
// settings the GUI sets one by one before the import reads the file into the property data.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Makes the data provider of a property data's table, in the table's container.</summary>
    [Command("CreateDataProvider")]
    public class CreateDataProvider : ICommand
    {
        [Parameter] public DataReference PropertyData;
        /// <summary>The kind of provider; the delimited-text provider is the one there is.</summary>
        [Parameter] public string Type;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> Provider;

        public void Execute(IFullContext context)
        {
            var provider = new DelimitedDataObject(context, PropertyData, null);
            context.Project.GetDataObject(PropertyData).Container.AddDataObject(provider);
            Output.SetIfNotNull(Provider, provider.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference propertyData, string type)
        {
            var command = new CreateDataProvider { PropertyData = propertyData, Type = type, Provider = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.Provider.Get();
        }
    }

    /// <summary>Reads the provider's file and puts its columns in place of the rows of the property data's variables
    /// they name.</summary>
    [Command("ImportDelimitedTextCommand")]
    public class ImportDelimitedTextCommand : ICommand
    {
        [Parameter] public DataReference Provider;

        public void Execute(IFullContext context)
        {
            var provider = (DelimitedDataObject)context.Project.GetDataObject(Provider);
            provider.ReadFile();
            IVariableTable table = provider.MaterialPropData;
            if (table.RowsCount > 0)
                table.RemoveRows(0, (uint)table.RowsCount - 1);
            foreach (KeyValuePair<string, List<double>> column in provider.Data)
            {
                if (table.RowsCount < column.Value.Count)
                    table.AddRows((uint)(column.Value.Count - table.RowsCount));
                IDataVariable variable = table.GetVariableByType(column.Key);
                for (int row = 0; row < column.Value.Count; row++)
                    variable.SetDatum((uint)row, column.Value[row], provider.Units[column.Key]);
            }
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference provider)
        {
            context.InvokeAsync(new ImportDelimitedTextCommand { Provider = provider }).Wait();
        }
    }
}
