using Melmedex.ACT.Core.Attributes;

using System;
using System.Runtime.Serialization;
#if CLIENT
using Newtonsoft.Json;
#endif

namespace Melmedex.ACT.Core.SimData
{
    [Serializable]
    [DataModelSimEntityMap("Optimizer")]
    public class SimOptimizer : SimDesignExplorer
    {
        [DataModelCallbackMap("ConvergenceDescription")]
        protected Melmedex.ACT.Core.Callbacks.FuncCallback<Melmedex.ACT.Interfaces.UserObject.IUserObject, object> ConvergenceDescriptionCallback = null;

        [DataModelCallbackMap("ObjectivesOrConstraintsEdited")]
        protected Melmedex.ACT.Core.Callbacks.ActionCallback<Melmedex.ACT.Interfaces.UserObject.IUserObject> ObjectivesOrConstraintsEditedCallback = null;

        [DataModelCallbackMap("ParameterRelationshipsEdited")]
        protected Melmedex.ACT.Core.Callbacks.ActionCallback<Melmedex.ACT.Interfaces.UserObject.IUserObject> ParameterRelationshipsEditedCallback = null;
        [DataModelAttributeMap("GridIntervalOnInputParameter")]
        public bool GridIntervalOnInputParameter { get; set; }
        [DataModelAttributeMap("ObjectiveOnInputParameter")]
        public bool ObjectiveOnInputParameter { get; set; }
        [DataModelAttributeMap("ConstraintOnInputParameter")]
        public bool ConstraintOnInputParameter { get; set; }
        [DataModelAttributeMap("ParameterRelationship")]
        public bool ParameterRelationship { get; set; }

        [DataModelAttributeMap("MinimizeObjective")]
        public bool MinimizeObjective { get; set; }
        [DataModelAttributeMap("MaximizeObjective")]
        public bool MaximizeObjective { get; set; }
        [DataModelAttributeMap("SeekObjective")]
        public bool SeekObjective { get; set; }

        [DataModelAttributeMap("LessThanConstraint")]
        public bool LessThanConstraint { get; set; }
        [DataModelAttributeMap("GreaterThanConstraint")]
        public bool GreaterThanConstraint { get; set; }
        [DataModelAttributeMap("EqualToConstraint")]
        public bool EqualToConstraint { get; set; }
        [DataModelAttributeMap("InsideBoundsConstraint")]
        public bool InsideBoundsConstraint { get; set; }

        [DataModelAttributeMap("MinimumNumberOfObjectives")]
        public int MinimumNumberOfObjectives { get; set; }
        [DataModelAttributeMap("MaximumNumberOfObjectives")]
        public int MaximumNumberOfObjectives { get; set; }
        [DataModelAttributeMap("MinimumNumberOfConstraints")]
        public int MinimumNumberOfConstraints { get; set; }
        [DataModelAttributeMap("MaximumNumberOfConstraints")]
        public int MaximumNumberOfConstraints { get; set; }

        [DataModelAttributeMap("ObjectiveImportance")]
        public bool ObjectiveImportance { get; set; }
        [DataModelAttributeMap("ConstraintImportance")]
        public bool ConstraintImportance { get; set; }
        [DataModelAttributeMap("ConstraintHandling")]
        public bool ConstraintHandling { get; set; }
        [DataModelAttributeMap("StartingPointRequired")]
        public bool StartingPointRequired { get; set; }

        [DataModelAttributeMap("HistoryChartXAxisType")]
        public string HistoryChartXAxisType { get; set; }
        [DataModelAttributeMap("BasedOnResponseSurfaceOnly")]
        public bool BasedOnResponseSurfaceOnly { get; set; }
        [DataModelAttributeMap("BasedOnDirectOptimizationOnly")]
        public bool BasedOnDirectOptimizationOnly { get; set; }

        [DataModelAttributeMap("ConvergenceData")]
        public bool ConvergenceData { get; set; }

        public SimOptimizer( SimDataManager manager ) : base( manager ) { }

        public SimOptimizer( SimDataManager manager, int id ) : base( manager, id ) { }

        public object ConvergenceDescription()
        {
            if ( ConvergenceDescriptionCallback == null )
                return null;
            return ConvergenceDescriptionCallback.Invoke( UserEntity );
        }

        public void ObjectivesOrConstraintsEdited()
        {
            if ( ObjectivesOrConstraintsEditedCallback != null )
                ObjectivesOrConstraintsEditedCallback.Invoke( UserEntity );
        }

        public void ParameterRelationshipsEdited()
        {
            if ( ParameterRelationshipsEditedCallback != null )
                ParameterRelationshipsEditedCallback.Invoke( UserEntity );
        }

        protected SimOptimizer( SerializationInfo info, StreamingContext context )
            : base( info, context ) { }
    }
}
