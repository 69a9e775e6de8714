/*
 * Acts as a data link whose acquire, release and retrieve calls pass through to the base DataLink
 * only when DataEntityType is one of a fixed list of solution type names. For any other type,
 * acquire and release do nothing and retrieve returns the current Entity. It also remembers the
 * last filename per entity type plus modifier key, which tells callers whether a file differs from
 * the one last loaded.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.CFX.Foundation.DataTransfer
{
	// A data link that transfers solution data between systems
	// for supported solution types only.
	[DataEntity(
		Usage = SpecUsage.Display,
		Exposure = ExposureLevel.ProjectGuiUndocumented
		)]
	public class SolutionDataLink : DataLink
	{
        /// <summary>
        /// Static, so all links share this list. A link whose DataEntityType is not listed does no
        /// data transfer.
        /// </summary>
        static Set<string> _dataTransferSupportedTypes = new Set<string>( "CFXSolution",
                                                                          "FluentSolution",
                                                                          "IcePakResults",
                                                                          "MechanicalSolution",
                                                                          "ForteSolution"
                                                                        );
        [Spec]
        public Int32 ID;

        [Spec]
        public Int32 SecondID;

        [Spec]
        public String DataEntityType;

        [Spec]
        public String SystemName;

        [Spec]
        public Dictionary<String, String> LastFilename;

        public SolutionDataLink( String name, DataObjectContainer container, DataReference entity, String solutionType, Int32 id, Int32 secondId )
            : base( name, container, entity, solutionType )
        {
            // DataEntityType is set from solutionType, so the transfer gate depends on the type
            // given at construction. SystemName starts empty.
            ID = id;
            SecondID = secondId;
            DataEntityType = solutionType;
            SystemName = "";
        }

        /// <summary>A link to a solution that is not loaded by number (no results ids).</summary>
        public SolutionDataLink( String name, DataObjectContainer container, DataReference entity, String solutionType )
            : this( name, container, entity, solutionType, 0, 0 )
        {
        }

        /// <summary>
        /// ID and SecondID stay 0 and DataEntityType is not assigned here.
        /// </summary>
        public SolutionDataLink( String name, DataObjectContainer container)
            : base( name, container )
        {
            SystemName = "";
        }

        public override void AcquireDataConnection( IFullContext context )
        {
            if (_dataTransferSupportedTypes.Contains(this.DataEntityType))
            {
                base.AcquireDataConnection(context);
            }
        }

        public override void ReleaseDataConnection(IFullContext context)
        {
            if (_dataTransferSupportedTypes.Contains(this.DataEntityType))
            {
                base.ReleaseDataConnection(context);
            }
        }

        public override DataReference RetrieveData( IFullContext context )
        {
            if (_dataTransferSupportedTypes.Contains(this.DataEntityType))
            {
                return base.RetrieveData(context);
            }
            // Unsupported types do not read data; return the entity unchanged.
            return Entity;
        }

        protected override Boolean useDataTypeInAcquireDataConnectionCommand()
        {
            // Only a MechanicalSolution link makes the base acquire command include the data type.
            return DataEntityType == "MechanicalSolution";
        }

        public Boolean CheckLastLoadedFileAndUpdate( Boolean checkLastLoaded, String filename, String deModifier )
		{
			// The key joins type and modifier, e.g. "FluentSolution" + "_B" gives
			// "FluentSolution_B". The result is true when checkLastLoaded is false, when the key
			// is absent, or when the stored name differs. For example, two calls with the same
			// filename and checkLastLoaded true return true and then false.
			Boolean lastLoadedFileIsDifferent = !checkLastLoaded ||
                                                !LastFilename.ContainsKey( DataEntityType + deModifier ) ||
                                                LastFilename[ DataEntityType + deModifier ] != filename;
			if ( lastLoadedFileIsDifferent )
			{
                // Storing only on a change keeps the entry at the file most recently reported as
                // different, so the next call compares against it.
                LastFilename[DataEntityType + deModifier] = filename;
			}
			return lastLoadedFileIsDifferent;
		}
	}
}
