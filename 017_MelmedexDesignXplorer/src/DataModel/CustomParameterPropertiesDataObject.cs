namespace Melmedex.DesignXplorer.DataModel
{
    using Automation = Melmedex.DesignXplorer.Automation;
    using System;
    using System.Collections.Generic;

    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel;
    using Melmedex.ACT.Core.SimData;
    using Melmedex.Core.Commands;
    using Melmedex.DesignXplorer.Commands;

    /// <summary>
    /// Model data object class (DataObject Model) holding custom input properties
    /// </summary>
    /// 
    [DataEntity("CustomParameterProperties", ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Optimization", Exposure = ExposureLevel.None, IsParameterizable = false)]
    public class CustomParameterPropertiesDataObject : CustomPropertiesBaseDataObject
    {
        /// <summary>
        /// Entity type associated with the data object
        /// </summary>
        public const string EntityType = "CustomParameterProperties";

        /// <summary>
        /// Location of custom input properties
        /// </summary>
        public const string LocationTypeName = "InputParameter";

        /// <summary>
        /// Constructor for DataObject creation
        /// </summary>
        /// <param name="typeSpec">Data specification object for the data object</param>
        /// <param name="name">Name of the data object</param>
        /// <param name="container">Reference to the containing object (InputParameterDataObject)</param>
        public CustomParameterPropertiesDataObject(DataEntitySpec typeSpec, string name, DataObjectContainer container)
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
        /// <param name="criterionObj">OOC data object that holds all properties</param>
        /// <param name="methodType">Type of method</param>
        /// <param name="simEntitytId">Model id</param>
        public CustomParameterPropertiesDataObject(DataEntitySpec typeSpec, string name, 
            ModelDataObject modelObj, DataObject dataObj, DataObject criterionObj, string methodType, int simEntitytId)
            : base(typeSpec, name, modelObj, dataObj, methodType, simEntitytId)
        {
            // Same as the objective class: only this constructor initializes the host extension
            // object. criterionObj is accepted but not used here.
            InitHostExtensionObject();
        }

        /// <summary>
        /// This is called every time the file is resaved (do not manually call). Implement this
        /// method to add additional values for persistence.
        /// </summary>
        /// <param name="dataPairs">Data dictionary that will be persisted at least once for this file</param>
        /// <param name="context">Command context of the save process.</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // No extra data is persisted beyond what the base class writes.
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Override of the virtual method to initialize specialized extension object.
        /// </summary>
        public override void InitHostExtensionObject()
        {
            // The base call must come first since it assigns _simExtensionObject.
            base.InitHostExtensionObject();
            if (_simExtensionObject != null)
            {
                DXCustomDefinition customDefinition = _simExtensionObject.ApplicationEntity as DXCustomDefinition;
                if (customDefinition != null)
                {
                    // The host object wraps the owning input parameter; a
                    // non-InputParameterDataObject owner gives a null cast.
                    customDefinition.HostExtensionObject = new Automation.InputParameter(_dataObj as InputParameterDataObject);
                }
            }
        }

        /// <summary>
        /// Refreshes data after the custom input has been edited
        /// </summary>
        public void RefreshAfterParameterEdited()
        {
            SimExtensionObject thisObject = this.Definition as SimExtensionObject;
            // Skips the refresh when there is no extension object or no user entity.
            if ((thisObject == null) || (thisObject.UserEntity == null))
                return;

            // The host is notified of the change before the spec is rebuilt.
            Definition.HostObjectModified();
            RefreshSpec();
        }

        /// <summary>
        /// Location in which the custom input is used
        /// </summary>
        public override string Location
        {
            get { return LocationTypeName; }
        }

        /// <summary>
        /// Refresh after current DX object (that owns this object) has been edited. In this case map to RefreshAfterParameterEdited
        /// </summary>
        public override void RefreshAfterCurrentObjectEdited()
        {
            RefreshAfterParameterEdited();
        }
    }
}
