using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.Core.HDF5ThreadSafety;
using Melviren.HDF5.Interop;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// Provides helper functions used when reading datat from an HDF5 file.
    /// </summary>
    public static class Hdf5Helper
    {
        #region Fields

        public const string Materials = "/Materials"; /// The top level HDF5 group name for a library of materials.
        public const string ParameterTable = "parameter_table"; /// Name of the HDF5 table that contains a material properties' parameters.
        public const string VariableTable = "table_0"; /// Name of the HDF5 table that contains a material properties' variables.

        #endregion

        /// <summary>
        /// Determines whether the specified file is HDF5.
        /// </summary>
        /// <param name="fullFileName">The file name.</param>
        /// <returns></returns>
        public static bool IsHdf5(string fullFileName)
        {
            // The existence check runs first because H5F.IsHdf5 is given only paths that exist.
            using (HDF5UseLock.LockOnInstance())
            {
                return File.Exists(fullFileName) && H5F.IsHdf5(fullFileName);
            }
        }

        /// <summary>
        /// Reads a attribute from a HDF5 group as a string.
        /// </summary>
        /// <param name="groupId">The group to read the attribute from.</param>
        /// <param name="attributeName">The attribute name.</param>
        /// <returns></returns>
        public static string ReadAttributeString(H5GroupId groupId, string attributeName)
        {
            // This takes no HDF5 lock. Callers in this file call it while holding HDF5UseLock.
            var attributes = new string[1];
            if (H5A.Exists(groupId, attributeName))
            {
                var attId = H5A.Open(groupId, attributeName);
                H5A.UTF8.Read(attId, ref attributes);
                H5A.Close(attId);
            }
            // Returns null when the attribute is absent, because the array element is never
            // assigned. Callers such as the Description initializer substitute string.Empty
            // themselves.
            return attributes[0];
        }

        /// <summary>
        /// Reads an HDF5 table that contains the material properties' parameters.
        /// </summary>
        /// <param name="modelGroupId">The material properties' HDF5 group identifier.</param>
        /// <returns></returns>
        public static string[] GetHdf5ParameterTableData(H5GroupId modelGroupId)
        {
            string[] result;

            if (null == modelGroupId)
                return null;
            // the parameter table contains name, unit and value entries
            using (HDF5UseLock.LockOnInstance())
            {
                // the material requires a valid parameter table
                if (!H5L.DatasetExists(modelGroupId, ParameterTable))
                    result = null;
                else
                {
                    // get the number of rows and columns in the HDF5 dataset
                    long fields, records;
                    H5TB.GetTableInfo(modelGroupId, ParameterTable, out fields, out records);

                    // the table must have three columns
                    if (fields != 3 || records < 0 || records > int.MaxValue / fields)
                        result = null;
                    else
                    {
                        // read the dataset contents into a string array
                        var parameterTableData = new string[fields * records];
                        H5TB.UTF8.ReadTable(modelGroupId, ParameterTable, ref parameterTableData);
                        result = parameterTableData;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads an HDF5 table that contains the material properties' variables.
        /// </summary>
        /// <param name="modelGroupId">The material properties' HDF5 group identifier.</param>
        /// <returns></returns>
        public static string[] GetHdf5VariableTableData(H5GroupId modelGroupId)
        {
            string[] result;

            if (null == modelGroupId)
                return null;
            // see if there is a variables table with data points that can be read
            using (HDF5UseLock.LockOnInstance())
            {
                if (!H5L.DatasetExists(modelGroupId, VariableTable))
                    result = null;
                else
                {
                    long fields, records;
                    H5TB.GetTableInfo(modelGroupId, VariableTable, out fields, out records);
                    // Any positive column count is accepted here. The upper bound keeps fields *
                    // records from overflowing the int array length, and fields <= 0 also guards
                    // the division.
                    if (fields <= 0 || records < 0 || records > int.MaxValue / fields)
                        result = null;
                    else
                    {
                        var variableTableData = new string[fields * records];

                        // read the dataset contents into a string array
                        H5TB.UTF8.ReadTable(modelGroupId, VariableTable, ref variableTableData);
                        result = variableTableData;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps expression variables to values for a specified material property.
        /// </summary>
        /// <param name="expressionVariables">The expression variables.</param>
        /// <param name="parameterTableData">The material property's parameter table data.</param>
        /// <param name="variableTableData">The material property variable table data.</param>
        /// <returns></returns>
        public static Dictionary<string, List<DatumClass>> GetHdf5PropertyParameterExpression(
            Dictionary<string, List<DatumClass>> expressionVariables, string[] parameterTableData,
            string[] variableTableData)
        {
            if (parameterTableData == null)
                return expressionVariables;
            var constantVariableNames = new List<string>();
            // The parameter table is read as flat triples (name, unit, value), so row i sits at
            // indices i*3 to i*3+2. The unit column at i*3+1 is not read here. Any remainder left
            // after dividing the length by 3 is dropped.
            for (int i = 0; i < (parameterTableData.Length / 3); i++)
            {
                var variableName = parameterTableData[i * 3];
                variableName = FixVariableName(variableName);

                var values = new List<DatumClass>();
                var valueStr = parameterTableData[(i * 3) + 2];
                // An empty value marks a variable whose data points come from the variable table.
                // Its list starts empty and is filled in the second loop.
                if (string.IsNullOrEmpty(valueStr))
                {
                    constantVariableNames.Add(variableName);
                }
                else
                {
                    var value = ParseValueExpression(valueStr);
                    values.Add(value);
                }
                // Dictionary.Add throws on a duplicate name, including two names that become equal
                // after FixVariableName. It also throws when the name matches the single-value
                // entry added for a non-table expression. The caller's catch then skips the rest
                // of that property.
                expressionVariables.Add(variableName, values);
            }

            if (variableTableData == null)
                return expressionVariables;
            // With no constant variables there is no row width, so stopping here also avoids a
            // division by zero in the loop below.
            var numberOfVariables = constantVariableNames.Count;
            if (numberOfVariables == 0)
                return expressionVariables;
            // Each row of the variable table holds one value per constant parameter, in
            // parameter-table order. Example: constants A and B with 6 entries give 3 rows, so
            // entry i*2+0 goes to A and i*2+1 goes to B. Trailing entries that do not fill a whole
            // row are ignored.
            for (int i = 0; i < (variableTableData.Length / numberOfVariables); i++)
            {
                var j = 0;
                foreach (var variableName in constantVariableNames)
                {
                    var valueStr = variableTableData[i * numberOfVariables + j];
                    var value = ParseValueExpression(valueStr);
                    expressionVariables[variableName].Add(value);
                    j++;
                }
            }

            return expressionVariables;
        }

        /// <summary>
        /// Parse an HDF5 expression of the form {value expression} + [{unit expression}]
        /// </summary>
        /// <param name="valueExpression">The value length expression where value in {value][value] where [value] is the units length expression.</param>
        /// <returns></returns>
        public static DatumClass ParseValueExpression(string valueExpression)
        {
            double val = 0;

            // Only the first bracketed group is treated as the unit. Example: "200 [GPa]" gives
            // unit "GPa" and value 200.
            MatchCollection matches = Regex.Matches(valueExpression, @"\[(.*?)\]");

            // if there aren't any units, return the value
            if (matches.Count == 0)
            {
                // A failed parse leaves val at 0, so unparseable text becomes a zero value instead
                // of an error.
                Double.TryParse(valueExpression, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val);
                return new DatumClass(val, String.Empty);
            }

            string unitMatch = matches[0].Value;
            string unitString = unitMatch.Replace("[", "");
            unitString = unitString.Replace("]", "");

            // Replace removes every occurrence of the matched unit text, not only the first one.
            string temp = valueExpression.Replace(unitMatch, "").Trim();

            // The invariant culture is used, so the decimal separator read here does not depend
            // on the machine's locale.
            Double.TryParse(temp, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val);
            return new DatumClass(val, unitString);
        }

        /// <summary>
        /// Removes illegal characters from a variable name.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <returns></returns>
        public static string FixVariableName(string variableName)
        {
            string result = variableName.Replace("{", "");
            result = result.Replace("}", "");
            return FormatVariableNameForComparison(result);
        }

        /// <summary>
        /// Strips apostrophes, all whitespace and closing braces so names from the file and from
        /// the material model compare equal. Example: "Mean Stress" becomes "MeanStress".
        /// </summary>
        public static string FormatVariableNameForComparison(string variableName)
        {
            string result = variableName.Replace("'", "");
            result = Regex.Replace(result, @"\s+", "");
            return result.Replace("}", "");
        }

        /// <summary>
        /// Resolves the definition for a material property if the model is a special case.
        /// </summary>
        /// <param name="model">The model name.</param>
        /// <param name="def">The definition name.</param>
        /// <returns>The corrected definition name</returns>
        public static string ResolveDefinition(string model, string def)
        {
            // Alternating Stress needs "Mean Stress" for definition
            if (model == "Alternating Stress")
                def = "Mean Stress";

            return def;
        }

        /// <summary>
        /// Resolves the variables for a material property if the model is a special case.
        /// </summary>
        /// <param name="expressionVariables">The expression variables.</param>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        public static Dictionary<string, List<DatumClass>> ResolveVariables(Dictionary<string, List<DatumClass>> expressionVariables, string model)
        {
            // Alternating Stress needs Cycles and Mean Stress
            if (model == "Alternating Stress" && !expressionVariables.ContainsKey(FixVariableName("Mean Stress")) && expressionVariables.ContainsKey("Cycles"))
            {
                // Mean Stress with value 0 and unit Pa based on length of Cycles
                List<DatumClass> datumList = expressionVariables["Cycles"].Select(datum => new DatumClass(0, "Pa" )).ToList();
                // The key is normalised so it matches the names produced from the parameter table.
                // The guard above checks the same normalised "MeanStress" key.
                expressionVariables.Add(FixVariableName("Mean Stress"), datumList);
            }

            return expressionVariables;
        }


        /// <summary>
        /// Sets variable data for the timetemperature table for when the variables aren't set up correctly.
        /// </summary>
        /// <param name="pIMaterial">The material.</param>
        /// <param name="matlModel">The material property model.</param>
        /// <param name="expressionVariables">The material property expression variables.</param>
        public static void SetVariableData(IMaterial pIMaterial, string matlModel, Dictionary<string, List<DatumClass>> expressionVariables)
        {
            // Assign the material variables
            var property = pIMaterial.MaterialProperties.GetByType(matlModel);
            // GetByType can return null if IncludeProperty did not add the model. The
            // NullReferenceException that would cause is caught by the caller's per-property
            // handler.
            foreach (var data in property.MaterialPropertyDatas)
            {
                var variableTable = data as IVariableTable;
                if (variableTable != null)
                {
                    foreach (var variable in variableTable.Variables)
                    {
                        var dataVariable = variable as Variable;
                        if (dataVariable != null)
                        {
                            var variableName = dataVariable.Name;
                            // Variable names are normalised the same way as the dictionary keys,
                            // otherwise a name like "Mean Stress" would never match "MeanStress".
                            variableName = FormatVariableNameForComparison(variableName);
                            if (expressionVariables.ContainsKey(variableName))
                            {
                                // The "Cycles" parameter is Unitless, ValueCH has a unit
                                var dcc = new DatumCollClass();
                                foreach (var datum in expressionVariables[variableName])
                                {
                                    dcc.Add(datum);
                                }
                                // This replaces the variable's whole datum collection rather than
                                // appending to it.
                                dataVariable.DatumColl = dcc;
                            }
                        }
                    }
                }
            }

            return;
        }
    }


    /// <summary>
    /// Implementation of ICanRead to provide an HDF5 import for materials.
    /// </summary>
    [SupportedFormat("HDF5", "HDF5 Material Files", "h5", "Read materials from an HDF5 material file.")]
    [ImportReader("HDF5Reader", "Read materials from an HDF5 material file.", EngineeringDataType.Material)]
    public class Hdf5Reader : IReaderWriterItf, ICanRead
    {
        #region IMaterialReader Members

        /// <summary>
        /// This method is required for the interface, but is not currently used.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="name"></param>
        /// <param name="ignoreErrors"></param>
        /// <param name="metaContainer"></param>
        /// <exception cref="System.NotSupportedException"></exception>
        public void Load(string source, object target, string name, bool ignoreErrors, object metaContainer)
        {
            throw new NotSupportedException();
        }

        public void LoadXml(string source, object target, string type, string name, object metaContainer)
        {
            using (HDF5UseLock.LockOnInstance())
            {
                var pMetaMaterial = metaContainer as IMaterial;
                if (null == pMetaMaterial)
                    return;

                var materialNames = new List<string>();
                // Open handles are released in the finally block below, also when an exception
                // occurs outside the per-material try.
                var materialsfileId = H5F.Open(source, H5F.OpenMode.ReadOnly);
                H5GroupId rootGroupId = null;
                try
                {
                    rootGroupId = H5G.Open(materialsfileId, Hdf5Helper.Materials);
                    H5L.GetLinkNamesByType(rootGroupId, materialNames, H5I.ObjectType.Group);

                foreach (var materialName in materialNames)
                {
                    var materialGroupId = H5G.Open(rootGroupId, "./" + materialName);
                    IMaterial pIMaterial = new MaterialClass
                    {
                        DisplayName = Hdf5Helper.ReadAttributeString(materialGroupId, "Name"),
                        Description = Hdf5Helper.ReadAttributeString(materialGroupId, "Description") ?? string.Empty,
                        DataTransferID = Hdf5Helper.ReadAttributeString(materialGroupId, "TransferId")
                    };

                    try
                    {
                        var propertyNames = new List<string>();
                        H5L.GetLinkNamesByType(materialGroupId, propertyNames, H5I.ObjectType.Group);
                        foreach (var matlName in propertyNames)
                        {
                            var propertyGroupId = H5G.Open(materialGroupId, "./" + matlName);
                            try
                            {
                            var matlModel = Hdf5Helper.ReadAttributeString(propertyGroupId, "Model");
                            var matlDefinition = Hdf5Helper.ReadAttributeString(propertyGroupId, "Definition");
                            var matlBehavior = Hdf5Helper.ReadAttributeString(propertyGroupId, "Behavior");
                            var matlExpression = Hdf5Helper.ReadAttributeString(propertyGroupId, "Expression");

                            // This is a case where the file is incorrectly set up
                            matlDefinition = Hdf5Helper.ResolveDefinition(matlModel, matlDefinition);

                            // The material properties unit system, parameters and timetemperature data
                            var parameterTableData = Hdf5Helper.GetHdf5ParameterTableData(propertyGroupId);
                            var variableTableData = Hdf5Helper.GetHdf5VariableTableData(propertyGroupId);

                            // Create the material property, continue on errors
                            var pIMatlProp = pMetaMaterial.MaterialProperties.GetByType(matlModel);
                            // Properties whose model is unknown to the meta material are skipped,
                            // and their group is closed before continuing.
                            if (null == pIMatlProp)
                            {
                                H5G.Close(propertyGroupId);
                                continue;
                            }

                            try
                            {
                                // The property must be included before SetVariableData, because
                                // that method looks it up on pIMaterial by model type.
                                pIMaterial.IncludeProperty(pMetaMaterial, matlModel, matlDefinition, matlBehavior, false);

                                var expressionVariables = new Dictionary<string, List<DatumClass>>();

                                // If the expression isn't a table, assume a single variable value otherwise reference the table
                                if (!matlExpression.StartsWith("table"))
                                {
                                    var value = Hdf5Helper.ParseValueExpression(matlExpression);
                                    // Assumes one variable and Variables are fixed format, trim and remove ' as needed
                                    var variableName = Hdf5Helper.FixVariableName(matlModel);
                                    expressionVariables.Add(variableName, new List<DatumClass>());
                                    expressionVariables[variableName].Add(value);
                                }

                                // Get the expression variables and name
                                expressionVariables = Hdf5Helper.GetHdf5PropertyParameterExpression(expressionVariables, parameterTableData, variableTableData);

                                // Special cases where the HDF5 files might not match exactly with the XML material data
                                expressionVariables = Hdf5Helper.ResolveVariables(expressionVariables, matlModel);
                                Hdf5Helper.SetVariableData(pIMaterial, matlModel, expressionVariables);
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Error including property {0} for {1}: {2}", matlModel,
                                    pIMaterial.DisplayName, e.StackTrace);
                            }
                            finally
                            {
                                H5G.Close(propertyGroupId);
                            }
                            }
                            catch
                            {
                                H5G.Close(propertyGroupId);
                                throw;
                            }
                        }

                        // A material is added to the target only when at least one property was
                        // included, so materials with nothing usable are left out.
                        if (pIMaterial.MaterialProperties.Count != 0)
                            ((IMaterialColl)target).Add(pIMaterial);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Error on HDF5 import: {0}", e.Message);
                    }
                    finally
                    {
                        H5G.Close(materialGroupId);
                    }
                }
                }
                finally
                {
                    if (rootGroupId != null)
                        H5G.Close(rootGroupId);
                    H5F.Close(materialsfileId);
                }
            }
        }

        /// <summary>
        /// Not supported (IMaterialReader interface).
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="replaceEntries"></param>
        /// <param name="overwriteDestination"></param>
        /// <param name="applScaleOffset"></param>
        /// <param name="unitSystem"></param>
        /// <exception cref="System.NotSupportedException"></exception>
        public void Save(object source, string destination, bool replaceEntries, bool overwriteDestination, bool applScaleOffset, string unitSystem)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IMaterialReader Members

        /// <summary>
        /// (IMatReader Member) not supported
        /// </summary>
        /// <param name="source"></param>
        /// <param name="unitSystem"></param>
        /// <param name="applScaleOffset"></param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public string GetXMLAsString(object source, string unitSystem, bool applScaleOffset)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region ICanRead Implementation

        /// <summary>
        /// Determines whether this instance can read the specified data 
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="format">The format.</param>
        /// <param name="version">The version.</param>
        /// <returns>
        ///   <c>true</c> if this instance can read the specified raw data; otherwise, <c>false</c>.
        /// </returns>
        public bool CanRead(string rawData, out string format, out string version)
        {
            format = "HDF5";
            version = string.Empty;
            // CanRead receives a file path in rawData, not file contents.
            var result = Hdf5Helper.IsHdf5(rawData);
            if (result)
            {
                using (HDF5UseLock.LockOnInstance())
                {
                    var materialNames = new List<string>();
                    var materialsfileId = H5F.Open(rawData, H5F.OpenMode.ReadOnly);
                    H5GroupId rootGroupId = null;
                    try
                    {
                        rootGroupId = H5G.Open(materialsfileId, Hdf5Helper.Materials);
                        H5L.GetLinkNamesByType(rootGroupId, materialNames, H5I.ObjectType.Group);
                        // The version is taken only from the first material group. An empty /Materials
                        // group means the file cannot be read.
                        if (materialNames.Count == 0)
                            result = false;
                        else
                        {
                            var materialGroupId = H5G.Open(rootGroupId, "./" + materialNames[0]);

                            version = Hdf5Helper.ReadAttributeString(materialGroupId, "Version");

                            H5G.Close(materialGroupId);
                        }
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                    finally
                    {
                        if (rootGroupId != null)
                            H5G.Close(rootGroupId);
                        H5F.Close(materialsfileId);
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
