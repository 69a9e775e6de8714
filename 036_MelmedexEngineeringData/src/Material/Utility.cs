using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Material
{
    /// <summary>
    /// Utility functionality for Engineering data.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Determines if the user owns the material.
        /// </summary>
        /// <param name="prop">The property to determine ownership of.</param>
        /// <returns>True if the user owns the property; otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="prop" /> is null.</exception>
        public static bool IsPropertyUserMat(IMaterialProperty prop)
        {
            // Returns true as soon as any one data set of the property carries a "UserMat"
            // qualifier; a property with no data sets returns false.
            foreach (IMaterialPropertyData data in prop.MaterialPropertyDatas)
            {
                if (data.GetQualifierByName("UserMat") != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Set Color into the owner material.
        /// </summary>
        /// <param name="mat">Material</param>
        /// <param name="color">color object defining the appearance color</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="mat" /> is null.</exception>
        public static void SetColor(IMaterial mat, Melmedex.Utilities.Color color)
        {
            // Fetch material properties
            IMaterialProperty matProp_Appearance = mat.GetPropertyByType("Appearance");
            // The Appearance property and its Color data sheet are looked up with empty qualifier
            // arguments; neither lookup result is checked before use.
            IMaterialPropertyData dataSheet_ARGB = matProp_Appearance.GetMaterialPropertyDataByType("Color", string.Empty, string.Empty);

            IDataVariable colorValue_Red = dataSheet_ARGB.GetVariableByType("Red");
            IDataVariable colorValue_Green = dataSheet_ARGB.GetVariableByType("Green");
            IDataVariable colorValue_Blue = dataSheet_ARGB.GetVariableByType("Blue");

            // A null color writes -1 into each channel instead of a real component value, so
            // GetColor on the same material then returns a Color built from -1, -1, -1. Only row 0
            // is written, and no alpha channel is set despite the data sheet name.
            colorValue_Red.SetDatum(0, (color == null ? -1 : color.Red));
            colorValue_Green.SetDatum(0, (color == null ? -1 : color.Green));
            colorValue_Blue.SetDatum(0, (color == null ? -1 : color.Blue));
        }

        /// <summary>
        /// Get Color from the owner material.
        /// </summary>
        /// <param name="mat">Material</param>
        /// <returns>Color object defining the appearance color</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="mat" /> is null.</exception>
        public static Melmedex.Utilities.Color GetColor(IMaterial mat)
        {
            // Fetch material properties
            IMaterialProperty matProp_Appearance = mat.GetPropertyByType("Appearance");
            // The same lookup is used as in SetColor, so both methods address the same Red, Green
            // and Blue variables.
            IMaterialPropertyData dataSheet_ARGB = matProp_Appearance.GetMaterialPropertyDataByType("Color", string.Empty, string.Empty);

            IDataVariable colorValue_Red = dataSheet_ARGB.GetVariableByType("Red");
            IDataVariable colorValue_Green = dataSheet_ARGB.GetVariableByType("Green");
            IDataVariable colorValue_Blue = dataSheet_ARGB.GetVariableByType("Blue");

            // Each channel is read from row 0 and narrowed to float. GetDatum(0).Value is used
            // directly, so a data sheet whose channel has no datum at row 0 is not handled here.
            Melmedex.Utilities.Color color = new Melmedex.Utilities.Color((float)colorValue_Red.GetDatum(0).Value, (float)colorValue_Green.GetDatum(0).Value, (float)colorValue_Blue.GetDatum(0).Value);

            return color;
        }

        /// <summary>
        /// Remove undefined variables. An undefined variable is a variable with zero occurrences.
        /// </summary>
        /// <param name="propData">A material property data.</param>
        public static void RemoveVariables(IVariableTable propData)
        {
            List<IDataVariable> undefinedVariables = new List<IDataVariable>();
            foreach (IDataVariable variable in propData.Variables)
            {
                // A variable counts as undefined only when both its minimum and initial occurrence
                // counts are zero; a variable with a nonzero minimum is kept even if it holds no
                // data.
                if (variable.MinOccurrences == 0 && variable.InitialOccurrences == 0)
                {
                    undefinedVariables.Add(variable);
                }
            }
            // Undefined variables are gathered into a separate list first and removed afterwards,
            // because removing from propData.Variables while enumerating it would invalidate the
            // enumerator.
            foreach (IDataVariable variable in undefinedVariables)
            {
                // This will remove the variable from the collection
                if (propData.PrimaryIndependent == variable && propData.Independents.Count > 0)
                {
                    // If the removing the variable is also the current primary independent within the collection, then
                    // the API does not set the new primary.  Set explicitely
                    propData.SetPrimaryIndependent(propData.Independents.Get(0).TypeName);
                }

                // Removal comes after the primary independent has been reassigned; if the table
                // has no independents left, the primary is not reassigned and the variable is
                // removed anyway.
                propData.RemoveVariable(variable);
            }
        }


        /// <summary>
        /// Determines whether the properties/messages of Mode I and Mode II of Debonding should be 'grayed out' in R19.2 based on the active debonding interface mode.
        /// </summary>
        /// <remarks>
        /// For 'Fracture-Energies based Debonding and Separation-Distance based Debonding' in R19.2,
        /// when mode I is active, the variables related to Mode-II will be shown as disabled, and vice versa.
        /// </remarks>
        /// <param name="variable">The variable.</param>
        /// <returns>
        /// True if the properties/messages of Mode I and Mode II of Debonding should be 'grayed out' depending on the indicated choice (Mode I or Mode II); otherwise false.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="variable" /> is null.</exception>
        public static bool IsCZMDebondingModeVariableRO(IDataVariable variable)
        {
            //Parameters
            //  - variable: variable that is tested to decide if it is chosen for 'grayed out' or not
            //Return Value
            //  - Bool: Flag. 'true' is returned if it needs to be grayed out, 'false' otherwise.
            if ((variable.Owner.TypeName == "Fracture-Energies based Debonding") || (variable.Owner.TypeName == "Separation-Distance based Debonding"))
            {
                if (variable.Owner.QualifierColl.Count == 0) // if it has only two property data (bi-linear + exponential) then nothing to gray out
                    return false;
                // Only data sets carrying the "Debonding Interface Mode" qualifier are checked by
                // variable name; other qualified data sets fall through and return false.
                Melviren.TabularData.IQualifier qual = variable.Owner.GetQualifierByName("Debonding Interface Mode");
                if (qual != null)
                {
                    // If there is debonding mode qualifier then we are looking at the multi-linear/power law/tabular property data set.
                    // This one also needs to be examined here, since it has interface mode specific variables that needs to be gray out based on the indicated debonding interface mode
                    return Utility.IsCZMDebondingModeVariableRO(variable.Name, variable.Owner.GetQualifierActiveOptionByName("Debonding Interface Mode"));
                }
            }
            // Variables owned by any other data set type are never grayed out by this check.
            return false;
        }

        /// <summary>
        /// Determines whether the indicated variable should show up as disabled or not for a given debonding interface mode
        /// </summary>
        /// <remarks>
        /// In R19.2 release the MTTB 'Fracture-Energies based Debonding' and 'Separation-Distance based Debonding' datasheet only had two Mode-I and Mode-II datasheet properties
        /// For R20.1, the additional above named mats support multilinear and power law based data.  Properties of these can have further debond interface mode specific variables (such as mode-ii specific for mode-i)
        /// that should show up as disabled.
        /// </remarks>
        /// <param name="variableName">Name of the variable</param>
        /// <param name="mode">CZM interface mode qualifier</param>
        /// <returns>True if the variable is disabled; otherwise false.</returns>
        public static bool IsCZMDebondingModeVariableRO(string variableName, string mode)
        {
            // if Debonding Interface Mode = "Mode I" then tangential-related fields need to be greyed out
            if (mode == "Mode I")
                return variableName.Contains("Tangential") && variableName != "Tangential Slip Under Normal Compression";

            // if Debonding Interface Mode = "Mode II" then mode-I-related fields needs to be greyed out 
            // (this logic does not cover Mode-I specific variables introduced by two-paramter (i.e. power law) in R20.1, VariableNames from a two 
            // parameter mode-i property data shown in R19.2 is 'Tangential Slip at the Completion of Debonding Under Pure Shear' and 'Sliding Friction Angle'
            return mode == "Mode II" &&
                    (variableName == "Tangential Slip Under Normal Compression" || variableName == "Maximum Normal Contact Stress" ||
                     variableName == "Critical Fracture Energy for Normal Separation" || variableName == "Contact Gap at the Completion of Debonding");
        }

        /// <summary>
        /// Calls BeginBatchUpdate on the tabular data referenced by the specified data reference.
        /// </summary>
        /// <param name="context">Context within which the database interaction occurs.</param>
        /// <param name="drUnknownType"> IDataReference containing the TableEdit module path and property name.</param>
        /// <returns>Bool indicating if TableEdit control was successfully updated on the client.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="context" /> or <paramref name="drUnknownType" /> are null.</exception>
        public static bool BeginTabularDataBatchUpdate(IFullContext context, DataReference drUnknownType)
        {
            // The reference is first bound as a whole material property. Only if that fails is it
            // bound as a single data table, so a reference that could bind both ways is always
            // treated as a property.
            IMaterialProperty matProp = context.Project.TryBind<IMaterialProperty>(drUnknownType);

            if (matProp != null)
            {
                // Starting the batch on the property also starts it on every data table and
                // variable beneath it.
                Utility.BeginTabularDataBatchUpdate(matProp);
                return true;
            }
            else
            {
                IVariableTable matData = context.Project.TryBind<IVariableTable>(drUnknownType);
                if (matData != null)
                {
                    Utility.BeginTabularDataBatchUpdate(matData);
                    return true;
                }

            }
            // False means the reference bound to neither type and no batch update was started.
            return false;
        }

        /// <summary>
        /// Calls BeginBatchUpdate on the material property.
        /// </summary>
        /// <remarks>
        /// BeginBatchUpdate is called on the Material Property and MaterialDataSheet for the indicated IMaterialProperty object instance.
        /// This function is common code used for handling common batch update functionality to improve performance.
        /// </remarks>
        /// <param name="dataSheetColl">The material property.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="dataSheetColl" /> is null.</exception>
        public static void BeginTabularDataBatchUpdate(IMaterialProperty dataSheetColl)
        {
            // A null property is ignored here rather than raising an exception. The object is cast
            // to EDBaseClass, so an implementation that does not derive from it will fail on the
            // call.
            if (!(dataSheetColl == null))
            {
                // Call BeginBatchUpdate for the reference(s) for material property chosen
                (dataSheetColl as EDBaseClass).BeginBatchUpdate();

                // Each data set is treated as an IVariableTable so the table overload can start
                // batching on its variables too.
                foreach (IVariableTable matPropData in dataSheetColl.MaterialPropertyDatas)
                {
                    Utility.BeginTabularDataBatchUpdate(matPropData);
                }
            }
        }

        /// <summary>
        /// Calls BeginBatchUpdate on the material data.
        /// </summary>
        /// <remarks>
        /// BeginBatchUpdate is called on the MaterialDataSheet and the MaterialPropertyVariables within it
        /// for the indicated IVariableTable object instance.
        /// This function is common code used for handling common batch update functionality to improve performance.
        /// </remarks>
        /// <param name="dataSheet">The material property data.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="dataSheet" /> is null.</exception>
        public static void BeginTabularDataBatchUpdate(IVariableTable dataSheet)
        {
            // The table is batched first, then each of its variables; every variable is also
            // assumed to derive from EDBaseClass.
            if (!(dataSheet == null))
            {
                // Call BeginBatchUpdate for each reference(s) for material property data chosen
                (dataSheet as EDBaseClass).BeginBatchUpdate();

                foreach (Melviren.TabularData.IVariable matPropVar in dataSheet.Variables)
                {
                    (matPropVar as EDBaseClass).BeginBatchUpdate();
                }
            }
        }

        /// <summary>
        /// Calls EndBatchUpdate on the tabular data referenced by the specified data reference.
        /// </summary>
        /// <param name="context">Context within which the database interaction occurs.</param>
        /// <param name="drUnknownType">IDataReference containing the TableEdit module path and property name.</param>
        /// <returns>Bool indicating if TableEdit control was successfully updated on the client.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="context" /> or <paramref name="drUnknownType" /> are null.</exception>
        public static bool EndTabularDataBatchUpdate(IFullContext context, DataReference drUnknownType)
        {
            // The binding order is the same as in BeginTabularDataBatchUpdate, so a begin and end
            // on the same reference reach the same objects.
            IMaterialProperty matProp = context.Project.TryBind<IMaterialProperty>(drUnknownType);

            if (matProp != null)
            {
                Utility.EndTabularDataBatchUpdate(matProp);
                return true;
            }
            else
            {
                IVariableTable matData = context.Project.TryBind<IVariableTable>(drUnknownType);
                if (matData != null)
                {
                    Utility.EndTabularDataBatchUpdate(matData);
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Calls EndBatchUpdate on the material property.
        /// </summary>
        /// <remarks>
        /// EndBatchUpdate is called on the Material Property and MaterialDataSheet for the indicated IMaterialProperty object instance.
        /// This function is common code used for handling common batch update functionality to improve performance.
        /// </remarks>
        /// <param name="dataSheetColl">The material property.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="dataSheetColl" /> is null.</exception>
        public static void EndTabularDataBatchUpdate(IMaterialProperty dataSheetColl)
        {
            // The end calls mirror the begin calls over the same hierarchy: the property first,
            // then each table and its variables. Each Begin call needs a matching End call on the
            // same objects.
            if (!(dataSheetColl == null))
            {
                // Call EndBatchUpdate for the reference(s) for material property chosen
                (dataSheetColl as EDBaseClass).EndBatchUpdate();
                
                foreach (IVariableTable matPropData in dataSheetColl.MaterialPropertyDatas)
                {
                    Utility.EndTabularDataBatchUpdate(matPropData);
                }
            }
        }

        /// <summary>
        /// Calls EndBatchUpdate on the material data.
        /// </summary>
        /// <remarks>
        /// EndBatchUpdate is called on the MaterialDataSheet and the MaterialPropertyVariables within it
        /// for the indicated IVariableTable object instance.
        /// This function is common code used for handling common batch update functionality to improve performance.
        /// </remarks>
        /// <param name="dataSheet">The material property data.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="dataSheet" /> is null.</exception>
        public static void EndTabularDataBatchUpdate(IVariableTable dataSheet)
        {
            // The table's own batch ends before its variables' batches do, in the same order used
            // to begin them.
            if (!(dataSheet == null))
            {
                // Call EndBatchUpdate for each reference(s) for material property data chosen
                (dataSheet as EDBaseClass).EndBatchUpdate();

                foreach (Melviren.TabularData.IVariable matPropVar in dataSheet.Variables)
                {
                    (matPropVar as EDBaseClass).EndBatchUpdate();
                }
            }
        }

    }

}
