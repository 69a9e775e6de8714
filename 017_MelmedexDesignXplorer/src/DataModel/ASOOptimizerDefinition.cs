/*
 * Describes the Adaptive Single-Objective optimizer to the rest of the program under the id
 * "MELMEDEX_ASO", and says what a study using it may contain. The objective count is pinned to
 * exactly one, because the minimum and maximum are both 1. No integer-list parameters are allowed,
 * grid intervals are supported, and parameter relationships are not. The method is also marked as
 * based on direct optimization only. Every other capability comes from the BaseOptimizerDefinition
 * defaults.
 */
using System;
using IHandle = System.IntPtr;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melviren.TabularData.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.DesignXplorer.Commands;
using System.Xml.Serialization;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Defines accessibility and default values for Adaptive Single-Objective optimization
    /// </summary>
    public class ASOOptimizerDefinition : BaseOptimizerDefinition
    {
        public override string Id()
        {
            return "MELMEDEX_ASO";
        }

        public override string Caption()
        {
            return "Adaptive Single-Objective";
        }

        /// <summary>
        /// Zero here means no study run by this method may hold an integer-list parameter.
        /// </summary>
        public override int MaximumNumberOfIntegerListParameters()
        {
            return 0;     
        }

        public override bool GridIntervalSupported()
        {
            return true;
        }

        public override int MinimumNumberOfObjectives()
        {
            return 1;   
        }

        public override int MaximumNumberOfObjectives()
        {
            return 1;
        }

        public override bool BasedOnDirectOptimizationOnly()
        {
            return true;
        }

        public override bool ParameterRelationshipSupported()
        {
            return false;
        }
    }
}
