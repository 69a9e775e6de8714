/*
 * Declares four chart data object meta classes and registers each one through an assembly-level
 * PopulateCSAttribute that pairs a string name with the meta type. Each string is the class name
 * without its Meta suffix. The classes hold no logic: they derive from EntityMeta and declare only
 * auto-properties, so they take effect only through code that reads their attributes by
 * reflection. Every property has PropertyAccess.CreateOnly combined with PropertyAccess.Player,
 * and all but one also carry an Editable EntitySystemProperty. The editor type follows the
 * property type: Reference for a single DataReference, List for List<DataReference>, and none for
 * the object and bool properties.
 */
using Melmedex.Core.CodeGeneration;
using CommandCatalog.CodeGeneration;
using Melmedex.Core.DataModel;
using System.Collections.Generic;

// Chart object
[assembly: PopulateCSAttribute("HistoryChartDataObject", typeof(HistoryChartDataObjectMeta))]
[assembly: PopulateCSAttribute("LocalSensitivityChartDataObject", typeof(LocalSensitivityChartDataObjectMeta))]
[assembly: PopulateCSAttribute("DistributionChartDataObject", typeof(DistributionChartDataObjectMeta))]
[assembly: PopulateCSAttribute("DeveloperChartDataObject", typeof(DeveloperChartDataObjectMeta))]

namespace CommandCatalog.CodeGeneration
{
    /// <summary>
    /// This class has the most list properties of the four, with seven List&lt;DataReference&gt;
    /// members beside three single references. XAxis, YLeftAxis and DataVariables reappear in
    /// DistributionChartDataObjectMeta as separate declarations, so editing them here does not
    /// change that class.
    /// </summary>
    public class HistoryChartDataObjectMeta : EntityMeta
    {
        /// <summary>
        /// This is the only property in the file with no EntitySystemProperty attribute. Code that
        /// looks for that attribute by reflection finds nothing on this member, while its Property
        /// attribute matches the rest.
        /// </summary>
        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        public DataReference OptimizationCriterion { get; set; }

        /// <summary>
        /// The OR puts CreateOnly and Player into the single PropertyAccessType value, the same
        /// combination every property in the file uses.
        /// </summary>
        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference XAxis { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference YLeftAxis { get; set; }

        /// <summary>
        /// List properties have no initializer, so on a new instance they are null rather than
        /// empty. Code that fills a meta instance must create the list before adding items to it.
        /// </summary>
        [Property(PropertyEditorType = PropertyEditors.List, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public List<DataReference> DataVariables { get; set; }

        [Property(PropertyEditorType = PropertyEditors.List, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public List<DataReference> CurveVariables { get; set; }

        [Property(PropertyEditorType = PropertyEditors.List, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public List<DataReference> GoalCurveVariables { get; set; }

        [Property(PropertyEditorType = PropertyEditors.List, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public List<DataReference> ConstraintCurveVariables { get; set; }

        [Property(PropertyEditorType = PropertyEditors.List, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public List<DataReference> BoundCurveVariables { get; set; }

        [Property(PropertyEditorType = PropertyEditors.List, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public List<DataReference> CandidatesCurveVariables { get; set; }

        [Property(PropertyEditorType = PropertyEditors.List, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public List<DataReference> ResponseSurfaceCurveVariables { get; set; }
    }

    /// <summary>
    /// This is the only class here with no list property, and it has just two members.
    /// </summary>
    public class LocalSensitivityChartDataObjectMeta : EntityMeta
    {
        /// <summary>
        /// Typed object, so the meta declares no concrete value type for this setting. In keeping
        /// with the other object and bool members, it sets no PropertyEditorType.
        /// </summary>
        [Property(PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public object AxesRangeMode { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference YAxis { get; set; }
    }

    /// <summary>
    /// XAxis, YLeftAxis and DataVariables carry the same attributes as the same-named members in
    /// HistoryChartDataObjectMeta. This class adds a right axis and two single PDF_Variable and
    /// CDF_Variable references. Each class keeps its own copy of each member, so keep them in step
    /// by hand if they must match.
    /// </summary>
    public class DistributionChartDataObjectMeta : EntityMeta
    {
        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference Parameter { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference XAxis { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference YLeftAxis { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference YRightAxis { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference PDF_Variable { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference CDF_Variable { get; set; }

        [Property(PropertyEditorType = PropertyEditors.List, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public List<DataReference> DataVariables { get; set; }
    }

    /// <summary>
    /// This class mixes three object-typed settings and one bool with five single Graphics
    /// references and one list. Each Graphics reference is its own member with its own attributes,
    /// so adding another axis means declaring another member.
    /// </summary>
    public class DeveloperChartDataObjectMeta : EntityMeta
    {
        /// <summary>
        /// Axes, XAxisNature and YAxisNature are all typed object with no editor type, so nothing
        /// in this declaration limits what value they may hold.
        /// </summary>
        [Property(PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public object Axes { get; set; }

        [Property(PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public object XAxisNature { get; set; }

        [Property(PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public object YAxisNature { get; set; }

        /// <summary>
        /// As a bool auto-property without an initializer it defaults to false. Like the object
        /// members, it sets no PropertyEditorType.
        /// </summary>
        [Property(PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public bool Is3DModeAvailable { get; set; }
        
        /// <summary>
        /// Single DataReference members use the Reference editor, as the references in the other
        /// three classes do.
        /// </summary>
        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference GraphicsVariable { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference GraphicsVariableManuf { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference GraphicsXAxis { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference GraphicsYAxis { get; set; }

        [Property(PropertyEditorType = PropertyEditors.Reference, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public DataReference GraphicsZAxis { get; set; }

        /// <summary>
        /// Declared with the same attributes as DataVariables in the History and Distribution
        /// metas. Having no initializer, it starts out null.
        /// </summary>
        [Property(PropertyEditorType = PropertyEditors.List, PropertyAccessType = (PropertyAccess.CreateOnly | PropertyAccess.Player))]
        [EntitySystemProperty(EntitySystemPropertyAccess.Editable)]
        public List<DataReference> DataVariables { get; set; }
    }
}
