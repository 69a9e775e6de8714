/*
 * Holds an optimization method's settings as a data object tied to the optimization model object
 * stored in ModelObj, and serves as the base that concrete methods override. The model-aware
 * constructor takes the model reference first, then reads properties from the model's metamodel,
 * then refreshes UI and spec defaults. On save only the model's adapted-object ID is added, and on
 * load the model is rebound from the source entity recorded under the same key. Property edits,
 * the permutation count, the convergence chart and the curve data all go through ModelObj, whose
 * adapted object is read with ID-based settings. Most other members are virtual hooks with neutral
 * defaults.
 */
using System.Collections.Generic;
using Melviren.ComponentSystem;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.DesignXplorer;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Commands.Apip;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities.Collections;
using Melmedex.DesignXplorer.API.Optimization;

namespace Melmedex.DesignXplorer.DataModel {
    /// <summary>
    /// Abstract optimization method container.
    /// </summary>
    [DataEntity]
    public abstract class BaseOptimizationMethodDataObject
        : DataObject, IMethodStateServices, IOptimizationMethodFeature, IMethodFeature, IMonitoringChartData {

        #region Data

        /// <summary>
        /// Model this method is attached to.
        /// </summary>
        protected OptimizationModelDataObject ModelObj;

        /// <summary>
        /// Maximum number of permutations proposed
        /// </summary>
        [Spec( Label = "Maximum number of permutations", Exposure = ExposureLevel.Database, Access = SpecAccess.ReadOnly
             , Usage = SpecUsage.ReadOnly, Group = "Optimization", IsPersistent = true )]
        public int MaximumNumberOfPermutations;

        /// <summary>
        /// Convergence monitoring chart of this method.
        /// </summary>
        [Spec( Exposure = ExposureLevel.Internal )]
        public DataReference ConvergenceChart;

        #endregion

        #region Constructor


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the DataObject instance.</param>
        /// <param name="owningContainer">DataObjectContainer which owns this instance.</param>
        protected BaseOptimizationMethodDataObject( string name, DataObjectContainer owningContainer )
            : base( name, owningContainer ) {
        }

        /// <summary>
        /// Pseudo Constructor called when <see cref="BaseOptimizationMethodDataObject"/> must be initialized by knowing its parent object. 
        /// </summary>
        /// <param name="modelObj">Parent DataObject.</param>
        /// <param name="name">Name of the DataObject instance.</param>
        /// <param name="owningContainer">DataObjectContainer which owns this instance.</param>
        protected BaseOptimizationMethodDataObject( OptimizationModelDataObject modelObj,
            string name, DataObjectContainer owningContainer )
            : base( name, owningContainer ) {
            // 1) we take a reference on the model
            this.ModelObj = modelObj;
            // 2) then we recover the model properties (internal/static model data)
            this.RetrievePropertiesValues( modelObj.AdaptedObject );
            // 3) then we recover the Model properties (UI related)
            this.RefreshDefaultValues();
            // 4) then we recover the user-definable properties of the method
            this.RefreshTypeSpecDefaultValues();
        }

        /// <summary>
        /// Writes the adapted model's ID under "OptimizationModel", the key
        /// ProcessAugmentedPersistedData reads back. ModelObj must already be set. IDictionary.Add
        /// throws if the key is already present.
        /// </summary>
        public override void AugmentPersistedData( IDictionary<string, object> dataPairs, IProtectedContext context ) {
            dataPairs.Add( "OptimizationModel", ModelObj.AdaptedObject.ID );
        }

        /// <summary>
        /// Rebinds ModelObj from the source entity stored under "OptimizationModel" for this
        /// container. Spec defaults are refreshed afterwards whether or not a model was found.
        /// </summary>
        public override void ProcessAugmentedPersistedData( ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context ) {
            // Get the source stored in metadata.
            DataReference modelRef = Commands.Addin.GetSourceEntity( context, this.Container.ContainerReference, "OptimizationModel" );

            // With no stored reference, ModelObj keeps whatever value it had, which is null after
            // the name-only constructor.
            if ( modelRef != null ) {
                ModelObj = context.Project.Bind<OptimizationModelDataObject>( modelRef );
                // Only the method whose MethodType equals the model's MethodName registers itself
                // as the model state's IMethodStateServices. Other method objects still get
                // ModelObj but do not drive the model state.
                if ( MethodType == ModelObj.MethodName ) {
                    ModelObj.State.MethodStateServices = this;
                }
            }

            // this is here to deal with older DesignExplorer_2009 files (still called from OptimizationMethodContainer.Eval::ProcessAugmentedPersistedData)
            this.RefreshTypeSpecDefaultValues();
        }

        /// <summary>
        /// Does nothing until a model is bound. At most one writable change is needed to flag the
        /// model as edited, so the loop stops at the first one.
        /// </summary>
        protected override void HandlePropertyChanges( ReadOnlyDictionary<string, object> propertyChanges ) {
            if (this.ModelObj == null) {
                return;
            }
            // Activate the Update button only if "writable" properties have changed
            foreach ( var p in propertyChanges ) {
                // Looks up each changed key in the type spec to learn whether the user may edit
                // that member.
                var spec = this.TypeSpec.GetMember(p.Key);

                // A member counts as writable only if neither Access nor Usage is ReadOnly.
                // Example: a change to MaximumNumberOfPermutations alone is read-only by its Spec,
                // so the model is not marked edited.
                if ( spec.Access != SpecAccess.ReadOnly && spec.Usage != SpecUsage.ReadOnly ) {
                    ModelObj.Edited = true;
                    ModelObj.State.Set( ModelStateDetails.IsEdited );
                    ModelObj.UpdateStateWithRespectToDesignPointSettings();
                    break;
                }
            }

            // Runs after every change set, including purely read-only ones, so the model state is
            // re-signalled even when nothing was flagged as edited.
            ModelObj.SignalPropertyChangesForState_nolock();
        }

        #endregion

        #region Properties
        /// <summary>
        /// **DataObject** Unique Type name.
        /// </summary>
        public abstract string MethodType { get; }

        #endregion

        #region Methods

        #region Getters/Setters

        /// <summary>
        /// Retrieve methods specifc properties (see <see cref="Model.IMethod.GetMethodProperties"/>)
        /// </summary>
        public virtual void RetrievePropertiesValuesFromDictionary( ReadOnlyDictionary<string, object> allModelProperties ) {
            // The base handles only "MaximumNumberOfPermutations" and ignores every other key,
            // leaving those for overrides. The value is unboxed with an (int) cast, so it must be
            // a boxed int. Any other boxed type, long included, throws InvalidCastException.
            foreach ( var pair in allModelProperties ) {
                string key = pair.Key;

                switch ( key ) {
                    case "MaximumNumberOfPermutations":
                        MaximumNumberOfPermutations = (int) pair.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Maps the adapted model's "ID_ConvergenceStatus" setting to a tri-state value. Positive
        /// means converged (true), zero means not converged (false), and a negative value means
        /// unknown (null).
        /// </summary>
        protected bool? GetIsConverged() {
            // Starting at -1 makes a missing model yield null instead of a false "not converged".
            int result = -1;
            if ( this.ModelObj != null )
                // the wrapper does not supply this member so we access ISetting directly
                result = (int) ModelObj.AdaptedObject.get_Setting( "ID_ConvergenceStatus" );

            if ( result > 0 )
                return true;
            else if ( result == 0 )
                return false;
            return null;
        }
        #endregion

        #region Public

        /// <summary>
        /// Should return the name of the current method
        /// </summary>
        public virtual string Caption() {
            // The base supplies an empty caption. Description, Configuration and Status below
            // follow the same pattern and are meant to be overridden.
            return string.Empty;
        }

        /// <summary>
        /// Should return the description of the current method
        /// </summary>
        public virtual string Description() {
            return string.Empty;
        }

        public virtual string Configuration() {
            return string.Empty;
        }

        public virtual string Status() {
            return string.Empty;
        }

        public virtual void RefreshState_OnInsert() {
        }

        public virtual void Refresh( bool updateFromSpec ) {
        }

        /// <summary>
        /// Update all default values (used by UI)
        /// </summary>
        public virtual void RefreshDefaultValues() {
        }

        /// <summary>
        /// Update all "updatable" properties default value from corresponding Spec.
        /// </summary>
        public virtual void RefreshTypeSpecDefaultValues() {
        }

        /// <summary>
        /// Sets MaximumNumberOfPermutations to the product of active levels over every
        /// OptimizationCriterion in this container. Example: criteria with 3 and 4 active levels
        /// give 12. No criteria leaves the starting value 1, and any criterion with 0 active levels
        /// makes the result 0.
        /// </summary>
        public virtual void RefreshNumberOfPermutations( IQueryContext context ) {
            int permutation = 1;

            foreach (DataReference objectiveRef in context.Project.GetDataReferencesByType( Container.ContainerReference, "OptimizationCriterion" ) ) {
                var obj = context.Project.Bind<OptimizationCriterionDataObject>( objectiveRef );
                permutation *= obj.GetNumberOfActiveLevels();
            }

            this.MaximumNumberOfPermutations = permutation;
        }

        /// <summary>
        /// Triggered when ModelObj.OnParameterDataCacheChaged is triggered
        /// </summary>
        public virtual void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e) {            
        }

        /// <summary>
        /// Retrieves method properties from metamodel
        /// </summary>
        public virtual void RetrievePropertiesValues(IDXMetaModel metamodel ) {
        }

        public virtual void RetrieveReadOnlyPropertiesValues( IDXMetaModel metamodel ) {
        }

        public virtual void SetWritableProperties( IFullContext context, ReadOnlyDictionary<string,object> properties ) {
        }

        public virtual void FinalizeRun( IFullContext context ) {
        }

        /// <summary>
        /// get members that exist in this kind of data.
        /// Kind of copy of BaseOptimizerDefinition.GetApplicableGeneratedDataMembers
        /// </summary>
        public virtual IEnumerable<string> GetApplicableMembers( IDictionary<string, object> data ) {
            // An empty default means AddUpdateData adds no entries unless a subclass lists
            // members.
            yield break;
        }

        public virtual IEnumerable<string> GetActiveProperties( IDictionary<string, object> data ) {
            yield break;
        }

        /// <summary>
        /// To activate the population control
        /// </summary>
        public virtual bool HasStartingPoint() {
            // The base method has no starting point. The importance and constraint-handling flags
            // below default to true instead.
            return false;
        }

        /// <summary>
        /// True to get the controls for "Importance on criteria"
        /// cf OptimizationMethodContainer.UpdateImportance
        /// </summary>
        public virtual bool HasImportanceOnObjective() {
            return true;
        }

        public virtual bool HasImportanceOnConstraint() {
            return true;
        }

        public virtual bool HasConstraintHandling() {
            return true;
        }

        public virtual HistoryChartDataObject.XAxisDescription HistoryChartDescriptionOnXAxis() {
            // By default the history chart's X axis is indexed by point.
            return HistoryChartDataObject.XAxisDescription.ByPoint;
        }

        public virtual BaseOptimizerDefinition GetOptimizerDefinition() {
            return null;
        }

        #endregion

        #region For UI

        public virtual void PushNewProperties( IFullContext context, List<Pair<string, string>> modelProperties ) {
        }

        #endregion

        #region For APIP

        /// <summary>
        /// Records this method's applicable property values under a key built from "Update" and the
        /// accumulator's update counter. Example: counter 3 gives an "Update"/"3" key with each
        /// member name appended.
        /// </summary>
        public void AddUpdateData( IQueryContext context, DataAccumulator dataAccumulator ) {
            var updateKey = DataKeys.BuildDesignXplorerKey( "Update", dataAccumulator.UpdateCounter.ToString() );

            // add the parameter values with the name concatenated) at the end
            ReadOnlyDictionary<string, object> properties = null;
            // Properties are copied out under the container read lock, and the lock is released
            // before the accumulator is filled.
            using ( context.ContainerReadLock( Container.ContainerReference ) ) {
                properties = context.Project.GetProperties( this.GetDataReference() );
            }

            // Which members are written depends entirely on GetApplicableMembers, given the
            // properties just read.
            foreach ( var member in this.GetApplicableMembers( properties ) ) {
                dataAccumulator.AddData( DataKeys.BuildKey( updateKey, member ), properties[member], true );
            }
        }

        /// <summary>
        /// Says whether the method can be "duplicated"
        /// NLPQLMethod + ARSM => false
        /// </summary>
        /// <param name="methodname">(Obsolete) Formerly "short method name" (scriptname in Dakota), not sure whether some old DXPs rely upon it</param>
        public virtual bool CanDuplicate( string methodname ) {
            // The base ignores methodname and always allows duplication.
            return true;
        }

        #endregion

        public virtual void RefreshAfterGoalEdited( object checker ) {
        }

        public virtual void RefreshAfterParameterEdited() {
        }

        public virtual void RefreshAfterParameterRelationshipEdited( ParameterRelationshipDataCache cache ) {
        }

        /// <summary>
        /// Replaces the convergence chart with a fresh one owned by the model's data reference and
        /// fed by this object's reference.
        /// </summary>
        public virtual void CreateConvergenceChart( IFullContext context, EvaluationContainer evalContainer ) {
            DataReference optRef = ModelObj.GetDataReference();

            // Delete previously create chart
			if (this.ConvergenceChart != null) {
				// The delete event is published while the old reference is still valid, before the
				// chart is actually deleted.
				context.EventManager.PublishAndWait( new DXConvergenceChartChangedEvent( ConvergenceChart, "DeleteChart", optRef ) );
				DeleteChartCommand.InvokeAndWait( context, optRef, new DataReference[] { ConvergenceChart } );
				// Clearing the field before creation means a failure in creation leaves no
				// reference to the deleted chart.
				this.ConvergenceChart = null;
			}

			// The new chart is created and then updated before the creation event is published, so
			// listeners see a chart that already holds data.
			this.ConvergenceChart = CreateMonitoringChartCommand.InvokeAndWait( context, optRef, null,  enumChartType.ModelMonitoringChart, this.GetDataReference() );
            UpdateChartCommand.InvokeAndWait( context, this.ConvergenceChart, null, false );
            context.EventManager.PublishAndWait( new DXConvergenceChartChangedEvent( this.ConvergenceChart, "CreateChart", ModelObj.GetDataReference() ) );
		}
		
        /// <summary>
        /// Returns the units of the first output whose criterion is not a Constraint, in the order
        /// the container lists its outputs. Returns null if the model container is absent or every
        /// output is a constraint.
        /// </summary>
        internal string GetUnitOfFirstObjective( IQueryContext context ) {
            // we want the unit of the first Objective
            using ( context.ContainerReadLock( Container.ContainerReference ) ) {
                // The model container is looked up by this fixed key. Returning from inside the
                // using block still releases the read lock.
                var magic = context.Project.GetContainerObject( Container.ContainerReference, "DesignXplorer_MagicKey" ) as ModelContainer;
                if ( magic == null ) {
                    return null;
                }

                foreach ( var outputRef in Melmedex.DesignXplorer.Commands.Addin.GetOutputsFromContainerNoLock( context, Container.ContainerReference ) ) {
                    var obj = magic.GetDataObject<OptimizationCriterionDataObject>( outputRef.Name );
                    // Constraints are skipped, so only an objective's parameter supplies the unit.
                    if ( obj.ObjectiveType != enumGoalType.Constraint ) {
                        var param = context.Project.Bind<DXParameterDataObject>( outputRef );
                        return param.DataUnits;
                    }
                }
            }
            
            return null;
        }

        /// <summary>
        /// Same search as GetUnitOfFirstObjective, returning the parameter's QuantityName instead
        /// of its units.
        /// </summary>
        internal string GetQuantityOfFirstObjective( IQueryContext context ) {
            // we want the quantity of the first Objective
            using ( context.ContainerReadLock( Container.ContainerReference ) ) {
                var magic = context.Project.GetContainerObject( Container.ContainerReference, "DesignXplorer_MagicKey" ) as ModelContainer;
                if ( magic == null ) {
                    return null;
                }

                foreach ( var outputRef in Melmedex.DesignXplorer.Commands.Addin.GetOutputsFromContainerNoLock( context, Container.ContainerReference ) ) {
                    var obj = magic.GetDataObject<OptimizationCriterionDataObject>( outputRef.Name );
                    if ( obj.ObjectiveType != enumGoalType.Constraint ) {
                        var param = context.Project.Bind<DXParameterDataObject>( outputRef );
                        return param.QuantityName;
                    }
                }
            }
            return null;
        }

        #endregion

        #region IMonitoringChartData implementation

        public void Init() {
            // Pushes the curve count and feasibility indices from the overridable getters into the
            // adapted model. With the base defaults this sends 0 and null.
            this.ModelObj.AdaptedObject.put_Curve_Setting( this.GetNbCurves(), this.GetIdxFeasibility() );
        }

        /// <summary>
        /// Reads the X and Y series of curve idxCurve directly from the adapted model. The context
        /// argument is not used here.
        /// </summary>
        public Pair<IListCpp, IListCpp> GetData( IQueryContext context, int idxCurve ) {
            IListCpp xSeries = null;
            IListCpp ySeries = null;
            // Both series start as null and are filled through the out parameters.
            ModelObj.AdaptedObject.get_Curve_Setting( idxCurve, out xSeries, out ySeries );
            return new Pair<IListCpp, IListCpp>( xSeries, ySeries );
        }

        public virtual string GetLabel( int idxCurve ) {
            return null;
        }
        public virtual string GetGroupLabel( int idxGroup ) {
            return string.Empty;
        }
        public virtual int GetNbCurves() {
            return 0;
        }
        public virtual int GetNbGroup() {
            return 0;
        }
        public virtual IListCpp GetIdxFeasibility() {
            return null;
        }
        public virtual int GetNbCurvesInCurrentGroup( int idxGroup ) {
            return 0;
        }
        public virtual string GetUnit( IQueryContext context, int idxCurve ) {
            return string.Empty;
        }
        public virtual string GetQuantity( IQueryContext context, int idxCurve ) {
            return string.Empty;
        }
        public virtual string GetAxisLabel( ChartAxes chartAxes ) {
            return null;
        }
        public virtual enumCurveType GetCurveType( int idxCurve ) {
            return enumCurveType.Sample;
        }
        public virtual DataReference GetConvergenceChart() {
            // Stays null until CreateConvergenceChart has run.
            return ConvergenceChart;
        }
        public virtual bool IsConstantCurve( int idxCurve ) {
            return false;
        }

        #endregion

        #region CannotRun checks

        public virtual IEnumerable<CannotRunReasons> CannotRunReasonsToCheck() {
            // The base lists no reasons to check.
            yield break;
        }

        /// <summary>
        /// The return value says whether this method handled the reason, and cannotRun carries the
        /// verdict. The listed OPT_ reasons are handled with cannotRun false, and unlisted reasons
        /// return false as unhandled.
        /// </summary>
        public virtual bool CheckCannotRunReasons( CannotRunReasons reason, object[] data, out bool cannotRun ) {
            cannotRun = false;

            switch ( reason ) {
                case CannotRunReasons.OPT_DoesNotSupportDiscreteValues:
                case CannotRunReasons.OPT_DoesNotSupportDiscreteOrManufacturableValues:
                case CannotRunReasons.OPT_DoesNotSupportGridValues:
                case CannotRunReasons.OPT_DoesNotSupportManufacturableValues:
                case CannotRunReasons.OPT_DoesNotSupportContinuousValues:
                case CannotRunReasons.OPT_NoGoal:
                case CannotRunReasons.OPT_NoGoalOrConstraint:
                    break;
                case CannotRunReasons.ParameterRelationshipNotSupported:
                    // Expects data to hold at least three elements, with the relationship cache at
                    // index 2. Any other type there throws InvalidCastException.
                    ParameterRelationshipDataCache cache = (ParameterRelationshipDataCache) data[2];
                    // Running is blocked if any parameter relationship is enabled for this
                    // container.
                    cannotRun = cache.HasEnabledParameterRelationship( this.Container );
                    return true;
                default:
                    return false;
            }

            return true;
        }

        public virtual string UpdateQuickHelpId( IEnumerable<CannotRunReasons> reasons ) {
            // The base supplies no quick-help ID.
            return string.Empty;
        }

        #endregion
    }
}
