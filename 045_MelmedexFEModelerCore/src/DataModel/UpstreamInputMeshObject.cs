using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.FEModeler.Core.Commands;
using Melmedex.FEModeler.Core.DataModel;
using Melviren.FEModeler.RemoteItf;

namespace Melmedex.FEModeler.Core.DataModel
{
	/// <summary>
	/// A TypeSpecApplicabilityHandler for handling the member visibility of an input mesh part's TypeSpec.
	/// </summary>
	public class UpstreamInputMeshObjectMemberApplicabilityHandler
	{
		/// <summary>
		/// Dynamically determine the visible members by Type Spec member name.
		/// </summary>
		/// <param name="typeSpec"></param>
		/// <param name="obj">The object or data reference to determine the visible members for.</param>
		/// <param name="data">A dictionary captuing the data the user has already entered in the dialog.</param>
		/// <param name="context"></param>
		/// <returns>An array of strings specifying the visible members.</returns>
		public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
		{
			List<string> visibleMembers = new List<string>();

			// ConnectionKey
			visibleMembers.Add("ConnectionKey");

			// BodyGrouping (Generic Assembly)
			visibleMembers.Add("BodyGrouping");

			// TryBind returns null when obj cannot be bound, and any call below throws when the
			// connection key is not registered.
			UpstreamInputMeshObject upstreamInput = DataModelHelper.TryBind<UpstreamInputMeshObject>(context, obj as DataReference);
			if (upstreamInput == null)
				return visibleMembers.ToArray();
			// IDHandling stays visible when manual is allowed, or when the value is already
			// something other than Manual.
			if (upstreamInput.IsIDHandlingAllowed() || upstreamInput.IDHandling != IDHandling.Manual)
				// IDHandling
				visibleMembers.Add("IDHandling");

			// UnitSystem (ACMO)
			if (upstreamInput.GetAssociatedIconName() == ImageNames.ACMO)
				visibleMembers.Add("UnitSystem");

			// Return the list of visible members.	
			return visibleMembers.ToArray();
		}
	}

	/// <summary>
	/// Icon, display text and IDHandling all resolve through the connection key against the owning
	/// container's UpstreamConnectionsObject.
	/// </summary>
	[DataEntity(DataEntityInternal.UpstreamInputMeshObject,
				MemberApplicabilityHandler = typeof(UpstreamInputMeshObjectMemberApplicabilityHandler),
				Exposure = ExposureLevel.None)]
	public class UpstreamInputMeshObject : InputMeshObject
	{
		#region Data related properties - Configural

		/// <summary>
		/// Get/Set the connection key.
		/// </summary>
		[Spec(Usage = SpecUsage.Configurational,
			  Exposure = ExposureLevel.Deep)]
		public Guid ConnectionKey
		{
			set
			{
				m_ConnectionKey = value;
			}
			get
			{
				return m_ConnectionKey;
			}
		}

		#endregion

		public UpstreamInputMeshObject(string name, DataObjectContainer owningContainer)
			: base(name, owningContainer)
		{
			// Guid.Empty means not yet linked. The lookup methods below throw
			// InvalidOperationException until a real key is set.
			m_ConnectionKey = Guid.Empty;
		}

		/// <summary>
		/// Generate the icon name associated to the upstream input mesh.
		/// </summary>
		/// <returns>The name of the icon.</returns>
		public override string GetAssociatedIconName()
		{
			UpstreamConnectionsObject upstreamConnections = Addin.GetUpstreamConnections(Addin.Context, this.Container.ContainerReference);
			string type;
			DataContainerReference container;
			DataReference dataEntity;
			string dataType;
			upstreamConnections.RetrieveConnectionFromKey(m_ConnectionKey, out type, out container, out dataEntity, out dataType);

			// This switch decides the icon from the upstream entity type. An unlisted type throws,
			// so any new upstream data type needs a case added here.
			switch (dataEntity.Type)
			{
				case "MechanicalSetup":
				case "MechanicalMesh":
					return ImageNames.Simulation;
				case "SolidSectionData":
				case "MeshingMesh":
				case "SimulationGeneratedMesh":
					return ImageNames.CMDB;
				case "MAPDLCdb":
					return ImageNames.ACMO;
				case "FEMSetup":
					return ImageNames.FEModeler;
				default:
					throw new InvalidOperationException(Message.Format("The Data Type is invalid. Impossible to deduce the associated Icon for this Upstream Input Mesh."));
			}
		}

		/// <summary>
		/// Generate the associated Display Text.
		/// </summary>
		/// <returns>The display text.</returns>
		public override string GetDisplayText()
		{
			UpstreamConnectionsObject upstreamConnections = Addin.GetUpstreamConnections(Addin.Context, this.Container.ContainerReference);
			string type;
			DataContainerReference container;
			DataReference dataEntity;
			string dataType;
			upstreamConnections.RetrieveConnectionFromKey(m_ConnectionKey, out type, out container, out dataEntity, out dataType);
			string sCell = IDsOverviewer.GetCoordinateForContainer(container);
			return ("From Cell " + sCell);
		}

		/// <summary>
		/// Specify if the IDHandling can be set to manual or not.
		/// It cannot be set to Manual for an upstream from Solid Meshing Module.
		/// </summary>
		/// <returns>true if IDHandling which be set to Manual or not, false otherwise.</returns>
		internal bool IsIDHandlingAllowed()
		{
			UpstreamConnectionsObject upstreamConnections = Addin.GetUpstreamConnections(Addin.Context, this.Container.ContainerReference);
			string type;
			DataContainerReference container;
			DataReference dataEntity;
			string dataType;
			upstreamConnections.RetrieveConnectionFromKey(m_ConnectionKey, out type, out container, out dataEntity, out dataType);
			// This compares the connection's entity-type key, not the entity's own Type.
			return type != "SolidSectionData";
		}

		private Guid m_ConnectionKey;
	}
}
