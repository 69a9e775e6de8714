/*
 * Rewrites the stored RelationshipType of ParameterRelationship objects in Optimization
 * containers, so that the enum text PRT_LowerThanOrEqualTo becomes PRT_LessThanOrEqualTo. Visit
 * picks the container by its container-type and scans its Object children by class-type. It then
 * edits the parsed member data and writes the member-data string back only when the value changed.
 */
using System.Collections.Generic;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using System.Text;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using ScriptSyntaxHelper = Melmedex.Utilities.ScriptSyntaxHelper;

namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
    /// <summary>
    /// Migration handler to rename enum value PRT_LowerThanOrEqualTo to PRT_LessThanOrEqualTo.
    /// </summary>
    public class RenameLowerThanToLessThanMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// Both constants also build the handler's name and description in the constructor.
        /// </summary>
        private const string lowerThanString = "PRT_LowerThanOrEqualTo";
        private const string lessThanString = "PRT_LessThanOrEqualTo";

        /// <summary> Constructor. </summary>
        public RenameLowerThanToLessThanMigrationHandler()
            : base(Utilities.Owned.By<Addin>("Rename enum value " + lowerThanString
                    + " to " + lessThanString),
        "This migration handler renames enum value " + lowerThanString
        + " to " + lessThanString + ".", PersistenceScope.ProjectArchive)
        {
        }

        /// <inheritdoc/>
        public override bool Visit(IStorageObjectWriter writerObject, XmlStorageVisitorContext context)
        {
            // The Containers node is passed with true and no change.
            if (writerObject.Name == "Containers")
                return true;

            // Every Container node ends here with false, whether matched or not; all other nodes
            // go to the base Visit.
            if (writerObject.Name == "Container")
            {
                MethodResult<string> containerTypeResult = writerObject.TryReadString("container-type");

                if (containerTypeResult.Success)
                {
                    string containerType = containerTypeResult.ResultObject;
                    // Only the Optimization container type is edited; Container nodes of any other
                    // type are skipped unchanged.
                    if (containerType.Equals("Melmedex.DesignXplorer.Commands.Addin:Optimization"))
                    {
                        foreach (var objectWriter in writerObject.Objects)
                        {
                            if (objectWriter.Name.Equals("Object"))
                            {
                                string objType = objectWriter.ReadString("class-type");
                                if (objType.Equals("ParameterRelationship"))
                                {
                                    var objectMemberData = new Dictionary<string, string>(
                                            ProjectPersistDataHelper.GetDataObjectMembers(objectWriter));
                                    // An object with empty member data throws a MigrationException
                                    // naming this handler.
                                    if (objectMemberData.Count == 0)
                                    {
                                        throw new MigrationException(Message.Format(
                                            "No object member data was found to convert property data for handler: {0}",
                                            this.FullyQualifiedHandlerName));
                                    }

                                    string propertyValue;
                                    // An object lacking a RelationshipType entry is left
                                    // untouched.
                                    if (objectMemberData.TryGetValue("RelationshipType", out propertyValue))
                                    {
                                        // The replacement works on substrings and replaces every
                                        // occurrence, so the old name is changed wherever it
                                        // appears inside the value: "PRT_LowerThanOrEqualTo"
                                        // becomes "PRT_LessThanOrEqualTo", while a value already
                                        // using the new name stays as it is.
                                        var convertedValue = new StringBuilder(propertyValue)
                                            .Replace(lowerThanString, lessThanString).ToString();
                                        // Comparing with the original skips the write when nothing
                                        // was replaced, so untouched objects keep their
                                        // member-data exactly as stored.
                                        if (!propertyValue.Equals(convertedValue))
                                        {
                                            objectMemberData["RelationshipType"] = convertedValue;
                                            string memberData = ScriptSyntaxHelper.ConvertDictionaryToString(objectMemberData);
                                            objectWriter.WriteString("member-data", memberData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return false;
            }

            return base.Visit(writerObject, context);
        }
    }
}
