/*
 * Marks the Processors setting of stored MapdlSetup objects as no longer parameterizable, then
 * removes any Processors parameters that were already created. The work happens in two phases.
 * During the XML rewrite, VisitObject reads the object's type-spec string, turns it into a
 * dictionary, sets IsParameterizable to False for the Processors spec and writes the string back.
 * After migration, Migrate (from IPostMigrationStep) looks up the MELMEDEXSetup containers in the
 * project and deletes their Processors parameters. The scope and container type are fixed here;
 * the caller supplies only the two target versions.
 */
using System;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Migration;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;

using Melmedex.Utilities;

namespace Melmedex.MELMEDEX.Core.Migration
{
    public class ProcessorsNonParamMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {
        /// <summary>
        /// Wrapped by Owned.By&lt;Addin&gt; in the constructor to form this handler's identity.
        /// </summary>
        private const string MigrationHandlerName = "MakeProcessorsNonParameterizable";

        public ProcessorsNonParamMigrationHandler(
                            Version targetFrameworkVersion,
                            Version targetPersistableModelVersion)
            : base(Owned.By<Addin>(MigrationHandlerName),
                    PersistenceScope.DataSources,
                    "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup",
                    targetFrameworkVersion,
                    targetPersistableModelVersion)
        {
        }

        public override void VisitObject(
                            IStorageObjectWriter writerObject,
                            XmlStorageVisitorContext context,
                            string currentContainerType,
                            string currentContainerName)
        {
            // situation -
            // <property name="Processors">
            //    <type-spec>Melmedex.Core.DataSpecs.IntegerUserStringSpec ; Name = Processors; DefaultValue = 2; ValueChecker = &gt; 0; UpperBoundChecker=&lt; 33; IsParameterizable = True</type-spec>
            //    <value type="Melmedex.Core.DataSpecs.IntegerUserStringSpec" as="Core/IntegerUserStringSpec-0">
            //        <property name="Value">2</property>
            //    </value>
            //  </property>

            // change 
            // <property name="Processors">
            //    <type-spec>Melmedex.Core.DataSpecs.IntegerUserStringSpec ; Name = Processors; DefaultValue = 2; ValueChecker = &gt; 0; UpperBoundChecker=&lt; 33; IsParameterizable = False</type-spec>
            //    <value type="Melmedex.Core.DataSpecs.IntegerUserStringSpec" as="Core/IntegerUserStringSpec-0">
            //        <property name="Value">2</property>
            //    </value>
            //  </property>

            if (writerObject.SubName != "MapdlSetup")
            {
                // Every object other than MapdlSetup in the container passes through unchanged.
                return;
            }

            var typeSpecResult = writerObject.TryReadString("type-spec");

            if (!typeSpecResult.Success)
            {
                // A MapdlSetup object whose type-spec cannot be read stops the migration instead
                // of being left parameterizable.
                throw new InvalidOperationException("Could not read the type-spec information");
            }

            string typeSpecString = typeSpecResult.ResultObject;
            // Editing the spec as key/value pairs, rather than as raw text, lets a single entry
            // change while the other entries keep their values.
            var typeSpecAsDictionary = ScriptSyntaxHelper.ConvertStringToDictionary(typeSpecString);

            typeSpecAsDictionary = ChangePropertySpecValue(typeSpecAsDictionary,
                                                        "Processors",
                                                        "IsParameterizable",
                                                        "False");

            // The type-spec is overwritten on the same object; the stored Value element (2 in the
            // example above) is not read or written.
            writerObject.WriteString("type-spec", FixedConvertDictionaryToString(typeSpecAsDictionary));
        }

        /// <summary>
        /// Runs after the XML rewrite. A spec that is no longer parameterizable must not keep
        /// existing parameters, so the Processors parameters are removed from every MELMEDEXSetup
        /// container.
        /// </summary>
        public void Migrate(PersistenceContext context, PersistenceScope scope, Melmedex.Core.Addins.PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // Uses the same container type string that the constructor passes to the base class.
            var setups = context.CommandContext.Project.GetContainersByType("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup");

            foreach (var setup in setups)
            {
                // Runs once for each setup container found; if none are found, nothing is deleted.
                Addin.DeleteParameters(context.CommandContext, setup, "Processors");
            }
        }
    }
}
