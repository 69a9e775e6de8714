/*
 * Tracks one running AQWA editor per model: the manager bundles the model hash, the remote
 * connection, the helper wrapper and the callback helper, and keeps a lock-guarded counter that
 * blocks cell state events. BlockCellStateEventsHelper finds a model's manager by its ModelHash in
 * CoreAddin._addinConMgrDic. It raises the counter when it is constructed and lowers it on
 * Dispose, so nested blocks stack and events resume only when the last one is released.
 */
using System;
using Melviren.IPC.Remoting.Server;
using Melviren.AQWA.RemoteItf;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Addins;
using Melmedex.AQWA.Core;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.AQWA
{
    public partial class CoreAddin : PersistableAddinBase
    {
        /// <summary>
        /// Holds the connection and helpers of one running AQWA editor
        /// </summary>
        public class AddinConnectionManager
        {
            public bool IsAboutToDie;
            public string _modelHash;
            public IAQWAHelperWrapper _melvirenHelper;
            public IAQWACallbackHelper _melvirenCBHelper;
            public IServerToClientConnection _AQWAConnection;
            /// <summary>
            /// The count of active blocks is read and changed only under this lock, so concurrent
            /// raising and lowering cannot lose updates.
            /// </summary>
            private object blockStateEventsReferenceCountLock;
            private int blockStateEventsReferenceCount;

            /// <summary>
            /// True while a call to the editor is in progress
            /// </summary>
            public bool CallOccurring
            {
                // Delegates to the helper wrapper, so _melvirenHelper must be set before this is
                // read.
                get { return _melvirenHelper.CallOccurring; }
            }

            /// <summary>
            /// Reference counted flag to block cell state events
            /// </summary>
            public bool BlockStateEvents
            {
                get
                {
                    lock (blockStateEventsReferenceCountLock)
                    {
                        return blockStateEventsReferenceCount > 0;
                    }
                }
                // Setting true adds one block and setting false removes one, never going below
                // zero. For example, two helpers give 2, and disposing one leaves 1 so events stay
                // blocked; a false at 0 is ignored.
                set
                {
                    lock (blockStateEventsReferenceCountLock)
                    {
                        if (value)
                        {
                            blockStateEventsReferenceCount++;
                        }
                        else if (blockStateEventsReferenceCount > 0)
                        {
                            blockStateEventsReferenceCount--;
                        }
                    }
                }
            }

            public AddinConnectionManager(string modelHash, IServerToClientConnection wbConnection, IAQWAHelperWrapper melvirenHelper, IAQWACallbackHelper melvirenCBHelper)
            {
                _modelHash = modelHash;
                _melvirenHelper = melvirenHelper;
                _melvirenCBHelper = melvirenCBHelper;
                _AQWAConnection = wbConnection;
                IsAboutToDie = false;
                // The lock object is created here, before BlockStateEvents can be used.
                blockStateEventsReferenceCountLock = new object();
                blockStateEventsReferenceCount = 0;
            }

            /// <summary>
            /// Blocks the cell state events of a model for the lifetime of the object
            /// </summary>
            public class BlockCellStateEventsHelper : IDisposable
            {
                private IFullContext _context;
                private DataReference _modelRef;
                private bool _disposed = true;
                private AddinConnectionManager _blockedManager;

                public BlockCellStateEventsHelper(IFullContext context, DataContainerReference modelContainer)
                {
                    _disposed = false;
                    _context = context;
                    _modelRef = ContainerHelper.GetModelObjectDataReference((IProtectedContext)context, modelContainer);

                    string modelHash = DataModelHelper.GetProperty<string>(_context, _modelRef, "ModelHash");
                    // When no manager is registered under the hash, nothing is blocked and
                    // _blockedManager stays null, which makes Dispose do nothing.
                    if (CoreAddin._addinConMgrDic.ContainsKey(modelHash))
                    {
                        _blockedManager = CoreAddin._addinConMgrDic[modelHash];
                        _blockedManager.BlockStateEvents = true;
                    }
                }

                /// <summary>
                /// The finalizer passes false, so it only marks the helper disposed; the block is
                /// released only by an explicit Dispose, such as the end of a using block.
                /// </summary>
                ~BlockCellStateEventsHelper()
                {
                    Dispose(false);
                }

                public void Dispose()
                {
                    Dispose(true);
                    GC.SuppressFinalize(this);
                }

                private void Dispose(bool disposing)
                {
                    if (!_disposed)
                    {
                        if (disposing)
                        {
                            if (_blockedManager != null)
                            {
                                _blockedManager.BlockStateEvents = false;
                                // Clearing the reference, together with _disposed, makes repeated
                                // Dispose calls release the block only once.
                                _blockedManager = null;
                            }
                        }
                    }
                    _disposed = true;
                }
            }
        }
    }
}
