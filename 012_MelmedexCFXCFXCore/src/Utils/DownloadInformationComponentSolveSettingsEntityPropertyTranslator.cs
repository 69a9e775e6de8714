using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Views.DataReferenceTableModel;
using System;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.CFX.CFXCore.Utils
{
    /// <summary>
    /// This property translator will deal with the "Polling Enabled" combo-box correctly
    /// </summary>
    internal class DownloadInformationComponentSolveSettingsEntityPropertyTranslator : IDataReferencePropertyTranslator, IDataReferencePropertyTranslatorStateSandboxExtension
    {
        /// <summary>
        /// Method to overload the Extra component
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="entity">entity</param>
        /// <param name="fullMemberName">the name of the member</param>
        /// <param name="memberValue">the value of the member</param>
        /// <param name="position">the position of the member</param> 
        /// <exception cref="NotSupportedException">
        /// This method should not be called on its own - instead use the overload that takes
        /// a sandbox as a parameter.
        /// </exception>
        /// <returns>A dummy property record since we don't know how to create one without a sandbox</returns>
        public PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string fullMemberName, object memberValue, int position)
        {
            // Always throws; callers must use the overload that takes a StateSandbox.
            throw new NotSupportedException("This method should not be called.  Use the overload instead");
        }

        /// <summary>
        /// Method to check whether the property is handled by this translator
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="entity">data reference</param>
        /// <param name="memberName">member name</param>
        /// <param name="memberValue">the value of the member</param>
        /// <returns>true/false depending if this an entity we are dealing with</returns>
        public bool IsPropertyAvailable(IQueryContext context, DataReference entity, string memberName, object memberValue)
        {
            // Type is matched by substring, so any entity type containing
            // "ComponentSolveSettingsForAddin" qualifies.
            return (entity.Type.Contains("ComponentSolveSettingsForAddin") && (memberName == "EnablePolling"));
        }

        /// <summary>
        /// Method to overload the member set call
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="entity">CFXRunInformation</param>
        /// <param name="memberName">the name of the member</param>
        /// <param name="memberValue">the value to set the member to</param>
        /// <returns>True if we have performed the required task</returns>
        public bool OnPropertyMemberSetValue(IProtectedContext context, DataReference entity, string memberName, string memberValue)
        {
            // Returning false leaves the set to default handling; this translator changes only how
            // the value is shown.
            return false;
        }

        /// <summary>
        /// Method to overload the Extra component
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="entity">entity</param>
        /// <param name="fullMemberName">the name of the member</param>
        /// <param name="memberValue">the value of the member</param>
        /// <param name="sandbox">sandbox to translate the property inside</param>
        /// <param name="position">the position of the member</param> 
        /// <returns>A property record</returns>
        public PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string fullMemberName, object memberValue, StateSandbox sandbox, int position)
        {
            // Deal with the EnablePolling case
            if (entity.Type.Contains("ComponentSolveSettingsForAddin") && (fullMemberName == "EnablePolling"))
            {
                // Set up the spec
                OptionSpec optionSpec = new OptionSpec();
                // Option values must stay "True"/"False" because the current value is written with
                // bool.ToString(), which produces exactly these strings.
                optionSpec.Options = new string[] { "True", "False" };
                // Labels pair by index with Options: True means "Always Download", False means
                // "Download on Demand".
                optionSpec.OptionLabels = new string[] { Message.Format("Always Download"), Message.Format("Download on Demand") };
                optionSpec.Default = new string[] { "True" };

                // The member spec comes from the sandbox, which is why this overload needs one.
                DataEntitySpec dataEntitySpec = sandbox.GetEntitySpec(entity);
                DataSpec dataMemberSpec = dataEntitySpec.GetMember("EnablePolling");

                // Store the things we need from the dataMemberSpec
                using (context.ContainerReadLock(entity.Container))
                {
                    // Group, label, access and exposure are copied from the stored member so the
                    // combo box keeps the original member's placement and editability.
                    optionSpec.Group = dataMemberSpec.Group;
                    optionSpec.Label = dataMemberSpec.Label;
                    optionSpec.Access = dataMemberSpec.Access;
                    optionSpec.Exposure = dataMemberSpec.Exposure;
                }

                // Get the polling flag from the entity
                bool pollingEnabled = DataModelHelper.GetProperty<bool>(context, entity, "EnablePolling");

                // Return the property record
                return new PropertyRecord(entity, optionSpec, fullMemberName, new string[] { pollingEnabled.ToString() }, false, 0);
            }

            // Otherwise just return null
            return null;
        }
    }
}
