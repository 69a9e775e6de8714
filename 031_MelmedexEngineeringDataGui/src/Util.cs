using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.DataResponder;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.GUI.Models;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.GUI.Models;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Validation;
using Melmedex.ParameterManager.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Gui
{
	/// <summary>
	/// Defines widely used utility methods for dealing with the UI of the Engineering Data plugins.
	/// </summary>
	public abstract partial class Util
	{
		/// <summary>
		/// The name of the icon to be used when adding something.
		/// </summary>
		internal const String AddToContainer = "Add12x12";

		/// <summary>
		/// The name of the icon to be used when a Browse button is present.
		/// </summary>
		internal const String BrowseImage = "Browse12x12";

		/// <summary>
		/// The name of the icon to be used for the grid type in the data grid.
		/// </summary>
		internal const String ColorWheel = "ColorWheel16x16";

		/// <summary>
		/// The name of the icon to be used for a CurveFit containers.
		/// </summary>
		internal const String CurveFitImage = "CurveFit16x16";

		/// <summary>
		/// The name of the icon to be used for a Chart container.
		/// </summary>
		internal const String ChartImage = "Chart16x16";

		/// <summary>
		/// The name of the icon to be used for showing the state of a CurveFit container.
		/// </summary>
		internal const String CurveFitStateImage = "CurveFit24x16";

		/// <summary>
		/// The name of the icon to be used when deleting.
		/// </summary>
		internal const String DeleteImage = "Delete16x16";

		/// <summary>
		/// The name of the icon to indicating duplicate curve points when viewing a chart.
		/// </summary>
		internal const String DuplicateImage = "Duplicate";

		/// <summary>
		/// The name of the icon to indicating duplicate curve points when viewing a CurveFit which
		/// can not be consolidated.
		/// </summary>
		internal const String ConsolidateImage = "Consolidate";

		/// <summary>
		/// The name of the icon to be used when editing something.
		/// </summary>
		internal const String EditImage = "Edit16x16";

		/// <summary>
		/// The name of the icon to be used for generic Engineering Data items.
		/// </summary>
		internal const String EngDataImage = "EngData16x16";

		/// <summary>
		/// The name of the icon to be used for generic Engineering Data Library items.
		/// </summary>
		internal const String EngDataLibrary = "EngDataLibrary16x16";

		/// <summary>
		/// The name of the icon to be used for generic Engineering Data Library items.
		/// </summary>
		internal const String EngDataUserLibrary = "EngDataLibrary16x16";

		/// <summary>
		/// The name of the icon to be used to display an item marked as a favorite.
		/// </summary>
		internal const String FavoriteImage = "Favorites16x16";

		/// <summary>
		/// The name of the icon to be used for filters.
		/// </summary>
		internal const String FilterImage = @"filter";

		/// <summary>
		/// The name of the icon to be used to an item which is not in a valid state.
		/// </summary>
		internal const String InvalidStateImage = "AttentionRequired24x16";

		/// <summary>
		/// The name of the icon to be used for materials.
		/// </summary>
		internal const String MaterialImage = "Material16x16";

		/// <summary>
		/// The name of the icon to be used to show the state of a material.
		/// </summary>
		internal const String MaterialStateImage = "Material24x16";

		/// <summary>
		/// The name of the icon to be a material favorite in the user's library.
		/// </summary>
		internal const String UserFavoriteMaterailImage = "Material24x16";

		/// <summary>
		/// The name of the icon to show for materials which don't have an <see cref="ImageUri"/>
		/// set in the properties.
		/// </summary>
		internal const String MaterialDefaultImage = "Material24x16";

		/// <summary>
		/// The name of the icon to show for a material in the user's library
		/// which doesn't have an <see cref="ImageUri"/> set in the properties.
		/// </summary>
		internal const String UserMaterialDefaultImage = "Material24x16";

		/// <summary>
		/// The name of the icon to be used for a geometry material in the outline.
		/// </summary>
		internal const String MaterialGeometryDefaultImage = "DefaultMaterial16x16";

		/// <summary>
		/// The name of the icon to be used for a container of materials.
		/// </summary>
		internal const String MaterialContainerDefaultImage = "DefaultMaterial16x16";

		/// <summary>
		/// The name of the icon to be used when creating a new material.
		/// </summary>
		internal const String MaterialNew = "Material16x16";

		/// <summary>
		/// The name of the icon to be used for suppressed materials.
		/// </summary>
		internal const String MaterialSuppressedImage = "Material16x16";

		/// <summary>
		/// There is no image.
		/// </summary>
		internal const String NoImage = "";

		/// <summary>
		/// There is no offset.
		/// </summary>
		internal const String OffsetImage = "";

		/// <summary>
		/// The name of the icon to be used for parameters.
		/// </summary>
		internal const String ParameterImage = "Parameter16x16";

		/// <summary>
		/// The name of the icon to use to for a folder of property data.
		/// </summary>
		internal const String PropertyImage = "PropertyDataColl16x16";

		/// <summary>
		/// The name of the icon to be used to show the state of a property.
		/// </summary>
		internal const String PropertyStateImage = "PropertyDataColl24x16";

		/// <summary>
		/// The name of the icon to be used for some collection of property data.
		/// </summary>
		internal const String PropertyDataImage = "MaterialPropertyData16x16";

		/// <summary>
		/// The name of the icon to be use to indicate new property data.
		/// </summary>
		internal const String NewPropertyDataImage = "NewMaterialPropertyData16x16";

		/// <summary>
		/// The name of the icon to be used to show the state of property data.
		/// </summary>
		internal const String PropertyDataStateImage = "MaterialPropertyData24x16";

		/// <summary>
		/// There is no qualifier.
		/// </summary>
		internal const String QualifierImage = "";

		/// <summary>
		/// The name of the icon to be used when  saving.
		/// </summary>
		internal const String SaveImage = "save12x12";

		/// <summary>
		/// The name of the icon to be used when  save as is an options.
		/// </summary>
		internal const String SaveAsImage = "SaveAs12x12";

		/// <summary>
		/// The name of the icon to be used when removing something.
		/// </summary>
		internal const String RemoveFromContainer = "Minus12x12";

		/// <summary>
		/// The name of the icon to be used to indicate a source is in sync.
		/// </summary>
		internal const String SourceInSync = "LinkEqual16x16";

		/// <summary>
		/// The name of the icon to be used to indicate a source is out of sync.
		/// </summary>
		internal const String SourceOutOfSync = "LinkNotEqual16x16";

		/// <summary>
		/// The name of the icon to be used to indicate a source is currently not accessible.
		/// </summary>
		internal const String SourceDoesNotExist = "LinkNotFound16x16";

		/// <summary>
		/// The name of the icon to be used to indicate a source can be refreshed.
		/// </summary>
		internal const String SourceLinkRefresh = "LinkRefresh16x16";

		/// <summary>
		/// The name of the icon to be used to for source linking.
		/// </summary>
		internal const String SourceLinkView = "LinkViewSource16x16";

		/// <summary>
		/// The name of the icon to be used to for breaking a source link.
		/// </summary>
		internal const String SourceBreakLink = "LinkBreak16x16";

		/// <summary>
		/// The name of the icon to be used to for suppress/unsuppress.
		/// </summary>
		internal const String Suppress = "Suppress16x16";

		/// <summary>
		/// The name of the icon to be used for tables.
		/// </summary>
		internal const String TabularData = "TabularData16x16";

		/// <summary>
		/// There is no variable representation.
		/// </summary>
		internal const String VarImage = "";

		/// <summary>
		/// The name of the image to use for a beam section.
		/// </summary>
		internal const String BeamSectionImage = "Material16x16";

		/// <summary>
		/// The name of the image to use for a load.
		/// </summary>
		internal const String LoadImage = "Material16x16";

        private static DataContainerReference[] _emptyContainers = new DataContainerReference[0];
        private static LibraryRecord[] _emptyLibraries = new LibraryRecord[0];
        private static DataReference[] _emptyDataReferences = new DataReference[0];
	    protected static TableCellInfo _emptyReadonlyCell = new TableCellInfo(String.Empty, true);

		private static int _lastExtIndex = 0;

		/// <summary>
		/// Gets the current Engineering Data container.
		/// </summary>
		/// <param name="context">
		/// The context.
		/// </param>
		/// <returns>
		/// The current Engineering Data container.
		/// </returns>
		internal static DataContainerReference GetCurrentContainer(GuiOperationContext context)
		{
            // No selection is looked at until the add-in has initialised and the workspace is
            // editing Engineering Data. In every other state the result is null.
            if (!Addin.HasInitialized)
                return null;

		    // The context is used here before the null test further down, so a null context throws
		    // at this point rather than being skipped.
		    if (!EditEngineeringData.IsEditingED(context.Workspace))
                return null;

		    // If the selected object reference is a container use it and do not
		    // allow the fall backs to be applied.
		    if (context != null)
		    {
		        // Containers selected directly win over every fallback below, provided they belong
		        // to Engineering Data. The first one found in selection order is returned.
		        foreach (DataContainerReference cr in context.View.GetSelection<DataContainerReference>())
		        {
		            if (Commands.Util.IsEDContainer(context.CommandContext, cr))
		                return cr;
		        }
		    }

			DataReference dataRef = null;

            // Detail view tags come first. Property and metadata tags give the container of their
            // property data, and data tags give the container of their data object.
            var tag = context.View.GetSingleUISelection<SelectionTag>();
            if (tag != null)
			{
                switch (tag.SelectionType)
				{
                    case SelectionTag.ESelectionType.PropertyData:
					case SelectionTag.ESelectionType.PropertyDataCollection:
					case SelectionTag.ESelectionType.PropertyDataReadOnly:
                    case SelectionTag.ESelectionType.Meta:
                        dataRef = tag.PropertyDataReference;
                        break;

					case SelectionTag.ESelectionType.Data:
                        dataRef = tag.PropertyDataDataReference;
                        break;
				}

				// A tag whose type is not listed leaves dataRef null, so the search moves on to
				// library records.
				if (dataRef != null)
					return dataRef.Container;
			}

		    var record = context.View.GetSingleUISelection<LibraryRecord>();
		    if (record != null)
		    {
		        // A library record that has no open container is skipped, not treated as an error,
		        // and the search falls through to the next source.
		        if (record.Container != null)
                    return record.Container.ContainerReference;
		    }

		    // The container of a selected data reference is used only if it is an Engineering Data
		    // container.
		    dataRef = context.View.GetSingleUISelection<DataReference>();
            if (dataRef != null)
				if (Commands.Util.IsEDContainer(context.CommandContext, dataRef.Container))
					return dataRef.Container;

            // Last fallback: the outline model's container, used only while that container is
            // still alive.
            DataContainerReference edr = OutlineModel.Instance(context.Workspace).Container;
            if (edr != null && edr.IsAlive)
                return edr;

            return null;
		}

		/// <summary>
		/// Maps a container type string to the object key it is stored under. Generated chart and
		/// curve fit containers are reached only when checkHiddenContainer is true. Any other type
		/// returns null.
		/// </summary>
		public static EDContainer GetEDContainer(IReadDataModel project, DataContainerReference container, bool checkHiddenContainer)
		{
			String containerType = project.GetContainerType( container );
			if( containerType == "Melmedex.EngineeringData.Commands.Addin:Engineering Data" )
				return project.GetContainerObject( container, "MaterialKey" ) as EDContainer;
			else if( containerType == "ignore:Engineering Data Favorite Library" )
				return project.GetContainerObject( container, "EngineeringDataLibrary" ) as EDContainer;
			else if( containerType == "ignore:Engineering Data Favorite Items Container" )
				return project.GetContainerObject( container, "EngineeringDataFavoriteItems" ) as EDContainer;
			else if( checkHiddenContainer )
			{
				if ( containerType == "ignore:Engineering Data Generated Chart Data Container" )
					return project.GetContainerObject( container, "EngineeringDataGeneratedChartData" ) as EDContainer;
				else if ( containerType == "ignore:Engineering Data Curve Fit Container" )
					return project.GetContainerObject( container, "EngineeringDataCurveFit" ) as EDContainer;
			}

			return null;
		}

		/// <summary>
		/// The favorites items container is never editable. A container that is not a library is
		/// editable whenever it is an Engineering Data container.
		/// </summary>
		public static bool IsEDContainerEditable(IQueryContext context,DataContainerReference containerRef)
		{
		    var containerType = context.Project.GetContainerType(containerRef);

		    if (containerType == "ignore:Engineering Data Favorite Items Container")
                return false;

		    if (containerType != "ignore:Engineering Data Favorite Library")
		        return Commands.Util.IsEDContainer(context, containerRef);

            // A library needs the AllowLibraryEdit preference, an object that resolves, and that
            // object to be in edit mode. Any one of them missing makes it read-only.
            if (!Core.Preference.Instance.AllowLibraryEdit)
				return false;

			EDContainer edc = GetEDContainer(context.Project, containerRef, false);
			if( edc == null )
				return false;

		    return edc.InEditeMode;
		}

		/// <summary>
		/// If the property is a valid selection identifies the property owning
		/// the data of the <paramref name="dataRef"/> data.
		/// </summary>
		/// <param name="view">
		/// The currently active view.
		/// </param>
		/// <param name="dataRef">
		/// The data reference of dataReverence of the data to get the property for.
		/// </param>
		/// <returns>
		/// The data reference of the parent property.
		/// </returns>
		public static DataReference GetOwnerMaterial(View view, DataReference dataRef)
		{
            // The view argument is not used here. The owner is looked up through the current query
            // context.
            return Commands.Util.GetOwnerMaterial(CurrentContext.AsQueryContext, dataRef);
		}

		/// <summary>
		/// If the property has more property data than the design life, a user determines
		/// which property data to use for a given design life.
		/// </summary>
		/// <param name="property">
		/// The material property to check.
		/// </param>
		/// <returns>
		/// <b>True</b> if the user needs to select between a variety
		/// of propdata types for the relevant property data type.
		/// </returns>
		internal static bool SkipProperty(IMaterialProperty property)
		{
            // The count starts at the number of property data and is reduced for each table that
            // does not fit. For example, with 3 tables, one of the same type with a different
            // behavior and one experimental table, accepted ends at 1.
            int count = property.MaterialPropertyDatas.Count;
            int accepted = count;
            bool oneSatisfied = false;
            bool found = false;
            for (int i = 0; i < count; ++i)
            {
                IVariableTable propData = property.MaterialPropertyDatas.Get(i);

                // A table of the property's own type is rejected only when its definition method
                // or behavior is set and differs from the property's. An empty value on the table
                // counts as a match.
                if (VariableTable.IsSameTypeName(propData, property.TypeName))
                {
                    if (propData.DefinitionMethod != property.DefinitionMethod && !String.IsNullOrEmpty(propData.DefinitionMethod))
                    {
                        --accepted;
                        continue;
                    }

                    if (propData.Behavior != property.Behavior && !String.IsNullOrEmpty(propData.Behavior))
                    {
                        --accepted;
                        continue;
                    }

                    oneSatisfied = true;
                    continue;
                }

                // With the preference on, a table of another type that carries a method or
                // behavior counts as found only when both values equal the property's. Any other
                // such table is rejected.
                if (Core.Preference.Instance.UseDefinitionMethodInName)
                {
                    if (!String.IsNullOrEmpty(propData.DefinitionMethod) || !String.IsNullOrEmpty(propData.Behavior))
                    {
                        if (propData.DefinitionMethod == property.DefinitionMethod && propData.Behavior == property.Behavior)
                        {
                            found = true;
                            continue;
                        }
                        --accepted;
                        continue;
                    }
                }

                // Experimental Data tables both lower the count and mark a match. The result
                // therefore depends on how many other tables are still accepted.
                if (propData.TypeName == "Experimental Data")
                {
                    --accepted;
                    oneSatisfied = true;
                }
		    }

            // The result is true when at least one table is accepted and at least one table
            // matched. Otherwise it falls back to whether a matching table of another type was
            // found under the preference.
            if (accepted >= 1 && oneSatisfied)
                return true;
            else
                return found;
		}

        /// <summary>
        /// If the type of the data is the same type as the <paramref name="propRef" />
        /// and there can be more than one instance of this type but the user
        /// has chosen a single action based on the multiple matches, then the
        /// matching data reference is the matching data.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="propRef">
        /// The property reference to check.
        /// </param>
        /// <returns>
        /// The remembered data reference when the property data type is the same
        /// as <paramref name="propRef"/> type and there can be more instances of
        /// this type of <paramref name="propRef"/> but the user has previously
        /// decided to consistently use a single instance of the type.
        /// </returns>
        internal static DataReference GetMatchedPropertyDataWithDefinition(IQueryContext context, DataReference propRef)
        {
            if ( propRef.Type == "MaterialProperty")
            {
                IMaterialProperty matProp = context.Project.Bind<IMaterialProperty>(propRef);
                IVariableTable propData = matProp.MaterialPropertyDatas.GetByQualifier(matProp.TypeName,matProp.QualifierColl,true,true);
                if (propData != null)
                    return DataModel.Addin.GetPropertyDataDataReference(propData);
            }
            return null;
        }

		/// <summary>
		/// Determines whether the material property contains more than one property data
		/// with the same definition method.
		/// </summary>
		/// <param name="property">
		/// The property to check for the more than one property data with the same definition.
		/// </param>
		/// <returns>
		/// The return value is true when the property has more than one property data with the same
		/// defintion method. Otherwise, the value is false.
		/// </returns>
		internal static bool MultiplePropertyDataWithSameDefinitionMethod(IMaterialProperty property, out List<string> definitions)
		{
			// The list holds each distinct non-empty definition method once, in the order first
			// met, even after a duplicate has been found. Empty methods never count.
			definitions = new List<string>();

			bool skip = false;
			foreach (IMaterialPropertyData propData in property.MaterialPropertyDatas)
			{
				if (String.IsNullOrEmpty(propData.DefinitionMethod))
					continue;
				if (definitions.Contains(propData.DefinitionMethod))
					skip = true;
				else
					definitions.Add(propData.DefinitionMethod);
			}

			return skip;
		}

		/// <summary>
		/// Determines whether the material property contains more than one property data
		/// with the same behavior.
		/// </summary>
		/// <param name="property">
		/// The property to check.
		/// </param>
		/// <returns>
		/// The return value is true when the property has more than one property data
		/// with the same behavior. Otherwise, the value is false.
		/// </returns>
		internal static bool MultiplePropertyDataWithSameBehavior(IMaterialProperty property, out List<string> behaviors)
		{
			// Empty behaviors are ignored, just as empty definition methods are above. The list
			// ends up with each distinct behavior once.
			behaviors = new List<String>();

			bool skip = false;
			foreach (IMaterialPropertyData propData in property.MaterialPropertyDatas)
			{
				if (String.IsNullOrEmpty(propData.Behavior))
					continue;
				if (behaviors.Contains(propData.Behavior))
					skip = true;
				else
					behaviors.Add(propData.Behavior);
			}

			return skip;
		}

		/// <summary>
		/// Checks if more than 1 matching property data with the same deportment
		/// exists.
		/// </summary>
		/// <param name="property">
		///The property whose property data are being checked.
		/// </param>
		/// <param name="methodBehaviorPair">
		/// The pair of interest.
		/// </param>
		/// <param name="matches">
		///A list of type name strings with the matching deportments.
		/// </param>
		/// <returns>
		/// <b>True</b> if more than one property data exist with the same <paramref name="methodBehaviorPair"/>,
		/// otherwise <b>false</b>.
		/// </returns>
		internal static bool DeportmentHasMultiplePropertyData(IMaterialProperty property, MaterialPropertyKey methodBehaviorPair, out List<string> matches)
		{
			bool multiple = false;
			matches = new List<string>();
			foreach (IMaterialPropertyData propData in property.MaterialPropertyDatas)
			{
				// Every table with the same deportment as the key is collected, so the caller gets
				// all the matching type names, not just the first two.
				if (methodBehaviorPair.HasSameDeportment(propData))
					matches.Add(propData.TypeName );
			}
			if (matches.Count > 1)
				multiple = true;
			return multiple;
		}

		/// <summary>
		/// Checks if multiple Property Data exist with the same Definition and Behavior
		/// </summary>
		/// <param name="property">The property whose property data are being checked.</param>
		/// <param name="deportments">The list of deportments</param>
		/// <returns>True if multiple property data exist with the same definition and
		/// behavior. </returns>
		internal static bool MultiplePropertyDataWithSameDeportment(IMaterialProperty property, out List<MaterialPropertyKey> deportments)
		{
			deportments = new List<MaterialPropertyKey>();
			{
                bool result = false; // did we find a pair of deportments which collide
                List<string> qualifierNames = new List<string>();
				MaterialPropertyKey deportment;
				foreach (IMaterialPropertyData propData in property.MaterialPropertyDatas)
				{
                    // Tables that share an "Active Table" qualification are counted once. Any
                    // later table with the same qualification is skipped before its deportment is
                    // checked.
                    IQualifier q = propData.GetQualifierByName("Active Table");
				    if (q != null)
				    {
                        if (qualifierNames.Contains(q.Qualification))
                            continue;

                        qualifierNames.Add(q.Qualification);
				    }

                    deportment = new MaterialPropertyKey(propData);
					// Keys that carry only a type name are not deportments and cannot collide.
					if (deportment.HasTypeNameOnly)
						continue;
					if (deportments.Count == 0)
						deportments.Add(deportment);
					else
					{
						bool found = false;     // Do we have a match with an existing deportment
						foreach (MaterialPropertyKey existingDeportment in deportments)
						{
							// A collision marks the result but does not stop the scan, so the out
							// list still collects every distinct deportment.
							if (existingDeportment.HasSameDeportment(propData))
							{
								found = true;
								break;
							}
						}
						if (found)
							result = true;
						else
							deportments.Add(deportment);
					}
				}
				return result;
			}
		}

        /// <summary>
        /// Determines if the <paramref name="materialProperty"/> has a property
        /// table with the specfied <paramref name="behavior"/> and <paramref name="definitionMethod"/>.
        /// </summary>
        /// <param name="materialProperty">
        /// The material property to check to determine whether there is a property
        /// with the specified behavior and defintion method.
        /// </param>
        /// <param name="behavior">
        /// The behavior of the table.
        /// </param>
        /// <param name="definitionMethod">
        /// The defintion method of the table.
        /// </param>
        /// <remarks>
        /// <b>null</b> or empty behavior and definition method are the same and do not
        /// constitute seperate behavior, defintion method deportments.
        /// </remarks>
        /// <returns>
        /// <b>true</b> if the material property has a table with the deportment,
        /// otherwise <b>false</b>.
        /// </returns>
        public static bool PropertyHasTableWithDeportment(IMaterialProperty materialProperty, string behavior,string definitionMethod )
	    {
		    if (materialProperty == null)
                throw new ArgumentNullException("Material Property is null.");

            // Null and empty are made equal here, so a table whose value is empty matches a null
            // argument. A table whose value is null would not match.
            if (String.IsNullOrEmpty(behavior))
				behavior = "";

            if (String.IsNullOrEmpty(definitionMethod))
                definitionMethod = "";

            foreach (IVariableTable table in materialProperty.MaterialPropertyDatas)
            {
                if (table.Behavior == behavior && table.DefinitionMethod == definitionMethod)
                    return true;
            }
	        return false;
	    }

        /// <summary>
        /// Gets the selected Engineering Data library container.
        /// </summary>
        /// <param name="view">
        /// The view with the selected container.
        /// </param>
        /// <returns>
        /// The current Engineering Data container.
        /// </returns>
        internal static DataContainerReference GetSelectedEDContainer(View view)
		{
            // The lookup order is a selected container, then the container of a selected data
            // reference, then a selected library record. Whatever is found must still be an
            // Engineering Data container.
            DataContainerReference container = view.GetSingleUISelection<DataContainerReference>();

			if( container == null )
            {
                DataReference dataRef = view.GetSingleUISelection<DataReference>();
                if (dataRef != null)
                    container = dataRef.Container;

                if (container == null)
                {
                    LibraryRecord record = view.GetSingleUISelection<LibraryRecord>();
                    // A selected record without an open container is skipped.
                    if (record != null && record.Container != null)
                        container = record.Container.ContainerReference;
                }
            }
	            
            if (container != null && Commands.Util.IsEDContainer(CurrentContext.AsQueryContext, container))
					return container;

			return null;
		}

		/// <summary>
		/// Common logic to check if a context is valid for GUI item processing.
		/// </summary>
		/// <param name="context">
		/// The evaluation context.</param>
        /// <param name="expectedEntityType">
        /// When null then any entity is good, otherwise if non-null then selected entities must match the expected entitiy type.
        /// </param>
		/// <returns>A single selected data reference or <see cref="null"/>.</returns>
		public static DataReference BaseGUIItemContextCheck(GuiInformationContext context, string expectedEntityType)
		{
            // Menu items stay hidden unless the add-in is ready, ED editing is on and either the
            // outline or the detail view has focus.
            if (!Commands.Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace) ||
                (!Addin.OutlineViewHasFocus && !Addin.DetailViewHasFocus))
			{
				context.Visible = context.Enabled = false;
				return null;
			}

		    // When an entity type is requested, a selected container disables the item, and so
		    // does any selected library record further down.
		    if (context.View.GetSingleUISelection<DataContainerReference>() != null && !String.IsNullOrEmpty(expectedEntityType))
		    {
                context.Visible = context.Enabled = false;
                return null;
            }

            // If any non-editable item are selected, then disable the menu item.s
            foreach (DataReference dr in context.View.GetSelection<DataReference>())
            {
                if (!IsEntityEditable(context.QueryContext, dr, expectedEntityType ))
                {
                    context.Visible = context.Enabled = false;
                    return null;
                }
            }

            foreach (var record in context.View.GetSelection<LibraryRecord>())
            {
                if (!String.IsNullOrEmpty(expectedEntityType))
                {
                    context.Visible = context.Enabled = false;
                    return null;
                }
            }

            DataReference selected = null;

            // In the detail view selected entities are represented through a SelectommTag object.
            foreach (SelectionTag selTag in context.View.GetSelection<SelectionTag>())
		    {
		        DataReference dr = null;
                switch (selTag.SelectionType)
				{
                    case SelectionTag.ESelectionType.PropertyData:
					case SelectionTag.ESelectionType.PropertyDataCollection:
					case SelectionTag.ESelectionType.PropertyDataReadOnly:
    						dr = selTag.PropertyDataReference;
						break;

					case SelectionTag.ESelectionType.Data:
						dr = selTag.PropertyDataDataReference;
						break;
				}
                
				if (dr == null || !IsEntityEditable(context.QueryContext, dr, expectedEntityType ))
				{
					context.Visible = context.Enabled = false;
				    return null;
				}

			    // This is set for every valid tag, and the last valid tag's reference is returned.
			    context.Enabled = context.Visible = true;
			    selected = dr;
			}

            if (selected == null)
                context.Enabled = context.Visible = false;   // by default disable mennu item...
		    return selected;
		}

	    /// <summary>
        /// Common logic to check if a context is valid for GUI item processing.
        /// </summary>
        /// <param name="context">
        /// The evaluation context.</param>
        /// <param name="containerType">The of container(s) to be added to.</param>
        /// <returns>A single selected data reference or <see cref="null"/>.</returns>
        public static IEnumerable<DataContainerReference> BaseGUIItemContextCheckForContainer(GuiInformationContext context, string containerType )
        {
            if (!Addin.HasInitialized)
            {
                context.Visible = context.Enabled = false;
                return _emptyContainers;
            }
                
            bool atLeastOne = false;
            var selected = context.View.GetSelection<DataContainerReference>();
            // Every selected container must be an editable Engineering Data container. One that
            // fails disables the item for the whole selection.
            foreach (DataContainerReference containerDataRef in selected)
            {
                // If any non-editable item are selected, then disable the menu item.s
                if (!Commands.Util.IsEDContainer(context.QueryContext, containerDataRef) || 
                    !IsEDContainerEditable( context.QueryContext, containerDataRef))
                {
                    context.Visible = context.Enabled = false;
                    return _emptyContainers;
                }

                atLeastOne = true;
            }

            if (atLeastOne)
            {
                context.Visible = context.Enabled = true;
                // The selection's items are returned as they are and are not copied.
                return selected.Items;
            }
            else
            {
                context.Visible = context.Enabled = false;
                return _emptyContainers;
            }
        }

        /// <summary>
        /// Common logic to check if a context is valid for GUI item processing with the ED libraries.
        /// </summary>
        /// <param name="context">
        /// The evaluation context.</param>
        /// <param name="containerType">The container type.</param>
        /// <returns>The triggered library(s).</returns>
        internal static IEnumerable<LibraryRecord> BaseGUIItemContextCheckForLibrary(GuiInformationContext context, string containerType)
        {
            if (!Addin.HasInitialized)
            {
                context.Visible = context.Enabled = false;
                return _emptyLibraries;
            }

            var selected = context.View.GetSelection<DataContainerReference>();

            // Any selected container that is not a library disables the item, even when library
            // records are also selected.
            foreach (DataContainerReference containerRef in selected)
            {
                var t = context.QueryContext.Project.GetContainerType(containerRef);

                if (t != "ignore:Engineering Data Favorite Library")
                {
                    context.Visible = context.Enabled = false;
                    return _emptyLibraries;
                }
            }

            List<LibraryRecord> result = new List<LibraryRecord>();

            foreach (var record in context.View.GetSelection<LibraryRecord>())
            {
                result.Add(record);
            }

            if (result.Count > 0)
            {
                context.Visible = context.Enabled = true;
                return result;
            }
            else
            {
                context.Visible = context.Enabled = false;
                return _emptyLibraries;
            }
        }

        /// <summary>
        /// Common logic to check if a context is valid for GUI item processing on materials.
        /// </summary>
        /// <param name="context">
        /// The evaluation context.</param>
        /// <returns>The selected data references.</returns>
        internal static IEnumerable<DataReference> BaseGUIItemContextCheckForMaterials(GuiInformationContext context, bool allowOtherTypeSelected)
        {
            if (!Addin.HasInitialized || !Addin.OutlineViewHasFocus)
            {
                context.Visible = context.Enabled = false;
                return _emptyDataReferences;
            }

            bool atLeastOne = false;
            var selected = context.View.GetSelection<DataReference>();
            // Every selected reference must be an editable Material. Containers selected as well
            // are refused unless allowOtherTypeSelected is set.
            foreach (DataReference dataRef in selected)
            {
                // If any non-editable item are selected, then disable the menu item.s
                if (!IsEntityEditable(context.QueryContext, dataRef, "Material"))
                {
                    context.Visible = context.Enabled = false;
                    return _emptyDataReferences;
                }

                atLeastOne = true;
            }

            if (atLeastOne)
            {
                if (!allowOtherTypeSelected && context.View.GetSelection<DataContainerReference>().Count > 0)
                {
                    context.Visible = context.Enabled = false;
                    return _emptyDataReferences;
                }

                context.Visible = context.Enabled = true;
                return selected.Items;
            }
            else
            {
                context.Visible = context.Enabled = false;
                return _emptyDataReferences;
            }
        }

        /// <summary>
        /// Gets the selected entit(ies) of the specified type represented as data references in the Outlen view.
        /// </summary>
        /// <param name="view">
        /// The view with the selected Entity.
        /// </param>
        /// <param name="entityType">
        /// The requested entity type.
        /// </param>
        /// <param name="allowOtherTypes">
        /// Indicates whether other entities may be selected in the Outline view.
        /// </param>
        /// <param name="allowMultiSelection">
        /// Indicates whether multiple selection must be allowed.
        /// </param>
        /// <returns>
        /// The list of data references of the current Entity.
        /// </returns>
        internal static List<DataReference> GetSelectedEntityInOutline(View view, string entityType, bool allowOtherTypes, bool allowMultiSelection)
        {
            // A call from another view is redirected to the "Data" view. The result is null unless
            // that view shows the outline model.
            if (view.Name != "Data")
                view = view.Workspace.GetView("Data");

            if (view.Name != "Data" || !ReferenceEquals((view as TableView).TableModel, OutlineModel.Instance(view.Workspace)))
                return null;

            // Results are null when a container is selected and other types are not allowed, or
            // when several items are selected and multiple selection is not allowed.
            if (!allowOtherTypes && view.GetSelection<DataContainerReference>().Count > 0 )
                return null;

            var Selected = view.GetSelection<DataReference>();

            if( Selected.Count > 1 && !allowMultiSelection)
                return null;
            
            List<DataReference> result = new List<DataReference>();
            foreach (DataReference dataReference in Selected)
			{
                // With allowOtherTypes, references of other types are left out. Without it, one
                // such reference makes the whole result null.
                if (dataReference.Type != entityType)
				{
                    if (allowOtherTypes)
                        continue;
					return null;
				}

                result.Add(dataReference);
			}

            return result;
        }

        /// <summary>
        /// Common logic to check if a context is valid for GUI item processing property or data.
        /// </summary>
        /// <param name="context">
        /// The evaluation context.</param>
        /// <param name="allowOtherTypes"><b>True</b> when other types may be selected.</param>
        /// <param name="allowMultiSelection"><b>True</b> when more than one selection is allowed.</param>
        /// <returns>The selected data references.</returns>
        internal static IEnumerable<DataReference> BaseGUIItemContextCheckForPropertyOrData(GuiInformationContext context, bool allowOtherTypes, bool allowMultiSelection)
        {
            if (!Addin.HasInitialized || !Addin.DetailViewHasFocus)
            {
                context.Visible = context.Enabled = false;
                return _emptyDataReferences;
            }

            // Without allowOtherTypes, a data reference selected anywhere in this view disables
            // the item.
            if (!allowOtherTypes && context.View.GetSelection<DataReference>().Count > 0)
            {
                context.Visible = context.Enabled = false;
                return _emptyDataReferences;
            }

            var Selected = context.View.GetSelection<SelectionTag>();

            if( !allowMultiSelection &&   Selected.Count > 1)
            {
                context.Visible = context.Enabled = false;
                return _emptyDataReferences;
            }

            List<DataReference> result = new List<DataReference>();

            // In the detail view selected properties are represented through a SelectommTag object.
            foreach (SelectionTag selTag in Selected)
            {
                DataReference dr = null;
                switch (selTag.SelectionType)
                {
                    case SelectionTag.ESelectionType.PropertyData:
                    case SelectionTag.ESelectionType.PropertyDataCollection:
                    case SelectionTag.ESelectionType.PropertyDataReadOnly:
                        dr = selTag.PropertyDataReference;
                        break;

                    case SelectionTag.ESelectionType.Data:
                        dr = selTag.PropertyDataDataReference;
                        break;
                }

                // A tag type that is not listed leaves dr null and disables the item. A listed tag
                // is checked against its own type, so any type is accepted.
                if (dr == null || !IsEntityEditable(context.QueryContext, dr, dr.Type ))
                {
                    context.Visible = context.Enabled = false;
                    return _emptyDataReferences;
                }

                result.Add(dr);
            }

            if (result.Count > 0)
            {
                context.Visible = context.Enabled = true;
                return result;
            }

            // With no tags selected the item is still shown and enabled, but the empty array is
            // returned. Callers must allow for that.
            context.Enabled = context.Visible = true;
            return _emptyDataReferences;
        }

        /// <summary>
        /// Gets the selected entit(ies) of the specified type represented as data references in the detail view.
        /// </summary>
        /// <param name="view">
        /// The view with the selected Entity.
        /// </param>
        /// <param name="allowOtherTypes">
        /// Indicates whether other entities may be selected in the Outline view.
        /// </param>
        /// <param name="allowMultiSelection">
        /// Indicates whether multiple selection must be allowed.
        /// </param>
        /// <returns>
        /// The list of data references of the current Entity.
        /// </returns>
        internal static List<DataReference> GetSelectedPropertyDataInPropertyView(View view, bool allowOtherTypes, bool allowMultiSelection)
        {
            if (view.Name != "Property")
                view = view.Workspace.GetView("Property");

	        if (view.Name != "Property" || !ReferenceEquals((view as TableView).TableModel, DetailModel.Instance(view.Workspace)))
		        return null;

	        if (!allowOtherTypes && view.GetSelection<DataReference>().Count > 0)
		        return null;

            var Selected = view.GetSelection<SelectionTag>();

            if (!allowMultiSelection && Selected.Count > 1)
                return null;

            List<DataReference> result = new List<DataReference>();

            // For now it is only the PropertyData object.

            foreach (SelectionTag tag in view.GetSelection<SelectionTag>())
			{
                // Only tags that carry a property data reference count. Tags of other types are
                // skipped or make the result null, depending on allowOtherTypes.
                if (tag.PropertyDataDataReference == null)
				{
					if (allowOtherTypes)
						continue;
					return null;
				}

				// Several tags can point at the same property data. They are merged, so multiple
				// selection only fails when two different property data are selected.
				if( !result.Contains( tag.PropertyDataDataReference ) )
				{
					if (result.Count == 1 && !allowMultiSelection)
						return null;
					result.Add(tag.PropertyDataDataReference);
				}
			}

            return result;
        }

        /// <summary>
        /// Determines if the selected entity allows to to be executed for the requested operation.
        /// </summary>
        /// <param name="entity">The entity to check for.</param>
        /// <param name="expectedEntityType">
        /// Whebn null then any entity type is good, otherwise the selected entity must be of the indicated type.
        /// </param>
        /// <returns>True if the entity allows to be worked with for the requested operation.</returns>
        internal static bool IsEntityEditable(IQueryContext context, DataReference entity, String expectedEntityType )
        {
            // The type check comes first. An empty expected type accepts any entity.
            if (!String.IsNullOrEmpty(expectedEntityType) && entity.Type != expectedEntityType)
                return false;

            if (Commands.Util.IsEntitySuppressedForEditing(context, entity))
                return false;

            DataContainerReference dcr = entity.Container;
            if (dcr == null || !Commands.Util.IsEDContainer(context, dcr) || !IsEDContainerEditable( context, dcr))
                return false;

            // A project Engineering Data container is read-only while a slave ED cell is being
            // viewed.
            if (Commands.Util.IsProjectEDContainer(context, dcr) && EditEngineeringData.IsViewingSlaveEDCell)
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether the <paramref name="propData"/> type is a <see cref="TableVariableClass"/>.
        /// </summary>
        /// <param name="propData">
        /// The property data to check for as a table.
        /// </param>
        /// <returns>
        /// <b>True</b> if the property data is a <see cref="TableVariableClass"/>,
        /// <b>false</b> if not.
        /// </returns>
        internal static bool IsTableTypePropertyData(IVariableTable propData)
        {
            if (propData == null)
                throw new ArgumentException();

            // A table type is one that has a primary independent variable.
            return  propData.PrimaryIndependent != null;
        }

        /// <summary>
        /// Gets the empty read only table cell.
        /// </summary>
        internal static TableCellInfo EmptyReadonlyCell
        {
            get { return _emptyReadonlyCell; }
        }

        /// <summary>
        /// Creates a new TableCellInfo which is readonly and tagged with the specified tag value.
        /// </summary>
        /// <param name="tag">Tag value to be used for the new BReadonlyCell instance.</param>
        /// <returns>The new TableCellInfo object.</returns>
        internal static TableCellInfo NewEmptyReadOnlyCell(object tag)
        {
            // A null tag gets the shared empty read-only cell. Any other tag gets a new cell, so
            // the tag is never placed on the shared instance.
            if (tag == null)
                return EmptyReadonlyCell;

            StringSpec stringSpec = new StringSpec();
            stringSpec.Access = SpecAccess.ReadOnly;
            return new TableCellInfo(stringSpec, String.Empty) { Tag = tag};
        }

        /// <summary>
        /// Determines if the data reference or property is parameterized.
        /// </summary>
        /// <param name="context">
        /// The query context.
        /// </param>
        /// <param name="variable">
        /// The variable to check for parameterization.
        /// </param>
        /// <returns>
        /// <b>True</b> if the data reference cell has a value valid parameter expression
        /// <b>false</b> if the data reference cell is literal - NOT parameterized.
        /// </returns>
        internal static bool IsParameterized(IQueryContext context,IDataVariable variable)
        {
            DataReference dataRef = DataModel.Addin.GetVariableDataReference(variable);
            if (dataRef == null)
                return false;

            bool result;

            // Variables with no datum or one datum check "ParameterValue". Variables with more
            // data are parameterized when either "Scale" or "Offset" is.
            if (variable.DatumColl.Count == 0)
            {
				// Locks are suspended while waiting on the query, and they come back when the
				// using block ends.
				using (LockHelper.SuspendLocks(context))
	                result = IsEntityPropertyParameterizedQuery.InvokeAndWait(context, dataRef, "ParameterValue");
            }
            else if (variable.DatumColl.Count == 1)
            {
                using (LockHelper.SuspendLocks(context))
					result = IsEntityPropertyParameterizedQuery.InvokeAndWait(context, dataRef, "ParameterValue");
            }
            else
            {
                using (LockHelper.SuspendLocks(context))
					result = IsEntityPropertyParameterizedQuery.InvokeAndWait(context, dataRef, "Scale") ||
                       IsEntityPropertyParameterizedQuery.InvokeAndWait(context, dataRef, "Offset");
            }

            return result;
        }

        /// <summary>
        /// Determines whether given data object is allow to be suppressed or not.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="propertyDataDataReference">
        /// The data object to check for suppression.
        /// </param>
        /// <returns>
        /// <b>True</b> if data object cannot be suppressed, otherwise <b>false</b>.
        /// </returns>
        internal static bool CanSuppressPropertyData(IQueryContext context, DataReference propertyDataDataReference)
        {
            IMaterialPropertyData data = context.Project.Bind<IMaterialPropertyData>(propertyDataDataReference);
            DataReference property = Commands.Util.GetOwnerProperty(context, propertyDataDataReference.Container, data.ID);
            IMaterialProperty matProperty = context.Project.Bind<IMaterialProperty>(property);

            // "Response Function" data can always be suppressed. Other data can be suppressed
            // unless the minimum and maximum occurrences are the same.
            if (data.Name.Equals("Response Function"))
                return true;

            if (data.MinOccurrences == data.MaxOccurrences)
                return false;

            return true;
        }

        /// <summary>
        /// Indicates whether the variable represents an isotropic property.
        /// </summary>
        /// <param name="context">
        /// The command context to use to query the graph.
        /// </param>
        /// <param name="variable">
        /// The variable to determine whether it is isotropic.
        /// </param>
        /// <returns>
        /// <b>True</b> if the variable is a variable whose owning property is an
        /// isotropic type.
        /// </returns>
        internal static bool IsIsoDerivedVariable(IQueryContext context, IDataVariable variable)
        {
            if (variable.Owner.TypeName == "Elasticity" && variable.Owner.Behavior == "Isotropic")
            {
                // Only isotropic elasticity is checked, and field variables are never derived. A
                // variable whose type name appears in the active "Derive from" option is not
                // derived either.
                if (variable is FieldVariableClass)
                    return false;

                IQualifier derivedQualifier = variable.Owner.GetQualifierByName("Derive from");
                if (derivedQualifier != null)
                {
                    string activeItem = variable.Owner.GetQualifierActiveOptionByName("Derive from");
                    string type = variable.TypeName;

                    if (Commands.Util.IsFieldVariable( variable ))
                        return false;
                    
                    if (activeItem.Contains(type))
                        return false;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Validates whether a value cell has a valid value.
        /// </summary>
        /// <param name="context">
        /// The query context to use.
        /// </param>
        /// <param name="materialDataRef">
        /// The data reference of the cell's variable's material.
        /// </param>
        /// <param name="propData"></param>
        /// <param name="var">
        /// The <see cref="IDataVariable"/> object owning the cell's value.
        /// </param>
        /// <param name="rowIndex">
        /// The <see cref="IDataVariable"/> datum row index of the cell owning
        /// the cell's value.
        /// </param>
        /// <returns>
        /// The return value is true when the value cell of interest has a valid value
        /// or the value cell of interest is not valid, otherwise the value is false.
        /// </returns>
        internal static bool IsValueCellValid(IQueryContext context, DataReference materialDataRef,IVariableTable propData,IDataVariable var, int rowIndex)
        {
            if (var == null || propData == null)
                return false;

            // Check the property data....
            DataReference propDataRef = DataModel.Addin.GetPropertyDataDataReference(propData);
            String msg = null;
            // When the property data as a whole passes validation, the cell counts as valid
            // without the datum at rowIndex being checked.
            if (ValidationUtil.GetValidation(context, propDataRef, out msg))
                return true;

            return ValidationUtil.GetDatumValidation(context, DataModel.Addin.GetVariableDataReference(var), rowIndex, out msg, null);
        }

        #region Event Handlers

        /// <summary>
        /// Handles the situation when the user defines a seconds tabular view.  Deteremines which ED object the user
        /// is working with and uses the relevant ED table model to display the data.
        /// </summary>
        /// <param name="eventInfo">
        /// The event information.
        /// </param>
        internal static void HookUpTableModel(IEvent eventInfo)
		{
            View detailView = null;
            UISelectionEvent selectionEvent = eventInfo as UISelectionEvent;
            
            if (selectionEvent != null && selectionEvent.View.Name == "Property")
            {
                detailView = selectionEvent.View;

                // A Property view still bound to the detail model with no SelectionTag in the
                // selection leaves the second tabular view as it is. This covers a selection that
                // only holds a data reference or a container.
                if (!selectionEvent.ContainsSelection<SelectionTag>() &&
                    ReferenceEquals((detailView as TableView).TableModel, DetailModel.Instance(detailView.Workspace)))
                {
                    return;
                }

                // Don't worry about the event if there is not a second tabular view to update.
                TabularView tv = selectionEvent.View.Workspace.GetView("TabularDataView") as TabularView;
                if (tv == null)
                    return;

                // Catch the online hook up when more than one selection has been made.
                // The Tabular Data only supports one selection at a time.
			    if( selectionEvent.GetSelection<SelectionTag>().Count > 1 )
                {
                    // If the Tabular Data window was populated with ED data, we need to 
                    // disconnect it.
                    tv.UnhookViewModel(tv.TableModel);
				    return;
                }

                // This test repeats the one above and can never be reached with a count above one,
                // because that case has already returned.
                if (selectionEvent.GetSelection<SelectionTag>().Count > 1)
                {
                    tv.UnhookViewModel(tv.TableModel);
                    return;
                }

                // Only the first tag is used, since the loop always returns after its first pass.
                // An empty selection leaves the tabular view unchanged.
                foreach (SelectionTag tag in selectionEvent.GetSelection<SelectionTag>())
                {
                    switch (tag.SelectionType)
                    {
                        case SelectionTag.ESelectionType.CurveFitPropertyVariable:
                        case SelectionTag.ESelectionType.CurveFitTableVariable:
                            tv.TableModel = CurveFittingTableModel.Instance(tv.Workspace);
                            break;

                        case SelectionTag.ESelectionType.OptionsVariable:
                            OptionsTableModel optTableModel = OptionsTableModel.Instance(tv.Workspace);
                            optTableModel.Variable = CurrentContext.AsCommandContext.Project.TryBind<OptionsVariableClass>(tag.VariableDataReference);
                            tv.TableModel = optTableModel;
                            break;

                        case SelectionTag.ESelectionType.FieldVariable:
                            FieldVariableTableModel fvTableModel = FieldVariableTableModel.Instance(tv.Workspace);
                            // A field variable tag without property data falls back to the entity
                            // that the detail model shows, so the table model always has a scope
                            // to list.
                            fvTableModel.Scope = tag.PropertyDataDataReference ?? DetailModel.Instance(tv.Workspace).EntityReference;
                            tv.TableModel = fvTableModel;
                            break;

                        default:
                            DataReference propDataDataReference = tag.PropertyDataDataReference;

					        // Special handling to switch table type for the different behaviors
                            if (propDataDataReference != null)
                            {
                                // The read lock is held while the property data is bound and
                                // matched against the keys below, so the container cannot change
                                // part way through the match.
                                using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, propDataDataReference.Container))
                                {
                                    IMaterialPropertyData propData = CurrentContext.AsQueryContext.Project.Bind<IMaterialPropertyData>(propDataDataReference);
                                    var constantTable = MaterialPropertyKey.NewKey("Response Function", null, null, null);
                                    var lowerMatrixTable = MaterialPropertyKey.NewKey( "Elasticity", null, "Anisotropic", QualifierCollHelper.CreateQualifierColl(null, "Anisotropic").ToString() );
                                    var VolumetricRelaxationTable = MaterialPropertyKey.NewKey("Prony", "Volumetric Relaxation", null, QualifierCollHelper.CreateQualifierColl("Volumetric Relaxation", null).ToString());
                                    var ShearRelaxationTable = MaterialPropertyKey.NewKey("Prony", "Shear Relaxation", null, QualifierCollHelper.CreateQualifierColl("Shear Relaxation", null).ToString() );
                                    var TNFictiveTemperatureParameterTable = MaterialPropertyKey.NewKey("Partial Fictive Temperature Parameter Set", "Tool-Narayanaswamy w/ Fictive Temperature", null, QualifierCollHelper.CreateQualifierColl("Tool-Narayanaswamy w/ Fictive Temperature", null).ToString());
                                    var GlassCoeffThermalExpTable = MaterialPropertyKey.NewKey("Glass Coefficient of Thermal Expansion", "Tool-Narayanaswamy w/ Fictive Temperature", null, QualifierCollHelper.CreateQualifierColl("Tool-Narayanaswamy w/ Fictive Temperature", null).ToString());
                                    var LiquidCoeffThermalExpTable = MaterialPropertyKey.NewKey("Liquid Coefficient of Thermal Expansion", "Tool-Narayanaswamy w/ Fictive Temperature", null, QualifierCollHelper.CreateQualifierColl("Tool-Narayanaswamy w/ Fictive Temperature", null).ToString());

                                    // Response Function, Prony relaxation and Tool-Narayanaswamy
                                    // tables are shown as coefficient tables. The
                                    // Tool-Narayanaswamy keys ignore the qualification option, so
                                    // any option of those sets still matches.
                                    if( constantTable.MatchesMaterialPropertyData(propData) ||
                                        VolumetricRelaxationTable.MatchesMaterialPropertyData(propData) ||
                                        ShearRelaxationTable.MatchesMaterialPropertyData(propData) ||
                                        TNFictiveTemperatureParameterTable.MatchesMatPropDataWithoutQualificationOption(propData) ||
                                        GlassCoeffThermalExpTable.MatchesMatPropDataWithoutQualificationOption(propData) ||
                                        LiquidCoeffThermalExpTable.MatchesMatPropDataWithoutQualificationOption(propData))
                                    {
                                        tv.TableModel = CoefficientTableModel.Instance(tv.Workspace);
                                    }
                                    else if (lowerMatrixTable.MatchesMaterialPropertyData(propData))
                                    {
                                        tv.TableModel = LowerMatrixTableModel.Instance(tv.Workspace);
                                    }
                                    else
                                    {
                                        tv.TableModel = EDTableModel.Instance(tv.Workspace);
                                    }
                                }
                            }
                            else
                            {
                                // A tag that carries no property data still gets the general table
                                // model, so the view never keeps a model left over from another
                                // selection type.
                                tv.TableModel = EDTableModel.Instance(tv.Workspace);
                            }
                            break;
                    }
                    return;
                }
            }	
		}
        #endregion	

        #region FileFormats
        /// <summary>
        /// Selects a file.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="forSave">
        /// The for Save.
        /// </param>
        /// <param name="format">
        /// Returns the data provider format identified for the selected file.
        /// </param>
        /// <returns>
        /// The selected file.
        /// </returns>
        public static String SelectFile(IQueryContext context, bool forSave, out String format)
        {
            List<ReaderWriterDescription> formatInfo = null;
            if (forSave)
            {
                formatInfo = PersistenceUtil.GetInstalledWriters( EngineeringDataType.Material );
            }
            else
            {
                formatInfo = new List<ReaderWriterDescription>();
                foreach (FormatInformation fi in DataProviderManager.GetFormatInformation(EngineeringDataType.Material))
                {
                    formatInfo.Add(new ReaderWriterDescription( fi ));
                }
            }
            return SelectFile(formatInfo, forSave, out format);
        }

        /// <summary>
        /// Selects a file.
        /// </summary>
        /// <param name="formats">
        /// The list of allowed types as returned by the 
        /// <see cref="DataProviderManager.Instance().GetFormatInformation"/> method.
        /// </param>
        /// <param name="forSave">
        /// The for Save.
        /// </param>
        /// <param name="format">
        /// Returns the data provider format identified for the selected file. 
        /// </param>
        /// <returns>
        /// The selected file.
        /// </returns>
        public static String SelectFile(List<ReaderWriterDescription> formats, bool forSave, out String format)
        {
            // HDF5 is left out of the filter unless its feature flag is on, and formats marked
            // as hidden are always left out.
            bool shownInFilter(ReaderWriterDescription fi) =>
                fi.ShowInUI && !(fi.Format == Locale.Hdf5MaterialFormat && !Melmedex.Utilities.Features.Current.GetFeatureState("EngineeringData.HDF5Import").IsEnabled);

            StringBuilder extensions = new StringBuilder();
            foreach (ReaderWriterDescription fi in formats)
            {
				if( shownInFilter(fi) )
                	extensions.AppendFormat("{0} (*.{1})|*.{2}|", fi.Format, fi.Extension, fi.Extension);
            }
            if( extensions.Length > 0 )
                extensions.Remove(extensions.Length-1,1);        // remove the trailing | (last one) 

            String file = String.Empty;
            format = String.Empty ;

            string lastDir = RecentlyUsedFilesManager.GetLastDirectory(Addin.ApplicationName);
            DialogResult result;
            if (forSave)
                result = FileDialog.ShowSaveDialog(null, lastDir, extensions.ToString(), _lastExtIndex, out file);
            else
                result = FileDialog.ShowOpenDialog(null, lastDir, extensions.ToString(), _lastExtIndex, out file);

	        if ( result == DialogResult.OK)
	        {
                RecentlyUsedFilesManager.AddFile(file, Addin.ApplicationName);

		        // The dot is stripped so the extension can be compared with the stored ones. For
		        // example, "a.xml" gives "xml". The comparison ignores case.
		        String ext = Path.GetExtension(file);
		        if( ext.Length > 0 && ext[0] == '.' )
			        ext = ext.Substring(1);
			    int shown = 0;
			    for( int i = 0; i < formats.Count; ++i )
			    {
			        if (String.Equals(formats[i].Extension, ext, StringComparison.OrdinalIgnoreCase))
			        {
			            // The index counts only the formats shown in the filter list.
			            _lastExtIndex = shown;
                        format = formats[i].Name;
			            break;
			        }
			        if (shownInFilter(formats[i]))
			            ++shown;
			    }

	        }

	        return file;
        }
        #endregion

        #region AddRemoveLibrary
        /// <summary>
        /// Adds the library in an exception free manner.
        /// Tests the adequateness of the data source in the command scripting context.
        /// </summary>
        /// <param name="context">
        /// The evaluation context.
        /// </param>
        /// <param name="Name">
        /// The friendly name of the library.
        /// </param>
        /// <param name="Source">
        /// The source of the file for the data provider reading service.
        /// </param>
        /// <param name="Company">
        /// The company of the file for the data provider reading service.
        /// </param>
        /// <param name="ProviderName">
        /// The proveider name for the data provider reading service.
        /// </param>
        /// <param name="Format">
        /// The format of the file for the data provider reading service.
        /// </param>
        internal static void AddLibrary(IProtectedContext context, String Name, String Source, String Company, String ProviderName, String Format )
        {
            // A source is accepted when either a material reader or a domain reader can read it.
            // When neither can, the method stops, showing a message only if the application runs
            // interactively.
            String dataSourceString = Commands.Util.GetDataSourceStringFromCommandParameters(Source, Company, ProviderName);

            // Prior to doing the add operations, see if it already exists.
            // If it does, report it and stop.
            try
            {
                DataProviderManager.GetFormat(dataSourceString, EngineeringDataType.Material);         // verify material format reader
            }
            catch (UnknownFormatException)
            {
                try
                {
                    DataProviderManager.GetFormat(dataSourceString, EngineeringDataType.Domain);        // verify domain format reader
                }
                catch (UnknownFormatException)
                {
					if (UIManager.IsRunningInteractively)
					{
						MessageBox.Show(UIManager.Instance.MainWindow.Window, Locale.NoReaderSupport, Locale.InvalidOperation, MessageBoxType.Error, MessageBoxButtons.OK);
					}

					return;
                }
            }
			// A source already in the library manager is reported and left alone, so a library is
			// never added twice.
			LibraryRecord lr = Commands.Addin.LibraryManager.GetRecord(dataSourceString);
            if (lr != null )
            {
				if (UIManager.IsRunningInteractively)
				{
					MessageBox.Show(UIManager.Instance.MainWindow.Window, Locale.LibraryAlreadyExists, Locale.InvalidOperation, MessageBoxType.Error, MessageBoxButtons.OK);
				}

				return;
            }

            // Doesn't exist, just go ahead and add the library and tell people concerned.
            lr = Commands.Addin.LibraryManager.AddNormalLibrary(dataSourceString, Name);
            // Listeners are told synchronously, so favorite views are up to date before the method
            // returns.
            EDAStandardDataEvent changed = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", null);
            context.EventManager.PublishAndWait(changed);
        }
        #endregion

        #region CurveFit
        /// <summary>
        /// Adds a Curve Fit object to <paramref name="drMat"/>.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="drMat">
        /// The material reference.
        /// </param>
        /// <param name="drPropData">
        /// The data reference for the response function property.
        /// </param>
        /// <param name="CurveFitOption">
        /// The curve fit opption.
        /// </param>
        /// <exception cref="ArgumentException">
        /// Thrown when the context.
        /// </exception>
        internal static void AddCurveFit(IProtectedContext context, DataReference drMat, DataReference drPropData, CurveFitOption CurveFitOption)
		{
            // Null arguments make this method do nothing. They are not treated as errors.
            if (drMat == null || drPropData == null || CurveFitOption == null)
                return;

			DataReference drCF = null;
			using (LockHelper.SuspendLocks(context))
				drCF = Melmedex.EngineeringData.Commands.CurveFitting.CreateCurveFitting.InvokeAndWait(context, drPropData, CurveFitOption.Type, CurveFitOption.Definition);

			if (drCF != null)
			{
				List<DataReference> testData = new List<DataReference>();

                // For each dependency type, the matching property of the material is collected as
                // test data. Dependencies the material lacks are skipped.
                foreach (String propType in CurveFitOption.Dependencies)
                {
                    CurveFitDataObject curveFitDO = context.Project.TryBind<CurveFitDataObject>(
                        drCF);
				    if (curveFitDO != null)
				    {
				        using (LockHelper.ContainerReadLock(context, drCF.Container))
				        {
				            IMaterial m = context.Project.TryBind<IMaterial>(drMat);
				            if (m != null)
				            {
				                IMaterialProperty matProperty = m.GetPropertyByType(propType);

				                if (matProperty != null)
				                {
				                    DataReference dpdr = DataModel.Addin.GetPropertyDataReference(matProperty);

					                if (dpdr != null)
						                testData.Add(dpdr);
				                }
				            }
				        }
				    }
				}

				// Test data are added only after collection is finished and the read lock is
				// released, because the add commands need locks suspended.
				using (LockHelper.SuspendLocks(context))
				{
					foreach (DataReference datasetDataRef in testData)
						Melmedex.EngineeringData.Commands.CurveFitting.AddCurveFittingTestData.InvokeAndWait(context, drCF, datasetDataRef);
				}
			}
		}
        #endregion

        #region AddRemoveLibrary
        /// <summary>
		/// Adds the library.
		/// Tests the adequateness of the data source in the command scripting context. 
		/// </summary>
		/// <param name="context">
		/// The evaluation context.
		/// </param>
		/// <param name="name">
		/// The friendly name of the library.
		/// </param>
		/// <param name="dataSourceString">
		/// The full data source string of the library.
		/// </param>
		internal static void AddLibrary(IProtectedContext context, String name, String dataSourceString)
		{
			// This overload expects its caller to have checked for duplicates already, so an
			// existing record throws instead of showing a message.
			LibraryRecord lr = Commands.Addin.LibraryManager.GetRecord(dataSourceString);

			// Prior to doing the add operations it is expected that a test was run to verify there was no library, that way, an exception is appropriate here
			if( lr != null )
				throw new ArgumentException("Library already exists!");

			// Doesn't exist, just go ahead and add the library and tell people concerned.
			lr = Commands.Addin.LibraryManager.AddNormalLibrary(dataSourceString, name);
			EDAStandardDataEvent changed = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", null);
			context.EventManager.PublishAndWait(changed);
		}

        /// <summary>
		/// Removes the library.
		/// </summary>
		/// <param name="context">
		/// The context.
		/// </param>
		/// <param name="libRecord">
		/// The data source record of the library to be removed.
		/// </param>
		internal static void RemoveLibrary(IProtectedContext context, LibraryRecord libRecord)
		{
			// An open library container is closed before its record is removed. A record with no
			// container is just removed.
			if( libRecord.Container != null )
                CloseLibrary.InvokeAndWait(context, libRecord.Container.ContainerReference);

			Commands.Addin.LibraryManager.Remove(null, libRecord);
            var changed = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", null);
			context.EventManager.PublishAndWait(changed);
		}
        #endregion

        /// <summary>
        /// Helper class to sort the detail nodes by meta type index.
        /// Should ony be called when the treenodes are sure to hold a SelectionTag object.
        /// </summary>
        internal class SortDetailNodesByMetaIndex : IComparer<TreeNodeInfo>
        {
            private static SortDetailNodesByMetaIndex _instance;
            private IQueryContext _context;

            /// <summary>
            /// Main constructor.
            /// </summary>
            /// <param name="context">The current context.</param>
            public SortDetailNodesByMetaIndex(IQueryContext context)
            {
                _context = context;
            }

            /// <summary>
            /// Returns the only instance of this singleton object.
            /// </summary>
            /// <param name="context">The current context.</param>
            internal static SortDetailNodesByMetaIndex GetInstance(IQueryContext context)
            {
                // The first caller's context is kept for the whole lifetime of the process. Later
                // contexts passed in are ignored.
                if (_instance == null)
                {
                    _instance = new SortDetailNodesByMetaIndex(context);
                }
                return _instance;
            }

            /// <summary>
            /// Compares two nodes based on the object type based on their meta type index
            /// </summary>
            /// <param name="x">The first node.</param>
            /// <param name="y">The second node.</param>
            /// <returns>The result of the comparison</returns>
            public int Compare(TreeNodeInfo x, TreeNodeInfo y)
            {
                if (ReferenceEquals(x, y))
                    return 0;

                SelectionTag tagX = x.Tag as SelectionTag;
                SelectionTag tagY = y.Tag as SelectionTag;

                // A node without a SelectionTag compares equal to every other node, so the order
                // among such nodes is left to the sort.
                if (tagX == null || tagY == null)
                    return 0;

                return tagX.DefinitionIndex.CompareTo(tagY.DefinitionIndex);
            }
        }

    }
}
