/*
 * Checks the field engine's operators on a four-node model. NodeModel answers property values by
 * node id, and ValuesField wraps a fixed vector on a selection. The tests create operator
 * instances by their "Generic." name, set their inputs and read the results. Each test instance
 * registers the same static model with the engine singleton and builds a selection of nodes 1 to 4
 * on it. Every test uses that selection as its fields' location or its filters' input, and reads
 * results as a dense vector (Values) or by enumerating the operator's value (Items).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using Melmedex.ACT.FieldEngine.Core;
using Melmedex.ACT.FieldEngine.SelectableEntities;
using Melmedex.ACT.FieldEngine.SelectionSets;
using Melmedex.ACT.Language.Core;
using Xunit;

namespace Melmedex.Tests.P082
{
    public enum Material { Steel, Copper }

    /// <summary>
    /// Four mesh nodes, ids 1 to 4, with a temperature (property 1), a material (property 2) and
    /// a layer stored as an integer (property 3).
    /// </summary>
    public class NodeModel : Model
    {
        /// <summary>
        /// The filter and property operators take these ids as their "Property" input, and the
        /// model answers by the ids, not by the names given in PropertyInfo.
        /// </summary>
        public const ulong Temperature = 1, MaterialId = 2, Layer = 3;
        private static readonly double[] Temperatures = { 10, 25, 30, 15 };

        public NodeModel(string name) : base(name) { }

        /// <summary>
        /// Lists the same three properties for every entity type, so what a node answers depends
        /// only on GetPropertyValueForSelectableEntity.
        /// </summary>
        public override IEnumerable<PropertyInfo> GetPropertiesForSelectableEntityType(SelectableEntityType selType)
        {
            yield return new PropertyInfo(Temperature, "Temperature", "Temperature.", typeof(double), selType);
            yield return new PropertyInfo(MaterialId, "Material", "Material.", typeof(Material), selType);
            yield return new PropertyInfo(Layer, "Layer", "Layer.", typeof(int), selType);
        }

        public override object GetPropertyValueForSelectableEntity(SelectableEntityType selType, object id, ulong propId)
        {
            // Ids arrive boxed as long because the selection is an ArraySelectionSet<long>;
            // unboxing any other boxed type to long throws.
            long node = (long)id;
            // The cast binds before the modulo, so the layer is the id mod 3: nodes 1, 2, 3 and 4
            // give 1, 2, 0 and 1.
            if (propId == Layer)
                return (int)node % 3;
            // Temperature is looked up at id minus one, so node 3 gives 30. Any property id other
            // than 1 and 3 falls to the material branch, where even ids give Copper and odd ids
            // give Steel.
            return propId == Temperature ? (object)Temperatures[node - 1] : (node % 2 == 0 ? Material.Copper : Material.Steel);
        }
    }

    /// <summary>
    /// A field of given values on a selection, the way a result reader hands one to the engine.
    /// </summary>
    public class ValuesField : Field
    {
        private readonly SelectionSet _location;
        private readonly Vector<double> _values;

        /// <summary>
        /// The descriptor takes its location type from the selection's return type. The storage
        /// type says whether values are grouped entity by entity or component by component.
        /// </summary>
        public ValuesField(SelectionSet location, double[] values, string[] components, StorageType storage = StorageType.ByEntities)
            : base(new FieldDescriptor(Repository.GetOrCreate().FindCategory("Generic"), typeof(ValuesField), "Values", "Values.", typeof(Vector<double>), location.ReturnType, components, storage), 0, "Main")
        {
            _location = location;
            _values = Vector<double>.Build.DenseOfArray(values);
        }

        public override Model Model { get { return _location.Model; } }
        public override SelectionSet Location { get { return _location; } }
        /// <summary>
        /// Returns the one vector built in the constructor on every call, so all readers share it.
        /// </summary>
        public override object InternalGetValue() { return _values; }
    }

    /// <summary>
    /// xUnit runs the tests of one named collection one after another, so classes in this
    /// collection never use the shared repository and engine singletons at the same time.
    /// </summary>
    [Collection("ACT repository")]
    public class FieldEngineTests
    {
        private readonly Repository _repository = Repository.GetOrCreate();
        /// <summary>
        /// Static, so every test instance registers the same model object, which the first test
        /// compares by reference with the engine's lookup.
        /// </summary>
        private static readonly NodeModel _model = new NodeModel("P082Nodes");
        private readonly SelectionSet _nodes;

        /// <summary>
        /// xUnit builds a fresh instance for each test, so the registration and the node selection
        /// are redone before every test.
        /// </summary>
        public FieldEngineTests()
        {
            var engine = FieldEngine.GetOrCreate();
            engine.RegisterModel(_model);
            _nodes = new ArraySelectionSet<long>(engine.GetModelByName("P082Nodes"), engine.GetSelectableEntityTypeByType<MeshNodeSEType>(), new long[] { 1, 2, 3, 4 });
        }

        /// <summary>
        /// Inputs come as name and value pairs: Create("VecScale", "Field", a, "Scale", 2.0) sets
        /// Field to a and Scale to 2.0. An odd count reads past the array and throws.
        /// </summary>
        private OperatorInstance Create(string name, params object[] inputs)
        {
            var op = _repository.CreateOperatorInstance("Generic." + name);
            for (int i = 0; i < inputs.Length; i += 2)
                op.SetInputValue((string)inputs[i], inputs[i + 1]);
            return op;
        }

        // Data blocks are read by enumeration, as the engine's consumers read them.
        private static List<object> Items(object block)
        {
            var items = new List<object>();
            // The non-generic enumeration yields each item as object, so tests compare against
            // object arrays holding values such as 2L or 25.0. A null block throws here.
            foreach (var item in (System.Collections.IEnumerable)block)
                items.Add(item);
            return items;
        }

        private static double[] Values(OperatorInstance op)
        {
            // An operator missing an input gives null, which passes this cast but fails at
            // ToArray. Tests therefore check such cases without Values.
            return ((Vector<double>)op.GetValue()).ToArray();
        }

        [Fact]
        public void FieldEngineKnowsEntityTypesModelsAndItsOperators()
        {
            var engine = FieldEngine.GetOrCreate();
            // The engine is a singleton: a second GetOrCreate returns the same object, and a
            // direct constructor call throws once it exists.
            Assert.Same(engine, FieldEngine.GetOrCreate());
            Assert.Equal(11, engine.SelectableEntityTypes.Count);
            Assert.Equal("MeshNode", engine.GetSelectableEntityTypeByType<MeshNodeSEType>().Name);
            Assert.Equal("Geometry", engine.GetSelectableEntityTypeByType<GeometrySEType>().Name);
            Assert.Equal("GeometryAssembly", engine.GetSelectableEntityTypeByType<GeoAssemblySEType>().Name);
            Assert.Same(_model, engine.GetModelByName("P082Nodes"));
            Assert.Null(engine.GetModelByName("Unknown"));
            Assert.Throws<Exception>(() => new FieldEngine());

            foreach (var name in new[] { "VecAdd", "VecScale", "VecNorm", "VecPointwiseMultiply", "VecPointwisePower", "TensorEqv", "TensorPrincipal", "Property", "Filter" })
                Assert.IsAssignableFrom<OperatorDefinition>(_repository.FindOperator("Generic." + name));
            Assert.NotNull(_repository.FindAction("Generic.Dump2File"));
        }

        [Fact]
        public void VectorOperatorsComputeOnTheirInputFields()
        {
            // Three components per node, stored by entity: node 1 is (3, 4, 0), node 2 is (1, 2,
            // 2), node 3 is (0, 0, 5) and node 4 is (1, 0, 0).
            var a = new ValuesField(_nodes, new double[] { 3, 4, 0, 1, 2, 2, 0, 0, 5, 1, 0, 0 }, new[] { "X", "Y", "Z" });
            var b = new ValuesField(_nodes, new double[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 }, new[] { "X", "Y", "Z" });

            var sum = Create("VecAdd", "Field1", a, "Field2", b);
            // Adds value by value, so node 1's (3, 4, 0) plus (1, 1, 1) gives (4, 5, 1).
            Assert.Equal(new double[] { 4, 5, 1, 2, 3, 3, 1, 1, 6, 2, 1, 1 }, Values(sum));
            // The operator is itself a Field and carries the components, model and location type
            // of its inputs.
            var field = (Field)sum;
            Assert.Equal(new[] { "X", "Y", "Z" }, field.Components);
            Assert.Same(_model, field.Model);
            Assert.Equal("MeshNode", field.LocationType.Name);

            // One norm per node: sqrt(9 + 16 + 0) = 5 for node 1, sqrt(1 + 4 + 4) = 3 for node 2,
            // then 5 and 1.
            Assert.Equal(new double[] { 5, 3, 5, 1 }, Values(Create("VecNorm", "Field", a)));
            Assert.Equal(new double[] { 6, 8, 0, 2, 4, 4, 0, 0, 10, 2, 0, 0 }, Values(Create("VecScale", "Field", a, "Scale", 2.0)));
            // Power 2 squares each value, and multiplying by the all-ones field b leaves a
            // unchanged.
            Assert.Equal(Values(a).Select(x => x * x), Values(Create("VecPointwisePower", "Field", a, "Power", 2.0)));
            Assert.Equal(Values(a), Values(Create("VecPointwiseMultiply", "Field1", a, "Field2", b)));

            // By component: all X values, then all Y values.
            var byComponent = new ValuesField(_nodes, new double[] { 3, 0, 0, 1, 4, 0, 5, 0 }, new[] { "X", "Y" }, StorageType.ByComponent);
            // Node 1 is (3, 4) with norm 5, node 2 is (0, 0) with norm 0, node 3 is (0, 5) and
            // node 4 is (1, 0).
            Assert.Equal(new double[] { 5, 0, 5, 1 }, Values(Create("VecNorm", "Field", byComponent)));

            // With Field2 unset, the operator yields null instead of throwing.
            Assert.Null(Create("VecAdd", "Field1", a).GetValue());
        }

        [Fact]
        public void TensorOperatorsGivePrincipalAndEquivalentValues()
        {
            // xx, yy, zz, xy, yz, xz for two entities: a diagonal tensor and a pure shear.
            var tensor = new ValuesField(_nodes, new double[] { 3, 1, 2, 0, 0, 0, 0, 0, 0, 1, 0, 0 }, new[] { "XX", "YY", "ZZ", "XY", "YZ", "XZ" });

            var principal = Create("TensorPrincipal", "TensorField", tensor);
            var values = Values(principal);
            // Principal values come largest first: 3, 2, 1 for the diagonal tensor and 1, 0, -1
            // for the shear. Rounding to nine places absorbs floating-point error.
            Assert.Equal(new double[] { 3, 2, 1, 1, 0, -1 }, values.Select(v => System.Math.Round(v, 9)));
            Assert.Equal(new[] { "1", "2", "3" }, ((Field)principal).Components);

            // The equivalent operator takes the principal field as its input, not the tensor.
            var eqv = Values(Create("TensorEqv", "TensorPrincipal", principal));
            // Both triples have pairwise differences 1, 1 and 2, so sqrt(((s1 - s2)^2 + (s2 -
            // s3)^2 + (s3 - s1)^2) / 2) = sqrt(6 / 2) = sqrt(3) for each.
            Assert.Equal(System.Math.Sqrt(3), eqv[0], 9);
            Assert.Equal(System.Math.Sqrt(3), eqv[1], 9);
        }

        [Fact]
        public void SelectionsAreFilteredByPropertyValues()
        {
            // Temperatures are 10, 25, 30 and 15 for nodes 1 to 4, so only nodes 2 and 3 exceed
            // 20. The result keeps node ids as long.
            var hot = Create("Filter", "SelectionSet", _nodes, "Property", NodeModel.Temperature, "Comparator", Comparator.Greater, "Value", 20.0);
            Assert.Equal(new object[] { 2L, 3L }, Items(hot.GetValue()));
            // The filter operator is itself a SelectionSet whose return type stays MeshNode.
            Assert.Equal("MeshNode", ((SelectionSet)hot).ReturnType.Name);

            var notHot = Create("Filter", "SelectionSet", _nodes, "Property", NodeModel.Temperature, "Comparator", Comparator.LessOrEqual, "Value", 15.0);
            // LessOrEqual includes the boundary: node 4, at exactly 15, is kept along with node 1
            // at 10.
            Assert.Equal(new object[] { 1L, 4L }, Items(notHot.GetValue()));

            // An enum property compares by its underlying value: Copper is 1.
            var copper = Create("Filter", "SelectionSet", _nodes, "Property", NodeModel.MaterialId, "Comparator", Comparator.Equal, "Value", 1.0);
            // Even ids are Copper, so nodes 2 and 4 match.
            Assert.Equal(new object[] { 2L, 4L }, Items(copper.GetValue()));

            // The filtered selection feeds the property operator, which reads only the
            // temperatures of nodes 2 and 3, in selection order.
            var temperatures = Create("Property", "Location", hot, "Property", NodeModel.Temperature);
            Assert.Equal(new object[] { 25.0, 30.0 }, Items(temperatures.GetValue()));
        }

        [Fact]
        public void IntegerPropertiesAreFilteredAndReadAsNumbersAndAPropertyTheyLackFiltersNone()
        {
            // Layers are 1, 2, 0 and 1, so layer 1 selects nodes 1 and 4.
            var first = Create("Filter", "SelectionSet", _nodes, "Property", NodeModel.Layer, "Comparator", Comparator.Equal, "Value", 1.0);
            Assert.Equal(new object[] { 1L, 4L }, Items(first.GetValue()));
            var layers = Create("Property", "Location", _nodes, "Property", NodeModel.Layer);
            // The integer layers come back as doubles.
            Assert.Equal(new object[] { 1.0, 2.0, 0.0, 1.0 }, Items(layers.GetValue()));

            // Property 9 is not among the listed properties. The model's value method alone would
            // answer a material for it and match nodes 2 and 4 against 1.0, so the empty result
            // relies on the filter going by the listed properties.
            var unknown = Create("Filter", "SelectionSet", _nodes, "Property", 9UL, "Comparator", Comparator.Equal, "Value", 1.0);
            Assert.Empty(Items(unknown.GetValue()));
        }

        [Fact]
        public void DumpToFileWritesSelectionsAndFields()
        {
            // A unique name keeps runs apart, and the finally block deletes the file even when an
            // assertion fails.
            var path = Path.Combine(Path.GetTempPath(), "P082Dump_" + Guid.NewGuid().ToString("N") + ".txt");
            // Two components for four nodes, so each data line below reads node id, component,
            // value in storage order.
            var field = new ValuesField(_nodes, new double[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new[] { "X", "Y" });
            var dump = _repository.CreateActionInstance("Generic.Dump2File");
            try
            {
                dump.SetInputValue("FilePath", path);
                dump.SetInputValue("Data", field);
                dump.Execute();
                var lines = File.ReadAllLines(path);
                // The field dump is a header, storage and location lines, the indented components,
                // one line per node and component, and a blank last line: 15 lines in all.
                Assert.Equal(new[] { "Field: ValuesField", "   StorageType: ByEntities", "   LocationType: MeshNode", "   Components:", "      X", "      Y",
                    "1, X, 1", "1, Y, 2", "2, X, 3", "2, Y, 4", "3, X, 5", "3, Y, 6", "4, X, 7", "4, Y, 8", "" }, lines);

                // With Append set, the selection dump goes after the field's 15 lines instead of
                // replacing them, hence the Skip(15).
                dump.SetInputValue("Append", true);
                dump.SetInputValue("Data", _nodes);
                dump.Execute();
                lines = File.ReadAllLines(path);
                // A selection prints its runtime type name, including the generic arity suffix,
                // then one numbered line per id.
                Assert.Equal(new[] { "SelectionSet: ArraySelectionSet`1", "   Return: MeshNode", "1: Id =  1", "2: Id =  2", "3: Id =  3", "4: Id =  4", "" }, lines.Skip(15));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
