/*
 * Replaces the text float('nan') with NaN in stored member data, in two places. The first is the
 * VariableData of VariableDataObjectDouble objects in Evaluate containers. The second is the
 * RangeMin and RangeMax of AxisContinuous objects in graphics containers. Visit dispatches on
 * container-type, then on each object's class-type, parses the member data into a dictionary and
 * writes member-data back only if a value changed. VariableData is searched for the text anywhere
 * inside it, while each range value must equal the text exactly.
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
    /// Migration handler to rewrite Nan appearing in Six Sigma probability density with the correct syntax.
    /// </summary>
    public class RewriteNanMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// Searched text and its replacement; both the substring replace and the equality checks
        /// below are case-sensitive.
        /// </summary>
        private const string InvalidNan = @"float('nan')";
        private const string ValidNan = @"NaN";

        /// <summary> Constructor. </summary>
        public RewriteNanMigrationHandler()
            : base(Utilities.Owned.By<Addin>("Rewrite Nan with the correct syntax"),
        "This migration handler rewrites Nan appearing in Six Sigma probability density using the correct syntax.",
        PersistenceScope.ProjectArchive)
        {
        }

        /// <inheritdoc/>
        public override bool Visit(IStorageObjectWriter writerObject, XmlStorageVisitorContext context)
        {
            // The Containers node is passed with true and no change; each Container is handled
            // below and answers false, and all other nodes go to the base Visit.
            if (writerObject.Name == "Containers")
                return true;

            if (writerObject.Name == "Container")
            {
                MethodResult<string> containerTypeResult = writerObject.TryReadString("container-type");

                if (containerTypeResult.Success)
                {
                    string containerType = containerTypeResult.ResultObject;
                    if (containerType.Equals("Melmedex.DesignXplorer.Commands.Addin:Evaluate"))
                    {
                        foreach (var objectWriter in writerObject.Objects)
                        {
                            if (objectWriter.Name.Equals("Object"))
                            {
                                string objType = objectWriter.ReadString("class-type");
                                if (objType.Equals("VariableDataObjectDouble"))
                                {
                                    var objectMemberData = new Dictionary<string, string>(
                                            ProjectPersistDataHelper.GetDataObjectMembers(objectWriter));
                                    // An object with empty member data throws a MigrationException
                                    // naming this handler; the graphics branch does the same.
                                    if (objectMemberData.Count == 0)
                                    {
                                        throw new MigrationException(Message.Format(
                                            "No object member data was found to convert property data for handler: {0}",
                                            this.FullyQualifiedHandlerName));
                                    }

                                    string propertyValue;
                                    // An object without a VariableData entry is left untouched.
                                    if (objectMemberData.TryGetValue("VariableData", out propertyValue))
                                    {
                                        // Every occurrence is replaced, so a value such as "[1.0,
                                        // float('nan'), 2.5]" becomes "[1.0, NaN, 2.5]"; a value
                                        // without the text stays equal to the original and is not
                                        // written back.
                                        var convertedValue = new StringBuilder(propertyValue)
                                            .Replace(InvalidNan, ValidNan).ToString();
                                        if (!propertyValue.Equals(convertedValue))
                                        {
                                            objectMemberData["VariableData"] = convertedValue;
                                            string memberData = ScriptSyntaxHelper.ConvertDictionaryToString(objectMemberData);
                                            objectWriter.WriteString("member-data", memberData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (containerType.Equals("Melmedex.Graphics.GraphicsAddin:graphics"))
                    {
                        // Graphics containers, matched by their own container-type string, have
                        // only their AxisContinuous objects edited.
                        foreach (var objectWriter in writerObject.Objects)
                        {
                            if (objectWriter.Name.Equals("Object"))
                            {
                                string objType = objectWriter.ReadString("class-type");
                                if (objType.Equals("AxisContinuous"))
                                {
                                    var objectMemberData = new Dictionary<string, string>(
                                            ProjectPersistDataHelper.GetDataObjectMembers(objectWriter));

                                    if (objectMemberData.Count == 0)
                                    {
                                        throw new MigrationException(Message.Format(
                                            "No object member data was found to convert property data for handler: {0}",
                                            this.FullyQualifiedHandlerName));
                                    }
                                    // Records whether either range bound was changed, so that a
                                    // single write covers both.
                                    bool updated = false;
                                    string propertyValue;
                                    
                                    // Only a bound that equals float('nan') as a whole is
                                    // replaced; for example RangeMin "float('nan')" becomes "NaN",
                                    // while a numeric bound is left unchanged.
                                    if (objectMemberData.TryGetValue("RangeMin", out propertyValue) && propertyValue.Equals(InvalidNan))
                                    {
                                        objectMemberData["RangeMin"] = ValidNan;
                                        updated = true;
                                    }

                                    if (objectMemberData.TryGetValue("RangeMax", out propertyValue) && propertyValue.Equals(InvalidNan))
                                    {
                                        objectMemberData["RangeMax"] = ValidNan;
                                        updated = true;
                                    }

                                    // With neither bound rewritten, the stored member-data is left
                                    // as it was.
                                    if (updated)
                                    {
                                        string memberData = ScriptSyntaxHelper.ConvertDictionaryToString(objectMemberData);
                                        objectWriter.WriteString("member-data", memberData);
                                    }
                                }
                            }
                        }
                    }
                }

                // Containers of any other type also end here with false and no changes.
                return false;
            }

            return base.Visit(writerObject, context);
        }
    }
}
