namespace Melmedex.DesignXplorer.DataModel
{
    using Automation = Melmedex.DesignXplorer.Automation;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melmedex.Utilities;
    using Melmedex.ACT.Core.Application.Model;
    using Melmedex.ACT.Core.SimData;
    using Melmedex.ACT.Interfaces.DataModel;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.API.Common;
    using Melmedex.DesignXplorer.MetaModelManager;
    using Melmedex.DesignXplorer.SessionManager;
    using Melmedex.DesignXplorer.Utils;
    using Melmedex.Units;

    /// <summary>
    /// Model data object class (DataObject Model) holding custom objective properties
    /// </summary>
    /// 
    [DataEntity("CustomObjectiveProperties", ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Optimization", Exposure = ExposureLevel.None, IsParameterizable = false)]
    public class CustomObjectivePropertiesDataObject : CustomPropertiesBaseDataObject
    {
        /// <summary>
        /// Entity type associated with the data object
        /// </summary>
        public const string EntityType = "CustomObjectiveProperties";
        /// <summary>
        /// Location of custom input properties
        /// </summary>
        public const string LocationTypeName = "Objective";

        /// <summary>
        /// Constructor for DataObject creation
        /// </summary>
        /// <param name="typeSpec">Data specification object for the data object</param>
        /// <param name="name">Name of the data object</param>
        /// <param name="container">Reference to the containing object (OptimizationCriterionDataObject)</param>
        public CustomObjectivePropertiesDataObject(DataEntitySpec typeSpec, string name, DataObjectContainer container)
            : base(typeSpec, name, container)
        {
        }

        /// <summary>
        /// Constructor for ModelObject creation
        /// </summary>
        /// <param name="typeSpec">Data specification object for the data object</param>
        /// <param name="name">Name of the data object</param>
        /// <param name="modelObj">Parent object for inline strings</param>
        /// <param name="dataObj">OOC data object</param>
        /// <param name="methodType">Type of method</param>
        /// <param name="simEntitytId">Model id</param>
        public CustomObjectivePropertiesDataObject(DataEntitySpec typeSpec, string name, ModelDataObject modelObj, 
            DataObject dataObj, string methodType, int simEntitytId)
            : base(typeSpec, name, modelObj, dataObj, methodType, simEntitytId)
        {
            // The ModelObject path wires the host extension object at construction; the DataObject
            // constructor does not, so objects made that way rely on a later call.
            InitHostExtensionObject();
        }

        /// <summary>
        /// Override of the virtual method to initialize specialized extension object.
        /// </summary>
        public override void InitHostExtensionObject()
        {
            // The base call must run first because it is what sets _simExtensionObject, which the
            // rest of this method reads.
            base.InitHostExtensionObject();
            if (_simExtensionObject != null)
            {
                // Only a DXCustomDefinition gets a host object; any other application entity is
                // left untouched.
                DXCustomDefinition customDefinition = _simExtensionObject.ApplicationEntity as DXCustomDefinition;
                if (customDefinition != null)
                {
                    // The host object wraps the owning criterion; if _dataObj is not an
                    // OptimizationCriterionDataObject the cast yields null and the wrapper is
                    // built around null.
                    customDefinition.HostExtensionObject = new Automation.OptimizationCriterion(_dataObj as OptimizationCriterionDataObject);
                }
            }
        }

        /// <summary>
        /// Refreshes data after the custom objective has been edited
        /// </summary>
        public void RefreshAfterObjectiveEdited()
        {
            SimExtensionObject thisObject = this.Definition as SimExtensionObject;
            // Nothing to refresh when there is no extension object or no user entity behind it.
            if ((thisObject == null) || (thisObject.UserEntity == null))
                return;

            // The extension is notified before RefreshSpec so the rebuilt spec reflects the edited
            // host object.
            thisObject.HostObjectModified();
            RefreshSpec();
        }

        /// <summary>
        /// Builds a settings collection from all applicable, writable public properties of the object
        /// and assigns it to the objective that owns this object.
        /// </summary>
        public override void PushNewProperties()
        {
            // Passing true selects the public members; only those, minus DisplayText, are pushed.
            string[] publicNames = GetApplicableMembers(true);

            IDXSettings assocProps = new DXSettings();

            IEnumerable<KeyValuePair<string, object>> orderedEnumerable = from entry in GetProperties()
                                                                          where publicNames.Contains(entry.Key) && entry.Key != "DisplayText"
                                                                          select entry
                                             ;

            foreach (KeyValuePair<string, object> entry in orderedEnumerable)
            {
                // Every pushed key must exist in the entity spec, otherwise GetMember gives
                // nothing and the Access check fails.
                DataSpec spec = (TypeSpec as DataEntitySpec).GetMember(entry.Key);
                // Read-only members are skipped so the optimizer only receives values the user can
                // edit.
                if (spec.Access == SpecAccess.ReadOnly)
                    continue;

                if (spec is OptionSpec)
                {
                    // Option values are stored as a string array; only the first element is sent,
                    // so an empty array throws here.
                    string value = ((string[])entry.Value)[0]; // decode the string from the array
                    assocProps.put_Setting(entry.Key, value);
                }
                else
                {
                    assocProps.put_Setting(entry.Key, entry.Value);
                }
            }

            // The owner's settings are replaced under the add-in lock so a concurrent reader never
            // sees a half-updated objective.
            lock (Addin.Locker)
            {
                OptimizationCriterionDataObject customObjective = CurrentObject as OptimizationCriterionDataObject;
                // An empty collection is stored as null, so the optimizer treats "no editable
                // properties" the same as "no custom properties".
                if (assocProps.Count > 0)
                    customObjective.AdaptedObject.CustomObjectiveProperties = assocProps;
                else
                    customObjective.AdaptedObject.CustomObjectiveProperties = null;
            }
        }

        /// <summary>
        /// Location in which the custom input is used
        /// </summary>
        public override string Location
        {
            get { return LocationTypeName; }
        }

        /// <summary>
        /// Refresh after current DX object (that owns this object) has been edited. In this case map to RefreshAfterObjectiveEdited
        /// </summary>
        public override void RefreshAfterCurrentObjectEdited()
        {
            RefreshAfterObjectiveEdited();
        }
    }
}
