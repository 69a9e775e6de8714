using Melmedex.Core.Addins;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
namespace Melmedex.MultiphysicsCoupling.Core
{
    /// <summary>
    /// To fix existing project backward compatibility issues by migrating to current operations.
    /// </summary>
    internal class MigrationHelper
    {
        #region fields
        /// <summary>
        /// Handlers are registered with this context's migration manager.
        /// </summary>
        private readonly AddinLoadContext addinLoadContext;
        /// <summary>
        /// Handlers are given this scope, the one that stores versioning on project save.
        /// </summary>
        private readonly PersistenceScope persistentScope;
        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationHelper "/> class.
        /// </summary>
        /// <param name="addinLoadContext">The addin load context to use.</param>
        /// <param name="persistentScope">The persistence scope where versioning information is stored on project save</param>
        public MigrationHelper(AddinLoadContext addinLoadContext, PersistenceScope persistentScope)
        {
            this.addinLoadContext = addinLoadContext;
            this.persistentScope = persistentScope;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationHelper "/> class.
        /// </summary>
        /// <param name="addinLoadContext">The addin load context to use.</param>
        /// <param name="persistentScope">The persistence scope where versioning information is stored on project save</param>
        /// <param name="targetFrameworkVersion">Previous framework version</param>
        /// <param name="targetPersistableModelVersion">Previous persistence version</param>
        public MigrationHelper(AddinLoadContext addinLoadContext, PersistenceScope persistentScope, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : this(addinLoadContext, persistentScope)
        {
            // These versions are copied onto each handler created afterwards. Setting them later
            // affects only handlers created after that point.
            this.targetFrameworkVersion = targetFrameworkVersion;
            this.targetPersistableModelVersion = targetPersistableModelVersion;
        }
        #endregion

        #region Properties

        /// <summary>
        /// They may stay null when the two-argument constructor is used and the setters are never
        /// called; handlers then receive null.
        /// </summary>
        private Version targetFrameworkVersion;
        private Version targetPersistableModelVersion;

        /// <summary>
        /// Previous target version
        /// </summary>
        public Version TargetFrameworkVersion
        {
            // Write-only, so the current value can be changed by callers but not read.
            set
            {
                targetFrameworkVersion = value;
            }
        }

        /// <summary>
        /// Previous persistence version
        /// </summary>
        public Version TargetPersistableModelVersion
        {
            set
            {
                targetPersistableModelVersion = value;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Creates the handler for the deleted entity to handle migration tasks
        /// </summary>
        /// <param name="name">The entity name</param>
        /// <param name="description">The entity description</param>
        /// <param name="targetContainerTypes">Where the entity is used</param>
        /// <param name="entityType">The entity type to remove</param>
        public void CreateEntityDeletionHandler(string name, string description, IEnumerable<string> targetContainerTypes,
         string entityType)
        {
            // Each handler is owned by the Addin under the given name and is registered as soon as
            // it is built.
            MigrationHandlerForEntityDeletion migrationHandler = new MigrationHandlerForEntityDeletion(Owned.By<Addin>(name), description, persistentScope, targetContainerTypes, entityType);
            migrationHandler.TargetFrameworkVersion = targetFrameworkVersion;
            migrationHandler.TargetPersistableModelVersion = targetPersistableModelVersion;
            addinLoadContext.MigrationManager.RegisterMigrationHandler(migrationHandler);
        }

        /// <summary>
        ///  Creates the handler for the entity type name rename to handle migration tasks
        ///  Rename existing entities of type oldName to type newName.
        /// </summary>
        /// <param name="name">The entity name</param>
        /// <param name="targetContainerTypes">Where the entity is used</param>
        /// <param name="oldEntityType">The old entity type to rename</param>
        /// <param name="newEntityType">The new entity type</param>
        public void CreateEntityTypeRenameHandler(string name, IEnumerable<string> targetContainerTypes,
         string oldEntityType, string newEntityType)
        {
            // Renames the type of existing entities from oldEntityType to newEntityType in the
            // listed container types.
            MigrationHandlerForEntityTypeRename migrationHandler = new MigrationHandlerForEntityTypeRename(Owned.By<Addin>(name), persistentScope, targetContainerTypes, oldEntityType, newEntityType);
            migrationHandler.TargetFrameworkVersion = targetFrameworkVersion;
            migrationHandler.TargetPersistableModelVersion = targetPersistableModelVersion;
            addinLoadContext.MigrationManager.RegisterMigrationHandler(migrationHandler);
        }

        /// <summary>
        /// Creates a handler for changing the data type of a specific property of type 'Entity'
        ///
        /// This steps uses the infor of projects migrating from and sets a new operation the AddinLoadContext
        ///
        /// </summary>
        /// <param name="name">The entity name</param>
        /// <param name="description">The entity description</param>
        /// <param name="targetContainerTypes">Where the entity is used</param>
        /// <param name="entityType">The entity type to migrate</param>
        public EntityPropertyMigrationHandler CreateEntityPropertyMigrationHandler(string name, string description, IEnumerable<string> targetContainerTypes,
            string entityType)
        {
            // Returned after registration so the caller can configure it further; settings made
            // later apply to the already registered instance.
            EntityPropertyMigrationHandler migrationHandler = new EntityPropertyMigrationHandler(Owned.By<Addin>(name), description, persistentScope, targetContainerTypes, entityType);
            migrationHandler.TargetFrameworkVersion = targetFrameworkVersion;
            migrationHandler.TargetPersistableModelVersion = targetPersistableModelVersion;
            addinLoadContext.MigrationManager.RegisterMigrationHandler(migrationHandler);
            return migrationHandler;
        }
        #endregion
    }
}
