/*
 * Migration handler for archived projects that rewrites the OriginalFilePath member of MSExcelFile
 * objects when its value begins with GetAbsoluteUserPathName. Visit descends into Containers and
 * handles each Container itself: for the add-in's Analysis containers it checks the Object
 * children directly. UpdateOriginalFilePathProperty first reads member-data as a dictionary and
 * rewrites the one member. If that read raises FormatException, it treats member-data as a single
 * string and strips the wrapper text from it instead.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

using Melmedex.Utilities;

namespace Melmedex.MSExcel.Core
{
    sealed class OriginalFilePathMigrationHandler : MigrationHandlerBase
    {
        private const string OriginalFilePath = "OriginalFilePath";
        private const string GetAbsoluteUserPathNameString = "GetAbsoluteUserPathName";

        public OriginalFilePathMigrationHandler()
            : base(
                Owned.By<Addin>("Fix OriginalFilePath property"),
                "This migration handler fixes the value of the OriginalFilePath property when it contains GetAbsoluteUserPathName.",
                PersistenceScope.Archive)
        {
        }

        /// <summary>
        /// Returning true for Containers lets the walk reach its Container children; any other name
        /// falls through to the base handler.
        /// </summary>
        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            // Skip every containers except the ones containing data objects
            if (storage.Name == "Containers")
            {
                return true;
            }
            else if (storage.Name == "Container")
            {
                // Only containers whose container-type equals this exact string are migrated; a
                // container without the attribute is skipped.
                var controlArguments = "Melmedex.MSExcel.Core.Addin:Analysis";

                var type = storage.TryReadString("container-type");
                if (type.Success)
                {
                    var dataBase = type.ResultObject;
                    if (controlArguments == dataBase)
                    {
                        foreach (var child in storage.Objects)
                        {
                            if (child.Name.Equals("Object"))
                            {
                                var classType = child.ReadString("class-type");
                                if ("MSExcelFile" == classType)
                                {
                                    UpdateOriginalFilePathProperty(child);
                                }
                            }
                        }
                    }
                }

                // No need to visit content inside container elements.
                return false;
            }

            return base.Visit(storage, context);
        }

        private void UpdateOriginalFilePathProperty(IStorageObjectWriter objectStorage)
        {
            try
            {
                // Copies the parsed members so the entry can be replaced before the dictionary is
                // written back.
                var members = new Dictionary<String, String>(ProjectPersistDataHelper.GetDataObjectMembers(objectStorage));
                if (members.Count == 0)
                {
                    // An object with no member data at all is reported as a migration failure.
                    throw new MigrationException(Message.Format(
                        "No object member data was found to update property data for handler: {0}", FullyQualifiedHandlerName));
                }

                if (members.ContainsKey(OriginalFilePath))
                {
                    var filePath = members[OriginalFilePath];
                    var barewords = GetAbsoluteUserPathNameString;
                    if (filePath.StartsWith(barewords))
                    {
                        members.Remove(OriginalFilePath);
                        // Skips the prefix plus two characters, then cuts at the last double
                        // quote. For GetAbsoluteUserPathName("a/b.xls"), dropping
                        // 'GetAbsoluteUserPathName("' leaves 'a/b.xls")', and removing from the
                        // last quote leaves a/b.xls.
                        var updatedFilePath = filePath.Substring(barewords.Length + 2);
                        var truncatedIndex = updatedFilePath.LastIndexOf('\"');
                        var revisedEncodedFilePath = updatedFilePath.Remove(truncatedIndex);
                        // The member is removed and added again with the stripped path, and the
                        // whole dictionary is then serialized back into member-data.
                        members.Add(OriginalFilePath, revisedEncodedFilePath);

                        var dictionaryData = ProjectPersistDataHelper.ConvertDictionaryToString(members);
                        objectStorage.WriteString("member-data", dictionaryData);
                    }
                }
                else
                {
                    // A missing property is only traced and not treated as a failure.
                    TraceWriter.WriteLine("    No property named {0} was found from data object {1} in order to fix it.",
                        OriginalFilePath, objectStorage.SubName);
                }
            }
            catch (FormatException)
            {
                // Single value string
                var memberDataString = objectStorage.TryReadString("member-data");
                // Member data that is not in dictionary form is read again here as raw text.
                if (memberDataString.Success)
                {
                    var memberData = memberDataString.ResultObject;
                    /*
                     * An example of member data with an OriginalFilePath for a single value string:
                     * path-value="GetAbsoluteUserPathName(&quot;5_files/dp0/SYS/MECH/x_15.xls&quot;)"
                     * We need to remove both the occurrences of GetAbsoluteUserPathName and immediately delimited quotation marks.
                     */

                    string[] memberDataActions = { "GetAbsoluteUserPathName(\"", "\")" };
                    // Each marker is removed at every occurrence in the string, not only the
                    // first.
                    foreach (var memberDataSequence in memberDataActions)
                    {
                        memberData = memberData.Replace(memberDataSequence, string.Empty);
                    }

                    // If the name still appears after stripping, for instance without the expected
                    // parenthesis and quote, nothing is written and the FormatException is
                    // rethrown.
                    if (!memberData.Contains(GetAbsoluteUserPathNameString))
                    {
                        objectStorage.WriteString("member-data", memberData);
                    }
                    else
                    {
                        throw;
                    }
                }
                else
                {
                    // Without readable member-data the FormatException is rethrown.
                    throw;
                }
            }
        }
    }
}
