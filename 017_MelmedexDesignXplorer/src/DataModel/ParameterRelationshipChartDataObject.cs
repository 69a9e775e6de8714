/*
 * Defines a monitoring chart for one parameter relationship, drawing its left and right
 * expressions as two curves. Update runs the base update first, which sets up the curve variables.
 * It then binds the relationship and the optimization model to set the chart title, the X-axis
 * label, and each curve's colors and interpolation flag, all under one container write lock.
 * Delete clears the relationship's Chart property. PostLoad passes the relationship, bound as
 * monitoring chart data, to the base post-load routine.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Graphics;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.MetaModelManager;
using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.DesignXplorer.DataModel
{
  [DataEntity(EntityType, MemberApplicabilityHandler = typeof(BaseChartDataObjectMemberApplicabilityHandler), IsParameterizable = false, Label = @"Parameter Relationship", Exposure = default(ExposureLevel))]
  [DXChart(enumChartType.PARAMETER_RELATIONSHIP_CHART_TYPE)]
  public class ParameterRelationshipChartDataObject : BaseMonitoringChartDataObject, IPostLoadableEntity
  {
    /// <summary>
    /// Hides the base constant; the DataEntity attribute on this class reads this value.
    /// </summary>
    public new const string EntityType = @"ParameterRelationshipChart";
    public new const string ChartTypeName = @"ParameterRelationship";
    
    /// <summary>
    /// Update picks this label or the next one for the X axis.
    /// </summary>
    private readonly string _strNumberIterations = Message.Format(@"Number of Iterations");
    private readonly string _strNumberPoints = Message.Format(@"Number of Points");
    /// <summary>
    /// The initial title set by the three-argument constructor; Update replaces it with one that
    /// includes the relationship's display text.
    /// </summary>
    private static readonly string _strParameterRelationship = Message.Format(@"Parameter Relationship");
    
    [Spec(Exposure = ExposureLevel.Hidden)]
    public DataReference ParameterRelationship;

    #region Constructors

    /// <summary>
    /// This constructor leaves the support flags and title as the base sets them and does not
    /// assign ParameterRelationship.
    /// </summary>
    public ParameterRelationshipChartDataObject(string name, DataObjectContainer owningContainer)
      : base(name, owningContainer)
    { }

    public ParameterRelationshipChartDataObject(string name, DataObjectContainer owningContainer, DataReference relationship)
      : base(name, owningContainer)
    {
      SupportAxes = false;
      SupportEnablingInput = false;
      SupportEnablingOutput = false;

      _title = _strParameterRelationship;
      ParameterRelationship = relationship;
    }

    #endregion

    #region IUpdatable

    /// <summary>
    /// CurveVariables[0] is treated as the left expression and [1] as the right, so at least two
    /// curve variables must exist when the base update returns.
    /// </summary>
    public override void Update(IFullContext context, List<string> modifiedProperties)
    {
      /// base class sets up the variables for the curves created. To change the title of the curves (and legend) 
      /// we need to do it here.
      base.Update(context, modifiedProperties);

      // Title of the chart
      var relationship = context.Project.Bind<ParameterRelationshipDataObject>(ParameterRelationship);
      _title = Message.Format(@"Parameter Relationship : {0}", relationship.DisplayText); 

      // Setup the iteration number vs optimization point graph : depends on the optimization method
      var optimization = context.Project.Bind<OptimizationModelDataObject>(Model);
      // If the method does not bind, feature is null and the label falls back to Number of Points.
      IOptimizationMethodFeature feature = context.Project.TryBind<IOptimizationMethodFeature>(optimization.Method);
      string label = (feature != null && feature.HistoryChartDescriptionOnXAxis() == HistoryChartDataObject.XAxisDescription.ByIteration) ? _strNumberIterations : _strNumberPoints;

      // Setup the properties for the left and right expressions
      var dictionaryLeft = new Dictionary<string, object>(3);
      dictionaryLeft.Add(@"FillColors", new[] {ChartColors.LeftExpressionColor});
      dictionaryLeft.Add(@"LineColors", new[] {ChartColors.LeftExpressionColor});
      // Linear interpolation of lines is turned on only when that side's expression is constant.
      dictionaryLeft.Add(@"ShowLinearInterpolationOfLines", relationship.HasConstantLeftExpression);
      var dictionaryRight = new Dictionary<string, object>(3);
      dictionaryRight.Add(@"FillColors", new[] {ChartColors.RightExpressionColor});
      dictionaryRight.Add(@"LineColors", new[] {ChartColors.RightExpressionColor});
      dictionaryRight.Add(@"ShowLinearInterpolationOfLines", relationship.HasConstantRightExpression);

      var left = context.Project.Bind<VariableXY>(CurveVariables[0]);
      var right = context.Project.Bind<VariableXY>(CurveVariables[1]);
      RenderStyle style;
      // The title, the axis label and both curve styles are all changed while the lock on the
      // chart's container is held.
      using (context.ContainerWriteLock(Chart.Container))
      {
        context.Project.SetProperty(Chart, @"Title", _title);
        context.Project.SetProperty(XAxis, @"Label", label);

        style = context.Project.Bind<RenderStyle>(left.Style);
        style.SetProperties(dictionaryLeft);
        
        style = context.Project.Bind<RenderStyle>(right.Style);
        style.SetProperties(dictionaryRight);
      }

      // The chart is marked up to date only after every property is set, so an exception above
      // leaves the flag as it was.
      IsUpToDate = true;
    }

    #endregion

    #region BaseChartDataObject interface

    public override IEnumerable<DataObject> Delete(IFullContext context)
    {
      List<DataObject> deleted = new List<DataObject>(base.Delete(context));

      // The back-reference is cleared only while the relationship is still alive. The base
      // deletion result is returned unchanged.
      if(ParameterRelationship.IsAlive)
      using (context.ContainerWriteLock(ParameterRelationship.Container))
      {
        context.Project.SetProperty(ParameterRelationship, @"Chart", null);
      }

      return deleted;
    }

    #endregion

    public void PostLoad(IFullContext context)
    {
      // TryBind may give null, and that value is passed on to the base PostLoad as is.
      var data = context.Project.TryBind<IMonitoringChartData>(ParameterRelationship);
      PostLoad(context, data);
    }
  }
}
