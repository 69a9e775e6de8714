using System;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Utilities;
using System.Reflection;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// Store Migration meta stuff for a given migrater
    /// </summary>
    internal class MigrationMetaData
    {
        /// <summary>
        /// Version the migrater migrates data to
        /// </summary>
        public readonly System.Version ToVersion;
        /// <summary>
        /// Type of the migrater
        /// </summary>
        public readonly Type MigraterType;
        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationMetaData"/> class.
        /// </summary>
        /// <param name="migraterType">The migrater type.</param>
        /// <param name="migraterAttr">The migrater attribute.</param>
        /// <remarks><b>Only the Migration Loader should generate this meta data.</b></remarks>
        internal MigrationMetaData(Type migraterType, ImportMigraterAttribute migraterAttr)
            : this(migraterType, migraterAttr.Format, migraterAttr.ToVersion, migraterAttr.IsTestObject) { }
        /// <summary>
        /// An empty or null Format marks a general migrater; otherwise the migrater only runs for
        /// that format.
        /// </summary>
        public readonly string Format = string.Empty;
        public readonly bool IsTestObject;
        /// <summary>
        /// internal constructor
        /// </summary>
        /// <param name="migraterType">Migrater type</param>
        /// <param name="format">Format</param>
        /// <param name="toVersion">Version to migrate to</param>
        /// <param name="isTestObject">Whether the migrater is a test object</param>
        internal MigrationMetaData(Type migraterType, string format, string toVersion, bool isTestObject)
        {
            MigraterType = migraterType;
            Format = format;
            // ToVersion is parsed once here and is what sorting and version filtering compare.
            ToVersion = VersionUtils.StringToVersion(toVersion);
            IsTestObject = isTestObject;
        }

        /// <summary>
        /// Creates the migrater
        /// </summary>
        /// <returns>the migrater instance.</returns>
        internal IMigrate CreateInstance()
        {
            try
            {
                return MigraterType.InvokeMember(null, BindingFlags.DeclaredOnly |
                    BindingFlags.Public | BindingFlags.Instance |
                    BindingFlags.CreateInstance, null, null, null) as IMigrate;
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Failed to create migrater {0}: {1}", MigraterType, ex);
                return null;
            }
        }
    }
}
