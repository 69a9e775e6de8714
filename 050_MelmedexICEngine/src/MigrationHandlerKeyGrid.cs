#region Using Directives

using System;
using System.Collections.Specialized;

using Melmedex.Utilities;

using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

#endregion

namespace Melmedex.ICEngine
{
    /// <summary>
    /// MigrationHandler for upgradation from pre R17  to R17
    /// </summary>
    public class MigrationHandlerKeyGrid : MigrationHandlerBase
    {
        /// <summary>
        /// Class type this handler is for. Visit never reads it; it matches on the literal class
        /// types instead.
        /// </summary>
        public string ClassType;

        /// <summary>
        /// Property names for the migration. Visit never reads this field.
        /// </summary>
        public string[] Properties;

        /// <summary>
        /// Values paired with Properties. Visit never reads this field.
        /// </summary>
        public object[] Values;

        /// <summary>
        /// <see cref="MigrationHandlerBase.MigrationHandlerBase(string, PersistenceScope)"/>
        /// </summary>
        /// <param name="name"></param>
        /// <param name="scope"></param>
        public MigrationHandlerKeyGrid(string name, PersistenceScope scope, Version version, Version fwversion)
            : base(name, scope)
        {
            // These target versions tell the migration framework which saved data this handler
            // upgrades.
            this.TargetPersistableModelVersion = version;
            this.TargetFrameworkVersion = fwversion;
        }

        /// <summary>
        /// This method is called once for each Object elements under Data element, for the designated scope of the migration handler.
        /// Perform your upgradation here.
        /// 
        /// 1. Identify the elements under the Object element.
        /// 2. For elements that do not match your addin's, skip the execution and return true.
        /// 3. Modify to the member-data values to migrate to target version schema.
        /// 4. At the end invoke the base Visit, to continue to ensure all migration handlers that match the GUID are handled.
        /// </summary>
        /// <param name="xmlStorage"><see cref="Melmedex.Core.Persistence.IStorageObjectWriter" /></param>
        /// <param name="context"><see cref="Melmedex.Core.Persistence.XmlStorageVisitorContext" /></param>
        /// <returns> true - if the visit should not expand the sub-nodes of this node false - expand sub-nodes of this node </returns>
        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            //default behaviour is to skip the visit for this object
            bool skipProcessing = true;

            // Some visited nodes are not named elements. They are skipped before any attribute is
            // read.
            if (string.IsNullOrEmpty(xmlStorage.Name))
                return skipProcessing;

            // Only Object elements carry class-type and member-data, so every other element is
            // left unchanged.
            if (xmlStorage.Name != "Object")  // i.e not an object element
                return skipProcessing;

            // A failed read gives Success false, not an exception. Both results are checked before
            // ResultObject is used.
            MethodResult<string> classTypeResult = xmlStorage.TryReadString("class-type");
            MethodResult<string> objectNameResult = xmlStorage.TryReadString("object-name");

            //if its a system object , verify the object name against persisted class type.
            if (classTypeResult.Success && classTypeResult.ResultObject == "System")
            {
                // A System object belongs to this add-in only when its object-name is "ICE". Other
                // add-ins' System objects are skipped.
                if (!(objectNameResult.Success && objectNameResult.ResultObject == "ICE"))
                    return skipProcessing;

                //gets the value of member-data
                MethodResult<string> memberDataValue = xmlStorage.TryReadString("member-data");


                // An object with no member-data attribute has nothing to migrate and keeps its
                // saved form.
                if (!memberDataValue.Success)
                    return skipProcessing;

                //deserialize to IOrderedDictionary
                string keyGridString = memberDataValue.ResultObject;

                // An empty property bag is left as it is rather than rewritten as an empty
                // dictionary.
                if (string.IsNullOrEmpty(keyGridString))
                    return skipProcessing;

                //deserialize property bags
                IOrderedDictionary dictionary = ProjectPersistDataHelper.ConvertStringToDictionary(keyGridString);

                // RequiredComponents is blanked only when it already exists. A bag without the key
                // is written back without gaining it.
                if (dictionary.Contains("RequiredComponents"))
                {
                    // The key stays in the bag with an empty value, so a lookup on the key still
                    // succeeds.
                    dictionary["RequiredComponents"] = "";
                }

                //serialize data for target version
                xmlStorage.WriteString("member-data", ProjectPersistDataHelper.ConvertDictionaryToString(dictionary));
            }
            else if (classTypeResult.Success && classTypeResult.ResultObject == "ICESetupData") //convert CrankAngleSelector to values
            {
                //gets the value of member-data
                MethodResult<string> memberDataValue = xmlStorage.TryReadString("member-data");


                // Same guard as the System branch: without member-data there is nothing to
                // convert.
                if (!memberDataValue.Success)
                    return skipProcessing;

                //deserialize to IOrderedDictionary
                string icStringData = memberDataValue.ResultObject;

                // An empty string would turn into an empty dictionary, so it is skipped instead.
                if (string.IsNullOrEmpty(icStringData))
                    return skipProcessing;

                //deserialize property bags
                IOrderedDictionary dictionary = ProjectPersistDataHelper.ConvertStringToDictionary(icStringData);

                // Saved CrankAngleSelector values are all replaced with the one option "Select
                // KeyGrid Angles", whatever was chosen before.
                if (dictionary.Contains("CrankAngleSelector"))
                {
                    // The value is written only when the key exists, so older bags without it stay
                    // without it.
                    dictionary["CrankAngleSelector"] = "Select KeyGrid Angles";
                }

                //serialize data for target version
                xmlStorage.WriteString("member-data", ProjectPersistDataHelper.ConvertDictionaryToString(dictionary));
            }
            else
            {
                //does not matches with ICE addin, 
                return skipProcessing;
            }

            // Reached only after member-data was rewritten. The base Visit lets the other handlers
            // for this scope run too.
            return base.Visit(xmlStorage, context);
        }
    }    
}
