/*
 * Writes a text dump of one workflow input to a file. The "Data" input is read as an unevaluated
 * expression so that its runtime type can be tested. A SelectionSet is written as a header and one
 * numbered line per entity. A Field is written as a header, its component names, then location and
 * value lines whose layout follows the field's StorageType. The static definition declares the
 * three inputs that InternalExecute reads back by name, so the names in both places must match.
 */
using Melmedex.ACT.FieldEngine.Core;
using Melmedex.ACT.FieldEngine.InputDefinitions;
using Melmedex.ACT.FieldEngine.SelectableEntities;
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;
using System;
using System.Collections;
using System.IO;

namespace Melmedex.ACT.FieldEngine.Actions
{
    public class DumpToFileAction : ActionInstance
    {
        private static ActionDefinition _definition;

        public static ActionDefinition GetDefinition()
        {
            if (_definition == null)
            {
                var rep = Repository.GetOrCreate();
                // Built on the first call and kept in the static field, so every later call
                // returns the same definition and its inputs are added only once.
                _definition = new ActionDefinition(rep.FindCategory("Generic"), typeof(DumpToFileAction), "Dump2File", "Dump to file.");
                _definition.Inputs.Add(new FilePathInputDefinition("FilePath", "Input of type file path."));
                _definition.Inputs.Add(new BooleanInputDefinition("Append", "Append to existing file if any.", false));
                _definition.Inputs.Add(new InOutDefinition("Data", "Data to dump on the file.", typeof(object)));
            }

            return _definition;
        }

        public DumpToFileAction(ActionDefinition definition, int id, string workflowName)
              : base(definition, id, workflowName)
        {
        }

        protected override void InternalExecute()
        {
            var filePath = GetInputValue("FilePath") as string;
            var appendFile = (bool)GetInputValue("Append");

            // GetInputExpression yields the operator instance itself rather than its evaluated
            // value, and the SelectionSet and Field type checks below depend on that.
            var varData = GetInputExpression("Data") as object;

            // When Append is false, any existing file is truncated, even if Data turns out to be
            // neither a SelectionSet nor a Field and nothing is written.
            using (var file = new StreamWriter(filePath, appendFile))
            {
                if (varData is SelectionSet)
                {
                    var selectionSet = varData as SelectionSet;
                    var coll = selectionSet.GetValue() as ICollection;
                    file.WriteLine("SelectionSet: " + selectionSet.GetType().Name);
                    file.WriteLine("   Return: " + selectionSet.ReturnType.Name);

                    // Entities are numbered from 1, so the first element prints as "1: Id = ...".
                    int col = 0;
                    foreach (object o in coll)
                    {
                        file.WriteLine(String.Format("{0}: Id = {1: 0}", col + 1, (object)o));
                        ++col;
                    }
                    file.WriteLine();
                }
    
                if (varData is Field)
                {
                    var field = varData as Field;
                    field.GetValue();
                    file.WriteLine("Field: " + field.GetType().Name);
                    file.WriteLine("   StorageType: " + field.StorageType.ToString());
                    file.WriteLine("   LocationType: " + field.LocationType.ToString());
                    file.WriteLine("   Components:");
                    foreach (var component in field.Components)
                    {
                        file.WriteLine("      " + component);
                    }

                    // ByComponent values are laid out component-major. With components [X, Y] and
                    // locations [a, b], the value enumerator is read as X@a, X@b, Y@a, Y@b, and
                    // the location sequence is enumerated again for each component.
                    if (field.StorageType == StorageType.ByComponent)
                    {
                        var enumLoc = (field.Location.GetValue() as System.Collections.IEnumerable);
                        // A single value enumerator is shared by all components, so each component
                        // continues reading where the previous one stopped.
                        var enumVal = (field.GetValue() as System.Collections.IEnumerable).GetEnumerator();
                        foreach (var component in field.Components)
                        {
                            file.WriteLine("Component: " + component);
                            foreach (var location in enumLoc)
                            {
                                enumVal.MoveNext();
                                var cur = enumVal.Current;
                                file.WriteLine(String.Format("{0}, {1}", location, cur));
                            }
                        }
                    }
                    else
                    {
                        // All other storage types are entity-major: for each location there is one
                        // value per component, in Components order. With components [X, Y] and
                        // locations [a, b], values are read as a/X, a/Y, b/X, b/Y.
                        var enumLoc = (field.Location.GetValue() as System.Collections.IEnumerable).GetEnumerator();
                        var enumVal = (field.GetValue() as System.Collections.IEnumerable).GetEnumerator();
                        while (enumLoc.MoveNext())
                        {
                            object nodeLoc = null;
                            var cnt = 1;
                            var loc = enumLoc.Current;
                            // For this location type the location sequence holds two items per
                            // entry. The second item is consumed here and printed as an extra
                            // column, and cnt selects the four-column line format.
                            if (field.Location.ReturnType is MeshElementNodeSEType)
                            {
                                enumLoc.MoveNext();
                                nodeLoc = enumLoc.Current;
                                ++cnt;
                            }
                            foreach (var component in field.Components)
                            {
                                enumVal.MoveNext();
                                var val = enumVal.Current;
                                if (cnt == 1)
                                {
                                    file.WriteLine(String.Format("{0}, {1}, {2}", loc, component, val));
                                }
                                else
                                {
                                    file.WriteLine(String.Format("{0}, {1}, {2}, {3}", loc, nodeLoc, component, val));
                                }
                            }
                        }
                    }
                    file.WriteLine();
                }
            }
        }
    }
}
