// Example of the ACT field engine: a model with a stress result on three nodes, the way a result
// reader hands it to the engine, then the engine's operators on it.
using System;
using System.Collections.Generic;
using System.IO;
using MathNet.Numerics.LinearAlgebra;
using Melmedex.ACT.FieldEngine.Core;
using Melmedex.ACT.FieldEngine.SelectableEntities;
using Melmedex.ACT.FieldEngine.SelectionSets;
using Melmedex.ACT.Language.Core;

namespace Melmedex.Examples.ACTFieldEngine
{
    /// <summary>
    /// Three nodes with a temperature (property 1).
    /// </summary>
    public class NodeModel : Model
    {
        /// <summary>
        /// The model is named "Plate".
        /// </summary>
        public NodeModel() : base("Plate") { }

        /// <summary>
        /// Every entity type gets the same single property: id 1, "Temperature", of type double.
        /// </summary>
        public override IEnumerable<PropertyInfo> GetPropertiesForSelectableEntityType(SelectableEntityType selType)
        {
            yield return new PropertyInfo(1, "Temperature", "Node temperature.", typeof(double), selType);
        }

        /// <summary>
        /// selType and propId are ignored, and id must box a long, because unboxing another type
        /// throws. The value is 20 + 10 × id, so nodes 1, 2 and 3 read 30, 40 and 50.
        /// </summary>
        public override object GetPropertyValueForSelectableEntity(SelectableEntityType selType, object id, ulong propId)
        {
            return 20.0 + 10.0 * (long)id;
        }
    }

    /// <summary>
    /// Stress tensors (xx, yy, zz, xy, yz, xz) on the nodes of a selection.
    /// </summary>
    public class StressField : Field
    {
        /// <summary>
        /// The node selection gives the field both its Model and its Location.
        /// </summary>
        private readonly SelectionSet _nodes;

        /// <summary>
        /// The descriptor takes the "Generic" category, a Vector&lt;double&gt; value, the
        /// selection's ReturnType as location type, and six component names in the order XX, YY,
        /// ZZ, XY, YZ, XZ.
        /// </summary>
        public StressField(SelectionSet nodes)
            : base(new FieldDescriptor(Repository.GetOrCreate().FindCategory("Generic"), typeof(StressField), "Stress", "Stress.", typeof(Vector<double>), nodes.ReturnType, new[] { "XX", "YY", "ZZ", "XY", "YZ", "XZ" }), 0, "Main")
        {
            _nodes = nodes;
        }

        public override Model Model { get { return _nodes.Model; } }
        public override SelectionSet Location { get { return _nodes; } }
        public override object InternalGetValue()
        {
            // The 18 values are 3 nodes × 6 components, read node by node in descriptor order.
            // Node 1 has XX 100; node 2 has XX 50, YY 50 and XY 20; node 3 has XZ 30. A new vector
            // is built on each call, and it does not depend on _nodes.
            return Vector<double>.Build.DenseOfArray(new double[] { 100, 0, 0, 0, 0, 0, 50, 50, 0, 20, 0, 0, 0, 0, 0, 0, 0, 30 });
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var engine = FieldEngine.GetOrCreate();
            var model = new NodeModel();
            engine.RegisterModel(model);
            Console.WriteLine("Entity types: " + string.Join(", ", engine.SelectableEntityTypes));

            var repository = Repository.GetOrCreate();
            // The ids 1, 2 and 3 of the mesh-node type are the ids NodeModel receives when a
            // property is read.
            var nodes = new ArraySelectionSet<long>(model, engine.GetSelectableEntityTypeByType<MeshNodeSEType>(), new long[] { 1, 2, 3 });
            var stress = new StressField(nodes);

            // The operators are chained by passing one operator instance as another's input.
            // TensorPrincipal feeds TensorEqv, which feeds VecScale with the factor 1e6 (the MPa
            // to Pa step the printed labels show).
            var principal = repository.CreateOperatorInstance("Generic.TensorPrincipal");
            principal.SetInputValue("TensorField", stress);
            var vonMises = repository.CreateOperatorInstance("Generic.TensorEqv");
            vonMises.SetInputValue("TensorPrincipal", principal);
            var scaled = repository.CreateOperatorInstance("Generic.VecScale");
            scaled.SetInputValue("Field", vonMises);
            scaled.SetInputValue("Scale", 1e6);
            Console.WriteLine("Principal stresses (MPa): " + string.Join(" ", (Vector<double>)principal.GetValue()));
            Console.WriteLine("Von Mises stress (Pa): " + string.Join(" ", (Vector<double>)scaled.GetValue()));

            // Filter keeps the nodes whose property 1 is at least 40.0, so nodes 2 and 3
            // (temperatures 40 and 50) pass and node 1 (30) does not. The property id is passed as
            // a ulong, the type of propId.
            var hot = repository.CreateOperatorInstance("Generic.Filter");
            hot.SetInputValue("SelectionSet", nodes);
            hot.SetInputValue("Property", 1UL);
            hot.SetInputValue("Comparator", Comparator.GreaterOrEqual);
            hot.SetInputValue("Value", 40.0);
            Console.Write("Nodes at 40 degrees or more:");
            foreach (var id in (IEnumerable<long>)hot.GetValue())
                Console.Write(" " + id);
            Console.WriteLine();

            var path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "FieldEngineDump.txt");
            // The one action instance runs twice on the same path. The first run writes the von
            // Mises values, then Append is set and Data switches to the filter, so the second run
            // adds the node ids to that file.
            var dump = repository.CreateActionInstance("Generic.Dump2File");
            dump.SetInputValue("FilePath", path);
            dump.SetInputValue("Data", vonMises);
            dump.Execute();
            dump.SetInputValue("Append", true);
            dump.SetInputValue("Data", hot);
            dump.Execute();
            Console.WriteLine("Dump in " + path + ":");
            Console.Write(File.ReadAllText(path));
            return 0;
        }
    }
}
