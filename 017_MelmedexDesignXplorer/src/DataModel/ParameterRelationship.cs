using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Expressions;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.Utilities.Collections;
using Melviren.ComponentSystem;

using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.Commands;
using System;
using System.Globalization;

using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities;


namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Implementation interface for DataObjects specific to ParameterRelationship which inherits from DataObject.
    /// </summary>
    [DataEntity(EntityType, MemberApplicabilityHandler = typeof(ParameterRelationshipDataObjectMemberApplicabilityHandler), IsParameterizable = false, Exposure = ExposureLevel.Basic)]
    public class ParameterRelationshipDataObject : DataObject, IMonitoringChartData, ISupportSparkline
    {
        /// <summary>
        /// Name of data object type.
        /// </summary>
        public const string EntityType = "ParameterRelationship";

        private string _defaultCaption = string.Empty;

        /// <summary>
        /// True if the user has set a custom DisplayText for the object.
        /// false by default.
        /// </summary>
        private bool _displayTextIsCustomized = false;

        /// <summary>
        /// The left expression
        /// </summary>
        [Spec(Label = "Left Expression", Access = SpecAccess.Data, Exposure = ExposureLevel.Basic)]
        public string LeftExpression;

        /// <summary>
        /// The value of the left expression
        /// </summary>
        [Spec(Label = "Left Expression Value", Access = SpecAccess.Property, Exposure = ExposureLevel.Basic, Group = "Values")]
        public string LeftExpressionValue;

        /// <summary>
        /// The unit name of the value of the left expression
        /// </summary>
        [Spec(Label = "Left Expression Unit Name", Access = SpecAccess.Data, Exposure = ExposureLevel.Internal)]
        public string LeftExpressionUnitName;

        /// <summary>
        /// The quantity name of the value of the left expression
        /// </summary>
        [Spec(Label = "Left Expression Quantity Name", Access = SpecAccess.Data, Exposure = ExposureLevel.Basic)]
        public string LeftExpressionQuantityName;

        /// <summary>
        /// The right expression
        /// </summary>
        [Spec(Label = "Right Expression", Access = SpecAccess.Data, Exposure = ExposureLevel.Basic)]
        public string RightExpression;

        /// <summary>
        /// The value of the right expression
        /// </summary>
        [Spec(Label = "Right Expression Value", Access = SpecAccess.Property, Exposure = ExposureLevel.Basic, Group = "Values")]
        public string RightExpressionValue;

        /// <summary>
        /// The unit name of the value of the right expression
        /// </summary>
        [Spec(Label = "Right Expression Unit Name", Access = SpecAccess.Data, Exposure = ExposureLevel.Internal)]
        public string RightExpressionUnitName;

        /// <summary>
        /// The quantity name of the value of the right expression
        /// </summary>
        [Spec(Label = "Right Expression Quantity Name", Access = SpecAccess.Data, Exposure = ExposureLevel.Basic)]
        public string RightExpressionQuantityName;

        /// <summary>
        /// The relationship type
        /// </summary>
        [Spec(Label = "Relationship Type", Access = SpecAccess.Data, Exposure = ExposureLevel.Basic)]
        public enumParameterRelationshipType RelationshipType;

        /// <summary>
        /// Enabled
        /// </summary>
        [Spec(Label = "Enabled", Access = SpecAccess.Data, Exposure = ExposureLevel.Basic)]
        public bool Enabled;

        /// <summary>
        /// The error message.
        /// </summary>
        [Spec(Label = "Error Message", Access = SpecAccess.Property, Exposure = ExposureLevel.Basic)]
        public string ErrorMessage;

        /// <summary>
        /// Designate if the relationship is feasible
        /// </summary>
        [Spec(Label = "Is Feasible", Access = SpecAccess.Property, Exposure = ExposureLevel.Detail)]
        public bool IsFeasible;

        /// <summary>
        /// Model associated to this relationship
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference Model;

        /// <summary>
        /// Monitoring chart for the left and right expression over samples
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference Chart;


        /// <summary>
        /// Is the left expression constant ?
        /// </summary>
        [Spec(Default = false, Exposure = ExposureLevel.Internal)]
        public bool HasConstantLeftExpression;


        /// <summary>
        /// Is the right expression constant ?
        /// </summary>
        [Spec(Default = false, Exposure = ExposureLevel.Internal)]
        public bool HasConstantRightExpression;

        /// <summary>
        /// Construction of ParameterRelationshipDataObject.
        /// </summary>
        /// <param name="name">The ParameterRelationshipDataObject name.</param>
        /// <param name="container">The container.</param>
        public ParameterRelationshipDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <summary>
        /// Called when the project is saved. Adds the information about "Display Text is Customized"
        /// flag to be persisted as attribute.
        /// </summary>
        /// <param name="dataPairs">The backing dictionary for the attributes of this object.</param>
        /// <param name="context">The protected context.</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            dataPairs.Add("DisplayTextIsCustomized", _displayTextIsCustomized);
        }

        /// <summary>
        /// Called when the project is being loaded and allows data objects to continue processing of the data during loading.
        /// </summary>
        /// <param name="dataPairs">The backing dictionary for the attributes of this object.</param>
        /// <param name="context">The protected context.</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            object displayTextIsCustomized;
            if (dataPairs.TryGetValue("DisplayTextIsCustomized", out displayTextIsCustomized))
            {
                // The cast assumes the persisted value is a bool, as written by
                // AugmentPersistedData.
                _displayTextIsCustomized = (bool) displayTextIsCustomized;
            }

            // The default caption is not persisted, so it is rebuilt at load time for DisplayText
            // to return while the text is not customized.
            BuildDefaultCaption();
        }

        /// <summary>
        /// The version of this data object.
        /// </summary>
        public override int Version
        {
            get { return 3; }
        }

        /// <summary>
        /// Gets or sets the display text for the data object.
        /// </summary>
        public override string DisplayText
        {
            get
            {
                // While the text is not customized, the computed caption is shown, so it follows
                // edits to the expressions.
                if (!_displayTextIsCustomized)
                {
                    return _defaultCaption;
                }
                return base.DisplayText;
            }
            set
            {
                // Setting an empty value or the current default caption goes back to the automatic
                // caption without changing the base text.
                if (string.IsNullOrEmpty(value))
                {
                    _displayTextIsCustomized = false;
                }
                else if (value.Equals(_defaultCaption))
                {
                    _displayTextIsCustomized = false;
                }
                else
                {
                    _displayTextIsCustomized = true;
                    base.DisplayText = value;
                }
            }
        }
        /// <summary>
        /// The newly changed properties of the properties of the parameter with <paramref name="propertyChanges"/> new value
        /// </summary>
        /// <param name="propertyChanges">The new properties of the parameter</param>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // Only edits to a definition trigger re-evaluation. Changes to the computed value
            // fields do not, which keeps the update from feeding back into itself.
            if (propertyChanges.ContainsKey("LeftExpression") ||
                propertyChanges.ContainsKey("LeftExpressionQuantityName") ||
                propertyChanges.ContainsKey("RightExpression") ||
                propertyChanges.ContainsKey("RightExpressionQuantityName") ||
                propertyChanges.ContainsKey("RelationshipType"))
            {
                // This runs before the base handler, so the base sees properties already
                // recomputed from the new definition.
                UpdateNoLock(CurrentContext.AsWriteContext);
            }
            base.HandlePropertyChanges(propertyChanges);
        }
        internal static IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            yield return "LeftExpression";
            yield return "LeftExpressionQuantityName";
            yield return "RightExpression";
            yield return "RightExpressionQuantityName";
            yield return "RelationshipType";
            yield return "ErrorMessage";
        }


        internal void UpdateNoLock(IFullContext context)
        {
            var expressionManager = new ExpressionManager();

            // Model must bind to an OptimizationModelDataObject here, while GetData binds it as a
            // ModelDataObject.
            OptimizationModelDataObject om = context.Project.Bind<OptimizationModelDataObject>(Model);

            // Set up the expression manager
            ISet<string> enabledInputParameters = om.SetUpExpressionManagerWithInputParametersNoLock(context, expressionManager);

            // Update the properties
            UpdatePropertiesNoLock(expressionManager, enabledInputParameters, string.Empty);
        }

        /// <summary>
        /// The curve ids are built from the object's name and must match the ids under which the
        /// model stores the curves, so renaming changes which curves are read.
        /// </summary>
        public string GetLeftExpressionCurveId()
        {
            return Name + "_LeftExpressionValue";
        }
        public string GetRightExpressionCurveId()
        {
            return Name + "_RightExpressionValue";
        }

        private void BuildDefaultCaption()
        {
            // If either side is empty, the caption falls back to a localized generic label plus
            // the name qualifier, instead of a partial "x <= " caption.
            if (string.IsNullOrEmpty(LeftExpression) || string.IsNullOrEmpty(RightExpression))
            {
                var str = Message.Format("Parameter Relationship");
                var nameQualifier = GetDataIdentifier().NameQualifier;
                _defaultCaption = str + nameQualifier;
            }
            else
            {
                _defaultCaption = LeftExpression;
                // Any type other than LessThanOrEqualTo is shown as ">=", matching the comparison
                // in UpdatePropertiesNoLock. For example, Left "P1", Right "P2", LessThanOrEqualTo
                // gives "P1 <= P2".
                _defaultCaption += RelationshipType == enumParameterRelationshipType.LessThanOrEqualTo ? " <= " : " >= ";
                _defaultCaption += RightExpression;
            }
        }



        /// <summary>
        /// Create the monitoring chart
        /// </summary>
        /// <param name="context">The current context</param>
        /// <param name="evalContainer">The parameter evalContainer</param>
        public virtual void CreateMonitoringChart(IFullContext context, EvaluationContainer evalContainer)
        {
            // Delete any existing Chart
            if (Chart != null)
            {
                // Signal the chart deletion
                context.EventManager.PublishAndWait(new DXParameterRelationshipChartChangedEvent(Chart, "DeleteChart", Model));

                // The existing chart is deleted only after the deletion event has been published,
                // so listeners still see a valid reference.
                Melmedex.DesignXplorer.Commands.DeleteChartCommand.InvokeAndWait(context, Model,
                                                                              new DataReference[] { Chart });
                // This clears the stale reference in case the creation below fails.
                Chart = null;
            }

            Chart = Melmedex.DesignXplorer.Commands.CreateMonitoringChartCommand.InvokeAndWait(context, Model, null, 
                enumChartType.ParameterRelationshipResult, GetDataReference());

            // Start calculating the values for the new Chart
            Melmedex.DesignXplorer.Commands.UpdateChartCommand.InvokeAndWait(context, Chart, null, false);

            // Signal the chart creation
            context.EventManager.PublishAndWait(new DXParameterRelationshipChartChangedEvent(Chart, "CreateChart", Model));
        }

        #region Implementation of MonitoringChartData

        /// <summary>
        /// Initialization of the chart container if any.
        /// </summary>
        public void Init()
        {
        }
        /// <summary>
        /// To get the data of the chart (one for each curve)
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="idxCurve">The curve that we are interested in</param>
        /// <returns>Retrieve the data related to one curve</returns>
        public Pair<IListCpp, IListCpp> GetData(IQueryContext context, int idxCurve)
        {
            ModelDataObject om = context.Project.Bind<ModelDataObject>(Model);
            // Curve 0 is the left expression and curve 1 the right one; any other index returns
            // null.
            if (idxCurve == 0)
            {
                IListCpp realArgsX;
                IListCpp realArgsY;
                om.AdaptedObject.get_ParameterRelationshipCurves(GetLeftExpressionCurveId(), out realArgsX, out realArgsY);
                return new Pair<IListCpp, IListCpp>(realArgsX, realArgsY);
            }
            if (idxCurve == 1)
            {
                IListCpp realArgsX;
                IListCpp realArgsY;
                om.AdaptedObject.get_ParameterRelationshipCurves(GetRightExpressionCurveId(), out realArgsX, out realArgsY);
                return new Pair<IListCpp, IListCpp>(realArgsX, realArgsY);
            }
            return null;

        }

        /// <summary>
        /// To get the curve label
        /// </summary>
        /// <param name="idxCurve">The curve that we are interested in</param>
        /// <returns>curve label</returns>
        public string GetLabel(int idxCurve)
        {
            if (idxCurve == 0)
            {
                return this.LeftExpression;
            }
            if (idxCurve == 1)
            {
                return this.RightExpression;
            }
            return null;

        }

        /// <summary>
        /// To get the curve type
        /// </summary>
        /// <param name="idxCurve">The curve that we are interested in</param>
        /// <returns>curve type</returns>
        public enumCurveType GetCurveType(int idxCurve)
        {
            return enumCurveType.Sample;
        }

        /// <summary>
        /// To return the group label of a group index
        /// </summary>
        /// <param name="idxGroup"></param>
        /// <returns>group label</returns>
        public string GetGroupLabel(int idxGroup)
        {
            // Each group holds exactly one curve, so a group index is the same as a curve index.
            return GetLabel(idxGroup);
        }

        /// <summary>
        /// To return the number of curves of the chart
        /// </summary>
        /// <returns>Number of curves</returns>
        public int GetNbCurves()
        {
            return 2;
        }

        /// <summary>
        /// To return the indices of the curves based on their feasibility
        /// </summary>
        /// <returns>Indices of the curves if it displays feasibility. Null otherwise</returns>
        public IListCpp GetIdxFeasibility()
        {
            return null;
        }

        /// <summary>
        /// To return the number of groups of curves
        /// </summary>
        /// <returns>Number of groups of curves.</returns>
        public int GetNbGroup()
        {
            return 2;
        }

        /// <summary>
        /// To return the number of curves of a group of curves
        /// </summary>
        /// <param name="idxGroup">The group that we are interested in</param>
        /// <returns>Number of curves of the group</returns>
        public int GetNbCurvesInCurrentGroup(int idxGroup)
        {
            // There are two groups of one curve each; any other index returns zero.
            if (idxGroup == 0 || idxGroup == 1)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// To return the unit of the y axis of the corresponding curve
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="idxCurve">The curve that we are interested in</param>
        /// <returns>Unit of the y axis</returns>
        public string GetUnit(IQueryContext context, int idxCurve)
        {
            if (idxCurve == 0 || idxCurve == 1)
            {
                // Both curves use the left side's unit. This relies on the two quantities having
                // been checked as equal; when the left quantity is empty, null is returned.
                if (!string.IsNullOrEmpty(LeftExpressionQuantityName))
                {
                    return UnitsManager.GetUserUnitForQuantity(LeftExpressionQuantityName);
                }
            }

            return null;
        }
        /// <summary>
        /// To return the quantity of the corresponding curve
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="idxCurve">The curve that we are interested in</param>
        /// <returns>Quantity name of the curve</returns>
        public string GetQuantity(IQueryContext context, int idxCurve)
        {
            if (idxCurve == 0)
            {
                return LeftExpressionQuantityName;
            }

            if (idxCurve == 1)
            {
                return RightExpressionQuantityName;
            }

            return null;
        }
        /// <summary>
        /// To return the label of the axis
        /// </summary>
        /// <param name="chartAxes">The axes for which we want the label</param>
        /// <returns>Label of the axis</returns>
        public string GetAxisLabel(ChartAxes chartAxes)
        {
            switch (chartAxes)
            {
                case ChartAxes.XAxis:
                    return Message.Format("X-Axis");
                case ChartAxes.YAxis:
                    return Message.Format("Expressions Values");
            }
            return null;
        }

        /// <summary>
        /// To retrieve if a given curve has constant data.
        /// </summary>
        public virtual bool IsConstantCurve(int idxCurve)
        {
            if (idxCurve == 0)
            {
                return HasConstantLeftExpression;
            }

            if (idxCurve == 1)
            {
                return HasConstantRightExpression;
            }

            return false;
       }

        #endregion
        #region ISupportSparkline implementation

        /// <summary>
        /// A unique identifier for the object that is used with 
        /// sparkline tooltip.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Identifier
        {
            // The data reference text serves as the sparkline identifier, so it is unique per
            // object.
            get { return GetDataReference().ToString(); }
        }

        #endregion
        /// <summary>
        /// Get the variable of the expression
        /// </summary>
        /// <param name="expression">The expression</param>
        /// <returns>The list of variables used in the parameter expression</returns>
        public string[] GetVariablesofExpression(string expression)
        {
            // A parameter counts as used only when it appears as a complete token between these
            // delimiters, so an id that is a prefix of another name does not match it.
            string[] delimiters = new[] { "+", "-", "/", "*", "^", "[", "]", "(", ")", "=", "<", ">", "%", "|", "&", "~", "!", ":", " ", "," };

            // With StringSplitOptions.None, adjacent delimiters yield empty entries, so "a + b"
            // splits into "a", "", "", "b". This only matters for the Contains test, which matches
            // whole tokens.
            return expression.Split(delimiters, StringSplitOptions.None);
        }
        /// <summary>
        /// Update the properties of the relationship using the expression manager.
        /// </summary>
        /// <param name="exprMgr">Expression Manager containing the current definition of the
        /// input parameters as variables</param>
        /// <param name="enabledInputParameters">Names of the enabled inputparameters</param>
        /// <param name="paramImmutableId">The immutable id of the parameter</param>
        public void UpdatePropertiesNoLock(ExpressionManager exprMgr, ISet<string> enabledInputParameters,
            string paramImmutableId)
        {
            var leftExpressionAlias = string.Concat("LeftExpression", GetDataReference().NameQualifier.Trim());
            var rightExpressionAlias = string.Concat("RightExpression", GetDataReference().NameQualifier.Trim());

            if (!string.IsNullOrEmpty(paramImmutableId))
            {
                // Find out if the parameter is used in one of the 2 expressions
                var isExpressionNotusingTheParameter = true;
                if (!string.IsNullOrEmpty(LeftExpression))
                {
                    var leftVariables = GetVariablesofExpression(LeftExpression);
                    if (leftVariables != null)
                    {
                        // Only the left variable list decides at this point; if the left
                        // expression does not use the parameter, the right expression is split and
                        // checked below.
                        isExpressionNotusingTheParameter = !leftVariables.Contains(paramImmutableId);
                    }
                }
                if (!string.IsNullOrEmpty(RightExpression))
                {
                    // The right expression is checked only while no use has been found, so a match
                    // on the left is never reset by the right-side check.
                    if (isExpressionNotusingTheParameter)
                    {
                        var rightVariables = GetVariablesofExpression(RightExpression);
                        if (rightVariables != null)
                        {
                            isExpressionNotusingTheParameter = !rightVariables.Contains(paramImmutableId);
                        }
                    }

                }

                // When a parameter id is given and neither expression names it as a whole token,
                // nothing is recomputed, and the caption, values, error and feasibility keep their
                // previous state.
                if (isExpressionNotusingTheParameter)
                {
                    return;
                }

            }
            // The caption is rebuilt before evaluation so that it follows the current expressions
            // and relationship type even when evaluation fails.
            BuildDefaultCaption();

            // The error and feasibility are cleared first, so each message below comes only from
            // this evaluation. The left side writes ErrorMessage directly; the right side appends
            // to it after a ";".
            ErrorMessage = string.Empty;
            IsFeasible = false;

            if (string.IsNullOrEmpty(LeftExpression))
            {
                LeftExpressionValue = string.Empty;
                LeftExpressionUnitName = string.Empty;
                LeftExpressionQuantityName = string.Empty;
            }
            else
            {
                // Ask the expressionManager for simulation/output parameters values
                exprMgr.AddVariable(exprMgr.GlobalScope, leftExpressionAlias, LeftExpression, null,
                    Variable.enumVariableType.Calculated);

                var leftExpressionValue = exprMgr.GetCurrentVariableValue(exprMgr.GlobalScope, leftExpressionAlias);
                // The expression manager returns an Exception as the value rather than throwing
                // it, so a failed evaluation is shown as the message in the value field.
                var exception = leftExpressionValue as Exception;
                if (exception != null)
                {
                    ErrorMessage = Message.Format("Left Expression: {0}", exception.Message);
                    LeftExpressionValue = exception.Message;
                }
                else if (leftExpressionValue is bool)
                {
                    // A boolean result is still stored as text, but the error it sets prevents the
                    // comparison below from running.
                    ErrorMessage = Message.Format("Left Expression: boolean expression is not supported.");
                    LeftExpressionValue = Convert.ToString(leftExpressionValue, CultureInfo.InvariantCulture);
                }
                else
                {
                    LeftExpressionValue = Convert.ToString(leftExpressionValue, CultureInfo.InvariantCulture);
                }

                var leftExpressionResult = exprMgr.GetExpressionObject(leftExpressionAlias);
                LeftExpressionUnitName = leftExpressionResult.ResultUnit;

                // part of the patch to support old generation of parameter relationship in which quantity is not identified
                if (string.IsNullOrEmpty(LeftExpressionQuantityName) ||
                    !UnitsManager.IsValidQuantityUnit(LeftExpressionQuantityName, LeftExpressionUnitName))
                {
                    var candidates = UnitsManager.GetQuantityNamesForUnit(LeftExpressionUnitName);
                    if (candidates.Count == 1)
                    {
                        LeftExpressionQuantityName = candidates[0];
                    }
                    else
                    {
                        LeftExpressionQuantityName = string.Empty;
                    }
                }
            }

            if (string.IsNullOrEmpty(RightExpression))
            {
                RightExpressionValue = string.Empty;
                RightExpressionUnitName = string.Empty;
                RightExpressionQuantityName = string.Empty;
            }
            else
            {
                // Ask the expressionManager for simulation/output parameters values
                exprMgr.AddVariable(exprMgr.GlobalScope, rightExpressionAlias, RightExpression, null,
                    Variable.enumVariableType.Calculated);

                var rightExpressionValue = exprMgr.GetCurrentVariableValue(exprMgr.GlobalScope, rightExpressionAlias);
                var exception = rightExpressionValue as Exception;
                if (exception != null)
                {
                    // The ";" separator is added only when the left side has already reported an
                    // error, so the message never starts with one.
                    if (!string.IsNullOrEmpty(ErrorMessage))
                    {
                        ErrorMessage += ";";
                    }
                    ErrorMessage += Message.Format("Right Expression: {0}", exception.Message);
                    RightExpressionValue = exception.Message;
                }
                else if (rightExpressionValue is bool)
                {
                    if (!string.IsNullOrEmpty(ErrorMessage))
                    {
                        ErrorMessage += ";";
                    }
                    ErrorMessage += Message.Format("Right Expression: boolean expression is not supported.");
                    RightExpressionValue = Convert.ToString(rightExpressionValue, CultureInfo.InvariantCulture);
                }
                else
                {
                    RightExpressionValue = Convert.ToString(rightExpressionValue, CultureInfo.InvariantCulture);
                }

                var rightExpressionResult = exprMgr.GetExpressionObject(rightExpressionAlias);
                RightExpressionUnitName = rightExpressionResult.ResultUnit;

                // part of the patch to support old generation of parameter relationship in which quantity is not identified
                if (string.IsNullOrEmpty(RightExpressionQuantityName) ||
                    !UnitsManager.IsValidQuantityUnit(RightExpressionQuantityName, RightExpressionUnitName))
                {
                    var candidates = UnitsManager.GetQuantityNamesForUnit(RightExpressionUnitName);
                    if (candidates.Count == 1)
                    {
                        RightExpressionQuantityName = candidates[0];
                    }
                    else
                    {
                        RightExpressionQuantityName = string.Empty;
                    }
                }
            }

            if (!string.IsNullOrEmpty(LeftExpression) && !string.IsNullOrEmpty(RightExpression))
            {
                // Find if the left and right expression are constant
                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    var v = exprMgr.GetVariableReferences(leftExpressionAlias);
                    HasConstantLeftExpression = v.Count == 0 || !v.Intersect(enabledInputParameters).Any();

                    v = exprMgr.GetVariableReferences(rightExpressionAlias);
                    HasConstantRightExpression = v.Count == 0 || !v.Intersect(enabledInputParameters).Any();

                    // If both sides are constant, the result never changes across samples, so the
                    // relationship is rejected instead of being evaluated.
                    if (HasConstantLeftExpression && HasConstantRightExpression)
                    {
                        ErrorMessage = Message.Format("Two constant expressions can not be compared.");
                    }
                }

                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    // A mismatch is reported only when at least one side has a quantity. If both
                    // are empty, the sides pass and are compared as raw quantities below.
                    if (!string.IsNullOrEmpty(LeftExpressionQuantityName) || !string.IsNullOrEmpty(RightExpressionQuantityName))
                    {
                        // This also catches the case where only one side has a quantity, for
                        // example "Length" against "".
                        if (LeftExpressionQuantityName != RightExpressionQuantityName)
                        {
                            ErrorMessage = Message.Format(
                                "The quantity {0} of Left Expression is inconsistent with the quantity {1} of Right Expression", LeftExpressionQuantityName, RightExpressionQuantityName);
                        }
                    }
                }

                Quantity leftExpressionQuantity;
                Quantity rightExpressionQuantity;
                // The comparison runs only when there is no error and both value strings parse as
                // quantities. If either fails to parse, IsFeasible keeps the false value set
                // above, and no error is added.
                if (string.IsNullOrEmpty(ErrorMessage) && Quantity.TryParse(Convert.ToString(LeftExpressionValue, CultureInfo.InvariantCulture), out leftExpressionQuantity)
                    && Quantity.TryParse(Convert.ToString(RightExpressionValue, CultureInfo.InvariantCulture), out rightExpressionQuantity))
                {
                    var isFeasible = false;
                    try
                    {
                        if (RelationshipType == enumParameterRelationshipType.LessThanOrEqualTo)
                        {
                            isFeasible = leftExpressionQuantity <= rightExpressionQuantity;
                        }
                        else
                        {
                            isFeasible = leftExpressionQuantity >= rightExpressionQuantity;
                        }
                    }
                    catch (Exception e)
                    {
                        ErrorMessage = e.Message;
                        isFeasible = false;
                    }
                    finally
                    {
                        // Set through SetProperty in finally, so the property system gets the
                        // outcome whether or not the comparison threw.
                        SetProperty("IsFeasible", isFeasible);
                    }
                }
            }
            else
            {
                // If either expression is empty, the relationship is always infeasible.
                SetProperty("IsFeasible", false);
            }
        }
    }
    public static class ParameterRelationshipDataObjectMemberApplicabilityHandler
    {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // ErrorMessage is listed by the base list and removed here when empty, so the field is
            // shown only while there is an error.
            var applicableList = new List<string>(ParameterRelationshipDataObject.GetApplicableMembers(data));

            // This cast assumes the data dictionary always contains an ErrorMessage entry; a
            // missing key throws.
            var message = (string)data["ErrorMessage"];
            if (string.IsNullOrEmpty(@message))
            {
                applicableList.Remove("ErrorMessage");
            }


            return applicableList.ToArray();
        }
    }
}
