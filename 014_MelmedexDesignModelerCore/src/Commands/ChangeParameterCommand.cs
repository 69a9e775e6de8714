using System.Threading;

namespace Melmedex.DesignModeler.Core.Commands
{
    #region Using Directives

    using System;
    using System.Globalization;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.DesignModeler.Core.Queries;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.Utilities;

    #endregion

    /// <summary>
    ///     ChangeParameter Command: Propagates a geometry editor parameter change through the Addin and to the Project Schematic
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Geometry", "ChangeParameter")]
    [Command("ChangeParameter", Namespace = "DesignModeler", Exposure = ExposureLevel.Internal)]
    public class ChangeParameterCommand : ICommand
    {
        #region Command Parameters

        /// <summary>
        ///     Geometry Data Reference
        /// </summary>
        [Parameter]
        public DataReference GeometryDataRef;

        /// <summary>
        ///     Name of the Parameter
        /// </summary>
        [Parameter]
        public string ParameterName;

        /// <summary>
        ///     Value of Parameter
        /// </summary>
        [Parameter]
        public double ParameterValue;

        /// <summary>
        ///     Unit Category Type of Parameter (Undefined, Length, Angle, Dimensionless)
        /// </summary>
        [Parameter]
        public int UnitType;

        /// <summary>
        ///     Unit of Parameter
        /// </summary>
        [Parameter]
        public int Unit;

        /// <summary>
        ///     Whether the parameter is Input or Output
        /// </summary>
        [Parameter(IsOptional = true)]
        public string Access;

        #endregion

        #region Execute

        /// <summary>
        /// Change parameter value and update contents to Project Schematic.
        /// </summary>
        /// <param name="context">
        /// Command context.
        /// </param>
        public void Execute(IFullContext context)
        {
            if (Access == "eGeometryParameterOutput")
            {
                // Output parameters are not editable. But during Modeler Open, we need encompass a way
                // to inject Creation Time parameter values for Geometry as this was happening in
                // SC_Utility.modeler before refactoring.
                DataObjectContainer dataContainer;
                // This lock covers only the container lookup. The data objects are then scanned
                // under the container's own lock.
                using (context.ContainerReadLock(GeometryDataRef.Container))
                {
                    dataContainer = context.Project.GetContainerObject(GeometryDataRef.Container,
                                        "DesignModelerMagicKey") as DataObjectContainer;
                }
                DataObject dataObject = null;
                if (dataContainer != null)
                {
                    using (context.ContainerReadLock(dataContainer.ContainerReference))
                    {
                        // The first record whose name is "DesignModelerParameter" and whose
                        // ParameterName matches is taken. Any later duplicates are ignored.
                        foreach (var obj in dataContainer.GetAllDataObjects())
                        {
                            if (obj.Name == "DesignModelerParameter")
                            {
                                var p_name = obj.GetProperty("ParameterName") as string;
                                if (p_name == ParameterName)
                                {
                                    dataObject = obj;
                                    break;
                                }
                            }
                        }
                    }
                }
                // If there is no record for this name, the command does nothing. Output values are
                // never created here, only overwritten.
                if (dataObject != null)
                {
                    // UnitInt2String is used on this branch, while the input branch uses
                    // GetUnitString.
                    var unitName = Addin.UnitInt2String(UnitType, Unit);
                    // A write lock is needed because the search above ran under a read lock only.
                    using (context.ContainerWriteLock(dataContainer.ContainerReference))
                    {
                        // The stored value is replaced by a quantity that carries the incoming
                        // unit. The value is not converted to the unit held before.
                        dataObject.SetProperty("Value", new Melmedex.Core.Units.Quantity(ParameterValue, unitName));
                    }
                }
            }
            else // now revised to work only with the input parameters used by Geometry
            {
                var paramContainerMap = DesignModelerParameterQueryInvoker
                    .InvokeAndWait(context, GeometryDataRef.Container, ParameterName);

                // A missing name gives zero matches, and the command then does nothing. It also
                // does nothing when there is more than one match.
                if (paramContainerMap.Count != 1)
                {
                    return;
                }

                var unitName = Addin.GetUnitString(UnitType, Unit);

                // This parameter reference now actually refers to parameters child data
                // map in parameter manager
                var parmDataRef = ListOperations.First(GetParametersForEntityPropertyQuery.InvokeAndWait(context,
                    paramContainerMap[ParameterName], "Value"));

                // Call casts string to type specified in type parameter.
                Melmedex.Core.Units.Quantity oldQuantity =
                    DataModelHelper.GetProperty<Melmedex.Core.Units.Quantity>(context, parmDataRef, "Value");
                Thread.Sleep(100);
                // A missing unit or quantity name becomes the empty string, so the Length checks
                // and comparisons below never see null.
                var oldUnitString = oldQuantity.Unit ?? string.Empty;
                var oldQuantityName = DataModelHelper.GetProperty<System.String>(context, parmDataRef, "ValueQuantityName");
                if (oldQuantityName == null)
                {
                    oldQuantityName = string.Empty;
                }

                // Determine the quantity name we'll need for that unit type number.
                var newQuantityName = string.Empty;
                // Any UnitType other than 1, 2 or 3 maps to the empty quantity name. The name then
                // matches a stored empty name, so that case takes the conversion path.
                if (UnitType == 1)
                {
                    newQuantityName = "Length";
                }
                else if (UnitType == 2)
                {
                    newQuantityName = "Angle";
                }
                else if (UnitType == 3)
                {
                    newQuantityName = "Dimensionless";
                }

                // Always ensure no automatic conversions from unit type give us the wrong index/value
                // in the GeometryEditor.
                var localValue = ParameterValue;
                Thread.Sleep(100); // Ensure automatic unit conversions do not interfere with math. Needed for at least Angle.

                // The conversion and the early return run only when the quantity type is
                // unchanged. When it changes, the value is sent as given, with no conversion and
                // no equality check.
                if (oldQuantityName == newQuantityName)
                {
                    // If old unit is not empty and differs from the new unit, convert the value
                    // into the old unit.
                    if (oldUnitString.Length > 0 && unitName.Length > 0 && oldUnitString != unitName)
                    {
                        var q = new Melmedex.Core.Units.Quantity(localValue, unitName);
                        localValue = q.GetConvertedValue(oldUnitString);
                    }

                    // Return if the old value in project schematic already matches the value in DM.
                    // Use a double tolerance here.
                    var doubleTolerance = 0.000000001;
                    // Values that differ by less than 1e-9 count as equal, and nothing is written.
                    // This keeps rounding left over from a unit conversion from triggering a
                    // design point update.
                    if (Math.Abs(oldQuantity.Value - localValue) < doubleTolerance)
                    {
                        return;
                    }
                }

                // The invariant culture always gives a '.' decimal separator, whatever the locale
                // of the machine. This keeps the value parseable when it is joined with the unit
                // below.
                var longString = localValue.ToString(CultureInfo.InvariantCulture);

                // Unit quantity name set. We don't need to localize since integers are expected for the unit.
                // Ideally once we have converted the units, we would send the value as one string joining the value+units
                // but for now, PM still requires them individually.
                if (oldQuantityName != newQuantityName)
                {
                    SetParameterQuantityNameCommand.InvokeAndWait(context, parmDataRef, newQuantityName);

                    // The new value is not converted when the quantity type changes, so from here
                    // on its unit is the incoming one and not the one stored before.
                    oldUnitString = unitName;

                    // Update the quantity name of all Value properties that use this parameter
                    DataContainerReference cont = GeometryDataRef.Container;
                    var data_container = context.Project.GetContainerObject(cont, "DesignModelerMagicKey") as DataObjectContainer;

                    var dependents = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, parmDataRef, null);
                    // Only the Value member of each dependent's type spec is retyped. Members that
                    // are not quantity specs are skipped.
                    foreach (var key in dependents.Keys)
                    {
                        //Updating all values that depend in this parameter
                        var obj = data_container.GetDataObject(key);

                        var p_type = obj.TypeSpec;
                        var q_type = p_type.GetMember("Value") as Melmedex.Core.DataSpecs.QuantitySpec;

                        if (q_type != null)
                        {
                            q_type.QuantityName = newQuantityName;
                        }
                    }
                }

                // Set the Long String delta value in the Parameter Manager, substitute value:
                Thread.Sleep(100); // Otherwise the improper plugin PM_numeric_changed signal handler crashes in C++ on assert.
                var newQuantityString = longString;
                // When the stored unit is empty, the value is sent without a bracketed unit. After
                // a quantity type change, oldUnitString holds the new unit, so a value of 2.5 in
                // unit "mm" goes out as "2.5 [mm]".
                if (oldUnitString.Length > 0)
                {
                    newQuantityString = longString + " [" + oldUnitString + "]";
                }

                // Set the changed value for this parameter in the active design point:
                var activeDesignPoint = GetActiveDesignPointQuery.InvokeAndWait(context);
                // This is the only step that changes the parameter's value, and it writes to the
                // active design point.
                SetParameterInDesignPointCommand.InvokeAndWait(context, activeDesignPoint, parmDataRef, newQuantityString);
            }
        }

        #endregion
    }
}
