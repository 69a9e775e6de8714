using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;


using static Melmedex.UI.Views.TableModel;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Outline, table and chart tags may point at different entities; each Has... check also
    /// requires the entity to still be alive.
    /// </summary>
    public partial class DXTreeNodeTag : IDXTreeNodeTag
    {
        #region Public Properties

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>The properties.</value>
        public List<Melmedex.Core.DataModel.DataReference> Property { get; set; }

        /// <summary>
        /// Gets the outline.
        /// </summary>
        /// <value>The outline.</value>
        public Tag Outline { get; set; }

        /// <summary>
        /// Gets the chart node key.
        /// </summary>
        /// <value>The chart node key.</value>
        public Tag Chart { get; set; }

        /// <summary>
        /// Gets the table node key.
        /// </summary>
        /// <value>The table node key.</value>
        public Tag Table { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public string OutlineEntityType
        {
            get
            {
                if (!HasOutlineEntity())
                {
                    return null;
                }
                return GetOutlineEntity().Type;
            }
        }

        public string ChartViewEntityType
        {
            get
            {
                if (!HasChartViewEntity())
                {
                    return null;
                }
                return GetChartViewEntity().Type;
            }
        }

        public string TableViewEntityType
        {
            get
            {
                if (!HasTableViewEntity())
                {
                    return null;
                }
                return GetTableViewEntity().Type;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can be deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can be deleted; otherwise, <c>false</c>.
        /// </value>
        public bool CanBeDeleted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can be duplicated.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can be duplicated; otherwise, <c>false</c>.
        /// </value>
        public bool CanBeDuplicated { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DXTreeNodeTag"/> class.
        /// </summary>
        /// <param name="outline">The outline.</param>
        /// <param name="table">The table.</param>
        /// <param name="chart">The chart.</param>
        /// <param name="properties">The properties.</param>
        public DXTreeNodeTag(Tag outline, Tag table, Tag chart, List<Melmedex.Core.DataModel.DataReference> properties)
        {
            this.Outline = outline;
            this.Table = table;
            this.Chart = chart;
            this.Property = properties;
            this.CanBeDeleted = false;
            this.CanBeDuplicated = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DXTreeNodeTag"/> class.
        /// </summary>
        /// <param name="entityTag">The entity tag.</param>
        public DXTreeNodeTag(Tag entityTag)
        {
            Outline = entityTag;
            Table = entityTag;
            Chart = entityTag;
            // One-tag form: the same entity drives all three views and is the single property
            // entry when present.
            Property = new System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>();

            if ((entityTag != null) && (entityTag.Entity != null))
                Property.Add(entityTag.Entity);

            this.CanBeDeleted = false;
            this.CanBeDuplicated = false;
        }

        public DXTreeNodeTag()
        {
            this.Outline = null;
            this.Chart = null;
            this.Table = null;
            this.Property = new System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>();
            this.CanBeDeleted = false;
            this.CanBeDuplicated = false;
        }

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Determines whether this instance has curve view entity.
        /// </summary>
        public bool HasChartViewEntity()
        {
            // A dead entity counts as absent, so the Get... methods return null instead of a stale
            // reference.
            return ((this.Chart != null) && (this.Chart.Entity != null) && (this.Chart.Entity.IsAlive));
        }

        /// <summary>
        /// Determines whether this instance has grid view entity.
        /// </summary>
        public bool HasTableViewEntity()
        {
            return ((this.Table != null) && (this.Table.Entity != null) && (this.Table.Entity.IsAlive));
        }

        /// <summary>
        /// Determines whether this instance has a outline entity.
        /// </summary>
        public bool HasOutlineEntity()
        {
            return ((this.Outline != null) && (this.Outline.Entity != null) && (this.Outline.Entity.IsAlive));
        }

        /// <summary>
        /// Determines whether this instance has a property entity.
        /// </summary>
        public bool HasPropertyViewEntity()
        {
            // Unlike the other checks, this does not test whether the property entities are alive.
            return ((this.Property != null) && (this.Property.Count > 0));
        }

        /// <summary>
        /// Gets the curve view entity.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference GetChartViewEntity()
        {
            if (!HasChartViewEntity())
            {
                return null;
            }
            return this.Chart.Entity;
        }

        /// <summary>
        /// Gets the grid view entity.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference GetTableViewEntity()
        {
            if (!HasTableViewEntity())
            {
                return null;
            }
            return this.Table.Entity;
        }

        /// <summary>
        /// Gets the outline entity.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference GetOutlineEntity()
        {
            if (!HasOutlineEntity())
            {
                return null;
            }
            return this.Outline.Entity;
        }

        #endregion
    }

    public class DXTreeNodeTagEqualityComparer : EqualityComparer<IDXTreeNodeTag>
    {
        public override bool Equals(IDXTreeNodeTag x, IDXTreeNodeTag y)
        {
            if (null == x || null == y)
                return object.Equals(x, y);

            // Equality uses only the concrete type and the outline tag; table, chart and property
            // tags are ignored, so two tags differing only there are duplicates.
            return (x.GetType() == y.GetType() && object.Equals(x.Outline, y.Outline));
        }

        public override int GetHashCode(IDXTreeNodeTag obj)
        {
            // A null tag or a null outline hashes to 0, in line with Equals treating them through
            // the outline alone.
            if (null == obj || null == obj.Outline)
                return 0;

            return obj.Outline.GetHashCode();
        }
    }

    public class DXMetaModelNodeTag : DXTreeNodeTag
    {
        public string QuickHelpId { get; set; }
        public string QuickWarningId { get; set; }

        /// <summary>
        /// Throws if metaModel is null, since its Entity is read before the base constructor runs.
        /// </summary>
        public DXMetaModelNodeTag(Tag metaModel) : base(metaModel, metaModel, metaModel, new List<DataReference>() { metaModel.Entity })
        {
        }
    }

    public class DXTreeParentNodeTag : DXTreeNodeTag
    {
        public string Name { get; set; } // e.g input/response parameters

        public DXTreeParentNodeTag(string name, Tag outline, Tag table, Tag chart, List<DataReference> properties)
            : base(outline, table, chart, properties)
        {
            Name = name;
        }

        public DXTreeParentNodeTag(string name, Tag tag)
            : base(tag)
        {
            Name = name;
        }
    }

    /// <summary>
    /// <see cref="IDXTreeNodeTag"/> implementation for the missing candidate points chart category tag.
    /// </summary>
    public class DXMissingCandidatePointsChartTag : DXTreeNodeTag
    {
        public DXMissingCandidatePointsChartTag(Tag chart)
            : base(chart)
        {}
    }

    public class DXSystemNodeTag : DXTreeNodeTag
    {
        public bool IsInput { get; private set; }
        public string SystemId { get; private set; }
        public string ParametersTag { get; private set; }

        public DXSystemNodeTag(string systemId, Tag entity, bool isInput)
            : base(entity)
        {
            IsInput = isInput;
            SystemId = systemId;
            // The parameters tag string follows IsInput alone and is fixed at construction.
            ParametersTag = IsInput ? "dxinputparameters" : "dxresponseparameters";
        }

        public DXSystemNodeTag(string systemId, Tag outline, Tag table, Tag chart, List<DataReference> properties, bool isInput)
            : base(outline, table, chart, properties)
        {
            IsInput = isInput;
            SystemId = systemId;
            ParametersTag = IsInput ? "dxinputparameters" : "dxresponseparameters";
        }
    }
}
