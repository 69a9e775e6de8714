/*
 * Models one coupling data transfer: references to a source and a target participant, region and
 * variable, a reference to a separately stored settings entity, a suppression flag, and persisted
 * state, message and error maps. The transfer owns its settings entity: the creating constructor
 * builds one in the same container, copying clones it through ICopyableToContainer, and deep
 * deletion removes it. Property edits validate this transfer and then the container's first
 * AnalysisSettingsEntity, and may publish a warning held in Messages. Loading validates the
 * transfer only when it was saved up to date with no errors.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Units;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	/// <summary />
	[DataEntity("DataTransfer", Label = "Data Transfer", Exposure = ExposureLevel.None)]
	public class DataTransferEntity : DataObject, ICopyableToContainer, IDeeplyDeletableFromContainer
	{
		#region Constants
		/// <summary />
		public const string DefaultName = "Data Transfer";
		#endregion

		#region Data Fields
		private DataReference sourceParticipant;
		private DataReference targetParticipant;
		private DataReference sourceRegion;
		private DataReference targetRegion;
		private DataReference sourceVariable;
		private DataReference targetVariable;
		/// <summary>
		/// Points to a DataTransferSettingsEntity in the same container; DeleteContainedDataObjects
		/// sets it to null after deleting that entity.
		/// </summary>
		private DataReference transferSettings;
		private bool isSuppressed;
		#endregion

		#region Constructors and Finalizers
		/// <summary />
		public DataTransferEntity(string name, DataObjectContainer container)
			:
			base(name, container)
		{
		}

		/// <summary />
		public DataTransferEntity(string name, DataObjectContainer container, bool createSettings)
			:
			base(name, container)
		{
			// The settings entity is named after this transfer, so a transfer "T1" gets
			// "T1:TransferSettings", and it is created before its reference is stored and
			// validated.
			DataTransferSettingsEntity transferSettings = new DataTransferSettingsEntity(name + ":TransferSettings", container);
			TransferSettings = transferSettings.GetDataReference();
			SCRulesManager.GetInstance().Validate(TransferSettings);
			// ValidateDisplayName runs with autoRename on, so the display text starts from Name
			// and may be adjusted against the container; Messages and Errors are created here,
			// which the two-argument constructor does not do.
			DisplayText = ValidateDisplayName(Name, true);
			Messages = new Dictionary<string, string>();
			Errors = new Dictionary<string, string>();
		}

		/// <summary />
		public DataTransferEntity(DataTransferEntity masterDataTransfer, string name, DataObjectContainer container)
			: base(name, container)
		{
			// The master's settings are copied into the target container rather than shared, so
			// editing the copy's settings leaves the master's settings untouched.
			ICopyableToContainer settings = ((IExecutionContext)CurrentContext.AsQueryContext).Project.TryBind<ICopyableToContainer>(masterDataTransfer.transferSettings);
			DataReference transferSettings = settings.CopyToContainer(container, null);
			DisplayText = ValidateDisplayName(Name, true);
			// Participant, region and variable references are taken over as they are, so both
			// transfers point at the same objects.
			SourceParticipant = masterDataTransfer.sourceParticipant;
			TargetParticipant = masterDataTransfer.targetParticipant;
			SourceRegion = masterDataTransfer.sourceRegion;
			TargetRegion = masterDataTransfer.targetRegion;
			SourceVariable = masterDataTransfer.sourceVariable;
			TargetVariable = masterDataTransfer.targetVariable;
			TransferSettings = transferSettings;
			isSuppressed = masterDataTransfer.isSuppressed;
			ObjectState = masterDataTransfer.ObjectState;
			// New dictionaries are built from the master's entries, so later changes to either
			// transfer's messages or errors do not show up in the other.
			Errors = new Dictionary<string, string>(masterDataTransfer.Errors);
			Messages = new Dictionary<string, string>(masterDataTransfer.Messages);
		}
		#endregion

		#region Properties (DataSpecs)
		/// <summary />
		[Spec(Label = "Source Participant")]
		public DataReference SourceParticipant
		{
			get
			{
				return this.sourceParticipant;
			}
			set
			{
				this.sourceParticipant = value;
			}
		}

		/// <summary />
		[Spec(Label = "Target Participant")]
		public DataReference TargetParticipant
		{
			get
			{
				return this.targetParticipant;
			}
			set
			{
				this.targetParticipant = value;
			}
		}

		/// <summary />
		[Spec(Label = "Source Region")]
		public DataReference SourceRegion
		{
			get
			{
				return this.sourceRegion;
			}
			set
			{
				this.sourceRegion = value;
			}
		}

		/// <summary />
		[Spec(Label = "Target Region")]
		public DataReference TargetRegion
		{
			get
			{
				return this.targetRegion;
			}
			set
			{
				this.targetRegion = value;
			}
		}

		/// <summary />
		[Spec(Label = "Source Variable")]
		public DataReference SourceVariable
		{
			get
			{
				return this.sourceVariable;
			}
			set
			{
				this.sourceVariable = value;
			}
		}

		/// <summary />
		[Spec(Label = "Target Variable")]
		public DataReference TargetVariable
		{
			get
			{
				return this.targetVariable;
			}
			set
			{
				this.targetVariable = value;
			}
		}

		/// <summary />
		[Spec(Label = "Data Transfer Settings")]
		public DataReference TransferSettings
		{
			get
			{
				return this.transferSettings;
			}
			set
			{
				this.transferSettings = value;
			}
		}

		/// <summary />
		[Spec(Label = "Suppressed", Default = false, Usage = SpecUsage.Default)]
		public bool IsSuppressed
		{
			get
			{
				return this.isSuppressed;
			}
			set
			{
				this.isSuppressed = value;
			}
		}
		#endregion

		#region Internal Properties
		/// <summary />
		[Spec(Exposure = ExposureLevel.Contents, Default = Melmedex.ProjectSchematic.State.UpToDate)]
		public Melmedex.ProjectSchematic.State ObjectState
		{
			get;
			set;
		}

		/// <summary />
		[Spec(Exposure = ExposureLevel.Contents)]
		public Dictionary<string, string> Messages
		{
			get;
			set;
		}

		/// <summary />
		[Spec(Exposure = ExposureLevel.Contents)]
		public Dictionary<string, string> Errors
		{
			get;
			set;
		}

		/// <summary />
		public bool IsComplete
		{
			get
			{
				return Complete();
			}
		}
		#endregion

		#region Methods
		/// <summary />
		public void Suppress()
		{
			IsSuppressed = true;
		}

		/// <summary />
		public void ToggleSuppressState()
		{
			IsSuppressed = !IsSuppressed;
		}

		/// <summary />
		public void SetSuppression(bool suppressed)
		{
			IsSuppressed = suppressed;
		}

		/// <summary />
		/// <returns>True if all information required for a data transfer is present or false otherwise.</returns>
		public bool Complete()
		{
			// Example: a transfer with every reference set except a null TargetVariable returns
			// false, and an empty DisplayText also returns false even when all six references are
			// set.
			if (string.IsNullOrEmpty(DisplayText) ||
				SourceParticipant == null ||
				SourceRegion == null ||
				SourceVariable == null ||
				TargetParticipant == null ||
				TargetRegion == null ||
				TargetVariable == null)
			{
				return false;
			}

			return true;
		}

		/// <summary />
		public string ValidateDisplayName(string displayText, bool autoRename)
		{
			// Delegates to the shared helper with this transfer's container and the transfer
			// itself; CopyToContainer calls it with autoRename on for the "Copy of" name.
			return Utilities.ValidateDisplayName(Container, this, displayText, autoRename, true, null);
		}
		#endregion

		#region DataObject Interface Implementations
		/// <summary />
		public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
		{
			// The copy keeps the same Name but gets its own copied settings entity through the
			// copy constructor; its display text is then replaced, so "Pipe" becomes "Copy of
			// Pipe" before the name check.
			DataTransferEntity copyDataTransfer = new DataTransferEntity(this, Name, container);
			copyDataTransfer.DisplayText = copyDataTransfer.ValidateDisplayName("Copy of " + DisplayText, true);
			return copyDataTransfer.GetDataReference();
		}

		/// <summary />
		public void DeleteContainedDataObjects()
		{
			// Binds the stored reference as a settings entity; if binding yields null, nothing is
			// deleted and the reference is kept.
			DataTransferSettingsEntity transferSettings = ((IExecutionContext)CurrentContext.AsQueryContext).Project.TryBind<DataTransferSettingsEntity>(this.transferSettings);
			if (transferSettings != null)
			{
				Container.DeleteDataObject(transferSettings);
				this.transferSettings = null;
			}
		}
		#endregion

		#region DataEntity Method Overrides

		/// <summary />
		protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
		{
			// This transfer is validated first, then the container's first AnalysisSettingsEntity,
			// and the warning check reads Messages only after both validations have run.
			SCRulesManager.GetInstance().Validate(GetDataReference());

			AnalysisSettingsEntity analysisSettings = ListOperations.First(Container.GetDataObjectsByType<AnalysisSettingsEntity>());
			SCRulesManager.GetInstance().Validate(analysisSettings.GetDataReference());

			// The "IncrDispAndURF" warning is published only when that key is present and this
			// edit changed SourceVariable; other edits publish nothing even when the key is
			// present.
			if (Messages.ContainsKey("IncrDispAndURF") && propertyChanges.ContainsKey("SourceVariable"))
			{
				Melmedex.Core.Messaging.Session.PublishMessage(CurrentContext.AsCommandContext, Melmedex.Core.Messaging.MessageType.Message, string.Empty, string.Empty, Messages["IncrDispAndURF"], string.Empty, string.Empty, Melmedex.Core.Messaging.MessageType.Warning, CurrentContext.AsCommandContext);
			}

			base.HandlePropertyChanges(propertyChanges);
		}

		/// <summary />
		protected override void OnLoad(PersistenceContext context)
		{
			// Validation on load runs only for a transfer saved as UpToDate with an empty error
			// map; any other state, or any recorded error, is loaded as stored.
			if (this.ObjectState == Melmedex.ProjectSchematic.State.UpToDate && Errors.Count == 0)
			{
				SCRulesManager.GetInstance().Validate(GetDataReference());
			}
			base.OnLoad(context);
		}
		#endregion
	}
}
