using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.EngineeringData.Commands;
using static Melmedex.EngineeringData.Commands.Addin;
using static Melmedex.EngineeringData.Commands.Addin.Graphing;
using Melmedex.EngineeringData.Core;
using Util = Melmedex.EngineeringData.Commands.Util;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Graphics;
using Melmedex.Graphics.Data;
using Melmedex.Graphics.Model;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using GraphingManager = Melmedex.EngineeringData.Commands.GraphingManager;

namespace Melmedex.EngineeringData.GraphGeneration
{
	// We don't want FxCop noticing that we're just using "ed" as an alias for "Engineering Data"
	[SuppressMessage("Melmedex.Internal.CSharp", "AN0004:InvalidWordInIdentifierRule"), SuppressMessage("Melmedex.Internal.CSharp", "AN0004:InvalidWordInIdentifierRule")]
	/// <summary>
	/// This class acts as the controller object for the Engineering Data graphing.
	/// The main job of the controller is to manage the lifetime of the chart object and associate the chart
	/// data model with the chart view. Because of COM requirements, this class needs to be public. However,
	/// this class is not intended to be used by anyone other than the EngineeringData CommandServer.
	/// </summary>
	public class GraphingController
	{
		#region Constants

		/// <summary>
		/// Some common colors used in chart generation.
		/// </summary>
		internal static readonly Color Color_RED   = new Color( 255, 0, 0 );
		internal static readonly Color Color_GREEN = new Color( 0, 255, 0 );
		internal static readonly Color Color_BLUE  = new Color( 0, 0, 255 );
		internal static readonly Color Color_BLACK = new Color( 0, 0, 0 );
		internal static readonly Color Color_PURPLE  = new Color( 255, 0, 255 );
		internal static readonly Color Color_ORANAGE4 = new Color( 139, 90, 0 );
		internal static readonly Color Color_CYAN = new Color( 0, 255, 255 );
		internal static readonly Color Color_DARKGREEN = new Color( 0, 100, 0 );
		internal static readonly Color Color_NAVYBLUE = new Color( 0, 0, 128 );
		internal static readonly Color Color_YELLOW = new Color( 255, 255, 0 );


		#endregion
		#region Data Members
		/// <summary>
		/// Used when creating default chart that is not realized yet.
		/// </summary>
		protected SourceKey _lastSourceKey;

		/// <summary>
		/// Used to decide when we need to refresh.
		/// </summary>
		protected bool needRefresh = false;

		/// <summary>
		/// Keep track of the chart view for the workspace.
		/// </summary>
		internal ChartView _chartView;

		/// <summary>
		/// Keep track of the chart model which is the generated view for the workspace.
		/// </summary>
		private ChartModel _model;

		/// <summary>
		/// Use this flag to indicate that we have an AutoScale setting.
		/// </summary>
		private bool _autoScaleRefresh = false;

		/// <summary>
		/// Use this to indicate which of the two events Min/Max fires first from a set of Auto Scale 
		/// properties being toggled
		/// </summary>
		private string _firstAutoScaleRangeEvent = string.Empty;

		#endregion
		#region Construction

		/// <summary>
		/// Constructor that takes a ChartView and creates an instance
		/// of a GraphingController.
		/// </summary>
		/// <param name="chartView">ChartView for use in this document.</param>
		public GraphingController( ChartView chartView )
		{
			_chartView = chartView;

			// create the model for the chart -- don't populate it yet until we know which source key
			_model = new ChartModel( this );
		}
		#endregion
		#region Accessors

		/// <summary>
		/// Exposes the chart reference in ChartModel.
		/// </summary>
		protected DataReference CurrentChartReference
		{
			get
			{
                return _model.ChartReference ;
			}
		}

		/// <summary>
		/// Return the data object container that is used for chart generation. This container is stored as a 
		/// property of the AddinData object.
		/// </summary>
		public static DataObjectContainer GraphContainer
		{
			get
			{
				return Commands.Addin.GraphingManager.GraphContainer;
			}
		}

        /// <summary>
        /// Append titles to the chart.Used for the new Multigraph introduced in 13.0
        /// </summary>
        public string ChartAppendTitle
        {
            set
            {
                if ( _model != null)
                    _model.AppendTitle = value;
            }
        }

        /// <summary>
		/// Return the ChartView Instance.
		/// </summary>
		internal ChartView ChartView
		{
			get
			{
				return _chartView;
			}
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// This is used mostly for receiving row events to update the display of the title
		/// </summary>
		public void RefreshChartView()
		{
			if ( ChartView != null )
				ChartView.Refresh();
		}
		#endregion
		#region Chart Handling - Show to view

		/// <summary>
		/// Links the chart registered for the given source key to the chart view.
		/// </summary>
		protected void LinkChartReferenceToView( IProtectedContext context, SourceKey sourceKey )
		{
			//Register or find if there's already a valid corresponding registry. Registry will guaranttee that there's a valid Chart object.
			GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);

			// A null registry (including a null source key) or a dead chart leaves the view empty
			// rather than showing a stale chart.
			if ( registry == null )
			{
				ClearChart();
				return;
			}

			//If somehow chart is not exist in the registry, then do not proceed
			if ( registry.Chart == null || !registry.Chart.IsAlive )
			{
				ClearChart();
				return;
			}

			//If chart is different, then set the Hash value and initialize the model using the Chart object.
			if ( registry.Chart != CurrentChartReference )
			{
				_model.ChartReference = registry.Chart;
                // When the view already shows this model, marking it dirty redraws with the new
                // chart reference; assigning the same model again is skipped.
                if ( System.Object.ReferenceEquals( ChartView.Model, _model ) )
				{
					ChartView.Dirty = true;
					return;
				}

				ChartView.Model = _model;
			}
		}

		/// <summary>
		/// Clear out the current chart if it is the same as backing this view. Called when we need to
		/// destroy the model to break the link between the id and the model/view.
		/// </summary>
		private void ClearChart()
		{
			// Only clears when this controller's model backs the view, so a view showing some
			// other model is left alone.
			if ( ChartView != null && System.Object.ReferenceEquals( ChartView.Model, _model ) )
			{
				// Set our model's chart reference to null
				_model.ChartReference = null;
				// Also clear out the display
				this.ChartView.Model = null;
			}
		}
		#endregion
		#region Event Handling

		/// <summary>
		/// Handles UI selection events so that the chart of the selected property is shown.
		/// </summary>
		/// <param name="eventInfo"></param>
		public void InternalEvents( IEvent eventInfo )
		{
			UISelectionEvent uiEventInfo = eventInfo as UISelectionEvent;

			if ( uiEventInfo != null )
			{
				// Only the property page or tabular data views drive chart selection; the table
				// model type is then checked by full name.
				if ( uiEventInfo.View.Name == "Property" || uiEventInfo.View.Name.StartsWith( "TabularDataView" ) ) //The Property Page View
				{
					TableModel model = ( uiEventInfo.View as TableView ).TableModel;
					if ( model != null )
					{
						if ( model.GetType().FullName == "Melmedex.EngineeringData.Gui.Models.DetailModel" || model.GetType().FullName == "Melmedex.EngineeringData.Gui.Models.EDTableModel" || model.GetType().FullName == "Melmedex.UI.Views.TabularDataFilterTableModel" ) //Propert
						{
							//Make sure the event is related to its workspace.
							if ( !ReferenceEquals( ChartView.Workspace, uiEventInfo.View.Workspace ) )
								return;

							// Is it a non-Selection Tag?
							if ( !uiEventInfo.ContainsSelection<SelectionTag>() )
							{
								// Selecting empty space normally resets the last source key, which
								// clears the chart on relink; a gasket model property keeps its
								// chart instead.
								bool doRefresh = true;

								//It means that the UI selection is moved  to the empty space. So need to check whether this is Gasket workspace or not.
								View preview = uiEventInfo.View.Workspace.GetView( "Property" );
								if ( preview != null )
								{
									SelectionTag tag = preview.GetSingleUISelection<SelectionTag>();
									if ( tag != null && tag.PropertyDataReference != null && tag.SelectionType == SelectionTag.ESelectionType.MaterialProp )
									{
										IMaterialProperty matProp = CurrentContext.AsQueryContext.Project.TryBind<IMaterialProperty>( tag.PropertyDataReference );
										if ( matProp != null && matProp.TypeName == "Gasket Model") //it means that this is Gasket workspace.
											doRefresh = false;
									}
								}

								//If it's not Gasket workspace, then do not refresh the chart while unselecting the props.
								//Non-Selection Tag means the UISelect is moved to the blank space on the propertypage and no UISelection.
								//This refresh should be happened only for nonlinear and multiple temperatures models which show yscale column on the props.
								if ( doRefresh )
								{
									this.needRefresh = true;
									// A null key makes LinkChartReferenceToView find no registry
									// and clear the chart.
									this._lastSourceKey = null;
								}
							}
							else
							{
								//Check the sourcekeys to see if a new chart needs to be stacked.
								foreach ( SelectionTag curTag in uiEventInfo.GetSelection<SelectionTag>() )
								{
									int rowIndex = - 1;

									TableModel.Coordinate coord = uiEventInfo.View.GetSingleUISelection<TableModel.Coordinate>();

									if ( coord != null )
										rowIndex = coord.ViewRowIndex;

									//Prevent to Show charts when symmetric properties are selected.
									//Property Table can include symmetric properties and but they should not be shown to the user. EDTableModel is an object model which is used in V14 MP and also V15 Server.
									//[performance issue] We should show charts if non-linear properties are selected. When *NonLinear* properties are selected, yscale is included in the tabular data. So *EiTable object in the tabular data has two independent variables. In that case, IndependentSize should be more than 0 like multiple temperatures data.
									if(model.GetType().FullName != "Melmedex.UI.Views.TabularDataFilterTableModel" && rowIndex == 0 && curTag.PropertyDataDataReference!=null)//TDFilterTableModel is V15 Server version.
									{
										IMaterialPropertyData propertyData = CurrentContext.AsCommandContext.Project.TryBind<IMaterialPropertyData>(curTag.PropertyDataDataReference);
										// A first-row selection on property data with independent
										// variables stops handling here, so no chart link happens
										// for this event; only the first selection tag is ever
										// examined.
										if(propertyData != null && propertyData.Independents.Count >0){
											return;
										}
									}

									// A new chart is linked only when the source key differs from
									// the last one, which avoids relinking on repeated selection
									// of the same row.
									if ( this._lastSourceKey == null || !this._lastSourceKey.Equals( curTag.SourceKey ) )
									{
										this._lastSourceKey = curTag.SourceKey;

										this.needRefresh = true;

									}

									//It is impopssible to reload already existing chart. So force to reload it.
									if ( this._lastSourceKey != null && this._lastSourceKey.Equals( curTag.SourceKey ) && this.CurrentChartReference == null )
									{
										//Need to check the chart existence and its registru existence.
										GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry( curTag.SourceKey );
										if(registry==null || registry.Chart==null){
											//Already Chart does not exist in the registry.
										}else{
											//An existing registry is found by sourcekey which is different from the last one. This case happens when tab is switched. In this case, Chart object is already generated, so in case of ChangeSelection event , LinkChartReference method will be called directly.
											//Need to call LinkChartReference here. DefaultModel will be displayed incorrectly while workspace is switched if this is not called.
											//Need to put this in here when ChangeSeleciton event is called, because While the workspace is activated, the registry is not valid when TableSelectionChanged will be called.
											this.needRefresh = true;
										}
									}

									// Only the first selection tag is processed; later tags in the
									// same event are ignored.
									break; //If you use more than one selectiontag the sourcekey will always come down to the last one which might be the wrong one.
								}
							}
						}
					}
				}
			}

			// Runs for every event, including non-selection ones, so a refresh requested earlier
			// is still carried out; the flag is reset afterwards so each request links once.
			if ( this.needRefresh )
			{
				this.LinkChartReferenceToView( CurrentContext.AsCommandContext, this._lastSourceKey );
				this.needRefresh = false;
			}
		}

		/// <summary>
		/// Core Event Handler for handling changes to the property being graphed. Events
		/// of concern here are property value updates and the addition and removal of property temperature
		/// rows.
		/// </summary>
		/// <param name="eventInfo">
		/// The Core event passed from CoreEvent Handler
		/// </param>
		public void CoreEvents( IEvent eventInfo )
		{

			// get the section data associated with this event
			StandardDataEvent dataEvent ;
			bool isEventForEDContainer = Util.IsStandardEventForEDContainer( eventInfo, out dataEvent, true );
			// Graphics container events are checked only when the event is not for the engineering
			// data container; dataEvent comes from whichever check matched.
			bool isEventForGraphicsContainer = isEventForEDContainer == false && Util.IsStandardEventForGraphicsContainer( eventInfo, out dataEvent );
			if ( isEventForEDContainer == false && isEventForGraphicsContainer == false )
				return;

			object cmdContext = dataEvent.GetData( "CommandContext" );
			if ( cmdContext == null )
				return;

			// Get the full context so that the charting controller can do its work
			IFullContext context = cmdContext as IFullContext;
			if ( context == null )
				return;

			// handle the chart property changed aspect
			// Prop change for ED DataSorce.
			HandleChartPropertyChange( context, dataEvent );

			// handle the charted data changed aspect
			HandleChartedDataChange( context, dataEvent );

			return;
		}

		/// <summary>
		/// Helper method to see if a selection collection contains a dataReference. This is used to make sure when we get events
		/// from model tree that we are really only referring to things inside the last/current selection.
		/// </summary>
		/// <param name="collection"> The Selection collection</param>
		/// <param name="dataRefToMatch"> The data reference to look for</param>
		/// <returns></returns>
		private bool SelectionCollectionContainsDataReference( IEnumerable<object> collection, DataReference dataRefToMatch )
		{
			if ( collection == null || dataRefToMatch == null )
				return false;

			foreach ( object curObj in collection )
			{
				SelectionTag tag = curObj as SelectionTag;
				if ( tag == null )
					continue;

				switch ( tag.SelectionType )
				{
					case SelectionTag.ESelectionType.MaterialProp:
					case SelectionTag.ESelectionType.MaterialPropCurveFit:
					case SelectionTag.ESelectionType.ExpressBaseProperty:
						{
							if ( tag.PropertyDataReference == dataRefToMatch )
								return true;
							break;
						}

					case SelectionTag.ESelectionType.MaterialPropertyData:
						{
							if ( tag.PropertyDataDataReference == dataRefToMatch )
								return true;
							break;
						}

					default:
						break;
				}
			}

			return false;
		}

		/// <summary>
		/// A core event handler for updating engineering data charts when a units preference setting is changed in the
		/// Tools -> Options dialog. Note that the event system dispatches globally, so this handler must check its data for
		/// irrelevant events.
		/// </summary>
		/// <param name="eventInfo">The event information object</param>
		public void HandleUnitsChange( Melmedex.Core.Events.IEvent eventInfo )
		{
			// First thing we must do is filter the events that we do not need -- the only ones we care about are the ones
			// related to unit display settings.
			if ( eventInfo.Source != "Units" )
				return;

			// The event system dispatches globally, so only these two unit topics lead to chart
			// updates.
			if ( eventInfo.Topic != "UnitsDisplaySettingsChanged" && eventInfo.Topic != "ProjectUnitSystemChanged" )
				return;

			// Once we determine that it is the correct event, extract the command context from the event
			object commandContext = eventInfo.GetData( "CommandContext" );
			if ( commandContext == null )
				return;

			IFullContext cmdContext = commandContext as IFullContext;
			if ( cmdContext == null )
				return;

            // Check if this event is being broadcast because the the project unit system is changed.
            // This will avoid regenerating charts due to events related to changing library or umat settings.
            if ( eventInfo.Topic == "ProjectUnitSystemChanged" )
            {
                // Charts should only be auto scaled to new unit system if user wants to see preferences displayed
                if ( !eventInfo.Name.StartsWith( "DisplayValues" ) && !Melmedex.UI.OptionsHelper.UseProjectUnit )
                    return;
            }

			// Iterate through the registered charts and update those whose data needs to be regenerated
			SourceKey sourceKey = null;
			foreach ( DataReference curChartRef in GraphingManager.Instance.Charts )
			{
				if ( curChartRef.IsAlive )
				{
					GraphingManager.Instance.GetRegistryByChart( curChartRef, out sourceKey );
					if ( sourceKey != null )
					{
						// Update the chart ranges directly.
						using ( LockingHelper.GraphingContainerWriteLock ( cmdContext ) )
						{
							using ( LockHelper.ContainerReadLock( ( IReadLockContainer )cmdContext, sourceKey.SourceData.Container ) )
							{
								GraphingManager.Instance.UpdateChartRanges( cmdContext, curChartRef );

								// The unit is part of the curve labels.
								GraphingManager.Instance.UpdateChartCurveLabels( cmdContext, curChartRef );

								// Call ChartView.Refresh to redraw the chart for the active workspace if the unit is changed.
								if ( this.CurrentChartReference == curChartRef )
								{
									if ( this.ChartView != null )
										this.ChartView.Dirty = true;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Handle an event that indicated that data on a engineering data chart needs to be updates.
		/// </summary>
		/// <param name="context"> The context of the core event</param>
		/// <param name="dataEvent"> The data event whose entities have changed</param>
		private void HandleChartedDataChange( IFullContext context, StandardDataEvent dataEvent )
		{
			if ( context == null )
				return;

			foreach ( DataReference tempRef in dataEvent.GetDataEntities() )
			{
				// Only property, property data and curve fit entities can feed charts; other
				// entity types are ignored.
				switch ( tempRef.Type )
				{
					case "MaterialProperty":
					case "MaterialPropertyData":
                    case "CurveFit":
                        {
                            // In case of material property, MTA needs to remove backup data for the property. So whetever source event is, 
                            // need to refresh sourcekeys which have backup data.
                            using (LockingHelper.GraphingContainerWriteLock(context))
                            {
                                // We could have many information that has changed and we don't want these reads and writes taking that long.
                                using(LockHelper.ContainerReadLock( context, tempRef.Container )  )
                                    GraphingManager.Instance.RefreshSourceKeys( context, tempRef );
                            }

                            // Now update all of the charts
                            UpdateCharts(context, tempRef);

                            break;
                        }
                    default:
                        break;
				}
			}
		}

		/// <summary>
		/// Handle an event that indicated that the chart properties have changed, e.g. labels
		/// min/max ranges, etc. We must check the implemented properties since the object model may
		/// contain other properties, such as the ones for the contents for the chart headers that
		/// are used in the ClassifyData command.
		/// </summary>
		/// <param name="context"> The context of the core event</param>
		/// <param name="dataEvent"> The data event whose entities have changed</param>
		private void HandleChartPropertyChange( IFullContext context, StandardDataEvent dataEvent )
		{
			// Without a "Properties" list there is nothing to match against, so the event is
			// ignored.
			ReadOnlyCollection<string> changedProps = dataEvent.GetData( "Properties" ) as ReadOnlyCollection<string>;
			if ( context == null || changedProps == null )
				return;

			foreach ( DataReference chartChangedPropRef in dataEvent.GetDataEntities() )
			{
				foreach ( string curProp in changedProps )
				{
					switch ( curProp )
					{
						case "RangeMin":
						case "RangeMax":
							{

							// we want to set the User Set flag for the chart registry associated with the chart view
							// we will use this to pass an overwrite type flag to other CPL consumers
							foreach ( DataReference curChartRef in GraphingManager.Instance.Charts )
							{
                                if (curChartRef.IsAlive)
                                {
                                    ChartXY chart = context.Project.TryBind<ChartXY>(curChartRef);
                                    if (chart != null)
                                    {

                                        DataReference drXAxis = chart.XAxis;
                                        DataReference drYAxis = chart.YAxis;

                                        if (drXAxis == chartChangedPropRef || drYAxis == chartChangedPropRef)
                                        {
                                            SourceKey sourceKey;
                                            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistryByChart(curChartRef, out sourceKey);

                                            // This is a hack for the case where if you uncheck AutoScale but don't set the
                                            // max/min yet - e.g. calling CheckAndSetUserRanges will think that we already set the max/min 
                                            // to the default range in the auto scale case.  There isn't an easy way via the Core events to find this
                                            // information..
                                            HandleRangeResetHack(context, chartChangedPropRef, registry, curProp);

                                            registry.CheckAndSetUserRanges(context, chart);

                                            // Source keys that need regenerated data rebuild the
                                            // whole chart; handling stops at the first matching
                                            // chart.
                                            if (sourceKey != null && sourceKey.RequiresRegenerationOfData)
                                            {
                                                // Hack to work around Core event munging
                                                // the DataChanged event carries along the model tree selection but we 
                                                // really need the graph properties associated w/ the graph being manipulated.
                                                using (LockingHelper.GraphingContainerWriteLock(context))
                                                {
                                                    using (LockHelper.ContainerReadLock(context, sourceKey.SourceData.Container))
                                                        CreateGraphCommand.DoCreateGraph(context, sourceKey);
                                                }
                                                return;
                                            }
                                        }
                                    }
                                }
							}
							break;
							}

						// Turning auto-scale on or off resets the stored ranges of the matching
						// axis and arms the range hack for the next RangeMin/RangeMax events.
						case "AutoScale" :
							{
							foreach ( DataReference curChartRef in GraphingManager.Instance.Charts )
							{
                                if (curChartRef.IsAlive)
                                {
                                    ChartXY chart = context.Project.TryBind<ChartXY>(curChartRef);
                                    if (chart != null)
                                    {

                                        DataReference drXAxis = chart.XAxis;
                                        DataReference drYAxis = chart.YAxis;
                                        if (drXAxis == chartChangedPropRef || drYAxis == chartChangedPropRef)
                                        {

                                            // update the registry based on whether this is X or Y axis
                                            SourceKey sourceKey;
                                            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistryByChart(curChartRef, out sourceKey);

                                            AxisContinuous axis = context.Project.TryBind<AxisContinuous>(chartChangedPropRef);
                                            if (drXAxis == chartChangedPropRef)
                                            {
                                                registry.ResetXRanges();
                                            }
                                            else
                                            {
                                                registry.ResetYRanges();
                                            }

                                            // This also pertains to the hack where we are dealing with separate events when setting AutoScale
                                            // but not yet Max/Min.
                                            this._firstAutoScaleRangeEvent = string.Empty;
                                            this._autoScaleRefresh = true;
                                            return;
                                        }
                                    }
                                }
							}
							break;
							}
					}
				}
			}
		}

		/// <summary>
		/// Hack to work around problem where user sets AutoScale from True->False but doesn't set the Maxs
		/// </summary>
		/// <param name="drChartAxis"></param>
		/// <param name="reg"></param>
		/// <param name="property"></param>
		private void HandleRangeResetHack( IFullContext context, DataReference drChartAxis, GraphGeneratorRegistry reg, string property )
		{
			// Second range event after an auto-scale toggle: copy the stored opposite limit into
			// the axis, then disarm the hack.
			if ( this._autoScaleRefresh && !string.IsNullOrEmpty( this._firstAutoScaleRangeEvent ) )
			{
				AxisContinuous axis = context.Project.TryBind<AxisContinuous>( drChartAxis );
				// double.MaxValue marks "no stored limit found", and in that case the axis is left
				// unchanged.
				double doubleMaxValue = double.MaxValue;
				if ( axis != null)
				{
					// Only X axis changes mark the view dirty here; Y axis changes rely on later
					// redraws.
					if ( axis.AxisDirection == RenderStyle.Axis.X )
					{
						if ( this._firstAutoScaleRangeEvent == "RangeMin" )
						{
							doubleMaxValue = reg.EDChartRanges.xMax;
							ChartView.Dirty = true;
						}
						else if ( this._firstAutoScaleRangeEvent == "RangeMax" )
						{
							doubleMaxValue = reg.EDChartRanges.xMin;
							ChartView.Dirty = true;
						}
					}
					else if ( axis.AxisDirection == RenderStyle.Axis.Y )
					{
						if ( this._firstAutoScaleRangeEvent == "RangeMin" )
						{
							doubleMaxValue = reg.EDChartRanges.yMax;
						}
						else if ( this._firstAutoScaleRangeEvent == "RangeMax" )
						{
							doubleMaxValue = reg.EDChartRanges.yMin;
						}
					}
				}

				if ( axis != null && doubleMaxValue != double.MaxValue )
				{
					if ( this._firstAutoScaleRangeEvent == "RangeMin" && axis.RangeMax != doubleMaxValue )
						axis.RangeMax = doubleMaxValue;

					else if ( this._firstAutoScaleRangeEvent == "RangeMax" && axis.RangeMin != doubleMaxValue )
						axis.RangeMin = doubleMaxValue;
				}

				// Reset the values
				this._firstAutoScaleRangeEvent = string.Empty;
				this._autoScaleRefresh = false;
			}
			else
			{
				// First range event after an auto-scale toggle: only remember which one it was.
				if ( this._autoScaleRefresh && string.IsNullOrEmpty( this._firstAutoScaleRangeEvent ) )
					this._firstAutoScaleRangeEvent = property;
			}
		}

		/// <summary>
		/// There was a change to a data object - update this in all the sourceKeys
		/// </summary>
		/// <param name="context"></param>
		/// <param name="drData"></param>
		private void UpdateCharts( IFullContext context, DataReference drData )
		{
			// A deleted data object has no charts to update.
			if ( !drData.IsAlive )
				return;

			// Find all of the sourcekeys associated with this data object
			List<SourceKey> sourceKeys = GraphingManager.Instance.GetSourceKeysForSourceData( context, drData, false );
			foreach ( SourceKey curSourceKey in sourceKeys )
			{
				// Keys that need regenerated data are rebuilt completely; the rest only get their
				// min/max ranges updated, which covers the common value edits.
				if ( curSourceKey.RequiresRegenerationOfData )
				{
					using ( LockingHelper.GraphingContainerWriteLock( context ) )
					{
						using ( LockHelper.ContainerReadLock( ( IReadLockContainer )context, curSourceKey.SourceData.Container ) )
						{
							CreateGraphCommand.DoCreateGraph( context, curSourceKey );

							// Make sure this update the chart view if the data source is in this view...
							GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry( curSourceKey );
							if ( this.CurrentChartReference == registry.Chart )
							{
								if ( this.ChartView != null )
									this.ChartView.Dirty = true;
							}
						}
					}

				}
				else
				{
					// The most common are property value updates, so we can just update the min/max ranges
					GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry( curSourceKey );
					if ( registry != null && registry.Chart != null && registry.Chart.IsAlive )
					{
						GraphingManager.Instance.UpdateChartRanges( context, registry.Chart );

						// Make sure this update the chart view if the data source is in this view...
						if ( this.CurrentChartReference == registry.Chart )
						{
							if ( this.ChartView != null )
								this.ChartView.Dirty = true;
						}
					}
				}
			}

			// One thing that is done for backward compatibility is to always cache the temperature values of the symmetric properties (as opposed
			// to the MP format of using the Tref entry). The problem is that once you have the value cached in an InterpValue ZPEntry it
			// is no longer linked to UpdateDependentData so you cannot get events for them. Therefore, as we did before, we'll have to grovel
			// for properties that have dependent properties to figure out too late, that we need to updatethe chart.
			{
				// Dependent properties are checked even after direct updates, because cached
				// dependent values raise no events of their own.
				MaterialPropertyKey matKey = null;
				if ( drData.Type == "MaterialProperty" )
				{
					IMaterialProperty matProp = context.Project.TryBind<IMaterialProperty>( drData );
					matKey = new MaterialPropertyKey( matProp );
				}
				else if ( drData.Type == "MaterialPropertyData" )
				{
					IMaterialPropertyData propData = context.Project.TryBind<IMaterialPropertyData>( drData );
					matKey = new MaterialPropertyKey( propData );
				}

				if ( matKey != null )
				{
					List<MaterialPropertyKey> dependents = GraphingManager.Instance.GetDependentProperties( matKey );
					// With no dependents the method ends here.
					if ( dependents.Count == 0 )
						return;

					// Has a table that is used for this material function
					using ( LockHelper.ContainerReadLock( ( IReadLockContainer )context, drData.Container ) )
					{
						DataReference drMaterial = Util.GetOwnerMaterial( context, drData );
						if ( drMaterial != null )
						{
							IMaterial matObj = context.Project.TryBind<IMaterial>( drMaterial );

							foreach ( MaterialPropertyKey nextKey in dependents )
							{
								IMaterialProperty prop = matObj.GetPropertyByType( nextKey.TypeName );

								if ( prop != null )
								{
									IMaterialPropertyData propData = prop.GetMaterialPropertyDataByQualifier( nextKey.TypeName, QualifierCollHelper.CreateQualifierColl( nextKey.QualifierColl ) );
									if ( propData != null )
									{
										// Now let's get the data reference to the material property - we need a helper function
										// for this because there is no way to get the property dataref without enumerating all of the properties on
										// a material..
										DataReference drPropRef = DataModel.Addin.GetPropertyDataReference( prop );
										// A dependent property without a data reference cannot be
										// updated, so this stops with an exception.
										if ( drPropRef == null )
											throw new Exception( "Could not find data reference for material property : " + prop );

										// This is a recursive call, so go out and recursively update charts for dependents
										using ( LockHelper.SuspendLocks( context ) )
											UpdateCharts( context, drPropRef );

										// There mya be associated curve fit data too, so update that chart as well
										DataReference drPropDataRef = DataModel.Addin.GetPropertyDataDataReference( propData );
										if ( drPropDataRef == null )
											throw new Exception( "Could not find data reference for material property data: " + propData );

										using ( LockHelper.SuspendLocks( context ) )
											UpdateCharts( context, drPropDataRef );

										// do the same thing for the CurveFit object
										CurveFitRegistry curveFitter = CurveFitManager.Instance.GetRegisteredCurveFitter( drPropDataRef );

										if ( curveFitter != null && curveFitter.CurveFittedDataReference != null )
										{
											using ( LockHelper.SuspendLocks( context ) )
												UpdateCharts( context, curveFitter.CurveFittedDataReference );
										}

									}
								}
							}

						}
					}

				}
			}

			return;
		}
		#endregion
		#region Screen Tips

		/// <summary>
		/// Handles a change of the active tab context.
		/// </summary>
		/// <param name="eventInfo"></param>
		public void HandleActiveTabContextChanged( IEvent eventInfo )
		{
			ActiveTabContextChangedEvent arg = eventInfo as ActiveTabContextChangedEvent;
			if ( arg != null )
			{
				// clear the chart if the context has changed to anything that is not an engineering data container
				DataContainerReference cur = null;
				DataContainerReference prior = null;

				// Any tab whose source is not an engineering data container counts as null, so
				// leaving the materials data tab clears the chart.
				if ( arg.Current != null )
				{
					cur = arg.Current.Source as DataContainerReference;
					if ( cur == null || cur.Type != "Melmedex.EngineeringData.Commands.Addin:Engineering Data" )
						cur = null;
				}

				if ( arg.Prior != null )
				{
					prior = arg.Prior.Source as DataContainerReference;
					if ( prior == null || prior.Type != "Melmedex.EngineeringData.Commands.Addin:Engineering Data" )
						prior = null;
				}

				if ( cur == null )
				{
					this.ClearChart();
				}

				// Switching between two different engineering data containers clears first, so the
				// old chart never shows in the new context.
				if ( cur != null && prior != null && cur != prior )
				{
					this.ClearChart();
				}

				// Entering an engineering data tab puts the model back on the view and relinks the
				// last selected source key.
				if ( cur != null && cur != prior )
				{
					this.ChartView.Model = _model;
					this.LinkChartReferenceToView( CurrentContext.AsCommandContext, this._lastSourceKey );
				}
			}
		}

		#endregion
	}
}
