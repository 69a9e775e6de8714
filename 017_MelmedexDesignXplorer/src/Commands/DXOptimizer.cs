/*
 * Records what an optimization setup defines: how many input parameters of each kind, how many
 * objectives and constraints, and which objective and constraint types are present. The counts
 * start at zero, the flags start false, and IsDirectOptimization starts true. Callers fill in
 * every value through public setters. DXUserOptimizer exposes these values read-only beside the
 * capability limits it takes from the SimOptimizer. BindEntity casts and stores the bound entity,
 * and Entity returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.API.Optimization;

namespace Melmedex.DesignXplorer.Commands
{
    public class DXOptimizer : IApplicationEntity
    {
        public DXOptimizer()
        {
            // This one starts as true, unlike every flag below, which starts false.
            // DXUserOptimizer offers it to user code only as a read-only value.
            IsDirectOptimization = true;
            // Counts start at zero, so a new instance describes a setup with nothing defined yet.
            // These assignments match the C# defaults for int and bool.
            NumberOfInputParametersDefined = 0;
            NumberOfDoubleParametersDefined = 0;
            NumberOfDoubleListParametersDefined = 0;
            NumberOfIntegerListParametersDefined = 0;
            NumberOfObjectivesDefined = 0;
            NumberOfConstraintsDefined = 0;
            NumberOfObjectivesDefinedOnInputs = 0;
            NumberOfConstraintsDefinedOnInputs = 0;
            MinimizeObjectiveDefined = false;
            MaximizeObjectiveDefined = false;
            SeekObjectiveDefined = false;
            LessThanConstraintDefined = false;
            GreaterThanConstraintDefined = false;
            EqualToConstraintDefined = false;
            InsideBoundsConstraintDefined = false;
            ParameterRelationshipsDefined = false;
        }

        public bool IsDirectOptimization { get; set; }

        public int NumberOfInputParametersDefined { get; set; }

        public int NumberOfDoubleParametersDefined { get; set; }

        public int NumberOfDoubleListParametersDefined { get; set; }

        public int NumberOfIntegerListParametersDefined { get; set; }

        public int NumberOfObjectivesDefined { get; set; }

        public int NumberOfConstraintsDefined { get; set; }

        /// <summary>
        /// This count is kept apart from NumberOfObjectivesDefined. Nothing here keeps the two
        /// consistent, so callers must set each one.
        /// </summary>
        public int NumberOfObjectivesDefinedOnInputs { get; set; }

        public int NumberOfConstraintsDefinedOnInputs { get; set; }

        public bool MinimizeObjectiveDefined { get; set; }

        public bool MaximizeObjectiveDefined { get; set; }

        public bool SeekObjectiveDefined { get; set; }

        public bool LessThanConstraintDefined { get; set; }

        public bool GreaterThanConstraintDefined { get; set; }

        public bool EqualToConstraintDefined { get; set; }

        public bool InsideBoundsConstraintDefined { get; set; }

        public bool ParameterRelationshipsDefined { get; set; }

        private SimOptimizer _optimizer;

        public void BindEntity(SimEntity entity, bool isFirst)
        {
            // The explicit cast throws InvalidCastException when the entity is not a SimOptimizer.
            // A null entity is stored as null.
            _optimizer = (SimOptimizer) entity;
        }

        public SimEntity Entity
        {
            get
            {
                return _optimizer;
            }
        }

        public void NotifyChange()
        {
        }

        public void SetAsActiveObject()
        {
        }

        public IEnumerable<int> DefaultGeometryIds
        {
            get
            {
                // Returns an empty sequence rather than null, so callers can enumerate it without
                // a null check.
                return Enumerable.Empty<int>();
            }
        }

        public void Dispose()
        {
        }

        #region IApplicationObject Implementations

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

        #endregion IApplicationObject Implementations
    }
}
