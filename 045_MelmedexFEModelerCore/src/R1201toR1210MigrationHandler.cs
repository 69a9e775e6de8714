/*
 * Migrates stored finite-element setup containers in two passes that share the m_InputMeshes
 * dictionary. During the storage visit, each container whose type is FEMSetup has its FEMModel and
 * FEMInternalModel member data read. Obsolete members are removed and the member data is written
 * back. The removed values are kept in a shadow object per container. Afterwards, Migrate replays
 * each shadow through commands: it re-adds the mesh source, then restores units, body grouping and
 * import status. The visit must run first, and both passes clear the shared state so that the
 * handler can run again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.FEModeler.RemoteItf;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.FEModeler.Core.Commands;
using Entity = System.String;
using MemberName = System.String;
using ContainerKey = Melmedex.Core.DataModel.ProjectSystem.ContainerKey;
using Melmedex.Core.Locale;

namespace Melmedex.FEModeler.Core
{
	public class R1201toR1210MigrationHandler: MigrationHandlerBase, Melmedex.Addins.Infrastructure.Interfaces.IPostMigrationStep
	{

		/// <summary>
		/// Shadow of the FEMSetup container now being visited; the two Handle methods write into
		/// it, so they rely on Visit having set it first.
		/// </summary>
		private InputMeshShadow m_CurrentShadow;
		/// <summary>
		/// One shadow per FEMSetup container, keyed by the container's SubName; a repeated SubName
		/// within one visit makes Add throw, since entries are cleared only at the "Storage" node
		/// and at the end of Migrate.
		/// </summary>
		private Dictionary<string, InputMeshShadow> m_InputMeshes;

		public R1201toR1210MigrationHandler(string name, string description)
			: base(name, description, PersistenceScope.All)
		{
			m_CurrentShadow = null;
			m_InputMeshes = new Dictionary<string, InputMeshShadow>();
		}

		public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
		{
			// The root node starts a new pass, so any shadows left from an earlier visit are
			// dropped here.
			if (storage.Name == "Storage")
			{
				// Start parsing
				m_CurrentShadow = null;
				m_InputMeshes.Clear();
				return true;
			}
			else if (storage.Name == "Containers")
			{
				// Returning true, as for Storage, lets the visit go on into the nested nodes;
				// returning false, as below, ends work on a container.
				return true;
			}
			else if (storage.Name == "Container")
			{
				// TryReadString is checked for Success, so a container with no container-type is
				// skipped rather than failing.
				var typeResult = storage.TryReadString("container-type");

				if (typeResult.Success && typeResult.ResultObject == "Melmedex.FEModeler.Core.Addin:FEMSetup")
				{
					// We do need to modify DataMembers in the Entity called FEMModel
					m_CurrentShadow = new InputMeshShadow();
					m_InputMeshes.Add(storage.SubName, m_CurrentShadow);

					// Only child objects named "Object" are inspected; FEMModel and
					// FEMInternalModel fill different shadow fields, so their order does not
					// matter.
					foreach (var objectStorage in storage.Objects)
					{
						if (objectStorage.Name.Equals("Object"))
						{
							var type = objectStorage.ReadString("class-type");

							if (type == "FEMModel")
							{
								HandleModelEntity(objectStorage as XmlStorageObject);
							}
							else if (type == "FEMInternalModel")
							{
								HandleInternalModelEntity(objectStorage as XmlStorageObject);
							}
						}
					}

					//Yes, we are done with this Container
					return false;
				}
				else
				{
					// Containers of any other type are left as they are.
					return false;
				}
			}
			else
			{
				// Every other node is left to the base handler.
				return base.Visit(storage, context);
			}
		}

		private void HandleInternalModelEntity(XmlStorageObject objectStorage)
		{
			// The members are copied into a new dictionary, so the removals below change only this
			// copy until it is written back.
			var dataMembers = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(objectStorage));

			// Empty member data aborts the whole migration with a MigrationException, as does a
			// missing HaveSource below.
			if (dataMembers.Count == 0)
			{
				throw new MigrationException(Message.Format(@"No object member data was found in the {0} entity for handler: {1}", "FEMInternalModel", FullyQualifiedHandlerName));
			}

			// DataMember: HaveSource
			if (dataMembers.ContainsKey("HaveSource"))
			{
				// The value is unquoted by Trim and parsed case-insensitively; a name that
				// InputDataType does not define makes Enum.Parse throw. HaveSource is then dropped
				// from the rewritten member-data.
				m_CurrentShadow.InputDataType = (InputDataType)Enum.Parse(typeof(InputDataType), Trim(dataMembers["HaveSource"]), true);
				dataMembers.Remove("HaveSource");

				string newFormattedString = ProjectPersistDataHelper.ConvertDictionaryToString(dataMembers);
				objectStorage.WriteString("member-data", newFormattedString);
			}
			else
			{
				throw new MigrationException(Message.Format(@"No ""HaveSource"" property could be found in the {0} entity for handler: {1}", "FEMInternalModel", FullyQualifiedHandlerName));
			}
		}

		private void HandleModelEntity(XmlStorageObject objectStorage)
		{
			// Same copy-then-remove pattern as HaveSource; every member below except
			// UsedUnitSystem and LastInputFileName is required.
			var dataMembers = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(objectStorage));

			if (dataMembers.Count == 0)
			{
				throw new MigrationException(Message.Format(@"No object member data was found in the {0} entity for handler: {1}", "FEMModel", FullyQualifiedHandlerName));
			}

			bool hasValidFilePath = false;

			// DataMember: InputFileName
			if (dataMembers.ContainsKey("InputFileName"))
			{
				// An empty file name leaves FilePath at the constructor's string.Empty, but the
				// member is still removed.
				string inputFileName = Trim(dataMembers["InputFileName"]);
				if (string.IsNullOrEmpty(inputFileName) == false)
				{
					m_CurrentShadow.FilePath = inputFileName;
					hasValidFilePath = true;
				}

				dataMembers.Remove("InputFileName");
			}
			else
			{
				throw new MigrationException(Message.Format(@"No ""InputFileName"" property could be found in the {0} entity for handler: {1}", "FEMModel", FullyQualifiedHandlerName));
			}

			// DataMember: InputFileType
			if (dataMembers.ContainsKey("InputFileType"))
			{
				m_CurrentShadow.ModelType = (ModelType)Enum.Parse(typeof(ModelType), Trim(dataMembers["InputFileType"]), true);
				dataMembers.Remove("InputFileType");
			}
			else
			{
				throw new MigrationException(Message.Format(@"No ""InputFileType"" property could be found in the {0} entity for handler: {1}", "FEMModel", FullyQualifiedHandlerName));
			}

			// DataMember: UnitSystem
			if (dataMembers.ContainsKey("UnitSystem"))
			{
				// The units are as such: UnitSystem = ""{"Force/Torque", "N"}"{"Length", "m"}"{"Time", "s"}"{"Angle", "rad"}"{"Temperature", "K"}""
				m_CurrentShadow.UnitSystem = dataMembers["UnitSystem"].Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries);

				// We are not removing UnitSystem from the persist data here.
			}
			else
			{
				throw new MigrationException(Message.Format(@"No ""UnitSystem"" property could be found in the {0} entity for handler: {1}", "FEMModel", FullyQualifiedHandlerName));
			}

			// DataMember: UsedUnitSystem
			if (dataMembers.ContainsKey("UsedUnitSystem"))
			{
				// Optional; when absent the shadow keeps null, and Migrate writes that null to the
				// mesh. It stays in member-data, like UnitSystem.
				m_CurrentShadow.UsedUnitSystem = Trim(dataMembers["UsedUnitSystem"]);
			}

			// DataMember: BodyGrouping
			if (dataMembers.ContainsKey("BodyGrouping"))
			{
				// BodyGrouping and UsedBodyGrouping parse into the same enum; a missing member
				// throws, and an unknown name makes Enum.Parse throw.
				m_CurrentShadow.BodyGrouping = (BodyGrouping)Enum.Parse(typeof(BodyGrouping), Trim(dataMembers["BodyGrouping"]), true);
				dataMembers.Remove("BodyGrouping");
			}
			else
			{
				throw new MigrationException(Message.Format(@"No ""BodyGrouping"" property could be found in the {0} entity for handler: {1}", "FEMModel", FullyQualifiedHandlerName));
			}

			// DataMember: UsedBodyGrouping
			if (dataMembers.ContainsKey("UsedBodyGrouping"))
			{
				m_CurrentShadow.UsedBodyGrouping = (BodyGrouping)Enum.Parse(typeof(BodyGrouping), Trim(dataMembers["UsedBodyGrouping"]), true);
				dataMembers.Remove("UsedBodyGrouping");
			}
			else
			{
				throw new MigrationException(Message.Format(@"No ""UsedBodyGrouping"" property could be found in the {0} entity for handler: {1}", "FEMModel", FullyQualifiedHandlerName));
			}

			// DataMember: LastInputFileName - this one is not in use anymore, so it has been removed but no check is made for it's existance.
			if (dataMembers.ContainsKey("LastInputFileName"))
			{
				dataMembers.Remove("LastInputFileName");
			}

			// member-data is rewritten once every obsolete member has been removed.
			string newFormattedStringUpdate = ProjectPersistDataHelper.ConvertDictionaryToString(dataMembers);
			// Written once at the end, so a throw above leaves member-data unchanged for this
			// object.
			objectStorage.WriteString("member-data", newFormattedStringUpdate);
		}

		/// <summary>
		/// Strips every leading and trailing double quote, then a leading r" pair. For r"BodyName"
		/// the first step gives r"BodyName and the second gives BodyName. Null passes through
		/// unchanged.
		/// </summary>
		private Entity Trim(Entity valueFromStorage)
		{
			if (valueFromStorage == null)
			{
				return null;
			}

			var trimmedString = valueFromStorage.Trim(new char[] { '"' });

			if (trimmedString.StartsWith("r\""))
			{
				// A look at the XmlObjectVisitor class reveals that all enum members will begin with "r"
				// (why I will never know) so here we get rid of it.
				return trimmedString.Substring(2);
			}

			return trimmedString;
		}

		#region IPostMigrationStep Members

		/// <summary>
		/// Runs after the visit and turns each shadow into commands on the live model. The
		/// container is found again by the SubName saved as the key.
		/// </summary>
		public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
		{
			var commandContext = context.CommandContext;
			foreach (var item in m_InputMeshes)
			{
				var container = Addin.GetFEMContainerByName(commandContext, item.Key);
				var intModel = Addin.GetFEMInternalModel(commandContext, container);
				var imported = commandContext.GetProperty<ImportationStatus>(intModel, @"UserFileImported");

				// import file only if it was imported in 12.1
				if (imported != ImportationStatus.NotApplicable || string.IsNullOrEmpty(item.Value.FilePath) == false || item.Value.ModelType != ModelType.Unknown)
				{
					Guid connectionKey = Guid.Empty;
					// An upstream source needs exactly one upstream connection key; zero or
					// several keys throw InvalidOperationException. The single key is passed to
					// the command.
					if (item.Value.InputDataType == InputDataType.ActiveUpstreamContainerFile)
					{
						var upstreamConnections = Addin.GetUpstreamConnections(commandContext, container);
						var upstreamKeys = upstreamConnections.RetrieveAllConnectionKeys(container);
						if (upstreamKeys.Count != 1)
						{
							throw new InvalidOperationException(Message.Format(@"The container should host only one upstream connection."));
						}
						connectionKey = upstreamKeys.First();
						AddUpstreamConnectionCommand.InvokeAndWait(commandContext, container, item.Value.FilePath, item.Value.ModelType, connectionKey);
					}
					else
					{
						// Any other source re-adds the file directly, overwriting and not
						// unattached.
						AddMeshFileInvoker.InvokeAndWait(commandContext, container, item.Value.FilePath, item.Value.ModelType, true /*overwrite file*/, false /*Unattached*/);
					}

					var model = Addin.GetFEMModel(commandContext, container);
					// Takes the first input mesh, assuming the add command above left at least
					// one; an empty list makes the index throw.
					var inputMesh = commandContext.GetProperty<List<DataReference>>(model, @"InputMeshes")[0];

					commandContext.SetProperty(inputMesh, @"UnitSystem", item.Value.UnitSystem);
					commandContext.SetProperty(inputMesh, @"UsedUnitSystem", item.Value.UsedUnitSystem);
					commandContext.SetProperty(inputMesh, @"BodyGrouping", item.Value.BodyGrouping);
					commandContext.SetProperty(inputMesh, @"UsedBodyGrouping", item.Value.UsedBodyGrouping);

					// Set the importation status to what it was in 12.1
					commandContext.SetProperty(intModel, @"UserFileImported", imported);
				}
			}

			// Prepare for new visit
			m_CurrentShadow = null;
			// Cleared so the next visit starts with no shadows.
			m_InputMeshes.Clear();
		}

		#endregion

		#region Nested type: InputMeshShadow

		/// <summary>
		/// Plain holder for values read during the visit; the defaults stand for "not read".
		/// </summary>
		private sealed class InputMeshShadow
		{
			public string FilePath;
			public ModelType ModelType;
			/// <summary>
			/// The raw UnitSystem member split on double quotes with empty pieces dropped, so
			/// {"Length", "m"} becomes "{", "Length", ", ", "m", "}". It stays null until a
			/// FEMModel entity is handled.
			/// </summary>
			public string[] UnitSystem;
			public string UsedUnitSystem;
			public BodyGrouping BodyGrouping;
			public BodyGrouping UsedBodyGrouping;
			public InputDataType InputDataType;

			public InputMeshShadow()
			{
				FilePath = string.Empty;
				// With ModelType.Unknown and an empty FilePath, a container with no FEMModel data
				// is replayed only if its stored import status allows it.
				ModelType = ModelType.Unknown;
				UnitSystem = null;
				UsedUnitSystem = null;
				BodyGrouping = BodyGrouping.BodyName;
				UsedBodyGrouping = BodyGrouping.Unknown;
				InputDataType = InputDataType.None;
			}
		}
		#endregion
	}
}
