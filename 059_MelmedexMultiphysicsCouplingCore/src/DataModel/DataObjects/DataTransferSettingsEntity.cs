/*
 * Stores the settings for one transfer: when data is transferred, ramping, under-relaxation factor
 * and convergence target. It is kept as a separate entity owned by one DataTransferEntity in the
 * same container. The owner is found by scanning the container, not through a stored back
 * reference. Edits rerun SCRulesManager validation on the owning transfer and on the container's
 * first AnalysisSettingsEntity, and publish warnings keyed in Messages. Loading validates this
 * entity and its owner.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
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

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	/// <summary />
	[DataEntity("DataTransferSettings", Exposure = ExposureLevel.None)]
	public class DataTransferSettingsEntity : DataObject, ICopyableToContainer
	{
		private TransferAtType transferAt;
		private RampingType ramping;
		private double underRelaxationFactor;
		private double convergenceTarget;

		/// <summary />
		public DataTransferSettingsEntity(string name, DataObjectContainer container)
			: base(name, container)
		{
		}

		/// <summary />
		public DataTransferSettingsEntity(DataTransferSettingsEntity masterSettings, string name, DataObjectContainer container)
			: base(name, container)
		{
			// Only the four settings are copied; ObjectState, Messages and Errors are not taken
			// from the master.
			Ramping = masterSettings.Ramping;
			TransferAt = masterSettings.transferAt;
			UnderRelaxationFactor = masterSettings.underRelaxationFactor;
			ConvergenceTarget = masterSettings.convergenceTarget;
		}

		/// <summary />
		public static IList<TransferAtType> GetValidTransferAtOptions
		{
			get
			{
				// Builds a new list on every call, holding StartOfIteration alone.
				List<TransferAtType> options = new List<TransferAtType>();

				options.Add(TransferAtType.StartOfIteration);

				return options;
			}
		}

		/// <summary />
		[Spec(Label = "Tranfer At", Group = "Data Transfer Settings", Default = TransferAtType.StartOfIteration)]
		public TransferAtType TransferAt
		{
			get
			{
				return this.transferAt;
			}
			set
			{
				this.transferAt = value;
			}
		}

		/// <summary />
		[Spec(Label = "Ramping", Group = "Data Transfer Settings", Default = 0)]
		public RampingType Ramping
		{
			get
			{
				return this.ramping;
			}
			set
			{
				this.ramping = value;
			}
		}

		/// <summary />
		[Spec(Label = "Under Relaxation Factor", Group = "Data Transfer Settings", Default = 1)]
		public double UnderRelaxationFactor
		{
			get
			{
				return this.underRelaxationFactor;
			}
			set
			{
				this.underRelaxationFactor = value;
			}
		}

		/// <summary />
		[Spec(Label = "Convergence Target", Group = "Data Transfer Settings", Default = 0.01)]
		public double ConvergenceTarget
		{
			get
			{
				return this.convergenceTarget;
			}
			set
			{
				this.convergenceTarget = value;
			}
		}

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
		public DataTransferEntity GetContainingDataTransfer
		{
			get
			{
				// Linear scan that returns the first DataTransferEntity in this container whose
				// TransferSettings compares equal to this entity's reference, or null when no
				// transfer holds it.
				DataReference dataRef = GetDataReference();
				IEnumerable<DataTransferEntity> dataTransfers = Container.GetDataObjectsByType<DataTransferEntity>();
				foreach (DataTransferEntity transfer in dataTransfers)
				{
					if (transfer.TransferSettings == dataRef)
					{
						return transfer;
					}
				}
				return null;
			}
		}

		/// <summary />
		/// <returns>Valid Ramping Types for the Source Variable Specified in the containing Data Transfer</returns>
		public IList<RampingType> GetValidRampingOptions()
		{
			// Returns None and Linear on every call; the list reads no state of this entity or of
			// its transfer.
			List<RampingType> options = new List<RampingType>();

			options.Add(RampingType.None);
			options.Add(RampingType.Linear);

			return options;
		}

		/// <summary />
		public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
		{
			// The copy keeps this entity's Name in the target container and is validated before
			// its reference is returned to the caller.
			DataTransferSettingsEntity copySettings = new DataTransferSettingsEntity(this, Name, container);
			SCRulesManager.GetInstance().Validate(copySettings.GetDataReference());
			return copySettings.GetDataReference();
		}

		#region DataEntity Method Overrides
		/// <summary />
		protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
		{
			// Unlike DataTransferEntity, this handler runs the base handler first, before the
			// owning transfer is validated.
			base.HandlePropertyChanges(propertyChanges);
			DataTransferEntity transfer = this.GetContainingDataTransfer;
			// A settings entity with no owning transfer skips this validation but still goes on to
			// the Ramping warning and the analysis settings.
			if (transfer != null)
			{
				SCRulesManager.GetInstance().Validate(transfer.GetDataReference());
			}

			if (Messages.ContainsKey("Ramping"))
			{
				ErrorHelper.PublishWarningMessage(Messages["Ramping"]);
			}

			AnalysisSettingsEntity analysisSettings = ListOperations.First(Container.GetDataObjectsByType<AnalysisSettingsEntity>());
			SCRulesManager.GetInstance().Validate(analysisSettings.GetDataReference());

			// The "IncrDispAndURF" warning fires only when that key is present and this edit
			// touched UnderRelaxationFactor.
			if (Messages.ContainsKey("IncrDispAndURF") && propertyChanges.ContainsKey("UnderRelaxationFactor"))
			{
				Melmedex.Core.Messaging.Session.PublishMessage(CurrentContext.AsCommandContext, Melmedex.Core.Messaging.MessageType.Message, string.Empty, string.Empty, Messages["IncrDispAndURF"], string.Empty, string.Empty, Melmedex.Core.Messaging.MessageType.Warning, CurrentContext.AsCommandContext);
			}
		}

		/// <summary />
		protected override void OnLoad(PersistenceContext context)
		{
			// When loaded as UpToDate with an empty error map, this entity and then its owning
			// transfer are validated, so the owner must already be present in the container for
			// the second call.
			if (this.ObjectState == Melmedex.ProjectSchematic.State.UpToDate && Errors.Count == 0)
			{
				SCRulesManager.GetInstance().Validate(GetDataReference());
				SCRulesManager.GetInstance().Validate(GetContainingDataTransfer.GetDataReference());
			}
			base.OnLoad(context);
		}
		#endregion
	}
}
