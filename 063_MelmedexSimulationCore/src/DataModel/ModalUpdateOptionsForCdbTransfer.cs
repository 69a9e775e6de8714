/*
 * Declares a hidden, query-only options entity kept in simulation solution containers. It holds a
 * scale factor, a mode number, processing switches with their component keys, and internal
 * downstream-container and version fields. The Spec attributes give the defaults and limits, and
 * Reset writes the same defaults back through SetProperty. The handler named in the entity
 * attribute reports which members apply.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.DataModel
{
	[DataEntity("ModalUpdateOptionsForCdbTransfer", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationSolution", Exposure = ExposureLevel.QueryOnly, Usage = SpecUsage.Hidden, MemberApplicabilityHandler = typeof(ModalUpdateOptionsForCdbTransferApplicabilityHandler))]
	public class ModalUpdateOptionsForCdbTransfer : DataObject, IResettable, ICleanable, IDeletable
	{
		/// <summary>
		/// ExclusionNumberSpec rejects a scale factor of zero; negative and other nonzero values go
		/// on to base validation.
		/// </summary>
		[Spec(Label = "Scale Factor", Default = 1.0, IsParameterizable = false, Exposure = ExposureLevel.QueryOnly, Usage = SpecUsage.Hidden, SpecType = typeof(ExclusionNumberSpec))]
		public double ScaleFactor;

		/// <summary>
		/// Mode numbering starts at 1, the lowest value this spec allows.
		/// </summary>
		[Spec(Label = "Mode", Default = 1, Min = 1, IsParameterizable = false, Exposure = ExposureLevel.QueryOnly, Usage = SpecUsage.Hidden)]
		public int Mode;

		/// <summary>
		/// Keeps the older member name as an alias for this property.
		/// </summary>
		[Spec(Label = "Process Model Data", Default = false, IsParameterizable = false, Exposure = ExposureLevel.QueryOnly, Usage = SpecUsage.Hidden, DeprecatedAlias = "ProcessCoordinateSystems")]
		public Boolean ProcessModelData { get; set; }

        [Spec(Label = "Process Mesh200 Elements", Default = false, IsParameterizable = false, Exposure = ExposureLevel.Internal, Usage = SpecUsage.Hidden)]
        public Boolean ProcessMesh200FromCdb { get; set; }

        [Spec(Label = "Process Face Components", Default = true, IsParameterizable = false, Exposure = ExposureLevel.QueryOnly, Usage = SpecUsage.Hidden)]
        public Boolean ProcessFaceComponents { get; set; }

        [Spec(Label = "Face Component Key", Default = "", IsParameterizable = false, Exposure = ExposureLevel.QueryOnly, Usage = SpecUsage.Hidden)]
        public string FaceComponentKey { get; set; }

        [Spec(Label = "Process Element Components", Default = true, IsParameterizable = false, Exposure = ExposureLevel.QueryOnly, Usage = SpecUsage.Hidden)]
        public Boolean ProcessElementComponents { get; set; }

        [Spec(Label = "Element Component Key", Default = "", IsParameterizable = false, Exposure = ExposureLevel.QueryOnly, Usage = SpecUsage.Hidden)]
        public string ElementComponentKey { get; set; }       
        
        [Spec(Label = "Process Nodal Components", Default = true, IsParameterizable = false, Exposure = ExposureLevel.QueryOnly, Usage = SpecUsage.Hidden)]
        public Boolean ProcessNodalComponents { get; set; }

        [Spec(Label = "Nodal Component Key", Default = "", IsParameterizable = false, Exposure = ExposureLevel.QueryOnly, Usage = SpecUsage.Hidden)]
        public string NodalComponentKey { get; set; }       

        /// <summary>
        /// Internal members are not part of Reset, so a reset leaves DownstreamContainer and
        /// CurrentVersion as they were.
        /// </summary>
        [Spec(Label = "DownstreamContainer", IsParameterizable = false, Exposure = ExposureLevel.Internal, Usage = SpecUsage.Internal)]
        public DataContainerReference DownstreamContainer;

		[Spec(Label = "CurrentVersion", IsParameterizable = false, Exposure = ExposureLevel.Internal, Usage = SpecUsage.Internal)]
		public int CurrentVersion = 1;

		public ModalUpdateOptionsForCdbTransfer(string name, DataObjectContainer container)
			: base(name, container)
		{

		}

		/// <summary>
		/// Each value written matches the Spec default of its member. Because SetProperty takes
		/// names as strings, these must match the member names exactly.
		/// </summary>
		public void Reset()
		{
			this.SetProperty("Mode", 1);
			this.SetProperty("ScaleFactor", 1.0);
			this.SetProperty("ProcessModelData", false);
			this.SetProperty("ProcessMesh200FromCdb", false);
			this.SetProperty("ProcessElementComponents", true);
			this.SetProperty("ElementComponentKey", string.Empty);
			this.SetProperty("ProcessFaceComponents", true);
			this.SetProperty("FaceComponentKey", string.Empty);
			this.SetProperty("ProcessNodalComponents", true);
			this.SetProperty("NodalComponentKey", string.Empty);		
		}

		public void Clean()
		{
			// This method was intentionally left blank.
		}

		public void Delete()
		{
			// This method was intentionally left blank.
		}
	}
	/// <summary>
	/// GetApplicableMembers ignores all of its arguments and returns the same six members every
	/// time: the nodal and element switches with their keys, ScaleFactor and Mode.
	/// ProcessModelData, ProcessMesh200FromCdb and the face component members are never listed.
	/// </summary>
	public class ModalUpdateOptionsForCdbTransferApplicabilityHandler
	{
		/// <summary>
		/// Returns the names of the applicable members.
		/// </summary>
		public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
		{
			var returnedList = new List<string>();
			returnedList.AddRange(new string[]
			{ 
							"ProcessNodalComponents",
							"NodalComponentKey",
							"ProcessElementComponents",
							"ElementComponentKey",
							"ScaleFactor",
							"Mode"
			});
			return returnedList.ToArray();
		}
	}
}
