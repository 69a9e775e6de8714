/*
 * Exposes an evaluation object (IEvaluationObject) as an "Evaluation" data entity by relaying its
 * evaluation type, flag, return type and output parameter ID through string-keyed property lookups
 * and changes. Those four settings are not persisted here. Lookups read them straight from the
 * adapted object, and changes write them back to it. The input, output and model references live
 * in this object's own fields instead. On save only one marker pair is added. On load a new
 * EvaluationObject is created and attached, then the properties are refreshed; Clear uses the same
 * reset-then-refresh order.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.EvaluationManager;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    [DataEntity("Evaluation", Exposure = ExposureLevel.Internal)]
    public class DXEvaluationDataObject : 
        TypedAdapterDataObject<EvaluationManager.IEvaluationObject>
    {
        public const string EntityType = "Evaluation";
        #region disposal structure
        /// <summary>
        /// Set after the first Dispose so a repeated call returns before base.Dispose runs again.
        /// </summary>
        bool _isdisposed = false;
        #endregion disposal structure

        [Spec(Access = SpecAccess.ReadWrite, IsPersistent = false, Exposure = ExposureLevel.Internal)]
        public EvaluationManager.enumEvaluatorAddlFlag EvaluationType;

        [Spec(Access = SpecAccess.ReadWrite, IsPersistent = false, Exposure = ExposureLevel.Internal)]
        public EvaluationManager.enumEvaluatorReturnType ReturnType;


        [Spec(Access = SpecAccess.ReadWrite, IsPersistent = false, Exposure = ExposureLevel.Internal)]
        public EvaluationManager.enumEvaluatorFlag EvaluationFlag;


        [Spec(Access = SpecAccess.ReadWrite, IsPersistent = false, Exposure = ExposureLevel.Internal)]
        public string OutputParameterID;

        [Spec(Access = SpecAccess.ReadWrite, Exposure = ExposureLevel.Internal)]
        public DataReference InputData;

        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public DataReference OutputData;

        /// <summary>
        /// Set only by the four-argument constructor; the name-only constructor leaves it null.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Internal)]
        public DataReference Model;      
    
        /// <summary>
        /// Starts with no adapted object; within this class, RestoreAdaptedObject in
        /// ProcessAugmentedPersistedData is what attaches one.
        /// </summary>
        public DXEvaluationDataObject(string name, DataObjectContainer owningContainer)
            : base(null, name, owningContainer)
        {
        }

        public DXEvaluationDataObject(IEvaluationObject evalObject, DataReference metaModel, string name, DataObjectContainer owningContainer)
            : base(evalObject, name, owningContainer)
        {
            Model = metaModel;
        }

        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            // The four evaluator settings are read from AdaptedObject on every lookup, while the
            // three references come from this object's own fields; any other name goes to the base
            // lookup.
            switch (propertyName)
            {
                case "EvaluationType":
                    propertyValue = AdaptedObject.EvaluationType;
                    break;

                case "EvaluationFlag":
                    propertyValue = AdaptedObject.EvaluationFlag;
                    break;

                case "ReturnType":
                    propertyValue = AdaptedObject.ReturnType;
                    break;

                case "OutputParameterID":
                    propertyValue = AdaptedObject.OutputParameterID;
                    break;

                case "OutputData":
                    propertyValue = OutputData;
                    break;

                case "InputData":
                    propertyValue = InputData;
                    break;

                case  "Model":
                    propertyValue = Model;
                    break;

                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }

            return true;
        }

        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            // Each evaluator setting is cast and written to AdaptedObject, then jumps to the
            // shared return true so the base change handler is not reached; a value of the wrong
            // type makes the cast throw InvalidCastException.
            switch (propertyName)
            {
                case "EvaluationType": AdaptedObject.EvaluationType = (EvaluationManager.enumEvaluatorAddlFlag)propertyValue;
                    goto case "InputData";

                case "EvaluationFlag": AdaptedObject.EvaluationFlag = (EvaluationManager.enumEvaluatorFlag)propertyValue;
                    goto case "InputData";

                case "ReturnType": AdaptedObject.ReturnType = (EvaluationManager.enumEvaluatorReturnType)propertyValue;
                    goto case "InputData";

                case "OutputParameterID": AdaptedObject.OutputParameterID = (string)propertyValue;
                    goto case "InputData";

                // The references report the change as handled without storing anything in this
                // method.
                case "InputData":
                case "OutputData":
                case "Model":
                    return true;

                default:
                    return base.DoPropertyChange(propertyName, propertyValue);
            }
        }

        public override void Dispose()
        {
            if (_isdisposed)
                return;

            base.Dispose();

            _isdisposed = true;
        }

        public void Clear()
        {
            // Resets the evaluator first, then refreshes so the property values follow its cleared
            // state.
            AdaptedObject.Clear();
            RefreshPropertyValues();
        }

        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The value is the entity name plus a fixed suffix, e.g. "Eval1_NeedNewInstance".
            dataPairs.Add("DXEvaluationObjectID", Name + "_NeedNewInstance");
        }


        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The stored pairs are not read back: a fresh EvaluationObject is attached in place of
            // any previous one, and the properties are refreshed from it.
            var rval = new EvaluationObject();
            RestoreAdaptedObject(rval);
            RefreshPropertyValues();
        }
    }
}
