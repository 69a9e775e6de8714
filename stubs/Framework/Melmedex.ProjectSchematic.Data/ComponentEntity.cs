// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>A cell of the schematic: the container it shows, its state, its system and its upstream cells.</summary>
    [DataEntity("Component")]
    public partial class ComponentEntity : DataObject
    {
        public ComponentEntity(string name, DataContainerReference dataContainer, DataObjectContainer container) : base(name, container)
        {
            DataContainer = dataContainer;
            State = new ComponentState();
            Sources = new SourceContainerDictionary();
        }

        [Spec]
        public DataContainerReference DataContainer;

        [Spec]
        public ComponentState State;

        [Spec]
        public DataReference System;

        /// <summary>The cell whose data this cell shares (set by CreateSharesConnection), or null.</summary>
        [Spec]
        public DataReference DataSharedFrom;

        public SourceContainerDictionary Sources;
    }
}
