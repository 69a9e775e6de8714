using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;

using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Utilities.Collections;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.Core.Persistence;
using Melviren.FEModeler.RemoteItf;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Locale;

namespace Melmedex.FEModeler.Core.DataModel
{
    /// <summary>
    /// ParameterHandlerObject Documentation
    /// </summary>
    /// 
    [DataEntity ( "FEMParameterHandler", Usage = SpecUsage.Input, Exposure = ExposureLevel.UserInterface )]
    public class ParameterHandlerObject : DataObject, IFEMDataObject
    {
        /// <summary>
        /// Persisted record that links each created parameter to the dynamic object that carries
        /// its "Value" property.
        /// </summary>
        [TypeSpec]
        public class ParameterDefinition
        {
            [Spec]
            public DataReference Parameter;

            [Spec]
            public DataReference Entity;

            /// <summary>
            /// The last value copied in by SynchronizeParameterValues, used to detect changes. It
            /// starts at the reference value given to AddParameter.
            /// </summary>
            [Spec]
            public double CurrentStoredValue;

            public ParameterDefinition()
            {
                this.Parameter = null;
                this.Entity = null;
                this.CurrentStoredValue = 0.0;
            }

            public ParameterDefinition ( DataReference parameter, DataReference entity, double currentStoredValue )
            {
                this.Parameter = parameter;
                this.Entity = entity;
                this.CurrentStoredValue = currentStoredValue;
            }
        }

        private ParameterAdapterTypeSpec ParameterTypeSpec;


        [Spec ] 
        public Dictionary<string, ParameterDefinition> Parameters;


        /// <summary>
        /// ParameterHandlerObject Documentation
        /// </summary>
        /// <remarks>
        /// DataEntity constructors shall not be called directly.  All DataEntities
        /// offer at least a constructor that takes, in order, the name of the DataObject and the DataObject
        /// container in which this object shall be created.
        /// </remarks>
        public ParameterHandlerObject(string name,
                                     DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            #region Initialize ParameterTypeSpec
            // All parameters created by this handler share a single spec built on the
            // dimensionless quantity, so their values carry no unit.
            ParameterTypeSpec = new ParameterAdapterTypeSpec (typeof(Quantity), owningContainer );
            ParameterTypeSpec.SetValueSpecProperty ( "QuantityName", "Dimensionless" );

            ParameterTypeSpec.DefineAdapterProperty ( "Access", new StringSpec () );
            ParameterTypeSpec.DefineAdapterProperty ( "ParameterName", new StringSpec () );
           
            #endregion
            Parameters = new Dictionary<string, ParameterDefinition>();
        }

        #region Callbacks

        /// <summary>
        /// User authored cleanup callback, to be invoked by framework. Do not invoke directly.
        /// </summary>
        public void Clean(IProtectedContext context)
        {
        }

        /// <summary>
        /// User authored delete callback, to be invoked by framework. Do not invoke directly.
        /// </summary>
        public void Delete(IFullContext context)
        {
            DeleteAllParameters ( context );
        }

        /// <summary>
        /// User authored post-resume command.  Not required in most cases.
        /// </summary>
        /// <param name="context">
        /// The context with which to perform post-resume actions.  Because resume
        /// operations must occur in a non-blocking manner that neither settles
        /// events nor propogates state invalidation, the context will be strictly protected.
        /// </param>
        public void PerformPostResumeStep(PersistenceContext context)
        {
        }

        /// <summary>
        /// User authored reset behavior, to be invoked by framework.
        /// Do not invoke directly.
        /// </summary>
        public void Reset(IProtectedContext context)
        {
            DeleteAllParameters ( context );
        }
        #endregion // Callbacks

        #region PerDocumentInterfaceMethods

        public void AddParameter( IFullContext context, DataContainerReference container, string parameterName, 
                                                double referenceValue  )
        {
            // if  a parameter already exists with the same name, 
            // stop adding it.
            if ( Parameters.ContainsKey ( parameterName ) )
            {
                return;
            }

            // The container object is looked up through a special key and cast directly, so a
            // lookup that returns another type throws InvalidCastException.
            DataObjectContainer parameterParentDataObject = (DataObjectContainer) context.Project.GetContainerObject ( container, Internal.szMagicKey );
            DataObject parameterDO = new DynamicDataObject ( ParameterTypeSpec, parameterName, parameterParentDataObject );

            // Set the Access property to 'InputParameter'
            DataModelHelper.SetProperty<string> (context, parameterDO.GetDataReference(), "Access", "InputParameter" );

            // Set the ParameterName property to 'parameterName'
            DataModelHelper.SetProperty<string>(context, parameterDO.GetDataReference(), "ParameterName", parameterName);

            // Set the Value
            Quantity refValue = new Quantity ( referenceValue, string.Empty );
            DataModelHelper.SetProperty<Quantity> ( context, parameterDO.GetDataReference (), "Value", refValue );

            // Create the Parameter through the Value property
            DataReference createdParameterRef = CreateParameterCommand.InvokeAndWait (context, parameterDO.GetDataReference(),
               "Value",
                     null, false, referenceValue.ToString ( System.Globalization.CultureInfo.InvariantCulture ),
                parameterName );

            // Keep track of newly created parameters
            Parameters.Add ( parameterName, new ParameterDefinition(createdParameterRef, parameterDO.GetDataReference(), referenceValue ) );
        }

        public bool AreParameterValuesSynchronized(IProtectedContext context, DataContainerReference container)
        {
            // Indexing assumes that every key returned is still in Parameters, which holds because
            // the values are built from that same dictionary.
            Dictionary<string, double > paramValues = this.GetParametersValues ( context, container );
            foreach ( KeyValuePair<string, double> pair in paramValues )
            {
                // Exact floating-point comparison: any difference at all, however small, counts as
                // out of sync.
                if ( Parameters [ pair.Key ].CurrentStoredValue != pair.Value )
                    return false;
            }
            return true;
        }
        public void CreateParametersFromHandler ( IFullContext context, DataContainerReference container,
                                                  ParameterHandlerObject otherParameterHandler )
        {
            foreach ( KeyValuePair<string, ParameterDefinition> pair in otherParameterHandler.Parameters )
            {
                // Copies the names, and each copy starts at the other handler's stored value.
                this.AddParameter ( context, container, pair.Key, pair.Value.CurrentStoredValue );
            }
        }

        public void DeleteAllParameters ( IProtectedContext context )
        {
             // The keys are copied first because DeleteParameter removes entries, and removing
             // from a dictionary while enumerating it throws.
             string [] copyKeys = new string[Parameters.Keys.Count] ;
             Parameters.Keys.CopyTo ( copyKeys, 0 );
             for ( int i = 0; i < copyKeys.Length; i++)
                DeleteParameter(context, Container.ContainerReference, copyKeys[i]);
        }

        public void DeleteParameter(IProtectedContext context, DataContainerReference container, string parameterName)
        {
            // An unknown name throws instead of being ignored, so callers must only pass names
            // that are registered.
            if ( !Parameters.ContainsKey ( parameterName ) )
                throw new Exception ( "We should have a DataReference for the parameter " + parameterName );
            // Disassociate the Parameter
            DisassociateParameterCommand.InvokeAndWait ( context, Parameters [ parameterName ].Parameter, 
                                            Parameters [ parameterName ].Entity, "Value" );
            // Delete the parameter
            DeleteParameterCommand.InvokeAndWait ( context, Parameters [ parameterName ].Parameter );
            // Remove the parameterName in the hashtable for the stored Values
            Parameters.Remove(parameterName);
        }

        public Dictionary<string, double> GetParametersValues(IProtectedContext context, DataContainerReference container)
        {
            Dictionary<string, double > res = new Dictionary<string,double>();
            foreach (KeyValuePair<string, ParameterDefinition> pair in Parameters)
            {
                // Reads the current value of each parameter from the dynamic object's "Value"
                // property, so the result reflects edits made outside this handler.
                Quantity value = DataModelHelper.GetProperty<Quantity> ( context, pair.Value.Entity, "Value" );
                res.Add ( pair.Key, value.Value );
            }
            return res;
        }

        public void LinkParameter(IProtectedContext context, DataContainerReference container,
                                                             string parameterName, 
                                                             string configurationName, 
                                                            double LinkValue )
        {
        }


        public void SetLinkValue(IProtectedContext context, DataContainerReference container,
                                        string parameterName,
                                        string configurationName,
                                        double LinkValue)
        {
        }

        public void SynchronizeParameterValues(IProtectedContext context, DataContainerReference container)
        {
            Dictionary<string, double > paramValues = this.GetParametersValues(context, container );
            foreach ( KeyValuePair<string, double> pair in paramValues )
            {
                // Every tracked stored value is overwritten, after which
                // AreParameterValuesSynchronized returns true until a value changes again.
                Parameters[pair.Key].CurrentStoredValue = pair.Value;
            }
        }

        public void UnlinkParameter(IProtectedContext context, DataContainerReference container,
                                       string parameterName, string configurationName)
        {
        }
        #endregion
    }
}
