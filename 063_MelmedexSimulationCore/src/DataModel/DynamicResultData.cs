// Missing from the first commit: the Results cell's data objects (their type names come from the system type's
// ResultsDataEntityType and ResultsEntityType), written like the setup's and the solution's.
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using SM = Melmedex.SolverManager;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Results data that other systems connect to: transfer data kept by type, like DynamicSolutionData.
    /// </summary>
    public class DynamicResultData : DynamicDataObject, IResettable
    {
        /// <summary>
        /// Keyed by transfer type name. It starts empty in each instance and is not cleared by
        /// Reset.
        /// </summary>
        public Dictionary<string, TransferData> transferDataMap;

        public DynamicResultData(DataEntitySpec spec, string name, DataObjectContainer cont)
            : base(spec, name, cont)
        {
            transferDataMap = new Dictionary<string, TransferData>();
        }

        /// <summary>
        /// The spec is resolved through the static CreateTypeSpec because a constructor initializer
        /// can only call static code before the base constructor runs.
        /// </summary>
        public DynamicResultData(string typeName, string name, DataObjectContainer cont)
            : this(CreateTypeSpec(typeName, cont), name, cont)
        {
        }

        /// <summary>
        /// Reset does nothing, so transferDataMap and its entries survive a reset.
        /// </summary>
        void IResettable.Reset()
        {
        }

        /// <summary>
        /// Asks the container for the spec already registered under typeName. If none is
        /// registered, it builds a spec with only a TransferType string member defaulting to null,
        /// so the object can still be created.
        /// </summary>
        protected static DataEntitySpec CreateTypeSpec(string typeName, DataObjectContainer cont)
        {
            DataEntitySpec spec = null;
            try
            {
                spec = (DataEntitySpec)cont.GetTypeSpec(typeName);
            }
            catch (TypeSpecRepository.TypeSpecNotFoundException)
            {
            }

            // The empty catch leaves spec null, so this branch covers both a type that was not
            // found and a lookup that returned null.
            if (spec == null)
            {
                spec = new DataEntitySpec(new string[] { typeName });
                StringSpec transferType = new StringSpec();
                transferType.Default = null;
                spec.AddMember("TransferType", transferType);
            }
            return spec;
        }
    }

    /// <summary>
    /// The state of an analysis's results: the editor's answer set and whether it needs attention.
    /// </summary>
    public class DynamicResultsObject : DynamicDataObject, IResettable
    {
        public ProjectSchematic.State FindAnswersState;
        public bool AttentionRequired;
        public bool ParameterValueModified;
        public bool IsModifiedDueToDesignPointZeroOnlyDataChange;

        public DynamicResultsObject(DataEntitySpec spec, string name, DataObjectContainer cont)
            : base(spec, name, cont)
        {
            // Both flags would be false anyway. FindAnswersState and
            // IsModifiedDueToDesignPointZeroOnlyDataChange keep their field defaults.
            AttentionRequired = false;
            ParameterValueModified = false;
        }

        public DynamicResultsObject(string typeName, string name, DataObjectContainer cont)
            : this(CreateTypeSpec(typeName, cont), name, cont)
        {
        }

        /// <summary>
        /// Reset does nothing, so the flags and FindAnswersState keep their values across a reset.
        /// </summary>
        void IResettable.Reset()
        {
        }

        /// <summary>
        /// Uses the same lookup and fallback as DynamicResultData.CreateTypeSpec. Here the fallback
        /// spec holds only an integer AnswerSetId member. For example, an unregistered type "X"
        /// gets a spec for X whose AnswerSetId defaults to -1.
        /// </summary>
        protected static DataEntitySpec CreateTypeSpec(string typeName, DataObjectContainer cont)
        {
            DataEntitySpec spec = null;
            try
            {
                spec = (DataEntitySpec)cont.GetTypeSpec(typeName);
            }
            catch (TypeSpecRepository.TypeSpecNotFoundException)
            {
            }

            if (spec == null)
            {
                spec = new DataEntitySpec(new string[] { typeName });
                IntegerSpec<int> answerSetId = new IntegerSpec<int>();
                answerSetId.Default = -1;
                spec.AddMember("AnswerSetId", answerSetId);
            }
            return spec;
        }
    }
}
