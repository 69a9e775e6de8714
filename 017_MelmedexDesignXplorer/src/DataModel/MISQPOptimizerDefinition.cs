/*
 * Describes the MISQP optimizer under the id "MELMEDEX_MISQP", the same string
 * MisqpOptimizationDataObject returns as MethodType and pushes as ID_MethodID. That data object
 * holds one instance and returns it from GetOptimizerDefinition. The definition allows exactly one
 * objective and supports grid intervals. All other capabilities keep the BaseOptimizerDefinition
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
    /// Defines accessibility and default values for MISQP optimization
    /// </summary>
    public class MISQPOptimizerDefinition : BaseOptimizerDefinition
    {
        public override string Id()
        {
            return "MELMEDEX_MISQP";
        }

        public override string Caption()
        {
            return "MISQP";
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
    }
}
