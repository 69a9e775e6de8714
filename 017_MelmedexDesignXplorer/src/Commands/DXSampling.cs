/*
 * Records how many input parameters a sampling setup defines, in total and by kind, and keeps the
 * SimSampling entity it is bound to. The counts start at zero and IsDirectOptimization starts
 * true, and callers set them through public setters. DXUserSampling reads the four counts through
 * its read-only Defined properties. Entity returns whatever BindEntity last stored.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.DesignXplorer.Commands
{
    public class DXSampling : IApplicationEntity
    {
        public DXSampling()
        {
            IsDirectOptimization = true;
            // Counts start at zero, so a new instance describes a sampling with no parameters
            // defined.
            NumberOfInputParametersDefined = 0;
            NumberOfDoubleParametersDefined = 0;
            NumberOfDoubleListParametersDefined = 0;
            NumberOfIntegerListParametersDefined = 0;
        }

        public bool IsDirectOptimization { get; set; }

        public int NumberOfInputParametersDefined { get; set; }

        public int NumberOfDoubleParametersDefined { get; set; }

        public int NumberOfDoubleListParametersDefined { get; set; }

        public int NumberOfIntegerListParametersDefined { get; set; }

        private SimSampling _sampling;

        public void BindEntity(SimEntity entity, bool isFirst)
        {
            // The explicit cast throws InvalidCastException for an entity that is not a
            // SimSampling. A null entity is stored as null, and Entity returns null until this
            // runs.
            _sampling = (SimSampling)entity;
        }

        public void NotifyChange()
        {
        }

        public void SetAsActiveObject()
        {
        }

        public void Dispose()
        {
        }

        public SimEntity Entity
        {
            get
            {
                return _sampling;
            }
        }

        public IEnumerable<int> DefaultGeometryIds
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public Melmedex.ACT.Interfaces.Common.ISelectionInfo DefaultScoping
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool AreEqual(IApplicationObject other)
        {
            throw new NotImplementedException();
        }

        public ACT.Core.Application.Model.ObjectIdentifier ObjectIdentifier { get; private set; }

        public ObjectLocationEnum ObjectLocation { get; private set; }

        public IApplicationObject Parent { get; private set; }

        public IDataModelObject DataModelObject { get; private set; }
    }
}
