/*
 * Sets the SystemHelpId stored on systems in the project schematic to the help id mapped from each
 * system's SystemTypeAbbreviation. Visit acts on the Containers node itself. It reads the
 * Container sub-object identified by CreateSchematicCommand.StaticID and parses member-data for
 * each of its objects. It compares the help id and writes the string back only when the id
 * differs.
 */
using System.Collections.Generic;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using System.Collections;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
    /// <summary>
    /// Migration handler to update the system help Ids for the DesignXplorer systems
    /// </summary>
    public class SystemHelpIdMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// Maps abbreviation to help id; GDO and DOP share one id, and an abbreviation missing from
        /// the map leaves its object unchanged.
        /// </summary>
        readonly Dictionary<string, string> _mapAbbreviation2HelpId;

        /// <summary> Constructor. </summary>
        public SystemHelpIdMigrationHandler()
            : base(Utilities.Owned.By<Addin>("Update DX System Help IDs"),
        "This migration handler updates the system help Ids for the DesignXplorer systems", PersistenceScope.ProjectArchive)
        {
            // The five entries are added with Add, so a repeated key would throw here when the
            // handler is built.
            _mapAbbreviation2HelpId = new Dictionary<string, string>(5);
            _mapAbbreviation2HelpId.Add("GDO", "wb2sb_dxgdo");
            _mapAbbreviation2HelpId.Add("CMT", "wb2sb_dxpc");
            _mapAbbreviation2HelpId.Add("DOP", "wb2sb_dxgdo");
            _mapAbbreviation2HelpId.Add("RSR", "wb2sb_dxrs");
            _mapAbbreviation2HelpId.Add("SSA", "wb2sb_dxssa");
        }

        /// <inheritdoc/>
        public override bool Visit(IStorageObjectWriter writerObject, XmlStorageVisitorContext context)
        {
            if (writerObject.Name == "Containers")
            {
                var container = writerObject.TryReadSubObject("Container", CreateSchematicCommand.StaticID);
                // If the schematic Container is not found, nothing is changed.
                if (container.Success)
                {
                    foreach (IStorageObjectWriter objectWriter in container.ResultObject.Objects)
                    {
                        var memberData = objectWriter.TryReadString("member-data");

                        // Objects without a member-data string are skipped.
                        if (memberData.Success)
                        {
                            IDictionary dataMembers = ScriptSyntaxHelper.ConvertStringToDictionary(memberData.ResultObject);
                            string helpId;
                            
                            // Both keys must exist, and their values are cast to string; for
                            // example SystemTypeAbbreviation "RSR" with any SystemHelpId other
                            // than "wb2sb_dxrs" is set to "wb2sb_dxrs", while an object already
                            // holding that id is not rewritten.
                            if ( dataMembers.Contains("SystemTypeAbbreviation") &&
                                dataMembers.Contains("SystemHelpId") && 
                                _mapAbbreviation2HelpId.TryGetValue((string)dataMembers["SystemTypeAbbreviation"], out helpId) &&
                                (string)(dataMembers["SystemHelpId"] ) != helpId)
                            {
                                dataMembers["SystemHelpId"] = helpId;
                                string newMemberData = ScriptSyntaxHelper.ConvertDictionaryToString(dataMembers);
                                objectWriter.WriteString("member-data", newMemberData);
                            }
                        }
                    }
                }
                // The Containers node answers false after this pass; all other nodes go to the
                // base Visit.
                return false;
            }
            return base.Visit(writerObject, context);
        }
    }
}
