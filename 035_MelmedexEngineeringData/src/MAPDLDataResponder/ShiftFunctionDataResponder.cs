/*
 * When a shift-function property's reference-units qualifier changes, these responders keep the
 * stored reference temperature in step with it. Each Execute takes a container read lock, reads
 * the active qualifier option and the "Reference Temperature" variable, and passes them to the
 * shared base method. That method converts the variable's first value into the new unit and writes
 * it back into the property's table, suspending the container lock for the write. If the unit
 * conversion fails, nothing is written.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataResponder.Attributes;
using Melmedex.EngineeringData.DataResponder.Interfaces;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData.Commands;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.MAPDLDataResponder
{
    public class ShiftFunctionDataResponder
    {

        /// <summary>
        /// Only the first comma-separated token of newValue is used. For example, an option listing
        /// a temperature unit and then a time unit passes just the temperature unit on to the
        /// conversion.
        /// </summary>
        internal void ProcessReferenceUnitsChange(IProtectedContext cmdContext, DataContainerReference drContainer,
            IMaterialPropertyData propertyData, IDataVariable temperatureVariable, string newValue)
        {
            //Sync units of the reference quantities and the variable
            newValue = newValue.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)[0];  //Currently not forseeing other (currently unsupported) cases
            // If the variable holds no data, 0 K is used as the starting value. Switching to
            // Celsius therefore writes -273.15 °C instead of skipping the write.
            IDatum datum = new DatumClass(0, "K");
            if (temperatureVariable.Count() > 0)
            {
                //Refererence Quantities design point can change and still have valid value
                datum = temperatureVariable.GetDatum(0, false);
            }
            Quantity oldQty = new Quantity(datum.Value, datum.Unit);
            // The owner property and its sheet name and qualifier values together identify the
            // table that SetTabularDataCommand writes into.
            DataReference drOwnerProperty = Melmedex.EngineeringData.Commands.Util.GetOwnerProperty(cmdContext, drContainer, propertyData.ID);
            Dictionary<string, string> qualifierAndValues;
            string propNameMinusUnit = Melmedex.EngineeringData.Commands.Util.GetSheetNameAndQualifiers(cmdContext, propertyData, drOwnerProperty, out qualifierAndValues);
            // There is one variable column, typed like the temperature variable, to match the
            // single converted value placed in data.
            List<string> variableTypes = new List<string>() { temperatureVariable.TypeName };
            List<List<object>> data = new List<List<object>>();
            try
            {
                // ConvertUnit throws UnitsManagerException for incompatible units, such as a time
                // unit. The catch below then returns before any lock change or write happens.
                Quantity newQty = oldQty.ConvertUnit(newValue);
                data.Add(new List<object>() { newQty }); //Not null
            }
            catch (UnitsManagerException)
            {
                return;//There is impossible unit conversion so skip process
            }
            // Execute still holds a read lock on this container, so the lock is suspended while
            // the table is written and restored when the using block ends.
            using (LockingHelper.SuspendContainerLockAndGC(cmdContext, drContainer))
            {
                // The value is written to row 0, the same row whose datum was read by GetDatum(0,
                // false).
                SetTabularDataCommand.InvokeAndWait(drOwnerProperty, propNameMinusUnit, qualifierAndValues, 0/*row id*/, variableTypes, data);
            }
        }
    }

    /// <summary>
    /// This class and the two below share the base conversion and differ only in their qualifier
    /// and data attributes and the qualifier name they read.
    /// </summary>
    [SupportedQualifier("Definition", "William-Landel-Ferry")]
    [SupportedQualifier("Reference Units (Temperature)", null)]
    [SupportedData("Shift Function")]
    public class ShiftWLF: ShiftFunctionDataResponder, IPropertyDataResponder
    {
        public void Execute(IFullContext cmdContext, DataReference drPropertyData, bool fromResume)
        {
            using (LockingHelper.ContainerReadLockAndGC(cmdContext, drPropertyData.Container))
            {
                IMaterialPropertyData propertyData = cmdContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);
                string newUnit = propertyData.GetQualifierActiveOptionByName("Reference Units (Temperature)");
                IDataVariable variable = propertyData.GetVariableByType("Reference Temperature");
                ProcessReferenceUnitsChange(cmdContext, drPropertyData.Container, propertyData, variable, newUnit);
            }
        }
    }

    [SupportedQualifier("Definition", "Tool-Narayanaswamy")]
    [SupportedQualifier("Reference Units (Temperature)", null)]
    [SupportedData("Shift Function")]
    public class ShiftTN : ShiftFunctionDataResponder, IPropertyDataResponder
    {
        public void Execute(IFullContext cmdContext, DataReference drPropertyData, bool fromResume)
        {
            using (LockingHelper.ContainerReadLockAndGC(cmdContext, drPropertyData.Container))
            {
                IMaterialPropertyData propertyData = cmdContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);
                string newUnit = propertyData.GetQualifierActiveOptionByName("Reference Units (Temperature)");
                IDataVariable variable = propertyData.GetVariableByType("Reference Temperature");
                ProcessReferenceUnitsChange(cmdContext, drPropertyData.Container, propertyData, variable, newUnit);
            }
        }
    }

    /// <summary>
    /// This qualifier's option can name both a temperature and a time unit, and only the leading
    /// temperature unit is converted.
    /// </summary>
    [SupportedQualifier("Definition", "Tool-Narayanaswamy w/ Fictive Temperature")]
    [SupportedQualifier("Reference Units (Temperature, Time)", null)]
    [SupportedData("C1-C3")]
    public class ShiftTNF : ShiftFunctionDataResponder, IPropertyDataResponder
    {
        public void Execute(IFullContext cmdContext, DataReference drPropertyData, bool fromResume)
        {
            using (LockingHelper.ContainerReadLockAndGC(cmdContext, drPropertyData.Container))
            {
                IMaterialPropertyData propertyData = cmdContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);
                string newUnit = propertyData.GetQualifierActiveOptionByName("Reference Units (Temperature, Time)");
                IDataVariable variable = propertyData.GetVariableByType("Reference Temperature");
                ProcessReferenceUnitsChange(cmdContext, drPropertyData.Container, propertyData, variable, newUnit);
            }
        }
    }
}
