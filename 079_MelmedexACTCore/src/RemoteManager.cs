/*
 * Implements the manager for a context that runs in a separate process, where extension data comes
 * from the host through RemoteApplicationContext.Services. SynchronizeExtensionManager rebuilds
 * the extension manager from a buffer the host returns for this context name, and both reload
 * paths depend on it: they save extension state, unload, ask the host to reload, resynchronize,
 * load again, restore the saved state and fire the reload event. LoadFromString and LoadFromBuffer
 * apply saved per-extension information strings to matching loaded extensions. The load, install,
 * build and preference services are null here, while reload and debug services are this same
 * object.
 */
namespace Melmedex.ACT.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    using Melmedex.ACT.Core.Messages;
    using Melmedex.ACT.Interop;
    using Melmedex.Core.Locale;

    using Log = Melmedex.ACT.Core.Messages.Log;

    public class RemoteManager : Manager, IAAPManager, IReloadExtensions, IIsInDebug
    {
        /// <summary>
        /// ExtensionManager stays unset until SynchronizeExtensionManager runs;
        /// RemoteApplicationContext.Initialize calls it once connected.
        /// </summary>
        public RemoteManager(RemoteApplicationContext context)
        {
            _context = context;
        }

        public void SynchronizeExtensionManager()
        {
            // A fresh manager is created before any check, so a disconnected context ends up with
            // an empty manager rather than keeping a stale one.
            ExtensionManager = new ExtensionManager();

            if (_context.Services == null)
            {
                return;
            }

            var bufferFromNative = _context.Services.GetExtensionManagerBufferQuery(_context.Name);
            // A missing buffer is fatal and throws, whereas a buffer that fails to parse is only
            // logged and leaves the manager as InitializationFromBuffer left it.
            if (bufferFromNative == null)
            {
                throw new Exception("Cant' initialize ACT for context " + _context.Name + ".");
            }

            try
            {
                ExtensionManager.InitializationFromBuffer(this, bufferFromNative.Count(), bufferFromNative);
            }
            catch (Exception e)
            {
                string message = Message.Format("Can't synchronize ExtensionManager with native application.");
                Log.WriteError(message, e, LogMessageVisibility.Always);
            }
        }

        public override ExtensionManager ExtensionManager { get; protected set; }

        public override ILoadUnloadExtensions GetLoadServices()
        {
            return null;
        }

        public override IInstallUninstallExtensions GetInstallServices()
        {
            return null;
        }

        public override IBuildBinaryExtensions GetBuildServices()
        {
            return null;
        }

        public override IReloadExtensions GetReloadServices()
        {
            return this;
        }

        public override IIsInDebug GetDebugServices()
        {
            return this;
        }

        public string GetExtensionsFolders()
        {
            throw new NotImplementedException();
        }

        public IExtensionInternal CreateExtension(string context, IExtensionDefinition pDef) 
        {
            // Returns null when GetExtensionReader finds no reader for the definition; otherwise
            // the context builds the extension from that reader.
            var extensionReader = GetExtensionReader(pDef);

            if (extensionReader is null)
            {
                return null;
            }

            return _context.CreateExtension(extensionReader);
        }

        private readonly RemoteApplicationContext _context;

        #region IAPPManager

        public bool SendProgressInfo(string message, int pct)
        {
            throw new NotImplementedException();
        }

        public bool SendProgressInfoW(string message, int pct)
        {
            throw new NotImplementedException();
        }

        public bool SendProgressInfoE(string message, int pct)
        {
            throw new NotImplementedException();
        }

        public IGZipHelper GZipHelper()
        {
            throw new NotImplementedException();
        }

        public string SaveToString()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The string is Base64 text of the binary stream that LoadFromBuffer reads; invalid Base64
        /// makes FromBase64String throw FormatException before any extension is touched.
        /// </summary>
        public void LoadFromString(string buffer)
        {
            var decodedBuffer = System.Convert.FromBase64String(buffer);
            this.LoadFromBuffer(_context.Name, decodedBuffer.Length, decodedBuffer);
        }

        /// <summary>
        /// The stream holds an int count followed by that many pairs of strings: an identifier name
        /// and the information to hand to the matching extension. For count 2 that is int, name,
        /// info, name, info.
        /// </summary>
        public void LoadFromBuffer(string contextName, int size, byte[] buffer)
        {
            var memoryStream = new System.IO.MemoryStream(buffer);
            // Passing this manager as the streaming context's additional state lets objects being
            // deserialized reach the manager.
            var context = new StreamingContext(StreamingContextStates.All, this);
            var formatter = new BinaryFormatter(null, context)
            {
                AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple
            };
            formatter.Binder = new ActSerializationBinder();
            try
            {
                var count = (int)formatter.Deserialize(memoryStream);
                for(var i = 0; i < count; i++)
                {
                    var actName = (string)formatter.Deserialize(memoryStream);
                    var informationString = (string)formatter.Deserialize(memoryStream);

                    var id = new DefinitionIdentifier();
                    id.InitializeFromName(actName);
                    // The first loaded extension whose identifier is equal to or newer than the
                    // stored one receives the data, so state saved from version 1.0 can be applied
                    // to a loaded 1.2; entries with no match are skipped.
                    var extension = _context.Extensions.FirstOrDefault(ext => ext.Identifier.IsEqualOrNewer(id, false));
                    if (extension != null)
                    {
                        extension.LoadFromString(informationString);
                    }
                }
            }
            catch (SerializationException)
            {
            }
            
            memoryStream.Close();
        }

        /// <summary>
        /// Returns "" when not connected. Otherwise it looks for act.dat in the folder the host
        /// reports, and if that file is missing falls back to the parent of that folder, so for a
        /// reported folder "/a/b" the fallback is "/a/dpall/global/ACT/act.dat". The fallback path
        /// is returned without checking that it exists.
        /// </summary>
        public string GetACTFileName()
        {
            if (_context.Services == null)
            {
                return "";
            }

            string root_folder = _context.Services.GetACTFolderQuery();
            string extensionXmlFileCombination = Path.Combine(root_folder, "act.dat");
            FileInfo fi_extensionXmlFileCombinationHasItem = new FileInfo(extensionXmlFileCombination);
            if (!fi_extensionXmlFileCombinationHasItem.Exists)
            {
                root_folder = fi_extensionXmlFileCombinationHasItem.Directory.Parent.FullName;
                extensionXmlFileCombination = Path.Combine(root_folder, "dpall", "global", "ACT", "act.dat");
            }
            return extensionXmlFileCombination;
        }

        public string GetWBVersion()
        {
            throw new NotImplementedException();
        }


        public string GetTempFileName()
        {
            throw new NotImplementedException();
        }

        public void DatabaseSaved(string filename)
        {
            throw new NotImplementedException();
        }

        public bool CheckLicFeature(int licId) // LicId
        {
            throw new NotImplementedException();
        }

        public bool CheckDefinition(Melmedex.ACT.Interop.IExtensionDefinition pDef)
        {
            throw new NotImplementedException();
        }

        public void CheckExtensionName(string name)
        {
            throw new NotImplementedException();
        }

        public bool InstallBinaryExtension(string installDirectory, string filename)
        {
            throw new NotImplementedException();
        }

        public int GetSimDataTypeCount()
        {
            throw new NotImplementedException();
        }

        public string GetSimDataType(int index)
        {
            throw new NotImplementedException();
        }

        public int SaveAndGetSize(string context)
        {
            throw new NotImplementedException();
        }

        public void GetSavedArray(nint buffer)
        {
            throw new NotImplementedException();
        }

        public void CheckXMLSyntax(string filename)
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Reloads all extensions
        /// </summary>
        public void ReloadExtensions()
        {
            // State of the whole context is captured before anything is unloaded, because
            // unloading discards it; it is restored only after the reloaded extensions are loaded
            // again.
            byte[] savedArray = _context.SaveToArray();

            IEnumerable<IExtensionDefinition> extensions = ExtensionHelper.ExtensionDefinitions(_context.ExtensionManager)
                .Where(extension => extension.Loaded);

            foreach (IExtensionDefinition ext in extensions)
            {
                _context.UnloadExtension(ext.Identifier);
            }

            // The host reloads its definitions, and the following synchronization replaces
            // ExtensionManager so the next query sees the new definitions.
            _context.Services.ReloadExtensionsCommand();

            _context.Manager.SynchronizeExtensionManager();

            // Loaded is read from the freshly synchronized definitions, so only extensions the
            // host reports as loaded after the reload are loaded here.
            extensions = ExtensionHelper.ExtensionDefinitions(_context.ExtensionManager)
                .Where(extension => extension.Loaded);
            foreach (IExtensionDefinition ext in extensions)
            {
                _context.LoadExtension(ext);
            }
            _context.LoadFromArray(savedArray);
            _context.FireExtensionsReloaded();
        }

        /// <summary>
        /// Reloads a single extension 
        /// </summary>
        public void ReloadExtension(IExtensionDefinition extensionDefinition, bool readXml)
        {
            byte[] savedArray = null;

            if (extensionDefinition.Loaded)
            {
                // The saved buffer comes from the live extension with the same unique id; if none
                // is found the extension is still unloaded but nothing is restored later.
                Extension extensionToSave = _context.Extensions.FirstOrDefault(e => e.UniqueId == extensionDefinition.Identifier.UniqueId);
                if (extensionToSave != null)
                {
                    savedArray = extensionToSave.SaveToBuffer();
                }
                _context.UnloadExtension(extensionDefinition.Identifier);
            }

            IDefinitionIdentifier id = extensionDefinition.Identifier;
            // The host identifies the extension by unique id, version string and formatted name;
            // readXml is passed through unchanged.
            _context.Services.ReloadOneExtensionCommand(id.UniqueId, ExtensionHelper.AsString(id.Version), ExtensionHelper.FormatName(id), readXml);

            _context.Manager.SynchronizeExtensionManager();

            // This checks the same definition object that was passed in, and LoadExtension is
            // given that object rather than one taken from the resynchronized manager.
            if (extensionDefinition.Loaded)
            {
                _context.LoadExtension(extensionDefinition);
                var extension = _context.Extensions.FirstOrDefault(e => e.UniqueId == extensionDefinition.Identifier.UniqueId);
                if (extension != null && savedArray != null)
                {
                    // Saved state is restored only when the extension was saved before unloading
                    // and is found again after loading.
                    extension.LoadFromBuffer(savedArray);
                }
            }

            // Fire OnReload event
            _context.FireExtensionsReloaded();
        }

        #region IIsInDebug
        /// <summary>
        /// Used to determine whether to throw exceptions or not
        /// </summary>
        /// <returns>value of the IsInDebugMode Auto var</returns>
        public bool IsInDebug()
        {
            // DebugMode is false when no host is connected, and otherwise queries the host on
            // every call.
            return this._context.DebugMode;
        }
        #endregion

        public override IExtensionsPreferences GetPreferenceService()
        {
            return null;
        }
    }
}
