/*
 * Provides a setup data object whose type spec can be built at runtime. It exposes connect,
 * retrieve and release operations for transferring data out of the setup. Before the object is
 * constructed, CreateTypeSpec reuses a registered spec or builds one with a TransferType member
 * and three command methods. The per-object transferDataMap is saved as primitives and restored
 * into the same dictionary. On load, the RetrieveData method is re-pointed at the current command
 * type. The ITransferData methods each wrap a helper around this object's data reference. A key
 * from AcquireDataConnection is later passed to RetrieveData and ReleaseDataConnection.
 */
using System;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Simulation.Core.Commands;

namespace Melmedex.Simulation.Core.DataModel {
    class DynamicSetupData : DynamicDataObject, IResettable, ITransferData {
        /// <summary>
        /// Keyed by string; this is the only per-object state the class persists itself, under the
        /// "transferDataMap" key.
        /// </summary>
        public Dictionary<string, TransferData> transferDataMap;

        public DynamicSetupData(DataEntitySpec spec, string name, DataObjectContainer cont)
            : base(spec, name, cont) {
            transferDataMap = new Dictionary<string, TransferData>();
        }

        /// <summary>
        /// Builds or reuses the type spec for typeName before the base constructor runs, so the
        /// object always has a spec.
        /// </summary>
        public DynamicSetupData(string typeName, string name, DataObjectContainer cont)
            : this(CreateTypeSpec(typeName, cont), name, cont) {
            transferDataMap = new Dictionary<string, TransferData>();
        }

        void IResettable.Reset() {
        }
        #region Active Data Record

        protected static DataEntitySpec CreateTypeSpec(string typeName,
                                                DataObjectContainer cont) {
            DataEntitySpec spec = null;
            try {
                // A cast failure is not caught; only a missing spec is tolerated, leaving spec
                // null so a new one is built below.
                spec = (DataEntitySpec)cont.GetTypeSpec(typeName);
            } catch (TypeSpecRepository.TypeSpecNotFoundException) {
                // That's expected if the TypeSpec doesn't exist
            }

            if (spec == null) {
                // We are dynamically creating the type spec
                // So we must create the TypeSpec with the proper name
                spec = new DataEntitySpec(typeName);
                // The alias lets the generated spec also answer to the name SimulationSetupData.
                spec.DeprecatedAlias = "SimulationSetupData";

                // Add member "TransferType" (string) to the setup object.
                spec.AddMember("TransferType", new StringSpec());
                ((DataSpec)spec).Usage = SpecUsage.Query;

                // Each method name is bound to a command type, so invoking the name on the entity
                // runs that command.
                spec.AddMethod("AcquireDataConnection",
                               typeof(AcquireSetupDataConnection));

                spec.AddMethod("RetrieveData",
                    typeof(RetrieveSimulationDataCommand));

                spec.AddMethod("ReleaseDataConnection",
                    typeof(ReleaseSimulationDataConnectionCommand));
            }

            return spec;
        }

        #endregion

        #region Persistence

        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context) {
            // The map is added before calling base, under a fixed key that
            // ProcessAugmentedPersistedData reads back.
            dataPairs.Add("transferDataMap", DataTransferHelper.ConvertTransferDataMapToPrimitives(context, transferDataMap));
            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context) {
            // Indexes the key directly, so persisted data lacking "transferDataMap" throws instead
            // of leaving the map empty.
            Dictionary<string, object> transferDataMapPrimitive = (Dictionary<string, object>)dataPairs["transferDataMap"];
            // Entries are written into the existing transferDataMap instance rather than replacing
            // it.
            DataTransferHelper.ConvertToTransferDataMapFromPrimitives(context, transferDataMapPrimitive, transferDataMap);

            // Let's make sure that the retrieve command is the new version and not the one from when 
            // the project was saved.
            CommandReference cmdRef = new CommandReference(typeof(RetrieveSimulationDataCommand));   
            
            // typespec could be a DataEntitySpec.
            var spec = TypeSpec as DataEntitySpec;
            if (spec != null) {
                // Overwrites whatever command reference was persisted for RetrieveData; if the
                // spec is not a DataEntitySpec, the saved binding is left as it is.
                spec.Methods["RetrieveData"] = cmdRef;
            }

            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
        #endregion

        #region ITransferData Members

        /// <summary>
        /// Implements ITransferData::AcquireDataConnection 
        /// </summary>
        public Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args) {
            // Any other args type, including null, is rejected with ArgumentException naming the
            // "args" parameter.
            if(!(args is SimGeneratedMeshTransferDataArgs)) {
                throw new ArgumentException("The given DataTransferArgs must be of type SimGeneratedMeshTransferDataArgs", "args");
            }

            SimGeneratedMeshTransferDataArgs transferDataArgs = (args as SimGeneratedMeshTransferDataArgs);
            DataReference srcRef = GetDataReference();
            AcquireDataConnectionHelper acquireConnection = new AcquireDataConnectionHelper(srcRef, transferDataArgs.DataType);
            // The returned Guid identifies this connection and must be passed to RetrieveData and
            // ReleaseDataConnection.
            Guid key = acquireConnection.Execute(context);

            return key;
        }

        /// <summary>
        /// Implements ITransferData::RetrieveData
        /// </summary>
        /// <returns>
        /// Null if failed to retrieve the transfer data,
        /// DataReference to the retrieved transfer data otherwise </returns>
        public DataReference RetrieveData(IFullContext context, Guid connectionKey) {
            DataReference setupDataRef = GetDataReference();
            RetrieveDataHelper retrieveData = new RetrieveDataHelper(setupDataRef, connectionKey);
            // Returns null when retrieval fails, otherwise a reference to the retrieved transfer
            // data.
            DataReference tdDataRef = retrieveData.Execute(context);

            return tdDataRef;
        }

        /// <summary>
        /// Implements ITransferData::ReleaseDataConnection
        /// </summary>
        public void ReleaseDataConnection(IFullContext context, Guid connectionKey) {
            DataReference setupDataRef = GetDataReference();
            ReleaseDataConnectionHelper releaseDataConnection = new ReleaseDataConnectionHelper(setupDataRef, connectionKey);
            // Pairs with AcquireDataConnection; it uses the same data reference and the connection
            // key it issued.
            releaseDataConnection.Execute(context);
        }
        #endregion
    }
}
