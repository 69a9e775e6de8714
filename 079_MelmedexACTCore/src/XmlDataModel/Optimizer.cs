using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of simulation optimizer
    /// </summary>
    [PublishedApplication("DesignXplorer")]
    [SimEntity("Optimizer", Public = true, Description = "DesignXplorer Optimizer")]
    public class Optimizer : DesignExplorer
    {
        /// <summary>
        /// Indicate if the optimizer is based on direct optimization only.
        /// </summary>
        [XmlAttribute("basedondirectoptimizationonly", DefaultValue = false)]
        public bool BaseDonDirectOptimizationOnly { get; set; }

        /// <summary>
        /// Indicate if the optimizer is based on response surface only.
        /// </summary>
        [XmlAttribute("basedonresponsesurfaceonly", DefaultValue = false)]
        public bool BaseDonResponseSurfaceOnly { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the constraint handling.
        /// </summary>
        [XmlAttribute("constrainthandling", DefaultValue = false)]
        public bool ConstraintHandling { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the "Constraint Importance" feature.
        /// </summary>
        [XmlAttribute("constraintimportance", DefaultValue = false)]
        public bool ConstraintImportance { get; set; }

        /// <summary>
        /// Indicate if the criterion of the optimizer can be modified (Property Objective/Constraint_N_Criterion).
        /// </summary>
        [XmlAttribute("constraintoninputparameter", DefaultValue = true)]
        public bool ConstraintOnInputParameter { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the "Convergence Data" chart.
        /// </summary>
        [XmlAttribute("convergencedata", DefaultValue = false)]
        public bool ConvergenceData { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the "Equal To" criterion.
        /// </summary>
        [XmlAttribute("equaltoconstraint", DefaultValue = true)]
        public bool EqualToConstraint { get; set; }

        /// <summary>
        /// Callback to call to retrieve a description of the convergence state at a specific data index.
        /// This callback is used by the data model to populate the properties 'XX_Convergence_Description'
        /// when the user'll move the cursor on the convergence chart.
        /// </summary>
        [XmlTagCallback("ConvergenceDescription", CallbackType = typeof(FuncCallback<IUserObject, object>))]
        public Callback ConvergenceDescription { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the "Greater Than" criterion.
        /// </summary>
        [XmlAttribute("greaterthanconstraint", DefaultValue = true)]
        public bool GreaterThanConstraint { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the "Inside Bounds" criterion.
        /// </summary>
        [XmlAttribute("insideboundsconstraint", DefaultValue = true)]
        public bool InsideBoundsConstraint { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the "Less Than" criterion.
        /// </summary>
        [XmlAttribute("lessthanconstraint", DefaultValue = true)]
        public bool LessThanConstraint { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the Maximize criterion.
        /// </summary>
        [XmlAttribute("maximizeobjective", DefaultValue = true)]
        public bool MaximizeObjective { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the Minimize criterion.
        /// </summary>
        [XmlAttribute("minimizeobjective", DefaultValue = true)]
        public bool MinimizeObjective { get; set; }

        /// <summary>
        /// Callback to call after one or more objectives/constraints are edited
        /// </summary>
        [XmlTagCallback("ObjectivesOrConstraintsEdited", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback ObjectivesOrConstraintsEdited { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the "Objective Importance" feature.
        /// </summary>
        [XmlAttribute("objectiveimportance", DefaultValue = false)]
        public bool ObjectiveImportance { get; set; }

        /// <summary>
        /// Indicate if the target of the optimizer can be modified (Property Objective/Constraint_N_Target).
        /// </summary>
        [XmlAttribute("objectiveoninputparameter", DefaultValue = true)]
        public bool ObjectiveonInputParameter { get; set; }

        /// <summary>
        /// Indicate if the optimizer supports the grid interval of input parameters.
        /// </summary>
        [XmlAttribute("gridintervaloninputparameter", DefaultValue = false)]
        public bool GridIntervalOnInputParameter { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the "Parameter Relationship" feature.
        /// </summary>
        [XmlAttribute("parameterrelationship", DefaultValue = false)]
        public bool ParameterRelationship { get; set; }

        /// <summary>
        /// Callback to call after one or more parameter relationship rules are edited
        /// </summary>
        [XmlTagCallback("ParameterRelationshipsEdited", CallbackType = typeof(ActionCallback<IUserObject>))]
        public Callback ParameterRelationshipsEdited { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the "Seek Objective" criterion.
        /// </summary>
        [XmlAttribute("seekobjective", DefaultValue = true)]
        public bool SeekObjective { get; set; }

        /// <summary>
        /// Indicate if the optimizer support the use of starting points.
        /// </summary>
        [XmlAttribute("startingpointrequired", DefaultValue = false)]
        public bool StartingPointRequired { get; set; }

        /// <summary>
        /// Indicate how the history chart is drawn (X axis value).
        /// </summary>
        [XmlAttribute("historychartxaxistype", DefaultValue = "bypoint", AllowedValues = new[] { "bypoint", "byiteration" })]
        public string HistoryChartXAxisType { get; set; }

        /// <summary>
        /// If specified, limit the number of constraints that can be defined by the user.
        /// </summary>
        [XmlAttribute("maximumnumberofconstraints", DefaultValue = 100)]
        public int MaximumNumberOfConstraints { get; set; }

        /// <summary>
        /// If specified, limit the number of objectives that can be defined by the user.
        /// </summary>
        [XmlAttribute("maximumnumberofobjectives", DefaultValue = 100)]
        public int MaximumNumberOfObjectives { get; set; }

        /// <summary>
        /// If specified, limit the number of constraints that can be defined by the user.
        /// </summary>
        [XmlAttribute("minimumnumberofconstraints", DefaultValue = 0)]
        public int MinimumNumberOfConstraints { get; set; }

        /// <summary>
        /// If specified, limit the number of objectives that can be defined by the user.
        /// </summary>
        [XmlAttribute("minimumnumberofobjectives", DefaultValue = 1)]
        public int MinimumNumberOfObjectives { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public Optimizer()
        {
        }
    }
}
