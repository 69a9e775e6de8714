/*
 * Connects a scene-graph renderer component to the shared action repository. The constructor
 * registers a category named after the component. SetMeshData and SetGeoData each store their data
 * and then register action definitions in that category, with each definition's Model set back to
 * this instance. Mesh data brings three field-result actions, and GEO data brings one
 * selection-set highlighter action. Component, MeshData and GeoData return the stored references,
 * and the two data properties stay null until their setter runs.
 */
namespace Melmedex.ACT.SGRenderer.Consumers
{
    using Language.Core;
    using Language.InputDefinitions;


    using Melmedex.ACT.FieldEngine.Core;
    using Melmedex.ACT.FieldEngine.InputDefinitions;
    using Melmedex.ACT.Interfaces.Mesh;
    using Melmedex.ACT.Interfaces.Geometry;
    using Melmedex.ACT.SGRenderer;

    /// <summary>
    /// Represents a model that can be executed in a SGRenderer.
    /// </summary>
    public class SceneGraphModel : Model
    {
        /// <summary>
        /// Renderer given at construction; its Name builds both the model name and the category
        /// identifier, so it must be non-null.
        /// </summary>
        private SceneGraphComponentRenderer _component;
        private IGeoData _geoData;
        private IMeshData _meshData;
        private Category _category;

        /// <summary>
        /// Initializes a new instance of the <see cref="SceneGraphModel"/> class.
        /// </summary>
        /// <param name="component">The component that contains this model.</param>
        public SceneGraphModel(SceneGraphComponentRenderer component) : base("SceneGraph_" + component.Name)
        {
            _component = component;
            // Example: a component named View gives the model name SceneGraph_View and the
            // category identifier View.SceneGraph, and every action registered later goes into
            // this category.
            _category = new Category
            {
                Identifier = component.Name + ".SceneGraph",
                Description = "SceneGraph actions and operators."
            };

            // Registering the category here means it is already in the repository before either
            // setter adds actions that refer to it.
            Repository repository = Repository.GetOrCreate();
            repository.RegisterCategory(_category);
        }

        /// <summary>
        /// Sets the mesh.
        /// </summary>
        /// <param name="meshData">The mesh.</param>
        public void SetMeshData(IMeshData meshData)
        {
            // Each call stores the data and then builds and registers a fresh set of three action
            // definitions that differ only in consumer type, name and field input name.
            _meshData = meshData;

            Repository repository = Repository.GetOrCreate();
            SGActionDefinition nodalResultAction = new SGActionDefinition(_category, typeof(NodalResultConsumer), "NodalResult", "NodalResult.");
            nodalResultAction.Model = this;
            // AutoExecute starts as false, and the field input has no default value.
            nodalResultAction.Inputs.Add(new BooleanInputDefinition("AutoExecute", "Indicates if the graphic will be updated automatically when data change.", false));
            nodalResultAction.Inputs.Add(new FieldInputDefinition("NodalField", "Input of type Field.", null));
            repository.RegisterAction(nodalResultAction);

            SGActionDefinition elementalResultAction = new SGActionDefinition(_category, typeof(ElementalResultConsumer), "ElementalResult", "ElementalResult.");
            elementalResultAction.Model = this;
            elementalResultAction.Inputs.Add(new BooleanInputDefinition("AutoExecute", "Indicates if the graphic will be updated automatically when data change.", false));
            elementalResultAction.Inputs.Add(new FieldInputDefinition("ElementalField", "Input of type Field.", null));
            repository.RegisterAction(elementalResultAction);

            SGActionDefinition elementNodalResultAction = new SGActionDefinition(_category, typeof(ElementNodalResultConsumer), "ElementNodalResult", "ElementNodalResult.");
            elementNodalResultAction.Model = this;
            elementNodalResultAction.Inputs.Add(new BooleanInputDefinition("AutoExecute", "Indicates if the graphic will be updated automatically when data change.", false));
            elementNodalResultAction.Inputs.Add(new FieldInputDefinition("ElementNodalField", "Input of type Field.", null));
            repository.RegisterAction(elementNodalResultAction);
        }

        /// <summary>
        /// Sets the GEO data.
        /// </summary>
        /// <param name="geoData">The GEO data.</param>
        public void SetGeoData(IGeoData geoData)
        {
            // Unlike SetMeshData, this registers a single action, and its input is a selection set
            // rather than a field.
            _geoData = geoData;

            Repository repository = Repository.GetOrCreate();
            SGActionDefinition geometryHighlighterAction = new SGActionDefinition(_category, typeof(GeometryHighlighterConsumer), "GeometryHighlighter", "GeometryHighlighter.");
            geometryHighlighterAction.Model = this;
            geometryHighlighterAction.Inputs.Add(new SelectionSetInputDefinition("SelectionSet", "Input of type SelectionSet.", null));
            repository.RegisterAction(geometryHighlighterAction);
        }

        /// <summary>
        /// Gets the <see cref="SceneGraphComponentRenderer"/>.
        /// </summary>
        /// <value>The <see cref="SceneGraphComponentRenderer"/>.</value>
        public SceneGraphComponentRenderer Component => _component;

        /// <summary>
        /// Gets the GEO data.
        /// </summary>
        /// <value>The GEO data.</value>
        public IGeoData GeoData => _geoData;

        /// <summary>
        /// Gets the mesh data.
        /// </summary>
        /// <value>The mesh data.</value>
        public IMeshData MeshData => _meshData;
    }
}
