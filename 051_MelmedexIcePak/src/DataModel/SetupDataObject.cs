/*
 * Declares the Icepak setup data entity held in setup containers, with its inputs described by
 * Spec attributes and three methods bound to command and query types. The colour scheme flag has
 * no field of its own. Its property reads and writes a string-to-string settings dictionary
 * through BooleanGet and BooleanSet, which store booleans as the text "1" or "0". A nested handler
 * reports the applicable members, and it always returns only WorkbenchColorScheme.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.IceUtils;
using System.ComponentModel;

namespace Melmedex.IcePak.DataModel
{
    /// <summary>
    /// These attributes bind the entity's Reconnect, Stop and GetStatus methods to the named
    /// command and query types.
    /// </summary>
    [DataEntityMethod("Reconnect", typeof(Melmedex.IcePak.Commands.BackgroundTaskReconnectCommand))]
    [DataEntityMethod("Stop", typeof(Melmedex.IcePak.Commands.BackgroundTaskStopCommand))]
    [DataEntityMethod("GetStatus", typeof(Melmedex.IcePak.Queries.BackgroundTaskGetStatusQuery))]

    [DataEntity("IcePakSetup", MemberApplicabilityHandler = typeof(SetupDataObject.MemberApplicabilityHandler), ContainerTypes = "Melmedex.IcePak.Core.Addin:SetupContainer", Exposure = ExposureLevel.UITreeview)]
    class SetupDataObject : DataObject
    {
        [Spec(Label = "Working Directory", Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Input)]
        public string WorkingDirectory;

        [Spec(Label = "XmlFile", Usage = SpecUsage.Input)]
        public DataReference XmlFile;

        private ProjectSchematic.State _state;
        /// <summary>
        /// State is persisted with Cancelled as its spec default, and its getter and setter only
        /// pass the backing field through.
        /// </summary>
        [Spec(IsPersistent = true, Default = ProjectSchematic.State.Cancelled, Usage = SpecUsage.Input, Exposure = ExposureLevel.Hidden)]
        public ProjectSchematic.State State
        {
            get { return _state; }
            set { _state = value; }
        }

        [Spec(IsPersistent=true, Usage = SpecUsage.Input, Exposure = ExposureLevel.Hidden)]
        public Guid ConnectionGuid;

        [Spec(Access = SpecAccess.Write, Exposure = ExposureLevel.Hidden)]
        public string InputType;

        /// <summary>
        /// A read-only spec holding a fixed query name as text.
        /// </summary>
        [Spec(Access = SpecAccess.Read, Exposure = ExposureLevel.Hidden)]
        public string StandaloneStatusQuery = "Icepak.BackgroundTaskGetStatus";

        /// <summary>
        /// Holds values as text keyed by name, and it carries no Spec attribute of its own.
        /// </summary>
        private Dictionary<string, string> settings = new Dictionary<string, string>();


        /// <summary>
        /// Backed by the check_wcs key of the settings dictionary rather than by a field.
        /// </summary>
        [Spec(Label = "Use Workbench Color Scheme", Default = true, Usage = SpecUsage.Input)]
        public bool WorkbenchColorScheme 
        {
            get { return BooleanGet("check_wcs"); }
            set { BooleanSet("check_wcs", value); }
        }


        public SetupDataObject(string name, DataObjectContainer container)
          : base(name,container)
        {
        }

        /// <summary>
        /// A present value is parsed as an integer and any non-zero number counts as true, so "1"
        /// gives true and "0" gives false. Text that is not an integer makes int.Parse throw.
        /// </summary>
        private bool BooleanGet(string name)
        {
            if (settings.ContainsKey(name) == false)
            {
                // default values of booleans in the settings dictionary is false
                return false;
            }
            return int.Parse(settings[name]) != 0;
        }
        private void BooleanSet(string name, bool value)
        {
            // Overwrites any earlier entry for the key, storing "1" for true and "0" for false,
            // which BooleanGet reads back.
            settings[name] = value ? 1.ToString() : 0.ToString();
        }

        public class MemberApplicabilityHandler
        {
            /// <summary>
            /// Ignores all four arguments and returns a new one-element array holding
            /// WorkbenchColorScheme on every call.
            /// </summary>
            public static string[] GetApplicableMembers(TypeSpec typeSpec, Object obj, Dictionary<string, Object> data, IQueryContext context)
            {

                List<string> restrictedMembers = new List<string>();

                restrictedMembers.AddRange(
                    new string[]{
                            "WorkbenchColorScheme"
                        });

                return restrictedMembers.ToArray();
            }
        }
    }
}
