using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Preference.Queries;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Deportment;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;
using FilterData = Melmedex.EngineeringData.Utilities.FilterInformation.FilterData;


namespace Melmedex.EngineeringData.Gui.Models
{
	/// <summary>
	/// Attribute to denote the member as a <see cref="LibraryToolboxModel"/> component.
	/// </summary>
	[ToolboxModel(SharedInstanceBetweenWorkspaces=false)]
	public class LibraryToolboxModel : IToolboxModel
	{
		/// <summary>
		/// Name of the toolbox category holding the engineering data items.
		/// </summary>
		internal const string CategoryName = "Engineering Data Items";

		/// <summary>
		/// Name of the view that shows the toolbox (the operations check it).
		/// </summary>
		internal const string Toolbox = "Toolbox";

		#region Members
		/// <summary>
		/// Gets the <see cref="LibraryToolboxModel"/> instance for the given <paramref name="workspace"/>.
		/// </summary>
		/// <param name="workspace">The workspace to retrieve the <see cref="LibraryToolboxModel"/> instance</param>
		/// <returns>The instance of <see cref="LibraryToolboxModel"/> associated with the given
		/// <paramref name="workspace"/>.  <c>null</c> if <paramref name="workspace"/> does not have an associated
		/// <see cref="LibraryToolboxModel"/> instance.</returns>
		public static LibraryToolboxModel Instance(Workspace workspace)
		{
			return workspace.GetCustomData<LibraryToolboxModel>();
		}

		/// <summary>
		/// Sets <paramref name="model"/> as the <see cref="LibraryToolboxModel"/> instance for
		/// <paramref name="workspace"/>.
		/// </summary>
		/// <param name="workspace">The workspace with which <paramref name="model"/> is to be associated</param>
		/// <param name="model">The <see cref="LibraryToolboxModel"/> to associate with <paramref name="workspace"/></param>
		internal static void SetInstance(Workspace workspace, LibraryToolboxModel model)
		{
			workspace.AttachCustomData(model);
		}

		/// <summary>
		/// Retrieve the filter associated with the <see cref="LibraryToolboxModel"/>, if one
		/// is assigned.
		/// </summary>
		/// <param name="workspace">The workspace containing this <see cref="LibraryToolboxModel"/>.</param>
		/// <returns>The <see cref="FilterData"/> on this instance, if one exists; otherwise, <c>null</c>.</returns>
		protected FilterData GetFilter(Workspace workspace)
		{
			return workspace.GetCustomData<FilterData>();
		}

		/// <summary>
		/// Get or set the currently selected <see cref="Material"/>.
		/// </summary>
		protected DataReference SelectedMaterial
		{
			get
			{
                // Reading a reference whose target has died clears it through the setter, so the
                // cached entries are dropped and a refresh is requested before null is returned.
                if (_selectedMaterial != null && !_selectedMaterial.IsAlive)
                {
                    SelectedMaterial = null;
                }
				return _selectedMaterial;
			}
			set
			{
				// Only a change of reference invalidates the cache; assigning the same reference
				// again leaves _entries alone and fires no refresh.
				if (!ReferenceEquals(_selectedMaterial, value))
				{
					_selectedMaterial = value;
					// A material change can alter every filtered entry, so the whole filtered list
					// is rebuilt on the next Entries call.
					_entries = null;
					Refresh();
				}
			}
		}

		/// <summary>
		/// Get or set the currently selected <see cref="MaterialProperty"/>.
		/// </summary>
		protected DataReference SelectedProperty
		{
			get
			{
				// A dead property reference is cleared through the setter, which also drops both
				// caches that depend on it.
				if (_selectedProperty != null && !_selectedProperty.IsAlive)
				{
					SelectedProperty = null;
				}
				return _selectedProperty;
			}
			set
			{
				if (!ReferenceEquals(_selectedProperty, value))
				{
					_selectedProperty = value;
					// Property data entries are cached per selection, so they are rebuilt along
					// with the filtered list when the property changes.
					_entries = null;
					_propDataEntries = null;
					Refresh();
				}
			}
		}

		/// <summary>
		/// Get or set the currently selected <see cref="MaterialPropertyData"/>.
		/// </summary>
		protected DataReference SelectedPropertyData
		{
			get
			{
				// A dead property data reference is cleared through the setter so the dependent
				// caches are dropped.
				if (_selectedPropertyData != null && !_selectedPropertyData.IsAlive)
				{
					SelectedPropertyData = null;
				}
				return _selectedPropertyData;
			}
			set
			{
				if (!ReferenceEquals(_selectedPropertyData, value))
				{
					_selectedPropertyData = value;
					// Curve fits and field variables depend on the selected property data, so both
					// caches are cleared here.
					_entries = null;
					_propDataEntries = null;

					Refresh();
				}
			}
		}

		/// <summary>
		/// The collection of <see cref="ToolboxMaterialProperty"/> objects associated with
		/// the <see cref="SelectedMaterial"/>.
		/// </summary>
		protected Dictionary<FilterData, List<IToolboxEntry>> _propEntries = new Dictionary<FilterData, List<IToolboxEntry>>();

		/// <summary>
		/// The collection of <see cref="ToolboxMaterialProperty"/> objects associated with
		/// the selected <see cref="MaterialProperty"/>.
		/// </summary>
        protected List<IToolboxEntry> _propDataEntries;
        
        /// <summary>
        /// The collection of <see cref="DataSetTag"/> objects associated with
        /// the selected <see cref="MaterialProperty"/>.
        /// </summary>
        protected List<IToolboxEntry> _additionalEntries;

		/// <summary>
		/// The <see cref="ToolboxEntry"/> collection filtered to display properties that can
		/// be added to the selected <see cref="Material"/>.
		/// </summary>
        protected List<IToolboxEntry> _entries;

        /// <summary>
        /// Remembers if outliner part of data view last had keyboard focus.
        /// </summary>
        protected bool _outlineViewHadFocus;

		/// <summary>
		/// The <see cref="Melmedex.UI.Views.View"/> containing this <see cref="LibraryToolboxModel"/>.
		/// </summary>
		protected View _toolboxView;
        /// <summary>
        /// Set when the property (detail) view became active and cleared when the outline view did;
        /// FilterEntries uses it to decide whether the context-filter preference may cut the list
        /// short.
        /// </summary>
        protected bool _isPropertyActive;

		/// <summary>
		/// The <see cref="DataReference"/> to the <see cref="Material"/> object whose properties need to be shown
		/// in the ToolboxView
		/// </summary>
		protected DataReference _selectedMaterial;

		/// <summary>
		/// The <see cref="DataReference"/> to the <see cref="MaterialProperty"/> for which <see cref="MaterialPropertyData"/> 
		/// objects can be added.
		/// </summary>
		private DataReference _selectedProperty;

		/// <summary>
		/// The selected <see cref="MaterialPropertyData"/>
		/// </summary>
		protected DataReference _selectedPropertyData;

		#endregion
		#region IToolboxModel Members
		/// <summary>
		/// Gets the list of possible <see cref="Entries"/>.
		///	</summary>
		public IToolboxEntry[] Entries
		{
			get
			{
				// Returns null rather than an empty array when the addin is not ready or
				// engineering data is not being edited. _toolboxView must already be set by
				// IsActive, because it is dereferenced here.
				if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(_toolboxView.Workspace))
				{
					return null;
				}

				// FilterEntries returns the cached list when there is one, so repeated reads after
				// the first are cheap until something sets _entries to null.
				return FilterEntries().ToArray();
			}
		}

		/// <summary>
		/// This event is a forwarder for the Internal Refresh event provided by the <see cref="ToolboxView"/>.
		/// </summary>
		public event EventHandler RequestedRefresh;

		/// <summary>
		/// Fires off the request for refresh, since it is a private event.
		/// </summary>
		internal void Refresh()
		{
			// Fires only when a handler is attached. The event arguments are passed as null, so
			// handlers must not rely on them.
			if (RequestedRefresh != null)
			{
				RequestedRefresh(this, null);
			}
		}

		/// <summary>
		/// This event is for specifying what should occur when EngineeringData item from the ToolboxView is dropped.
		/// </summary>
		/// <param name="args">DragDrop arguments.</param>
		/// <param name="toolboxView">The ToolboxView the drop is originating from.</param>
		public void OnDragDrop(DragEventArgs args, ToolboxView toolboxView)
		{
		}

		/// <summary>
		/// This event is for specifying what should happen when an EngineeringData item from the ToolboxView is dragged.
		/// Dragging is not supported, so no drop effect is allowed.
		/// </summary>
		/// <param name="args">DragDrop functions.</param>
		/// <param name="toolboxView">The ToolboxView the drag is originating from.</param>
		/// <returns>Always false.</returns>
		public bool OnDragEnter(DragEventArgs args, ToolboxView toolboxView)
		{
			// Dragging is refused, so OnDragDrop is never reached with a payload.
			args.Effect = DragDropEffects.None;
			return false;
		}

		/// <summary>
		/// This event is for specifying what should occur when an EngineeringData item is double clicked in ToolboxView.
		/// </summary>
		/// <param name="entry">The currently selected EngineeringData ToolboxEntry. 
		/// <see cref="ToolboxMaterialProperty"/> is an example of the entry.Tag generic object.</param>
		/// <param name="toolboxView">The ToolboxView for this model.</param>
		public void OnEntryDoubleClicked(IToolboxEntry entry, ToolboxView toolboxView)
		{
			DataView dataView;
			DataReference materialReference;
			Material.IMaterial material;
			ToolboxMaterialProperty toolboxMatProp;

			// Every branch checks that the current selection can be edited before it invokes an
			// operation. The operation itself reads the selection from the workspace rather than
			// from the entry.
			if (entry.Tag is ToolboxMaterialProperty)
			{
				dataView = (toolboxView.Workspace.GetView("Data") as DataView);
				if (dataView == null)
				{
					return;
				}
				// Only a single selected material qualifies; any other selection type falls
				// through and nothing is invoked.
				materialReference = dataView.GetSingleUISelection<DataReference>();
				IDisposable dataLock = null;
				if (materialReference != null && materialReference.Type == "Material")
				{
					// The read lock is held while editability and suppression are checked, so the
					// answer cannot change before the operation is invoked.
					dataLock = LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, materialReference.Container);
					try
					{
						if ( Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, materialReference) ||
							!Util.IsEDContainerEditable(CurrentContext.AsQueryContext, materialReference.Container) )
						{
							// Returning inside the try still runs the finally block, so the read
							// lock is released on this early exit.
							return;
						}

						material = dataView.Project.Bind<Material.IMaterial>(materialReference);
						toolboxMatProp = entry.Tag as ToolboxMaterialProperty;
						if (material != null && toolboxMatProp != null)
						{
							// Locks are suspended while the operation runs so it can take its own
							// locks while the outer read lock is still held.
							using (LockHelper.SuspendLocks(CurrentContext.AsQueryContext))
							{
								toolboxView.InvokeOperation(typeof(CreateMaterialPropertyFromToolbox));
							}
						}
					}
					finally
					{
						if (dataLock != null)
							dataLock.Dispose();
					}
				}
			}
			else if (entry.Tag is PropertyDataTag)
			{
				dataView = (toolboxView.Workspace.GetView("Data") as DataView);
				if (dataView == null)
				{
					return;
				}
				materialReference = dataView.GetSingleUISelection<DataReference>();
				IDisposable dataLock = null;
				if (materialReference != null && materialReference.Type == "Material")
				{
					dataLock = LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, materialReference.Container);
					try
					{
						if ( Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, materialReference) ||
							!Util.IsEDContainerEditable(CurrentContext.AsQueryContext, materialReference.Container))
						{
							return;
						}

						PropertyView propView = toolboxView.Workspace.GetView("Property") as PropertyView;
						if (propView == null)
						{
							return;
						}

						SelectionTag propertySelection = propView.GetSingleUISelection<SelectionTag>();
						// A null selection tag gives a null reference, which the next check turns
						// into an early return.
						DataReference selectedPropertyDataReference = propertySelection != null ? propertySelection.PropertyDataReference : null;

						if (selectedPropertyDataReference == null ||
							Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, selectedPropertyDataReference) ||
							!Util.IsEDContainerEditable(CurrentContext.AsQueryContext, selectedPropertyDataReference.Container))
						{
							return;
						}

						material = dataView.Project.Bind<Material.IMaterial>(materialReference);
						IMaterialProperty materialProperty = propView.Project.Bind<IMaterialProperty>(selectedPropertyDataReference);

						if (material != null && materialProperty != null)
						{
							using (LockHelper.SuspendLocks(CurrentContext.AsQueryContext))
							{
								toolboxView.InvokeOperation(typeof(CreateMaterialPropertyDataFromToolbox));
							}
						}
					}
					finally
					{
						if (dataLock != null)
							dataLock.Dispose();
					}
				}
			}
			else if (entry.Tag is CurveFitOption)
			{
				dataView = (toolboxView.Workspace.GetView("Data") as DataView);
				if (dataView == null)
				{
					return;
				}
				materialReference = dataView.GetSingleUISelection<DataReference>();
				IDisposable dataLock = null;
				if (materialReference != null && materialReference.Type == "Material")
				{
					dataLock = LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, materialReference.Container);
					try
					{
						if (Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, materialReference) ||
							!Util.IsEDContainerEditable(CurrentContext.AsQueryContext, materialReference.Container))
						{
							return;
						}

						PropertyView propView = toolboxView.Workspace.GetView("Property") as PropertyView;
						if (propView == null)
						{
							return;
						}

						SelectionTag propertySelectionTag = propView.GetSingleUISelection<SelectionTag>();
						// A curve fit needs both a property and a property data selection, and
						// both are required here.
						if (propertySelectionTag == null || propertySelectionTag.PropertyDataReference == null || propertySelectionTag.PropertyDataDataReference == null)
						{
							return;
						}

						DataReference selectedPropertyDataReference = propertySelectionTag.PropertyDataDataReference;

						if (selectedPropertyDataReference != null &&
							(Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, selectedPropertyDataReference) ||
							!Util.IsEDContainerEditable(CurrentContext.AsQueryContext, selectedPropertyDataReference.Container)))
						{
							return;
						}

						material = dataView.Project.Bind<Material.IMaterial>(materialReference);
						IMaterialPropertyData materialPropertyData = propView.Project.Bind<IMaterialPropertyData>(selectedPropertyDataReference);

						if (material != null && materialPropertyData != null)
						{
							// Unlike the property and property data branches, this invocation runs
							// without suspending locks.
							toolboxView.InvokeOperation(typeof(CreateCurveFit));
						}
					}
					finally
					{
						if (dataLock != null)
							dataLock.Dispose();
					}
				}

			}
			else if (entry.Tag is DataSetTag)
			{
				// Data sets, custom models and field variables skip the selection and lock checks.
				// Their operations are invoked directly.
				toolboxView.InvokeOperation(typeof(CreateDataSet));
			}
            else if (entry.Tag is CustomModelTag)
            {
                toolboxView.InvokeOperation(typeof(Melmedex.EngineeringData.GUI.Operations.CreateCustomModel));
            }
			else if (entry.Tag is FieldVariableDataTag)
            {
				toolboxView.InvokeOperation(typeof(Melmedex.EngineeringData.GUI.Operations.CreateFieldVariable));
            }
            // Runs after every branch, including for an unrecognised tag, but the early returns
            // above skip it.
            Refresh();
		}

		/// <summary>
		/// This event specifies if the ToolboxView for Engineering Data is active.
		/// Returns false if not in the active workspace, otherwise returns true when data view is active.
		/// </summary>
		/// <param name="toolboxView">The ToolboxView checking activity.</param>
		/// <returns>True if toolbox should be active, false otherwise</returns>
		/// <exception cref="NullReferenceException">the <paramref name="toolboxView"/> is <c>null</c>.</exception>
		public bool IsActive(ToolboxView toolboxView)
		{
			// The first call binds this model to its view and registers it as the workspace's
			// custom data. Later calls with another view leave that binding unchanged.
			if (_toolboxView == null)
			{
				_toolboxView = toolboxView;
				_toolboxView.Workspace.AttachCustomData(this);
			}

			// This check is the same as the one in Entries, so the toolbox is inactive whenever
			// entries would be null.
			if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(_toolboxView.Workspace))
			{
				return false;
			}

			string curWorkpageName = toolboxView.Workspace.Layout;
			// The toolbox is active only on the engineering data workpage layout.
			if (curWorkpageName != "EngineeringDataWorkpage")
			{
				return false;
			}
			View schemView = toolboxView.Workspace.GetView("ProjectSchematic");
            // A focused project schematic takes precedence, so the toolbox is disabled while it
            // has keyboard focus.
            if (schemView != null && schemView.Control.Focused)
            {
                return false;
            }
            return true;
		}

		/// <summary>
		/// This value is not used by the EngineeringData ToolboxView at this time.
		/// To use more groups other tag names would have to be made.
		/// </summary>
		public List<string> ColumnLabels
		{
			get
			{
				return null;
			}
		}


		/// <summary>
		/// Returns a label for additional data when not included, it is specific to each material property, so this help to clarify what is missing for each.
		/// </summary>
		/// <param name="propName">String specifying which Material Property to look at.</param>
		/// <returns>Localized string of additional information.</returns>
		private string GetAdditionalDatalabel(string propName)
		{
			// Gives the group label for property data and data set entries. Any type not listed
			// falls back to the generic tabular data label.
			switch (propName)
			{
				case ("Shift Function"):
					return Locale.ShiftFunctionAdditionalData;
				case ("Gasket Model"):
					return Locale.GasketAdditionalData;
				case ("Uniaxial Plastic Strain Test Data"):
					return Locale.UniaxialPlasticStrainAdditionalTestData;
				case ("Shear Data - Viscoelastic"):
				case ("Bulk Data - Viscoelastic"):
					return Locale.ViscoelasticAdditionalTestData;
				case ("Gurson Model"):
					return Locale.GursonAdditionalData;
				case ("Mohr-Coulomb"):
					return Locale.MohrCoulombAdditionalData;
				case ("Drucker-Prager"):
					return Locale.DruckerPragerAdditionalData;
				case ("Menetrey-Willam"):
					return Locale.MenetreyWillamAdditionalData;
				case ("Jointed Rock"):
					return Locale.JointedRockAdditionalData;
				default:
					return Locale.IncludeTabularData;
			}
		}

		/// <summary>
		/// Breaks down a structure for all material properties into toolbox usable structure to sort.
		/// Properties are first separated by behavior type ('Linear,' 'Hyperlastic', etc.) By default this does not order them
		/// </summary>
		private void InitializePropertyEntries(FilterData FilterTarget)
		{
			// Entries are cached per filter. Rebuilding a filter that is already cached clears its
			// list in place, so references held elsewhere see the new contents.
			if (!_propEntries.ContainsKey(FilterTarget))
			{
				_propEntries[FilterTarget] = new List<IToolboxEntry>();
			}
			else
			{
				_propEntries[FilterTarget].Clear();
			}

			// AddDefinitionProperties recurses into subcategories, so nested categories are
			// flattened into one list per filter.
			foreach (Category category in DeportmentManager.Instance.GetCategories(FilterTarget))
			{
				AddDefinitionProperties(FilterTarget, category);
			}
		}

		/// <summary>
		/// Breaks down a structure for all material property data into a toolbox usable structure to sort.
		/// </summary>
		private void InitializePropertyDataEntries()
		{
			if (_propDataEntries == null)
			{
				_propDataEntries = new List<IToolboxEntry>();
			}
			else
			{
				_propDataEntries.Clear();
			}

			IMaterialPropertyColl masterMaterialPropertyColl = Melmedex.EngineeringData.Commands.Addin.MasterMaterial.MaterialProperties;

			foreach (IMaterialProperty masterProp in masterMaterialPropertyColl)
			{
				foreach (IVariableTable masterPropData in masterProp.MaterialPropertyDatas)
				{
					// An entry counts as sub data when its type differs from the property's type,
					// or when both definition method and behavior are set.
					bool sameTypeAsProperty = masterProp.TypeName == masterPropData.TypeName;
					bool missingColType = string.IsNullOrEmpty(masterPropData.DefinitionMethod) || string.IsNullOrEmpty(masterPropData.Behavior);
					bool isSubData = !sameTypeAsProperty || !missingColType;
					// These curve types are listed even when their data would not otherwise count
					// as sub data.
					bool isCurveType = masterProp.TypeName == "Uniaxial Plastic Strain Test Data" || masterProp.TypeName == "Shear Data - Viscoelastic" || masterProp.TypeName == "Bulk Data - Viscoelastic";
					if (isSubData || isCurveType)
					{
						// Only data whose occurrence count can vary are offered. Fixed-count data
						// such as min 1 and max 1 is always present already and cannot be added.
						if (masterPropData.MinOccurrences != masterPropData.MaxOccurrences)
						{
							// The qualifier collection is stored as a string and parsed again each
							// time entries are filtered.
							PropertyDataTag propDataTag = new PropertyDataTag(masterPropData.TypeName, masterProp.TypeName, masterPropData.QualifierColl.ToString(), masterPropData.DefinitionAffix, "prefix", masterPropData.MaxOccurrences);
							_propDataEntries.Add(new PersistableToolboxEntry(LocaleHelper.GetFullDisplayNameForVariableTable(masterPropData), GetAdditionalDatalabel(masterProp.TypeName), Addin.Images["MaterialPropertyData16x16"], propDataTag, "Resource:PropertyData:" + masterPropData.TypeName));
						}
					}
				}
			}
		}

		/// <summary>
		///  Breaks down the structure for Additional data into a toolbox usable structure to sort.
		/// </summary>
		private void IntializeAddtionalEntries()
		{
			if (_additionalEntries == null)
			{
				_additionalEntries = new List<IToolboxEntry>();
			}
			else
			{
				_additionalEntries.Clear();
			}

			IMaterialPropertyColl masterMaterialPropertyColl = Melmedex.EngineeringData.Commands.Addin.MasterMaterial.MaterialProperties;

			foreach (IMaterialProperty masterProp in masterMaterialPropertyColl)
			{
				foreach (IVariableTable masterPropData in masterProp.MaterialPropertyDatas)
				{
					// Each master property contributes at most one data set entry, from its first
					// table that has a Data Set qualifier; the break stops the scan there.
					IQualifier dataSetInfo = masterPropData.QualifierColl.GetByName("Data Set");
					if (dataSetInfo != null)
					{
						IQualifier dataSetQualifier = masterPropData.GetQualifierByName("Data Set Information");
						// Falls back to the generic data set label when the table has no Data Set
						// Information qualifier.
						string dataSetName = dataSetQualifier != null ? Locale.LocalizeString(Melmedex.EngineeringData.Core.Util.DataSetInformation.Name(dataSetQualifier)) : Locale.DataSet;
						DataSetTag tag = new DataSetTag(masterProp.TypeName, 100);
						_additionalEntries.Add(new PersistableToolboxEntry(dataSetName, GetAdditionalDatalabel(masterProp.TypeName), Addin.Images["MaterialPropertyData16x16"], tag, "Resource:DataSet"));
						break;
					}
				}
			}
		}

		/// <summary>
		/// Culls down the <see cref="ToolboxEntry"/> collection to fit the current filter needed.
		/// </summary>
		/// <returns></returns>
		protected List<IToolboxEntry> FilterEntries()
		{
            // The cache stays valid until a selection change, an event or FullRefresh sets
            // _entries to null.
            if (_entries != null)
            {
                return _entries;
            }
            
            _entries = new List<IToolboxEntry>();
            // Without a bound view an empty list is cached, so later calls keep returning it until
            // something invalidates the cache.
            if (_toolboxView == null)
            {
                return _entries;
            }

            var Filter = GetFilter(_toolboxView.Workspace);
			// A null filter skips initialization here. GetToolboxEntryColl builds entries for each
			// active filter on demand later.
			if (Filter != null && !_propEntries.ContainsKey(Filter))
			{
				InitializePropertyEntries(Filter);
			}

			if (_propDataEntries == null)
			{
				InitializePropertyDataEntries();
			}
            if (_additionalEntries == null)
            {
                IntializeAddtionalEntries();
            }

            bool canEnableTbxEntries = false;
			// Entries are enabled only for an editable container; a project container also
			// requires that a slave cell is not being viewed.
			if(SelectedMaterial != null && SelectedMaterial.IsAlive)
			{
				using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, SelectedMaterial.Container))
				{
					canEnableTbxEntries = Util.IsEDContainerEditable(CurrentContext.AsQueryContext, SelectedMaterial.Container) && (
						!Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(CurrentContext.AsQueryContext, SelectedMaterial.Container) ||
						!EditEngineeringData.IsViewingSlaveEDCell);
				}
			}

			// Assumes the Property view exists in the workspace; a missing view would throw here.
			SelectionTag pdtag = _toolboxView.Workspace.GetView("Property").GetSingleUISelection<SelectionTag>();
			DataReference propDataRef = pdtag != null ? pdtag.PropertyDataReference : null;

			// Property data entries apply only when a material property, not a material, is
			// selected in the property view.
			if(propDataRef != null && propDataRef.Type == "MaterialProperty")
			{
				if(propDataRef.IsAlive && propDataRef.Container.IsAlive)
				{
					IDisposable propertyDataLock = LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, propDataRef.Container);

					try
					{
						IMaterialProperty matProp = _toolboxView.Project.TryBind<IMaterialProperty>(propDataRef);

						foreach (IToolboxEntry tlbxEntry in _propDataEntries)
						{
							PropertyDataTag propDataTag = tlbxEntry.Tag as PropertyDataTag;
							if(propDataTag != null)
							{
								// Tags are filtered by owning property type first, and then by the
								// type-specific rules in ShouldShowPropData.
								if(propDataTag.Owner == matProp.TypeName &&
									ShouldShowPropData(matProp, pdtag, propDataTag))
								{
                                    DataReference propertyDataDataReference = pdtag != null ? pdtag.PropertyDataDataReference : null;
                                    // A fresh qualifier collection is parsed for each entry, so
                                    // copying the selection's Data Set value below does not change
                                    // the cached tag.
                                    IQualifierColl propertyDataQualifierColl = QualifierCollHelper.CreateQualifierColl(propDataTag.QualifierColl);
                                    if (propertyDataDataReference != null)
                                    {
                                        IMaterialPropertyData propertyData = _toolboxView.Project.TryBind<IMaterialPropertyData>(propertyDataDataReference);
                                        if (propertyData != null)
                                        {
                                            IQualifier propertyDataDataSetQualifier = propertyData.QualifierColl.GetByName("Data Set");
                                            if(propertyDataDataSetQualifier != null)
                                            {
                                                // Uses the selected data's data set so the
                                                // occurrence check below counts within the same data
                                                // set.
                                                IQualifier toolboxDataSetQualifier = propertyDataQualifierColl.GetByName("Data Set");
                                                if (toolboxDataSetQualifier != null)
                                                {
                                                    (toolboxDataSetQualifier as QualifierClass).Qualification = propertyDataDataSetQualifier.Qualification;
                                                }
                                            }
                                        }
                                    }

                                    string reason = String.Empty;
									if(PropertyDataRules.PropertyDataMaxOccurrencesReached(matProp, propDataTag.TypeName, propertyDataQualifierColl as QualifierCollClass, out reason))
									{
										// An entry at its maximum occurrence count stays visible
										// but is disabled, whatever the editability.
										tlbxEntry.Enabled = false;
									}
									else
									{
										tlbxEntry.Enabled = canEnableTbxEntries;
									}

									_entries.Add(tlbxEntry);
								}
							}
						}
					}
					finally
					{
						if (propertyDataLock != null)
							propertyDataLock.Dispose();
					}
				}

			}
			
            if (pdtag != null && pdtag.PropertyDataReference != null &&
                pdtag.PropertyDataReference.IsAlive && pdtag.PropertyDataReference.Container.IsAlive)
            {
                IDisposable propertyDataLock = LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, pdtag.PropertyDataReference.Container);
                try
                {
					// The curve fit manager is shared, so its class lock is held while fits are
					// listed and compared.
					lock (CurveFitManager.ClassLock)
					{
						foreach (CurveFitOption fitOption in CurveFitManager.Instance.GetAvailableFits(CurrentContext.AsCommandContext, pdtag.PropertyDataReference, pdtag.PropertyDataDataReference))
						{
							string name = LocaleHelper.GetFullDisplayNameForMaterialProperty(fitOption.Type, fitOption.Definition, "postfix", string.Empty, "prefix", false);
							IToolboxEntry newEntry = new PersistableToolboxEntry(Locale.LocalizeString(name), Locale.CurveFitting, Addin.Images["CurveFit16x16"], fitOption, "Resource:CurveFit:" + fitOption);
							CurveFitRegistry registeredFit = CurveFitManager.Instance.GetRegisteredCurveFitter(pdtag.PropertyDataDataReference);

							// The fit already registered for the selected data is shown disabled,
							// so the same fit is not applied twice.
							if (registeredFit != null && registeredFit.Option.Type == fitOption.Type && registeredFit.Option.Definition == fitOption.Definition)
							{
								newEntry.Enabled = false;
							}
							else
							{
								newEntry.Enabled = canEnableTbxEntries;
							}
							_entries.Add(newEntry);
						}
					}
				}
				finally
				{
					if (propertyDataLock != null)
						propertyDataLock.Dispose();
				}
			}

            if(propDataRef != null && propDataRef.Type == "MaterialProperty")
            {
                if (propDataRef.IsAlive && propDataRef.Container.IsAlive)
                {
                    IDisposable propertyDataLock = LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, propDataRef.Container);
                    try
                    {
						IMaterialProperty matProp = _toolboxView.Project.TryBind<IMaterialProperty>(propDataRef);
                        foreach (IToolboxEntry tlbxEntry in _additionalEntries)
                        {
                            DataSetTag setTag = tlbxEntry.Tag as DataSetTag;
                            if (setTag != null)
                            {
                                // A data set is listed only for its owning property type, and only
                                // when the create operation reports it can run.
                                if (setTag.Owner == matProp.TypeName &&
                                    Gui.Operations.CreateDataSet.CanInvokeGuiOperation(_toolboxView, false))
                                {
                                    _entries.Add(tlbxEntry);
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (propertyDataLock != null)
                            propertyDataLock.Dispose();
                    }
                }
            }


			// Add field variable entries
			this.ToolboxFieldVariableEntries(pdtag);

            // While the property view is active and the context-filter preference is on, only
            // context entries are shown and the material property list is skipped. If the
            // preference query throws, the list is returned as it stands.
            if (_entries.Count > 0 && _isPropertyActive)
            {
				bool toolBoxPrefEnabled = false;
                try
                {
                    toolBoxPrefEnabled =
                        (Boolean)GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsCommandContext, "EngData_FilterToolboxOnContext");
                }
                catch
                {
                    return _entries;
                }

				if (toolBoxPrefEnabled)
				{					
					return _entries;
				}
            }

            // With a live material, property entries are filtered against it. Without one, the
            // else branch lists them all disabled.
            if (SelectedMaterial != null && SelectedMaterial.IsAlive &&
                SelectedMaterial.Type == "Material" &&
                SelectedMaterial.Container.IsAlive)
            {
                IDisposable selectedMaterialLock = LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, SelectedMaterial.Container);
                try
                {
                    Material.IMaterial material = _toolboxView.Project.TryBind<Material.IMaterial>(SelectedMaterial);

                    bool filterMatProps = FilterInformation.FilterMaterialProperties(FilterInformation.ActiveContainerFilter);
                    foreach (IToolboxEntry tlbxEntry in GetToolboxEntryColl(FilterInformation.ActiveContainerFilter))
                    {
                        CustomModelTag tag = tlbxEntry.Tag as CustomModelTag;
                        if (tag != null)
                        {
                            _entries.Add(tlbxEntry);
                            // The create custom model entry (null model) is always enabled. A
                            // model entry is enabled only while the material lacks that model.
                            tlbxEntry.Enabled = tag.Model == null || material.GetPropertyByType(tag.Model.ModelName) == null;
                            continue;
                        }

                        ToolboxMaterialProperty toolboxMatProp = tlbxEntry.Tag as ToolboxMaterialProperty;
                        // Runs before the null check on toolboxMatProp below, so a tag that is
                        // neither a custom model nor a material property would throw here.
                        QualifierCollClass reqQualifierColl = MaterialClass.QualifierConsolidation(null, toolboxMatProp.Method, toolboxMatProp.Behavior, null) as QualifierCollClass;
                        bool containsSourceQualifier = Melmedex.EngineeringData.Commands.Util.PropertyDataHasQualifier(new MaterialPropertyKey(toolboxMatProp.Name, toolboxMatProp.Method, toolboxMatProp.Behavior, toolboxMatProp.QualifierColl), "source");
                        // For solver-specific properties the first target is added as a source
                        // qualifier, so the support check matches the right variant.
                        if (containsSourceQualifier && toolboxMatProp.Target.Count > 0)
                        {
                            QualifierClass sourceQual = new QualifierClass();
                            sourceQual.Name = "source";
                            sourceQual.Qualification = toolboxMatProp.Target[0];
                            (reqQualifierColl).Add(sourceQual);
                        }
                        if (toolboxMatProp != null)
                        {
                            if(!filterMatProps || FilterInformation.IsSupportedMaterialProperty(FilterInformation.ActiveContainerFilter, material, toolboxMatProp.Name, reqQualifierColl))
                            {
                                bool disablePropWithPropData = false;
                                IMaterialProperty matProp = material.MaterialProperties.GetByType(toolboxMatProp.Name);
                                if (matProp == null)
                                {
                                    disablePropWithPropData = true;
                                }
                                else if (matProp != null && !Util.PropertyHasTableWithDeportment(matProp, toolboxMatProp.Behavior, toolboxMatProp.Method))
                                {
                                    disablePropWithPropData = true;
                                }

                                // An entry is enabled only when the property, or its table for
                                // this behavior and method, is missing, and editing is allowed. A
                                // property the material already has is disabled.
                                tlbxEntry.Enabled = disablePropWithPropData == false ? false : canEnableTbxEntries;

                                IMaterialProperty baseProp = Melmedex.EngineeringData.Commands.Addin.MasterMaterial.GetPropertyByType(toolboxMatProp.Name);
                                // A feature setting on the matching master data overrides the one
                                // on the property. Entries whose feature is off are left out.
                                bool feature = FeatureHelper.IsEnabled(baseProp);
                                IMaterialPropertyData propData = baseProp.MaterialPropertyDatas.GetByQualifier(toolboxMatProp.Name, reqQualifierColl, true, false) as IMaterialPropertyData;
                                
                                if (propData != null)
                                {
                                    feature = FeatureHelper.IsEnabled(propData);
                                }

                                if (feature == true)
                                {
                                    _entries.Add(tlbxEntry);
                                }
                            }
                        }

                    }
                }
                finally
                {
                    if (selectedMaterialLock != null)
                        selectedMaterialLock.Dispose();
                }

            }
            else
            {
                bool filterMatProps = FilterInformation.FilterMaterialProperties(FilterInformation.ActiveContainerFilter);
                foreach (IToolboxEntry tlbxEntry in GetToolboxEntryColl(FilterInformation.ActiveContainerFilter))
                {
					// Without property filtering, every entry is added disabled, with no per-entry
					// checks.
					if (filterMatProps)
					{
						ToolboxMaterialProperty toolboxMatProp = tlbxEntry.Tag as ToolboxMaterialProperty;
						// Custom model entries are always added, and always disabled, when no
						// material is selected.
						if (tlbxEntry.Tag is CustomModelTag)
						{
							_entries.Add(tlbxEntry);
							tlbxEntry.Enabled = false;
							continue;
						}

						QualifierCollClass reqQualifierColl = MaterialClass.QualifierConsolidation(null, toolboxMatProp.Method, toolboxMatProp.Behavior, null) as QualifierCollClass;
						bool containsSourceQualifier = Melmedex.EngineeringData.Commands.Util.PropertyDataHasQualifier(new MaterialPropertyKey(toolboxMatProp.Name, toolboxMatProp.Method, toolboxMatProp.Behavior, toolboxMatProp.QualifierColl), "source");
						if ( containsSourceQualifier && toolboxMatProp.Target.Count > 0)
						{
							QualifierClass sourceQual = new QualifierClass();
							sourceQual.Name = "source";
							sourceQual.Qualification = toolboxMatProp.Target[0];
							(reqQualifierColl).Add(sourceQual);
						}

						if (toolboxMatProp == null || !FilterInformation.IsSupportedMaterialProperty(FilterInformation.ActiveContainerFilter, null, toolboxMatProp.Name, reqQualifierColl))
						{
							continue;
						}
					}

					tlbxEntry.Enabled = false;
					_entries.Add(tlbxEntry);
                }
            }

			return _entries;
		}

		/// <summary>
		/// Populates the incoming _entries collection with the currently valid field variables (tabular data) entries
		/// if a valid material property data is selected in the property view.
		/// </summary>
		/// <param name="selectionTag">The current selection at the time of request for entries.</param>
		private void ToolboxFieldVariableEntries(SelectionTag selectionTag)
		{
			IMaterialPropertyData propData = null;
			// Field variables need a single selected property data item that can be bound in the
			// current project.
			if (selectionTag != null && selectionTag.PropertyDataDataReference != null)
			{
				propData = CurrentContext.AsCommandContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);
			}

			// Ignore the valid check for an initial runtime check to make sure that we have a valid data reference
			// that has good project context that we can check the property data type as well.
			if (propData != null && SelectedMaterial != null)
			{
				// FeatureID Enabled
				if (AcousticField(propData) &&
					(!Melmedex.Utilities.Features.Current.GetFeatureState("Mechanical.HarmonicAcoustics").IsEnabled))
				{
					return;
				}
				
				IQualifier fieldTypeCompQual = propData.GetQualifierByName("Field Variable Compatible");
				if (fieldTypeCompQual != null)
				{
					IListCpp qualOptions = fieldTypeCompQual.QualificationOptions;
					// True if there are user created field variables.
					bool showUserFieldVariable = qualOptions.Contains("User");
					foreach (FieldVariableData hgv in FieldVariableRegistry.Instance().ToolboxFieldVariables)
					{
						// The frequency variable needs the harmonic acoustics feature even when
						// the qualifier allows it.
						if (hgv.VariableName == "Frequency" && !Melmedex.Utilities.Features.Current.GetFeatureState("Mechanical.HarmonicAcoustics").IsEnabled)
						{
							continue;
						}

						// Determine if the VariableName is a PredefinedFieldVariable.
						bool isPredefinedFieldVar = Melmedex.EngineeringData.MaterialVariableTypeName.DefinedFieldVariables.Keys.Contains(hgv.VariableName);
						// Only add the field variable when the qualifier contains the name as valid OR
						//	it is a user created field variables AND not one of the PredefinedFieldVariables.
						if (qualOptions.Contains(hgv.VariableName) || (!isPredefinedFieldVar && showUserFieldVariable != false))
						{
							// Only predefined names are localized. User-defined names are shown as
							// they stand.
							string fieldVarName = isPredefinedFieldVar ? Melmedex.Core.Locale.Message.Format(hgv.VariableName) : hgv.VariableName;
							_entries.Add(new ToolboxEntry(fieldVarName, Locale.FieldVariables(), Addin.Images["MaterialPropertyData16x16"], new FieldVariableDataTag(hgv)));
							// We cannot use this command in a multi-select because of how that would work.
							_entries.Last().Enabled = (propData).GetVariableByType(hgv.VariableName) == null;
						}
					}

					// There is always the option to create user defined field variables for materials if that is not restricted by the qualifier.
					if (showUserFieldVariable)
					{
						_entries.Add(new ToolboxEntry(Locale.CustomFieldVariable(), Locale.FieldVariables(), Addin.Images["NewMaterialPropertyData16x16"], new FieldVariableDataTag(null)));
					}
				}
			}
		}

		/// <summary>
		/// Determines if the incoming <paramref name="propData"/> (MaterialPropertyData) is of one of the Acoustic type.
		/// </summary>
		/// <param name="propData">The incoming propertyData.</param>
		/// <returns>True if this is an acoustic material property.</returns>
		private bool AcousticField(IMaterialPropertyData propData)
		{
			// Density, speed of sound and thermal conductivity always count as acoustic. Specific
			// heat and viscosity count only for the definition methods named below.
			bool isAcousticDataType = false;
			switch (propData.TypeName)
			{
				case ("Density"):
				case ("Speed of Sound"):
				case ("Thermal Conductivity"):
					isAcousticDataType = true;
					break;
				case ("Specific Heat"):
					bool cpType = propData.DefinitionMethod == "Constant Pressure";
					bool cvType = propData.DefinitionMethod == "Constant Volume";
					isAcousticDataType = cpType || cvType;
					break;
				case ("Viscosity"):
					bool emptyOrDynamic = string.IsNullOrEmpty(propData.DefinitionMethod) ||
						propData.DefinitionMethod == "Dynamic";
					bool bulkType = propData.DefinitionMethod == "Bulk";
					isAcousticDataType = emptyOrDynamic || bulkType;
					break;
				default:
					break;
			}
			return isAcousticDataType;
		}

		/// <summary>
		/// Compares display fields and tag by reference, so two entries with separate but equal
		/// tags count as different.
		/// </summary>
		private bool ToolboxEntryEquals(IToolboxEntry entryOne, IToolboxEntry entryTwo)
		{
			if (entryOne.Text != entryTwo.Text)
			{
				return false;
			}

			if (entryOne.Group != entryTwo.Group)
			{
				return false;
			}

			if (entryOne.Image != entryTwo.Image)
			{
				return false;
			}

			if (entryOne.Tag != entryTwo.Tag)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Will generate a ToolboxEntryColl containing the contents of prop entries matching the given <paramref name="requestedFilterDataColl"/>.
		/// </summary>
		/// <param name="requestedFilterDataColl">The filter requested.</param>
		/// <returns>A list of of <see cref="IToolboxEntry"/> instances that match the given filter.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		protected List<IToolboxEntry> GetToolboxEntryColl(FilterDataColl requestedFilterDataColl)
		{
			List<IToolboxEntry> toolboxEntryColl = new List<IToolboxEntry>();


			// Merges the entries for every active filter. An entry present under several filters
			// is added once.
			foreach (KeyValuePair<FilterData, FilterData> individualFilter in requestedFilterDataColl)
			{
				if (!_propEntries.ContainsKey(individualFilter.Value))
				{
					InitializePropertyEntries(individualFilter.Value);
				}
				

				foreach (IToolboxEntry curTlbxEntry in _propEntries[individualFilter.Value])
				{
					if (!toolboxEntryColl.Exists(listEntry =>
					{
						return ToolboxEntryEquals(listEntry, curTlbxEntry);
					}))
					{
						toolboxEntryColl.Add(curTlbxEntry);
					}
				}
			}

			// Add in the CustomModelTags into the ToolboxEntry list
			foreach (CustomModelRegistry.CustomModel customModel in CustomModelRegistry.Instance().GetCustomModels())
			{
				// A custom model with no groups goes in the default custom model group; otherwise
				// it is listed once per group.
				if (customModel.Groups == null || customModel.Groups.Count == 0)
				{
					toolboxEntryColl.Add(new ToolboxEntry(customModel.ModelName, Locale.CustomModel(), Addin.Images["MaterialPropertyData16x16"], new CustomModelTag(customModel)));
				}
				else
				{
					foreach (string group in customModel.Groups)
					{
						toolboxEntryColl.Add(new ToolboxEntry(customModel.ModelName, group, Addin.Images["MaterialPropertyData16x16"], new CustomModelTag(customModel)));
					}
				}
			}

			// add the create custom model tag last
			toolboxEntryColl.Add(new ToolboxEntry(Locale.CreateCustomModel(), Locale.CustomModel(), Addin.Images["NewMaterialPropertyData16x16"], new CustomModelTag(null)));
			
			return toolboxEntryColl;
		}


		/// <summary>
		/// Determines if the given <paramref name="matProp"/> (MaterialProperty), <paramref name="selectionTag"/> (SelectionTag), and <paramref name="propDataTag"/> (PropertyDataTag)
		/// combination should be shown in the ToolboxView.
		/// </summary>
		/// <param name="matProp">The collection of material properties to operate on.</param>
		/// <param name="selectionTag">The current selection</param>
		/// <param name="propDataTag">The property data tag being determined if they should be included.</param>
		/// <returns><c>True</c> if the property data should be included in the toolbox view for the given conditions; otherwise, <c>False</c>.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="no good way to simplify")]
		private bool ShouldShowPropData(IMaterialProperty matProp, SelectionTag selectionTag, PropertyDataTag propDataTag)
		{
			// For these two properties dilatancy is never offered, and softening is offered only
			// when its table and active table agree and the property has no data set data.
			if (matProp.TypeName == "Drucker-Prager" || matProp.TypeName == "Menetrey-Willam")
			{
				switch (propDataTag.TypeName)
				{
					case ("Dilatancy"):
						return false;
					case ("Softening"):
						{
							IQualifierColl qualColl = QualifierCollHelper.CreateQualifierCollWithOptions(propDataTag.QualifierColl);
							// value occurrence should not exist if the table occurrence currently exist and are not the same.
							IQualifier tableQual = qualColl.GetByName("Table");
							IQualifier activeTableQual = qualColl.GetByName("Active Table");
							// Assumes the tag's qualifiers always include Table and Active Table;
							// a missing one would throw.
							if (tableQual.Qualification != activeTableQual.Qualification)
							{
								return false;
							}
							foreach (IMaterialPropertyData propData in matProp.MaterialPropertyDatas)
							{
								if (propData.GetQualifierByName("Data Set") != null)
								{
									return false;
								}
							}
							return true;
						}
				}
			}
			if (matProp.TypeName == "Jointed Rock")
			{
				switch (propDataTag.TypeName)
				{
					case ("Tension Rankine Yield Surface"):
					case ("Yield Surface"):
						// Yield surfaces for jointed rock are offered only outside a data set
						// selection.
						return !SelectionInDataSet(selectionTag);
					case ("Residual Strength Coupling"):
						return false;
				}
			}
			//  Otherwise compare using the generic actions...

			IQualifierColl newProperyDataQualifierCollWithOptions = QualifierCollHelper.CreateQualifierCollWithOptions(propDataTag.QualifierColl);

			// Do not show property data which is part of dataset unless the selected property data is part of dataset
			IQualifier inDataSetQualifier = newProperyDataQualifierCollWithOptions.GetByName("Data Set");
			if (inDataSetQualifier != null)
			{
				// Data set data is shown only when the selection itself is inside a data set.
				return SelectionInDataSet(selectionTag);
			}

			// When the selection has qualifiers, the tag must match them, ignoring options, to be
			// shown.
			if (selectionTag.QualifierColl != null && propDataTag.QualifierColl != selectionTag.QualifierColl.ToString())
			{				
				IQualifierColl selectionTagQualifierCollClass = QualifierCollHelper.CreateQualifierColl(propDataTag.QualifierColl);

				return (selectionTag.QualifierColl as QualifierCollClass).EqualsWithoutOptions(selectionTagQualifierCollClass, true);
			}

			return true;
		}

		/// <summary>
		/// Determines if <paramref name="selectionTag"/> (SelectionTag) is in a dataset by checking the selected property data for a data set qualifier.
		/// </summary>
		/// <param name="selectionTag">The <see cref="SelectionTag"/> to check.</param>
		/// <returns><c>True</c> if the selection is part of a dataset; otherwise, <c>False</c>.</returns>
		private bool SelectionInDataSet(SelectionTag selectionTag)
		{
			// A multi-selection is treated as inside a data set.
			if(selectionTag.SelectionType == SelectionTag.ESelectionType.MultiSelect)
			{
				return true; 
			}

			if (selectionTag.PropertyDataDataReference == null)
			{
				return false;
			}

			IMaterialPropertyData propData = CurrentContext.AsCommandContext.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);

			if (propData == null)
			{
				return false;
			}
			else
			{
				return propData.GetQualifierByName("Data Set") != null;
			}
		}

		/// <summary>
		/// This add the <paramref name="category"/> to the dataEntries.
		/// </summary>
		/// <param name="category">InDepth XML settings that create the variables used below.</param>
		/// <param name="FilterTarget">The filter the entries are collected for.</param>
		protected void AddDefinitionProperties(FilterData FilterTarget, Category category)
		{
			foreach (ToolboxMaterialProperty deportment in category.Properties)
			{
				// Entries whose table and active table qualifiers differ are skipped. An entry
				// missing either qualifier is kept.
				if (!string.IsNullOrEmpty(deportment.QualifierColl))
				{
					IQualifierColl deportmentQualColl = QualifierCollHelper.CreateQualifierCollWithOptions(deportment.QualifierColl);
					IQualifier tableQual = deportmentQualColl.GetByName("Table");
					IQualifier activeTableQual = deportmentQualColl.GetByName("Active Table");

					if (tableQual != null && activeTableQual != null)
					{
						if (tableQual.Qualification != activeTableQual.Qualification)
						{
							continue;
						}
					}
				}

				string expandedName = LocaleHelper.GetFullDisplayNameForMaterialProperty(deportment.Name, deportment.Method, deportment.MethodAffix, deportment.Behavior, deportment.BehaviorAffix, false);
				MaterialPropertyKey key = new MaterialPropertyKey(deportment.Name, deportment.Method, deportment.Behavior, deportment.QualifierColl);

				bool containsSymbolPart = Melmedex.EngineeringData.Commands.Util.PropertyDataHasQualifier(key, "Symbol");
				if (containsSymbolPart)
				{
					IMaterialProperty baseProp = Melmedex.EngineeringData.Commands.Addin.MasterMaterial.GetPropertyByType(key.TypeName);
					IMaterialPropertyData propData = baseProp.GetMaterialPropertyDataByQualifier(key.TypeName, QualifierCollHelper.CreateQualifierColl(key.QualifierColl));
					// Symbol-qualified properties are named by the symbol of the matching master
					// data rather than by their method.
					string symbol = propData.Symbol();

					expandedName = LocaleHelper.GetFullDisplayNameForMaterialProperty(deportment.Name, symbol, deportment.MethodAffix, deportment.Behavior, deportment.BehaviorAffix, true);
				}

                if (Melmedex.EngineeringData.Commands.Util.PropertyDataHasQualifier(key, "UserMat"))
                {
                    Melmedex.EngineeringData.DataModel.CustomModelRegistry.CustomModel model = Melmedex.EngineeringData.DataModel.CustomModelRegistry.Instance().GetModel(deportment.Name);
                    if(model != null)
                    {
                        if (model.Groups == null)
                        {
							// Each category that holds a user model adds its localized name to
							// that model's groups. GetToolboxEntryColl later lists the model under
							// each group.
							model.Groups = new Melmedex.Utilities.Collections.Set<string>();
                        }
                        model.Groups.Add(Locale.LocalizeString(category.Name));
                    }
                }

				IQualifierColl modifiedQualColl = QualifierCollHelper.CreateQualifierColl(deportment.Method, deportment.Behavior, deportment.QualifierColl);
				IMaterialProperty baseProperty = Melmedex.EngineeringData.Commands.Addin.MasterMaterial.GetPropertyByType(deportment.Name);
				Melmedex.Utilities.FeatureLevel level = FeatureHelper.FeatureLevel(baseProperty);
				IMaterialPropertyData propertyData =
				baseProperty.MaterialPropertyDatas.GetByQualifier(deportment.Name, modifiedQualColl, true, false) as IMaterialPropertyData;
				if (propertyData != null)
				{
					// The data's feature level overrides the property's, so development or beta
					// marks follow the most specific setting.
					level = FeatureHelper.FeatureLevel(propertyData);
				}

				switch (level)
				{
					case Melmedex.Utilities.FeatureLevel.Dev:
						expandedName = Locale.MarkAsDevelopment(expandedName);
						break;
					case Melmedex.Utilities.FeatureLevel.Beta:
						expandedName = Locale.MarkAsBeta(expandedName);
						break;
					// default requires no extra construct
				}

				bool containsSourceQualifier = Melmedex.EngineeringData.Commands.Util.PropertyDataHasQualifier(key, "source");
				// each must be displayed if no solver is specified. Find an existing toolboxentry and remove it or if exists with same name skip it
				if (containsSourceQualifier)
				{
					// Without a solver every source variant is listed, each named with its first
					// target in parentheses.
					if (string.IsNullOrEmpty(FilterTarget.Solver))
					{
						expandedName += " (" + deportment.Target[0] + ")";
					}
					else
					{
						// With a solver, only one entry per name is kept. One already targeting
						// exactly that solver wins, and any other one is replaced.
						IToolboxEntry existingEntry = _propEntries[FilterTarget].Find(delegate(IToolboxEntry entry)
						{
							return entry.Text == expandedName;
						});
						if(existingEntry != null)
						{
							ToolboxMaterialProperty existingEntryTag = existingEntry.Tag as ToolboxMaterialProperty;
							if(existingEntryTag != null)
							{
								if(existingEntryTag.Target.Count == 1 &&
									existingEntryTag.Target[0].Equals(FilterTarget.Solver))
								{
									continue;
								}

								_propEntries[FilterTarget].Remove(existingEntry);
							}
						}
					}
				}

				IToolboxEntry newEntry = new PersistableToolboxEntry(expandedName, (Locale.LocalizeString(category.Name)), Melmedex.EngineeringData.Gui.Addin.Images["MaterialPropertyData16x16"], deportment, "Resource:Property:" + deportment.Name);
				_propEntries[FilterTarget].Add(newEntry);
			}

			foreach (Category subCategories in category.SubCategories)
			{
				AddDefinitionProperties(FilterTarget, subCategories);
			}
		}

		/// <summary>
		/// Handles incoming information that is forwarded to this class,
		/// updates the current entires this <see cref="LibraryToolboxModel"/> is
		/// holding at this time, so that it can be reset correctly when returning
		/// to its active status.
		/// </summary>
		/// <param name="e">The incoming forwarded <see cref="FrameworkEventArgs"/> containing
		/// the <see cref="Event"/> information.</param>
		public void EntitiesDeleted(FrameworkEventArgs e)
		{
			StandardDataEvent dataEvent;
			// Only standard events for engineering data containers are considered.
			if (!Melmedex.EngineeringData.Commands.Util.IsStandardEventForEDContainer(e.EventInformation, out dataEvent, true))
			{
				return;
			}
			
			foreach (DataReference changedEntity in dataEvent.GetDataEntities())
			{
				// One engineering data object in the event is enough to rebuild the list. The
				// remaining entities are not checked.
				if (Melmedex.EngineeringData.Commands.Util.IsEDDataObject(changedEntity))
				{
					// reset the entries.
					_entries = null;
					Refresh();
					return;
				}
			}


		}

		/// <summary>
		/// Handles incoming information that is forwarded to this class,
		/// updates the current entires this <see cref="LibraryToolboxModel"/> is
		/// holding at this time, so that it can be reset correctly when returning
		/// to its active status.
		/// </summary>
		/// <param name="e">The incoming forwarded <see cref="FrameworkEventArgs"/> containing
		/// the <see cref="Event"/> information.</param>
		public void EntitiesCreated(FrameworkEventArgs e)
		{
			StandardDataEvent dataEvent;
			// Nothing is checked right now for created.
			if (!Melmedex.EngineeringData.Commands.Util.IsStandardEventForEDContainer(e.EventInformation, out dataEvent, true))
			{
				return;
			}

			// Any standard container event invalidates the list, whatever was created.
			_entries = null;
			Refresh();
		}

		/// <summary>
		/// Handles incoming information that is forwarded to this class,
		/// updates the current entires this <see cref="LibraryToolboxModel"/> is
		/// holding at this time, so that it can be reset correctly when returning
		/// to its active status.
		/// </summary>
		/// <param name="e">The incoming forwarded <see cref="FrameworkEventArgs"/> containing
		/// the <see cref="Event"/> information.</param>
		public void EntitiesModified(FrameworkEventArgs e)
		{
			StandardDataEvent dataEvent;
			if (!Melmedex.EngineeringData.Commands.Util.IsStandardEventForEDContainer(e.EventInformation, out dataEvent, true))
			{
				return;
			}
			foreach (DataReference changedEntity in dataEvent.GetDataEntities())
			{
                string propName = changedEntity.Name;
				// A change to the beta option setting rebuilds the list, because feature level
				// marks and visibility depend on it.
				if(propName.Equals("ShowBetaOptions", StringComparison.OrdinalIgnoreCase))
				{
					_entries = null;
					Refresh();
					return;
				}
				else if (Melmedex.EngineeringData.Commands.Util.IsEDDataObject(changedEntity))
                {
					// reset the entries.
					_entries = null;
					Refresh();
					return;
                }
			}

		}

		/// <summary>
		/// Handles incoming information that is forwarded to this class,
		/// updates the current entires this <see cref="LibraryToolboxModel"/> is
		/// holding at this time, so that it can be reset correctly when returning
		/// to its active status.
		/// </summary>
		/// <param name="e">The incoming forwarded <see cref="FrameworkEventArgs"/> containing
		/// the <see cref="Event"/> information.</param>
		public void ContainerDeleted(FrameworkEventArgs e)
		{
			StandardDataEvent dataEvent = e.EventInformation as StandardDataEvent;
			if (dataEvent != null)
			{
				if (SelectedMaterial == null)
				{
					return;
				}
				// Assumes a deleted-container event always carries a "Container" entry; a missing
				// one would throw on the name comparison.
				ProtectedContainerAccessor container = (dataEvent.GetData("Container") as ProtectedContainerAccessor);
				if (SelectedMaterial.Container.Name == container.GetName())
				{
					SelectedMaterial = null;
					_entries = null;
				}
			}

		}

		/// <summary>
		/// Sets the _entries to null so the main Entries call will recompute
		/// all elements, then calls Refresh() to let the rest of the ToolboxView elements 
		/// update...
		/// </summary>
		public void FullRefresh()
		{
			_entries = null;
			Refresh();
		}

		/// <summary>
		/// Handles incoming information that is forwarded to this class,
		/// updates the current entires this <see cref="LibraryToolboxModel"/> is
		/// holding at this time, so that it can be reset correctly when returning
		/// to its active status.
		/// </summary>
		/// <param name="eventInfo">The incoming forwarded <see cref="Event"/> containing
		/// the Event information.</param>
		public void InternalEvents(IEvent eventInfo)
		{
			// If it is loading or saving, we can do a blanket refresh of the entries.
			if (eventInfo.Name == "Data Loaded" ||
					eventInfo.Name == "Data Saved")
			{
				// Load and save only drop the cache without a refresh; the next Entries read
				// rebuilds it.
				_entries = null;
				return;
			}
			
			// See if the container data has changed, may have been a filter change or temperature + filter change.
			if(SelectedMaterial != null && eventInfo.Name == "EngineeringData::ContainerPropertyModified" &&
				eventInfo.Source == SelectedMaterial.Container.Name)
			{
				_entries = null;
				return;
			}

			if (eventInfo.Name == "EngineeringData::EnableFilterChanged")
			{
				_entries = null;
                Refresh();
				return;
			}
			// See if the selection changed within the parts of the UI we are interested in.
			UISelectionEvent selEvent = eventInfo as UISelectionEvent;
			if (selEvent != null)
			{
				View selectionView = selEvent.View;
				// Selection events from other workspaces are ignored, as is any event that arrives
				// before a view is bound.
				if (_toolboxView == null || _toolboxView.Workspace != selectionView.Workspace)
				{
					return;
				}
				
				// When moving the focus quickly through views one can miss a selectionview since the active view
				// changes also triggers this event. Special consideration for making sure that doesn't happen...
                // So the outliner view has lost focus for a moment but we expect to see the material data item again.
               
                if (selEvent.View.Name == "Data" &&
					selectionView.Model == Models.OutlineModel.Instance(selectionView.Workspace))
				{
                    UISelection<Melmedex.Core.DataModel.DataReference> selection = selEvent.View.GetSelection<Melmedex.Core.DataModel.DataReference>();
					
                    bool selectionFound = false;
                    foreach (Melmedex.Core.DataModel.DataReference reference in selection)
                    {
						// The first material in the selection wins. The setter refreshes only when
						// the reference actually changes.
						if (reference.Type == "Material")
                        {
                            this.SelectedMaterial = reference;
                            selectionFound = true;
                            break;
                        }
                    }
					if(!selectionFound)
					{
						// No good material object - maybe it is iws but we don't care about it.
						SelectedMaterial = null;
						return;
					}
					else
					{
						// Refreshes again even when the material is unchanged, so views see the
						// current state.
						Refresh();
						return;
					}
				}
				// If we are interested in the properties view changing
				else if(selEvent.View.Name == "Property" &&
					selectionView!= null &&
					selectionView.Model == DetailModel.Instance(selEvent.View.Workspace))
				{
					UISelection<SelectionTag> selection = selEvent.View.GetSelection<SelectionTag>();
					bool propDataSelectionFound = false;
					bool propSelectionFound = false;
					foreach(SelectionTag reference in selection)
					{
						// Property data takes precedence; a tag carrying both references sets only
						// the property data.
						if (reference.PropertyDataDataReference != null)
						{
							SelectedPropertyData = reference.PropertyDataDataReference;

							propDataSelectionFound = true;
							break;
						}
						else if (reference.PropertyDataReference != null)
						{
							SelectedProperty = reference.PropertyDataReference;
							propSelectionFound = true;
							break;
						}
					}
					
					// Whichever of the two was not found is cleared. Setting it to null still
					// refreshes if it was set before.
					if(propDataSelectionFound == false)
					{
						// No good selection so we don't care about it.
						SelectedPropertyData = null;
					}
					
					if(propSelectionFound == false)
					{
						// No good selection so we don't care about it.
						SelectedProperty = null;
					}
					
					if (propSelectionFound == false && propDataSelectionFound == false)
					{
						Refresh();
					}
				}
			}
			
			ActiveViewChangedEvent activeViewChangedEvent = eventInfo as ActiveViewChangedEvent;
			if (activeViewChangedEvent != null)
			{
				if (activeViewChangedEvent.NewView != null && activeViewChangedEvent.NewView.Model != null)
				{
					// Recompute the entries if the new currently active view is the Outline or Detail view.
					if (activeViewChangedEvent.NewView.Model.Name == "Melmedex.EngineeringData.Gui.Models.DetailModel" ||
						activeViewChangedEvent.NewView.Model.Name == "Melmedex.EngineeringData.Gui.Models.OutlineModel")
					{
						// Only switches between the detail and outline views rebuild the list.
						// Other views leave the flag and the cache untouched.
						_isPropertyActive = activeViewChangedEvent.NewView.Model.Name == "Melmedex.EngineeringData.Gui.Models.DetailModel";
                        _entries = null;
                        Refresh();
					}
					
				}
			}

			StandardDataEvent dataContainerEvent;
			if (!Melmedex.EngineeringData.Commands.Util.IsStandardEventForEDContainer(eventInfo, out dataContainerEvent, true))
			{
				return;
			}

			// Anything filtering in here needs to 
			// check if the container is one of our own. 
			// save state (dirty) is the most important piece, other is temperature change.
			if (dataContainerEvent != null)
			{
				object propertyDataObject = dataContainerEvent.GetData("CommandContext");
				if (propertyDataObject == null)
				{
					return;
				}
				// only looking for IFullContext since we don't want IQueryContext types...
				IFullContext commandContext = propertyDataObject as IFullContext;
				if(commandContext == null)
				{
					return;
				}
				IDataReferenceSet dataEntities = dataContainerEvent.GetDataEntities();
				// Only a single property data change is considered. A live ply type forces a
				// rebuild, and so does any dead data, since it may have been a ply type.
				if (dataEntities != null && commandContext != null && dataEntities.Count == 1 && dataEntities[0].Type == "MaterialPropertyData")
				{
					// have to shortcut if value is dead and if it is not then continue with the object creation.
					if(dataEntities[0].IsAlive)
					{
						MaterialPropertyDataDataObject propData = commandContext.Project.TryBind<MaterialPropertyDataDataObject>(dataEntities[0]);
						if (propData != null && propData.TypeName == "Ply Type")
						{
							// Perform a refresh of the main tlbx entries to refresh the superset of materialproperty data options 
							// to include a new ply type.
							_entries = null;
							Refresh();
							return;
						}
					}
					else
					{
						// ply type is now not alive meaning property data need to be checked for removal.
						_entries = null;
						Refresh();
					}
				}
			}
		}
        #endregion
    }
}
