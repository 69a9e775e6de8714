// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>A migration handler of an add-in that rewrites the saved objects of one container type.</summary>
    public abstract partial class AddinMigrationHandlerBase : MigrationHandler
    {
        protected AddinMigrationHandlerBase(string name, PersistenceScope scope, string containerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(name)
        {
            Scope = scope;
            ContainerType = containerType;
            TargetFrameworkVersion = targetFrameworkVersion;
            TargetPersistableModelVersion = targetPersistableModelVersion;
        }

        public PersistenceScope Scope { get; private set; }
        public string ContainerType { get; private set; }

        public abstract void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName);

        /// <summary>Sets one flag of a property's spec in a "key = value; ..." type-spec, e.g. Processors.IsParameterizable.</summary>
        protected static Dictionary<string, string> ChangePropertySpecValue(Dictionary<string, string> typeSpec, string property, string specKey, string value)
        {
            typeSpec[property + "." + specKey] = value;
            return typeSpec;
        }

        protected static string FixedConvertDictionaryToString(Dictionary<string, string> typeSpec)
        {
            return string.Join("; ", typeSpec.Select(p => p.Key + " = " + p.Value));
        }
    }
}
