/*
 * Supplies the server side of the data-transfer handshake used by a Geometry cell.
 * AcquireDataConnectionHelper finds or creates a TransferData object named after the requested
 * data type in the entity's container, and returns a new key. RetrieveDataHelper uses that key to
 * find the TransferData, then uses a TransferDataFactory chosen by the TransferData's name to
 * create the payload once or update it on later calls. Each factory reads the geometry cell's file
 * path, running flag and SpaceClaim flag when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Melmedex.ProjectSchematic;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    internal abstract class TransferDataFactory
    {
        protected IFullContext _context;
        protected DataContainerReference _container;

        protected string _geometryFilePath;
        protected bool _bRunning;
        protected string _geometryFileSuffix;

        protected string _transferType;

        protected bool _isSCGeom;

        /// <summary>
        /// The geometry properties are read once here, so a factory reflects the cell's state at
        /// construction time, not at later calls.
        /// </summary>
        protected TransferDataFactory(IFullContext context, DataContainerReference container)
        {
            _context = context;
            _container = container;
            DataReference geomDataRef = Addin.GetDataReferenceFromContainer(context, container, "Geometry");
            _geometryFilePath = DataModelHelper.GetProperty<string>(context, geomDataRef, "GeometryFilePath");
            _bRunning = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsRunning");
            _isSCGeom = DataModelHelper.GetProperty<bool>(context, geomDataRef, "IsSpaceClaimGeometry");

            _geometryFileSuffix = Addin.GetFileSuffix(_geometryFilePath);
        }

        /// <summary>
        /// Transfer type could be Geometry, ANF, STEP, IceModelGeometry, BladeProfileGeometry,ThroughflowGeometry, Modeler, SATGeometry
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <param name="transferType"></param>
        /// <returns></returns>
        public static TransferDataFactory CreateInstance(IFullContext context, DataContainerReference container, string transferType)
        {
            // Matches exact strings such as "ANFGeometry" and "STEPGeometry", not the shorter
            // names given in the summary.
            switch (transferType)
            {
                case "Geometry":
                    return new GeometryDataFactory(context, container);
                case "ANFGeometry":
                    return new ANFTransferDataFactory(context, container);
                case "STEPGeometry":
                    return new STEPTransferDataFactory(context, container);
                case "IceModelGeometry":
                    return new IceModelTransferDataFactory(context, container);
                case "BladeProfileGeometry":
                    return new BladeProfileGeometryTransferDataFactory(context, container);
                case "ThroughflowGeometry":
                    return new ThroughFlowGeometryTransferDataFactory(context, container);
                case "SATGeometry":
                    return new SATTransferDataFactory(context, container);
                case "Modeler":
                    return new ModMeshTransferDataFactory(context, container);
                default:
                    // Any unlisted transfer type ends in an exception, so retrieval fails for
                    // TransferData objects with other names.
                    var errorMsg = Message.Format("Unknown data type");
                    throw new Exception(errorMsg);
            }
        }

        public abstract bool CanCreateData();
        public abstract DataReference CreateData();
        public abstract void UpdateData(DataReference data);
        public abstract void DestroyData(DataReference data);
    }

    internal class AcquireDataConnectionHelper
    {
        private DataReference Entity;
        private string DataType;

        internal AcquireDataConnectionHelper(DataReference entity, string dataType)
        {
            this.Entity = entity;
            this.DataType = dataType;
        }

        /// <summary>
        /// An existing TransferData whose Name equals DataType is reused; otherwise one is created.
        /// Either way a fresh key is added, so repeated calls yield distinct keys on the same
        /// object.
        /// </summary>
        internal Guid Execute(IFullContext context)
        {
            var tds = Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, Entity.Container, "TransferData");
            foreach (var item in tds)
            {
                if (item.Name == DataType)
                {
                    var data = context.Project.Bind<Core.DataModel.TransferData>(item);
                    return CreateAndSetKey(data);
                }
            }

            DataObjectContainer doc = null;
            // The container object is fetched under a read lock, and the new TransferData is built
            // under a write lock.
            using (context.ContainerReadLock(Entity.Container))
                doc = (DataObjectContainer)context.Project.GetContainerObject(Entity.Container, "DesignModelerMagicKey");

            Core.DataModel.TransferData newData = null;

            using (context.ContainerWriteLock(Entity.Container))
                newData = new Core.DataModel.TransferData(DataType, doc);

            Guid guent = CreateAndSetKey(newData);
            return guent;
        }

        private Guid CreateAndSetKey(Core.DataModel.TransferData data)
        {
            // Each key is a new random Guid, stored on the TransferData so that RetrieveDataHelper
            // can find it.
            var guent = Guid.NewGuid();
            data.AddKey(guent);
            return guent;
        }
    }

    internal class RetrieveDataHelper
    {
        private DataReference entity;
        private Guid key;

        internal RetrieveDataHelper(DataReference e, Guid k)
        {
            entity = e;
            key = k;
        }

        /// <summary>
        /// Primarily where the data transfer happens.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        internal DataReference Execute(IFullContext context)
        {
            // Retrieval requires a key added earlier by AcquireDataConnectionHelper; an unknown
            // key throws.
            DataReference data = FindTransferData(context);

            if (data == null)
            {
                StringBuilder sBuilder = new StringBuilder();
                sBuilder.AppendFormat("The Data Connection must be acquired before attempting to retrieve the data {0}:{1}", entity.Name, key.ToString());
                throw new System.Exception(sBuilder.ToString());
            }

            var container = DataModelHelper.GetProperty<DataReference>(context, data, "Data");
            // The factory type is chosen from the TransferData's name, which is the DataType given
            // when the connection was acquired.
            TransferDataFactory factory = TransferDataFactory.CreateInstance(context, data.Container, data.Name);

            if (container == null)
            {
                // If the factory cannot create data, null is returned without an error.
                if (factory.CanCreateData())
                {
                    container = factory.CreateData();

                    if (container == null)
                    {
                        StringBuilder sBuilder = new StringBuilder();
                        sBuilder.AppendFormat("Data could not be created {0}:{1}", entity.Name, key.ToString());
                        throw new System.Exception(sBuilder.ToString());
                    }

                    // Associated the CADFileObject with the transfer container
                    DataModelHelper.SetProperty<DataReference>(context, data, "Data", container);
                }
            }
            else
            {
                // An existing payload is refreshed in place, and the same reference is returned.
                factory.UpdateData(container);
            }
            return container;
        }

        private DataReference FindTransferData(IFullContext context)
        {
            var transferDatas = Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, entity.Container, "TransferData");

            foreach (var data in transferDatas)
            {
                var keys = DataModelHelper.GetProperty<List<System.Guid>>(context, data, "ConnectionKeys");
                // Returns the first TransferData in the container whose ConnectionKeys list
                // contains the key, or null if none does.
                if (keys.Contains(key))
                    return data;
            }

            return null;
        }
    }
}
