using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
	#region DXFrameworkExtensions

    /// <summary>
    /// Collection of useful extension methods available in DX.
    /// </summary>
    public static partial class DXFrameworkExtensions
    {
        /// <summary>The entity of that type the container is fed from (Addin.GetSourceEntity, called on the context).</summary>
        public static DataReference GetSourceEntity(this IQueryContext context, DataContainerReference container, string entityType)
        {
            return Addin.GetSourceEntity(context, container, entityType);
        }

		#region Quantity

        /// <summary>
        /// Returns true if the quantity's value is valid (i.e. not double.NaN or any infinity value), false otherwise.
        /// </summary>
        public static bool IsValid(this Quantity quantity)
        {
			// Both infinities and NaN count as invalid; every finite value, zero included, is
			// valid.
			if (double.IsInfinity(quantity.Value))
				return false;

            if (double.IsNaN(quantity.Value))
                return false;

            return true;
        }

		#endregion

        #region DataReference

        /// <summary>
        /// Query extension method to test if a container corresponds to a parametric DesignXplorer container (any parametric DX system, excluding RSM).
        /// </summary>
        /// <param name="container">Container</param>
        /// <param name="context">Query context</param>
        public static bool IsParametricDXContainer(this DataContainerReference container, IQueryContext context)
        {
            // The type string is used directly, so a null container type would throw at
            // StartsWith.
            var containerType = context.Project.GetContainerType(container);
            // StartsWith is culture-sensitive here, with no StringComparison given.
            return containerType.StartsWith("Melmedex.DesignXplorer.Commands.Addin") &&
                         containerType != "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel";
        }

        /// <summary>
        /// Query extension method to test if a container corresponds to a parametric DesignXplorer model container (any parametric DX system, excluding Evaluate and RSM).
        /// </summary>
        /// <param name="container">Container</param>
        /// <param name="context">Query context</param>
        public static bool IsParametricDXModelContainer(this DataContainerReference container, IQueryContext context)
        {
            var containerType = context.Project.GetContainerType(container);
            // Like IsParametricDXContainer, but also excludes the Evaluate type.
            return containerType.StartsWith("Melmedex.DesignXplorer.Commands.Addin") &&
                         containerType != "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel" &&
                         containerType != "Melmedex.DesignXplorer.Commands.Addin:Evaluate";
        }


        #endregion

        #region DataContainerReference

        /// <summary>
        /// Gets the component name of the master component for the container.
        /// </summary>
        /// <param name="container"> The container to retrieve the master component name for. </param>
        /// <param name="context"> The context in which the command executes. </param>
        public static string GetComponentName(this DataContainerReference container, IProtectedContext context)
        {
            // A dead or null component gives an empty string, never null.
            var component = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
            var name = string.Empty;
            if (component is { IsAlive: true })
            {
                name = (string)GetEntityPropertyQuery.InvokeAndWait(context, component, "DisplayText");
            }
            return name;
        }

        #endregion

        #region DataObject

        /// <summary>
        /// Triggers a refresh of the property values of the given object by reading its DisplayText property.
        /// </summary>
        public static void TriggerRefreshPropertyValues(this AdapterDataObject obj)
        {
            // The value is discarded; only the read matters, as it triggers the refresh.
            obj.GetProperty("DisplayText");
        }

        #endregion

        #region DataObject

        /// <summary>
		/// Sets the display of the object to the input text, or to its current display text with its name qualifier appended when no text is given.
		/// </summary>
		public static void BuildDisplayText( this DataObject obj, string text )
		{
			// Only null or empty text falls back; whitespace-only text is used as given.
			if ( text == null || text == string.Empty )
			{
				text = obj.DisplayText;

				var dataId = obj.GetDataIdentifier();

				if ( !String.IsNullOrEmpty( dataId.NameQualifier ) )
				{
					// For example, display "Model" with qualifier " 2" gives "Model 2"; calling
					// again appends the qualifier again.
					text += dataId.NameQualifier;
				}
			}

			obj.DisplayText = text;
		}

		#endregion

		#region DataReference

		/// <summary>
		/// Method to check if the current settings of a system are identical to default settings or not. 
		/// </summary>
		public static bool HasDefaultSettings( this DataReference entity, IQueryContext context )
		{
			// A null entity counts as not default.
			if ( entity == null )
			{
				return false;
			}
            ReadOnlyDictionary<string, object> props;
            // The lock is held only while the properties are read; the checks below work on the
            // snapshot.
            using (context.ContainerReadLock(entity.Container))
            {
                props = context.Project.GetProperties(entity);
            }
            var customMemberHandler = context.Project.TryBind<IMemberApplicabilityHandler>( entity );
			string[] appMembers;
			var typeSpec = entity.GetTypeSpec( context );
			// A bound custom handler decides the members and replaces the type spec's own list.
			if ( customMemberHandler != null )
			{
				appMembers = customMemberHandler.GetApplicableMembersToDisplay( context );
			}
			else
			{
				appMembers = typeSpec.GetObjectApplicableMembers( entity, props, context );
			}
			
			foreach ( var member in appMembers )
			{
				var valueSpec = typeSpec.GetMember( member );

				// Only fully accessible members are compared; others never make the result false.
				if ( valueSpec.Access == SpecAccess.All )
				{
					// Advanced members count only when the DX_ShowAdvancedOptions preference is
					// on; the cast expects a bool.
					if ( valueSpec.Exposure == ExposureLevel.Basic || ( valueSpec.Exposure == ExposureLevel.Advanced && (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference( "DX_ShowAdvancedOptions" ) ) )
					{
						// Members with no default set on the spec are skipped; props must hold
						// every applicable member or the indexer throws.
						if ( valueSpec.DefaultSetOnSpecAttribute && !valueSpec.AreValuesEqual( valueSpec.Default, props[member] ) )
						{
							return false;
						}
					}
				}
			}

			// True also when no member applies.
			return true;
		}

		#endregion

        #region DataObject

        /// <summary>
        /// Calls a Dispose on each object to be disposed that implements the IDisposable interface.
        /// </summary>
        /// <param name="objs"> Objects to dispose. </param>
        public static void DisposeDataObjects(IEnumerable<DataObject> objs)
        {
            // Objects that do not implement IDisposable are left alone.
            foreach (var dataObject in objs)
            {
                if (dataObject is IDisposable)
                {
                    ((IDisposable)dataObject).Dispose();
                }
            }
        }

        /// <summary>
        /// Calls a Dispose on the object to be disposed only if it implements the IDisposable interface.
        /// </summary>
        public static void DisposeDataObject(DataObject obj)
        {
            if (obj is IDisposable)
            {
                ((IDisposable)obj).Dispose();
            }
        }

        #endregion

        #region DataObjectContainer

        /// <summary>
        /// Deletes the given DataObject from this container and disposes it.
        /// </summary>
        public static void DeleteAndDisposeDataObject(this DataObjectContainer objectContainer, DataObject obj)
        {
            // Removed from the container before disposal, so the container never holds a disposed
            // object.
            objectContainer.DeleteDataObject(obj);
            DisposeDataObject(obj);
        }

        /// <summary>
        /// Deletes all indicated DataObjects from this container and disposes them.
        /// </summary>
        public static void DeleteAndDisposeDataObjects(this DataObjectContainer objectContainer, ICollection<DataObject> objs)
        {
            // An empty collection skips both the delete and the dispose calls.
            if (objs.Count > 0)
            {
                objectContainer.DeleteDataObjects(objs);
                DisposeDataObjects(objs);
            }
        }

        /// <summary>
        /// Deletes all DataObjects from this container and disposes them.
        /// </summary>
        public static void DeleteAndDisposeAllDataObjects(this DataObjectContainer objectContainer)
        {
            // Taken before the delete so the objects can still be disposed afterwards.
            var objs = objectContainer.GetAllDataObjects();
            if (objs.Count > 0)
            {
                objectContainer.DeleteAllDataObjects();
                DisposeDataObjects(objs);
            }
        }

        /// <summary>
        /// Deletes all DataObjects of the specified type from this container and disposes them.
        /// </summary>
        public static void DeleteAndDisposeDataObjectsByType(this DataObjectContainer objectContainer, string type)
        {
            var objs = objectContainer.GetDataObjectsByType(type);
			// The empty check in DeleteAndDisposeDataObjects covers the case where no object has
			// this type.
			DeleteAndDisposeDataObjects(objectContainer, objs);
		}

        #endregion

        #region DataSpec

        /// <summary>
        /// Returns true if a DataSpec object corresponds to an integer spec.
        /// </summary>
        public static bool IsIntegerSpec(this DataSpec valueSpec)
        {
            if (valueSpec == null)
            {
                return false;
            }

            // Only generic specs qualify; a non-generic subclass of an integer spec returns false.
            if (valueSpec is INumberSpecProperties && (valueSpec).GetType().IsGenericType)
            {
                var type = (valueSpec).GetType().GetGenericTypeDefinition();
                // Open generic types are compared, so IntegerSpec of any type argument counts.
                if (typeof(IntegerSpec<>).IsAssignableFrom(type))
                {
                    var typeName = type.ToString();
                    if (!string.IsNullOrEmpty(typeName))
                    {
                        return true;
                    }
                }
                
            }
            return false;
        }

		/// <summary>
        /// Returns the label of the option DataSpec the value of which contains the input value
        /// </summary>
        public static string GetLabelOfOptionSpecValue(this DataSpec typeSpec, string memberName, string memberValue)
        {
            // Determine the option name that corresponds to this option spec value
            var optionDataSpec = typeSpec.GetMember(memberName);
            // A missing member or a non-option member returns an empty string, never null.
            if (optionDataSpec == null)
            {
                return string.Empty;
            }
            var optionSpecProperty = optionDataSpec as IOptionSpecProperties;
            if (optionSpecProperty == null)
            {
                return string.Empty;
            }
            // Substring match, and the first option contained in the value wins, so overlapping
            // options resolve by order.
            for (var iOption = 0; iOption < optionSpecProperty.OptionLabels.Length; iOption++)
            {
                if (memberValue.Contains(optionSpecProperty.Options[iOption]))
                {
                    return optionSpecProperty.OptionLabels[iOption];
                }
            }
            return string.Empty;
        }

        #endregion

        #region Analysis Type Extension Methods

        /// <summary>
        /// Returns true if the data reference corresponds to a model with response points support, false otherwise.
        /// </summary>
        public static bool HasResponsePoints(this DataReference dref)
        {
            // Only ResponseSurfaceModel supports response points.
            switch (dref.Type)
            {
                case "ResponseSurfaceModel":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the data reference corresponds to a model with charts support, false otherwise.
        /// </summary>
        public static bool HasCharts(this DataReference dref)
        {
            // The type names are compared exactly; any other model type has no charts.
            switch (dref.Type)
            {
                case "DOEModel":
                case "OptimizationModel":
                case "CorrelationModel":
                case "SixSigmaModel":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the data reference corresponds to a model with monitoring, false otherwise.
        /// </summary>
        public static bool HasMonitoring(this DataReference selectedModel)
        {
            // Only OptimizationModel has monitoring.
            switch (selectedModel.Type)
            {
                case "OptimizationModel":
                    return true;
            }
            return false;
        }

        #endregion
    }

	#endregion
}
