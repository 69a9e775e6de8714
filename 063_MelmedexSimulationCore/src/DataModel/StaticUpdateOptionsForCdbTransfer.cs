/*
 * Holds a set of transfer options kept in a SimulationSolution container: a scale factor, a time
 * selection, and flags with key strings for nodal, element and face components, plus a hidden
 * version number and a downstream container reference. Time is read through TimeOption, so its
 * stored value only shows when the user-defined option is chosen. Reset returns the options to
 * their spec defaults. Two handler classes return fixed lists of member names; the entity
 * attribute names the second as its member applicability handler, and the first lists only the
 * time pair.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.DataModel {
    [DataEntity("StaticUpdateOptionsForCdbTransfer",
        ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationSolution",
        Exposure = ExposureLevel.None,
        Usage = SpecUsage.None,
        MemberApplicabilityHandler = typeof(StaticUpdateOptionsForCdbTransferApplicabilityHandler))]
    public class StaticUpdateOptionsForCdbTransfer : DataObject, IResettable, ICleanable, IDeletable {
        [Spec(Label = "Scale Factor",
            Default = 1.0,
            IsParameterizable = false,
            Exposure = ExposureLevel.None,
            Usage = SpecUsage.None,
            SpecType = typeof(ExclusionNumberSpec))]
        public double ScaleFactor;

        /// <summary>
        /// Controls what Time reads: EndTime makes the Time getter report 0.0, and the user-defined
        /// option exposes the stored value.
        /// </summary>
        [Spec(Label = "Time",
            Exposure = ExposureLevel.None,
            Usage = SpecUsage.None,
            OptionLabels = new[] { "End Time", "User Defined"},
            Default = TimeOption.EndTime)]
        public TimeOption TimeOption;

        /// <summary>
        /// Backing value for Time; it keeps whatever was last set, even while TimeOption is
        /// EndTime.
        /// </summary>
        private double _time;

        [Spec(Label = "User Defined Time",
            Min = 0.0,
            Exposure = ExposureLevel.None,
            Usage = SpecUsage.None,
            IsParameterizable = false,
            Default = 0.0)]
        public double Time {
            // For example, after Time = 2.5 the getter returns 0.0 while TimeOption is EndTime and
            // 2.5 once TimeOption moves away from EndTime, because the setter stores the value
            // unconditionally.
            get {
                if (TimeOption == TimeOption.EndTime) {
                    return 0.0;
                }
                return _time;
            }
            set => _time = value;
        }

        #region Transfer Options

        [Spec(Label = "Process Model Data",
            Default = false,
            IsParameterizable = false,
            Exposure = ExposureLevel.None,
            Usage = SpecUsage.None,
            DeprecatedAlias = "ProcessCoordinateSystems")]
        public bool ProcessModelData {
            get; set;
        }

        /// <summary>
        /// Unlike the other flags, this spec gives no Default, and it is Hidden rather than None;
        /// Reset sets it to false.
        /// </summary>
        [Spec(Label = "Process Mesh200 Elements",
            IsParameterizable = false,
            Exposure = ExposureLevel.Hidden,
            Usage = SpecUsage.None)]
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public bool ProcessMesh200FromCdb {
            get; set;
        }
#pragma warning disable 1591 // No documentation
        [Spec(Label = "Process Face Components",
            Default = true,
            IsParameterizable = false,
            Exposure = ExposureLevel.None,
            Usage = SpecUsage.None)]
        public bool ProcessFaceComponents {
            get; set;
        }

        /// <summary>
        /// The three component key strings all default to empty, which Reset restores with
        /// string.Empty.
        /// </summary>
        [Spec(Label = "Face Component Key",
            Default = "",
            IsParameterizable = false,
            Exposure = ExposureLevel.None,
            Usage = SpecUsage.None)]
        public string FaceComponentKey {
            get; set;
        }

        [Spec(Label = "Process Element Components",
            Default = true,
            IsParameterizable = false,
            Exposure = ExposureLevel.None,
            Usage = SpecUsage.None)]
        public bool ProcessElementComponents {
            get; set;
        }

        [Spec(Label = "Element Component Key",
            Default = "",
            IsParameterizable = false,
            Exposure = ExposureLevel.None,
            Usage = SpecUsage.None)]
        public string ElementComponentKey {
            get; set;
        }

        [Spec(Label = "Process Nodal Components",
            Default = true,
            IsParameterizable = false,
            Exposure = ExposureLevel.None,
            Usage = SpecUsage.None)]
        public bool ProcessNodalComponents {
            get; set;
        }

        [Spec(Label = "Nodal Component Key",
            Default = "",
            IsParameterizable = false,
            Exposure = ExposureLevel.None,
            Usage = SpecUsage.None)]
        public string NodalComponentKey {
            get; set;
        }

        // Transfer file version
        [Spec(Label = "CurrentVersion",
            IsParameterizable = false,
            Exposure = ExposureLevel.Hidden,
            Usage = SpecUsage.ReadOnly)]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public int CurrentVersion = 1;

        /// <summary>
        /// DownstreamContainer is a DataReference that points to an object in a simulation container
        /// </summary>
        [Spec(Label = "DownstreamContainer",
            IsParameterizable = false,
            Exposure = ExposureLevel.Hidden,
            Usage = SpecUsage.ReadOnly)]
        public DataContainerReference DownstreamContainer;

        #endregion Transfer Options

        /// <summary>
        /// Only the base constructor runs here; apart from CurrentVersion's initializer of 1, this
        /// class adds no initialization of its own.
        /// </summary>
        public StaticUpdateOptionsForCdbTransfer(string name, DataObjectContainer container)
            : base(name, container) {
        }

        /// <summary>
        /// Sets every member whose Spec declares a Default back to that value, and sets
        /// ProcessMesh200FromCdb to false. Each assignment goes through SetProperty by member name
        /// rather than through direct assignment. CurrentVersion and DownstreamContainer are left
        /// unchanged.
        /// </summary>
        public void Reset() {
            SetProperty("TimeOption", TimeOption.EndTime);
            // TimeOption is already EndTime at this point, so the getter reports 0.0 either way;
            // this line also clears the stored _time, so a later switch to the user-defined option
            // starts from 0.0.
            SetProperty("Time", 0.0);

            SetProperty("ScaleFactor", 1.0);
            SetProperty("ProcessModelData", false);
            SetProperty("ProcessMesh200FromCdb", false);
            SetProperty("ProcessElementComponents", true);
            SetProperty("ElementComponentKey", string.Empty);
            SetProperty("ProcessFaceComponents", true);
            SetProperty("FaceComponentKey", string.Empty);
            SetProperty("ProcessNodalComponents", true);
            SetProperty("NodalComponentKey", string.Empty);
        }

        public void Clean() {
        }

        public void Delete() {
        }
    }

    /// <summary>
    /// Returns only TimeOption and Time, a fixed subset of the StaticUpdateOptionsForCdbTransfer
    /// members, without looking at any of its arguments.
    /// </summary>
    public class RBDUpdateOptionsForMechdbTransferApplicabilityHandler {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context) {
            List<string> members = new List<string>
            {
                nameof(StaticUpdateOptionsForCdbTransfer.TimeOption),
                nameof(StaticUpdateOptionsForCdbTransfer.Time),
            };

            return members.ToArray();
        }
    }

    /// <summary>
    /// This handler is named in the entity's attribute and ignores its arguments. Its list leaves
    /// out ProcessModelData, ProcessMesh200FromCdb, the face component flag and key, CurrentVersion
    /// and DownstreamContainer.
    /// </summary>
    public class StaticUpdateOptionsForCdbTransferApplicabilityHandler {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context) {
            List<string> members = new List<string>
            {
                nameof(StaticUpdateOptionsForCdbTransfer.ProcessNodalComponents),
                nameof(StaticUpdateOptionsForCdbTransfer.NodalComponentKey),
                nameof(StaticUpdateOptionsForCdbTransfer.ProcessElementComponents),
                nameof(StaticUpdateOptionsForCdbTransfer.ElementComponentKey),
                nameof(StaticUpdateOptionsForCdbTransfer.ScaleFactor),
                nameof(StaticUpdateOptionsForCdbTransfer.TimeOption),
                nameof(StaticUpdateOptionsForCdbTransfer.Time),
            };

            return members.ToArray();
        }
    }

#pragma warning restore 1591 // No documentation
}
