using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Utilities.Collections;
using Melmedex.DesignXplorer.Commands;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Represents a Min-Max Search analysis
    /// </summary>
    [DataEntity(MinMaxSearchDataObject.EntityType, Label = "Min-Max Search", MemberApplicabilityHandler = typeof(MinMaxSearchDataObjectMemberApplicabilityHandler), IsParameterizable = false, Exposure = ExposureLevel.Public)]
    public class MinMaxSearchDataObject : IUpdatableEntityDataObjectImpl, IDXTabularData, IDisposable
    {
        /// <summary>
        /// The entity type as registered with the system
        /// </summary>
        public const string EntityType = "MinMaxSearch";
        /// <summary>The name of its data in the cells' transfers and repository categories (its entity type).</summary>
        public const string DataType = EntityType;

        /// <summary>
        /// Guards Dispose so a second call does nothing after _mysheets has been set to null.
        /// </summary>
        private bool _isdisposed = false;

        /// <summary>
        /// Indicates if the property is enabled
        /// </summary>
        [Spec( Label = "Enabled", Default = true, Group = "Internal", Exposure = ExposureLevel.Public )]
        public bool Enabled;

        /// <summary>
        /// Number of sampling points to look at.
        /// </summary>
        [Spec( Label = "Number of Initial Samples", Default = 100, Min = 2, Group = "Min-Max Search", Exposure = ExposureLevel.Public, ExpressionAllowed = false )]
        public int NumberInitialPoints;

        /// <summary>
        /// Number of start points to run optimization on.
        /// </summary>
        [Spec( Label = "Number of Start Points", Default = 3, Min = 1, Group = "Min-Max Search", Exposure = ExposureLevel.Public, ExpressionAllowed = false )]
        public int NumberStartPoints;

        /// <summary>
        /// Maps each registered sheet to its variables in insertion order; a sheet with no
        /// variables keeps an empty list instead of being removed.
        /// </summary>
        private Dictionary<ISheetInfo, List<IVariableInfo>> _mysheets = new Dictionary<ISheetInfo, List<IVariableInfo>>();

        /// <summary>
        /// Initializes a new instance of the MinMaxSearchDataObject class.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container that owns the data object.</param>
        public MinMaxSearchDataObject( string name, DataObjectContainer container )
            : base( name, container )
        {
        }

        /// <summary>
        /// Constructor that specifies whether or not this instance is enabled.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container that owns the data object.</param>
        /// <param name="enabledMinMax">Indicates if it is enabled.</param>
        public MinMaxSearchDataObject( string name, DataObjectContainer container, bool enabledMinMax )
            : base( name, container )
        {
            Enabled = enabledMinMax;
        }

        #region UpdatableEntityDataObjectImpl Implementation

        /// <summary>
        /// Subclasses can override this method in order to customize the handling of changed properties.  Expect that this call
        /// will be wrapped in dataObject.PropertyChangeLock()
        /// </summary>
        /// <param name="propertyChanges">A dictionary of the properties that changed.</param>
        protected override void HandlePropertyChanges( ReadOnlyDictionary<string, object> propertyChanges )
        {
            base.HandlePropertyChanges( propertyChanges );

            // Changing the sample or start-point counts marks the analysis out of date only while
            // it is enabled; a disabled search keeps its state.
            if( Enabled )
            {
                if( propertyChanges.ContainsKey( "NumberInitialPoints" ) || propertyChanges.ContainsKey( "NumberStartPoints" ) )
                    State = UpdatableEntityState.OutOfDate;
            }
        }

        #endregion

        #region IUpdatableEntityDataObject Implementation

        /// <summary>
        /// Gets a human-readable description of this instance.  DisplayText will override this property.
        /// </summary>
        public string Description
        {
            get
            {
                return EntityType;
            }
        }

        #endregion

        #region IDXTabularData Implementation

        public IVariableInfo GetPrimaryVariableInfo( ISheetInfo sheet )
        {
            // The sheet must already be registered, since the indexer throws for unknown sheets;
            // the first variable added is treated as primary.
            if( _mysheets[ sheet ].Count == 0 )
                return null;
            return _mysheets[ sheet ][ 0 ];
        }

        /// <summary>
        /// Gets the collection of sheets associated with this IDXTabularData.
        /// </summary>
        /// <returns>The collection of sheets associated with this IDXTabularData.</returns>
        public ISheetInfoIter GetSheetInfoIter()
        {
            // A disabled search reports no sheets even though _mysheets still holds them, so
            // SheetCount is 0 while disabled.
            if( Enabled )
                return new SheetInfoIter( _mysheets.Keys.GetEnumerator() );
            return new SheetInfoIter( new List<ISheetInfo>().GetEnumerator() );
        }

        /// <summary>
        /// Gets the data iterator associated with the specified sheet and variable.
        /// </summary>
        /// <param name="sheet">The sheet containing variable.</param>
        /// <param name="variable">The variable being queried.</param>
        /// <returns>The variable’s data iterator, null if the variable is not in the sheet.</returns>
        public IVariableDataIter GetVariableDataIter( ISheetInfo sheet, IVariableInfo variable )
        {
            // Assumes every variable is an IDXVariableInfo; any other kind makes the cast null and
            // the call throws. The sheet argument is not used.
            return ( variable as IDXVariableInfo ).GetValueIterator();
        }

        /// <summary>
        /// Gets the variable metadata collection associated with the specified sheet.
        /// </summary>
        /// <param name="sheet">The sheet being queried.</param>
        /// <returns>The variable metadata collection associated with the specified sheet.</returns>
        public IVariableInfoIter GetVariableInfoIter( ISheetInfo sheet )
        {
            // Throws for a sheet that was never added, unlike GetVariableCount, which returns 0.
            return new VariableInfoIter( _mysheets[ sheet ].GetEnumerator() );
        }

        /// <summary>
        /// Gets a metadata collection of the variable qualifiers.
        /// </summary>
        public IQualifierIter QualifierList
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the count of the number of sheets in the tabular data
        /// </summary>
        public int SheetCount
        {
            get
            {
                // Counts through GetSheetInfoIter so that the count follows the Enabled filter.
                return Coerce.ToEnumerable( GetSheetInfoIter() ).Count();
            }
        }

        /// <summary>
        /// Adds a new sheet if it was not previously registered.
        /// </summary>
        /// <param name="sheet">The sheet to add.</param>
        public void AddSheet( ISheetInfo sheet )
        {
            if( sheet != null )
            {
                if( !_mysheets.ContainsKey( sheet ) )
                {
                    // Only IDXSheetInfo sheets learn their provider, and only on first
                    // registration; re-adding a known sheet changes nothing.
                    _mysheets.Add( sheet, new List<IVariableInfo>() );
                    IDXSheetInfo info = sheet as IDXSheetInfo;
                    if( info != null )
                        info.Provider = GetDataReference();
                }
            }
        }

        /// <summary>
        /// Adds a new variable to a sheet.  If the sheet was not previously registered through AddSheet(), then this method adds it.
        /// </summary>
        /// <param name="sheet">The sheet to add.</param>
        /// <param name="var">The variable to add to the sheet.</param>
        public void AddVariable( ISheetInfo sheet, IVariableInfo var )
        {
            if( sheet != null )
            {
                if( var != null )
                {
                    // Registers the sheet first so the indexer below cannot fail; duplicate
                    // variables are ignored.
                    AddSheet( sheet );
                    if( !_mysheets[ sheet ].Contains( var ) )
                        _mysheets[ sheet ].Add( var );
                }
            }
        }

        /// <summary>
        /// Empties each variable list but keeps the sheets registered.
        /// </summary>
        public void ClearSheetVariables()
        {
            if( _mysheets != null )
            {
                foreach( KeyValuePair<ISheetInfo, List<IVariableInfo>> kvp in _mysheets )
                    kvp.Value.Clear();
            }
        }

        public void ClearTabularData()
        {

            // After Dispose _mysheets is null, so this returns early instead of throwing.
            if( _mysheets == null )
                return;

            ClearSheetVariables();
            _mysheets.Clear();
        }

        /// <summary>
        /// Gets the variable count for a specified sheet
        /// </summary>
        /// <param name="sheet">The sheet for which to get the variable count</param>
        /// <returns>The variable count for the specified sheet</returns>
        public int GetVariableCount( ISheetInfo sheet )
        {
            List<IVariableInfo> list;
            if( sheet != null && _mysheets.TryGetValue( sheet, out list ) )
                return list.Count;

            return 0;
        }

        /// <summary>
        /// Sets up the tables used for min-max search
        /// </summary>
        /// <param name="context">The context</param>
        public void SetupTables( IFullContext context )
        {
            // Both tables are found or created under the metamodel container that holds this
            // analysis.
            DataReference metaModelContainer = Addin.GetMetaModelFromContainer( context, Container.ContainerReference );
            EvaluationContainer evalObj = Addin.GetEvaluationContainerObject( context, metaModelContainer );

            const string minPointsTableName = "MinDesignPoints";
            const string maxPointsTableName = "MaxDesignPoints";

            //Get MIN table if not present and update it
            DataReference minPointsRef = Addin.GetParametricTable( context, metaModelContainer, minPointsTableName, evalObj );
            // The table is created only when it is missing, so repeated setup reuses the same
            // table instead of adding copies.
            if( minPointsRef == null )
            {
                minPointsRef = Commands.CreateParametricTableCommand.InvokeAndWait( context, metaModelContainer, minPointsTableName );
            }
            // TryBind may give null if the table cannot be bound, and the property writes below
            // assume it cannot.
            ParametricTableDataObject minPointsTable = context.Project.TryBind<ParametricTableDataObject>( minPointsRef );
            minPointsTable.DisplayText = Message.Format( "Output Parameter Minimums" );
            // Users cannot edit or add rows to these results tables, but they may still promote
            // rows.
            minPointsTable.IsReadOnly = true;
            minPointsTable.AllowAddNewRow = false;
            minPointsTable.AllowAddNewRowLabel = string.Empty;
            minPointsTable.AllowPromoteRow = true;
            // The table is registered as a sheet before its variables are created so that they
            // attach to a known sheet.
            AddSheet( minPointsTable );
            CreateParametricVariablesForParametricTable( context, metaModelContainer, minPointsRef );
            // Refresh comes last so the display picks up the settings and variables set above.
            minPointsTable.TriggerRefreshPropertyValues();

            //Get MAX table if not present and update it
            DataReference maxPointsRef = Addin.GetParametricTable( context, metaModelContainer, maxPointsTableName, evalObj );
            if( maxPointsRef == null )
            {
                maxPointsRef = Commands.CreateParametricTableCommand.InvokeAndWait( context, metaModelContainer, maxPointsTableName );
            }
            ParametricTableDataObject maxPointsTable = context.Project.TryBind<ParametricTableDataObject>( maxPointsRef );
            maxPointsTable.DisplayText = Message.Format( "Output Parameter Maximums" );
            maxPointsTable.IsReadOnly = true;
            maxPointsTable.AllowAddNewRow = false;
            maxPointsTable.AllowAddNewRowLabel = string.Empty;
            maxPointsTable.AllowPromoteRow = true;
            AddSheet( maxPointsTable );
            CreateParametricVariablesForParametricTable( context, metaModelContainer, maxPointsRef );
            maxPointsTable.TriggerRefreshPropertyValues();
        }

        /// <summary>
        /// Passes this object as the tabular data target, so created variables land in _mysheets.
        /// </summary>
        public void CreateParametricVariablesForParametricTable( IFullContext context, DataReference model, DataReference table )
        {
            Addin.CreateParametricVariablesForParametricTable( context, model, table, this, true, false);
        }

        #endregion
        
        public void Dispose()
        {
            if( _isdisposed )
                return;

            // Clears the lists before dropping the dictionary; later calls to the lookup methods
            // then throw.
            ClearTabularData();
            _mysheets = null;
            _isdisposed = true;
        }
    }
}
