/*
 * Adds a named quantity parameter to the container behind GeometryDataRef and returns a reference
 * to it. It first asks the Design Modeler parameter query for the parameters that container
 * already has, and stops with a null result if Name is taken. Otherwise it builds a dynamic data
 * object whose value is a Quantity, stores it under a write lock, and for the two known Access
 * values registers it through ClientCreateParameterCommand.
 */
namespace Melmedex.DesignModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Units;
    using Melmedex.DesignModeler.Core.Queries;
    using System;
    using System.Collections.Generic;
    using Melmedex.ParameterManager.Commands;

    [ Command( "CreateParameter", Namespace = "DesignModeler" ), DataEntityMethodForJournaling( "Melmedex.DesignModeler.Core.Addin:Geometry", "Geometry", "CreateParameter") ]
    public class CreateParameterCommand : ICommand
    {
        /// <summary>
        /// Datareference
        /// </summary>
        [ Parameter]
        public DataReference GeometryDataRef;
        /// <summary>
        /// The readable name of the parameter
        /// </summary>
        [ Parameter]
        public string Name;
        /// <summary>
        /// Whethere the parameter is Input or Output
        /// </summary>
        [ Parameter]
        public string Access;
        /// <summary>
        /// Initial value of Parameter
        /// </summary>
        [ Parameter]
        public double Value;
        /// <summary>
        /// Unit Type of Parameter
        /// </summary>
        [ Parameter]
        public int UnitType;
        /// <summary>
        /// Unit of of Parameter
        /// </summary>
        [ Parameter]
        public int Unit;
        /// <summary>
        /// Passed through unchanged, with Name, to ClientCreateParameterCommand.
        /// </summary>
        [ Parameter( IsOptional = true )]
        public string ExpressionId;
        /// <summary>
        /// An empty string is turned into null before it is passed on.
        /// </summary>
        [ Parameter( IsOptional = true )]
        public string Expression;
        [ Parameter( IsOptional = true )]
        public string Description;
        /// <summary>
        /// Null when Name already exists; otherwise the reference of the newly added object.
        /// </summary>
        [ Parameter( IsReturnValue = true )]
        public Output<DataReference> ParameterAdapterReference;

        /// <summary>
        /// CreateParameter Command: Creates a new Project Schematic parameter from a parameter promoted from the Geometry Editor
        /// </summary>
        public void Execute(IFullContext context)
        {
            Dictionary<string, DataReference> Params;
            // The result is keyed by parameter name, so only the key lookup below is used, as a
            // duplicate check.
            Params = DesignModelerParameterQueryInvoker.InvokeAndWait(context, GeometryDataRef.Container, Name);
            if (Params.ContainsKey(Name) == true)
            {
                // A duplicate name creates nothing, and callers get a null reference.
                ParameterAdapterReference.Set(null);
                return;
            }
            if (Expression == string.Empty)
            {
                Expression = null;
            }
            DataObjectContainer MyContainerObject;
            using (context.ContainerReadLock(GeometryDataRef.Container))
            {
                // Fetched under a read lock; the "as" cast leaves MyContainerObject null if the
                // object is not a DataObjectContainer.
                MyContainerObject = context.Project.GetContainerObject(GeometryDataRef.Container, "DesignModelerMagicKey") as DataObjectContainer;
            }
            // The adapter wraps a Quantity value and adds two string properties, which are set
            // below.
            ParameterAdapterTypeSpec adapterTypeSpec = new ParameterAdapterTypeSpec(typeof(Quantity), MyContainerObject);
            adapterTypeSpec.DefineAdapterProperty("ParameterName", new StringSpec());
            adapterTypeSpec.DefineAdapterProperty("Access", new StringSpec());
            int C_UnitType = 3;//unitless as default
            C_UnitType = UnitType;
            // Maps the unit type to a quantity name: 1 gives Length, 2 gives Angle, 3 gives
            // Dimensionless, and any other value, such as 0, gives an empty name.
            switch (C_UnitType)
            {
                case 1:
                    adapterTypeSpec.SetValueSpecProperty("QuantityName", "Length");
                    break;
                case 2:
                    adapterTypeSpec.SetValueSpecProperty("QuantityName", "Angle");
                    break;
                case 3:
                    adapterTypeSpec.SetValueSpecProperty("QuantityName", "Dimensionless");
                    break;
                default:
                    adapterTypeSpec.SetValueSpecProperty("QuantityName", string.Empty);
                    break;
            }
            DynamicDataObject dynamicParameterObject = new DynamicDataObject(adapterTypeSpec, "DesignModelerParameter");
            DataObject MyParamaterObject = dynamicParameterObject;
            MyParamaterObject.SetProperty("ParameterName", Name);
            // The unit string comes from the unit type and unit code together, so Value = 5 with
            // UnitType 1 becomes a Length quantity of 5 in the unit that string names.
            string C_UnitString = Addin.UnitInt2String(C_UnitType, Unit);
            MyParamaterObject.SetProperty("Value", new Melmedex.Core.Units.Quantity(Value, C_UnitString));
            MyParamaterObject.SetProperty("Access", Access);
            // The object is added to the container only while its write lock is held.
            using (context.ContainerWriteLock(MyContainerObject.ContainerReference))
            {
                MyContainerObject.AddDataObject(dynamicParameterObject);
            }
            // Input registers with the flag false and output with true; any other Access value
            // skips registration but still returns the new reference.
            if (Access == "eGeometryParameterInput")
            {
                ClientCreateParameterCommand.InvokeAndWait(context, MyParamaterObject.GetDataReference(), "Value", false, Expression, Name, ExpressionId);
            }
            else if (Access == "eGeometryParameterOutput")
            {
                ClientCreateParameterCommand.InvokeAndWait(context, MyParamaterObject.GetDataReference(), "Value", true, Expression, Name, ExpressionId);
            }
            ParameterAdapterReference.Set(dynamicParameterObject.GetDataReference());
        }
    }
}
