using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.CFX.CFXCore;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// Transfer entity whose retrieved data is the source's current results reference, not a
    /// reference to this object.
    /// </summary>
    [DataEntity("CFXSolutionData", Usage = SpecUsage.Specific,
    Exposure = ExposureLevel.Internal)]
    public class CFXSolutionDataProvider : TransferDataObject
    {
        public CFXSolutionDataProvider( DataReference sourceRef, DataObjectContainer container )
        : base( sourceRef, container ) { }

        public CFXSolutionDataProvider( string name, DataObjectContainer container )
        : base( name, container ) { }

        protected override DataReference DoRetrieveData( IFullContext context, Guid connectionKey )
        {
            // The cast is used without a null check, so this expects DataSource to be a
            // CFXSolutionSource.
            CFXSolutionSource cfxSoln = this.DataSource as CFXSolutionSource;
            return cfxSoln.CurrentResultsRef;
        }

        [Spec(IsPersistent = false, Access=Core.DataSpecs.SpecAccess.ReadOnly)]
		public DataReference ResultsFile
		{
			// read only access
			get
			{
                // A missing source or one of another type both give null here, so callers see no
                // results file rather than an exception.
                CFXSolutionSource dataSource = this.DataSource as CFXSolutionSource;
                if (dataSource != null)
                {
                    return dataSource.ResultsFile;
                }
                return null;				            
			}
		}        
	}
    
	/// <summary>
	/// Read-only transfer entity for project scripts. Every property is non-persistent and
	/// recomputed from DataSource on each read.
	/// </summary>
	[DataEntity("CFXSolution", Usage = SpecUsage.Specific,
		Exposure = ExposureLevel.Internal )]
	public class CFXSolutionProvider : TransferDataObject
	{
		// using "ros".{CFXSolution props}. for data transfer through project script called
		// the ros means "read only specs" which are exactly the Spec(... Access=ReadOnly ...) props on this class
		[Spec(IsPersistent = false, Access = Core.DataSpecs.SpecAccess.ReadOnly)]
		public DataReference ResultsFile
		{
			// read only access
			get
			{
				CFXSolutionSource dataSource = this.DataSource as CFXSolutionSource;
                if (dataSource != null)
                {
                    return dataSource.ResultsFile;
                }
                return null;
			}
		}

		public CFXSolutionProvider( DataReference sourceRef, DataObjectContainer container )
			: base( sourceRef, container ) { }

		public CFXSolutionProvider( string name, DataObjectContainer container )
			: base( name, container ) { }

		protected override DataReference DoRetrieveData( IFullContext context, Guid connectionKey )
		{
			// Unlike CFXSolutionDataProvider, this hands out a reference to this object itself,
			// and readers then pull the properties below.
			return this.GetDataReference();
		}

		// <summary>
		// Applying data is not required for Simulation data, its for Setup Solution data ("" string is default value)
		// Only used by Project Script transfers.
		// </summary>
		[Spec(IsPersistent=false, Access=Core.DataSpecs.SpecAccess.ReadOnly)]
		public string MResLoadOption
		{
			get
			{
				CFXSolutionSource dataSource = this.DataSource as CFXSolutionSource;
                if (dataSource != null)
				{
					return dataSource.MResLoadOption;
				}
				// An empty string rather than null keeps script readers on a string value when
				// there is no source.
				return "";
			}
		}

        /// <summary>
        /// Returns the <see cref="DataReference"/> for the results file
        /// </summary>
        [Spec(IsPersistent = false, Access = Core.DataSpecs.SpecAccess.ReadOnly)]
        public DataReference CFXResultsFile
        {
            // read only access
            get
            {
                CFXSolutionSource dataSource = this.DataSource as CFXSolutionSource;
                // Both checks are needed because a source can exist before any current results do.
                if (dataSource != null && dataSource.CurrentResults != null)
                {
                    return dataSource.CurrentResults.ResultsFile;
                }
                return null;
            }
        }

        [Spec(IsPersistent = false, Access = Core.DataSpecs.SpecAccess.ReadOnly)]
        public DataReferenceSet AuxiliaryFiles
        {
            get
            {
                CFXSolutionSource dataSource = this.DataSource as CFXSolutionSource;
                // With no current results this is null, not an empty set.
                if (dataSource != null && dataSource.CurrentResults != null)
                {
                    return dataSource.CurrentResults.ExtendedFiles;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the <see cref="DataReference"/> to the structural database file if results are available.
        /// </summary>
        [Spec(IsPersistent = false, Access = Core.DataSpecs.SpecAccess.ReadOnly)]
        public DataReference MAPDLResultsFile
        {
            // read only access
            get
            {
                CFXSolutionSource dataSource = this.DataSource as CFXSolutionSource;
                if (dataSource != null && dataSource.CurrentResults != null)
                {
                    return dataSource.CurrentResults.MELMEDEXFile;
                }
                return null;
            }
        }
    }
}
