using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.DataModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
	/// <summary>
	/// Registered under the "MultiphysicsCoupling" namespace; the journaling attribute ties the
	/// command to the data transfer's SetSettings method on the setup entity.
	/// </summary>
	[CommandAttribute("SetDataTransferSettings", Namespace = "MultiphysicsCoupling")]
	[DataEntityMethodForJournalingAttribute("Melmedex.MultiphysicsCoupling.Core.Addin:Setup",  "DataTransfer" ,"SetSettings")]
	public class SetDataTransferSettings : CommandHelper
	{
		/// <summary>
		/// Data reference to the data transfer.
		/// </summary>
		[ParameterAttribute]
		public DataReference DataTransfer;

		/// <summary>
		/// Setting that defines when the transfers should happen.
		/// </summary>
		[ParameterAttribute]
		public TransferAtType TransferAt;

		/// <summary>
		/// Convergence stability factor for highly non-linear couplings.
		/// </summary>
		[ParameterAttribute]
		public double UnderRelaxationFactor;

		/// <summary>
		/// The target value used when evaluating convergence of the data transfer within a coupling iteration.
		/// </summary>
		[ParameterAttribute]
		public double ConvergenceTarget;

		/// <summary>
		/// Setting that defines the ramping profile.
		/// </summary>
		[ParameterAttribute(IsOptional = true, Default=RampingType.None)]
		public RampingType Ramping;

		/// <summary>
		/// Applies the arguments to the transfer's settings entity, creating that entity first when
		/// the transfer has none or its reference does not bind. ValidateArguments has already
		/// ensured DataTransfer is non-null and of type "DataTransfer".
		/// </summary>
		public override void ExecuteCommand(IFullContext context)
		{
			// All reads and writes below happen under the container's write lock, so the check for
			// existing settings and the creation of new ones cannot interleave with another writer
			// and produce two settings entities.
			using (((IWriteLockContainer)context).ContainerWriteLock(DataTransfer.Container))
			{
				// Get the data transfer entity
				DataTransferEntity dtEntity = context.Project.TryBind<DataTransferEntity>(DataTransfer);
				if (dtEntity == null)
				{
					throw new ArgumentException("DataTransfer does not refer to an existing data transfer");
				}
				
				// Get the transfer settings entity
				
				DataTransferSettingsEntity dtTransferSettingsEntity = null;
				// A transfer that has never had settings carries a null reference here; binding is
				// skipped in that case and the settings entity is created below.
				if (dtEntity.TransferSettings != null)
					dtTransferSettingsEntity = context.Project.TryBind<DataTransferSettingsEntity>(dtEntity.TransferSettings);
				
				// A settings reference that no longer binds is treated the same as having none, so
				// a fresh settings entity replaces it rather than the command failing.
				if(dtTransferSettingsEntity == null)
				{
					// Create the transfer settings entity in the data transfer's container
					dtTransferSettingsEntity = new DataTransferSettingsEntity(DataTransfer.Name + ":TransferSettings", dtEntity.Container);						
					// The new entity is reachable from the data transfer only through this
					// reference; without it the created settings would be orphaned and the next
					// run would create yet another one.
					dtEntity.TransferSettings = dtTransferSettingsEntity.GetDataReference();
				}

				// Every value is overwritten on each run, including Ramping, which holds
				// RampingType.None when the caller did not give it.
				dtTransferSettingsEntity.TransferAt = TransferAt;
				dtTransferSettingsEntity.UnderRelaxationFactor = UnderRelaxationFactor;
				dtTransferSettingsEntity.ConvergenceTarget = ConvergenceTarget;
				dtTransferSettingsEntity.Ramping = Ramping;
			}
		}
		
		/// <summary>
		/// Rejects a missing reference and any reference whose Type is not exactly "DataTransfer",
		/// so ExecuteCommand only ever binds a data transfer entity. The numeric arguments are not
		/// range-checked here.
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{
			if (DataTransfer == null)
			{
				throw new ArgumentException("DataTransfer cannot be null");
			}
			if (DataTransfer.Type != "DataTransfer")
			{
				throw new ArgumentException("DataTransfer not of type : DataTransfer");
			}
		}

#region Invoke static methods
		///<summary>
		///Asynchronous static invocation
		///</summary>
		///<param name="context">can be of either type ICommandContext or IProtectedContext only.</param>
		///<param name="DataTransfer">Data reference to the data transfer.</param>
		///<param name="TransferAt">Setting that defines when the transfers should happen.</param>
		///<param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		///<param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		///<param name="Ramping">Setting that defines the ramping profile.</param>
		///<returns>CommandAsync, Task(asynchronous result of the command)</returns>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			return context.InvokeAsync(commandObj);
		}
		
		///<summary>
		///Synchronous static invocation
		///</summary>
		///<param name="context">can be of either type ICommandContext or IProtectedContext only.</param>
		///<param name="DataTransfer">Data reference to the data transfer.</param>
		///<param name="TransferAt">Setting that defines when the transfers should happen.</param>
		///<param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		///<param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		///<param name="Ramping">Setting that defines the ramping profile.</param>
		///<returns></returns>
		public static void InvokeAndWait(IProtectedContext context, DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			var invokeConfiguration = new InvokeConfiguration();
			// Marks the invocation as one whose result is blocked on, since Wait is called right
			// after on the returned result.
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, commandObj).Wait();
		}

		///<summary>
		///Asynchronous static invocation
		///</summary>
		///<param name="context">can be of either type ICommandContext or IProtectedContext only.</param>
		///<param name="progressMonitor">Progress monitor</param>
		///<param name="DataTransfer">Data reference to the data transfer.</param>
		///<param name="TransferAt">Setting that defines when the transfers should happen.</param>
		///<param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		///<param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		///<param name="Ramping">Setting that defines the ramping profile.</param>
		///<returns>CommandAsync, Task(asynchronous result of the command)</returns>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			return context.InvokeAsync(progressMonitor, commandObj);
		}

		///<summary>
		///Synchronous static invocation
		///</summary>
		///<param name="context">can be of either type ICommandContext or IProtectedContext only.</param>
		///<param name="progressMonitor">Progress monitor</param>
		///<param name="DataTransfer">Data reference to the data transfer.</param>
		///<param name="TransferAt">Setting that defines when the transfers should happen.</param>
		///<param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		///<param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		///<param name="Ramping">Setting that defines the ramping profile.</param>
		///<returns></returns>
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			// The progress monitor travels inside the configuration here, because this overload
			// passes a configuration rather than the monitor itself.
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, commandObj).Wait();
		}

		///<summary>
		///Asynchronous static invocation
		///</summary>
		///<param name="context">can be of either type ICommandContext or IProtectedContext only.</param>
		///<param name="invokeConfiguration">Configuration for how to invoke the command.</param>
		///<param name="DataTransfer">Data reference to the data transfer.</param>
		///<param name="TransferAt">Setting that defines when the transfers should happen.</param>
		///<param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		///<param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		///<param name="Ramping">Setting that defines the ramping profile.</param>
		///<returns>CommandAsync, Task(asynchronous result of the command)</returns>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			return context.InvokeAsync(invokeConfiguration, commandObj);
		}

		///<summary>
		///Synchronous static invocation
		///</summary>
		///<param name="context">can be of either type ICommandContext or IProtectedContext only.</param>
		///<param name="invokeConfiguration">Configuration for how to invoke the command.</param>
		///<param name="DataTransfer">Data reference to the data transfer.</param>
		///<param name="TransferAt">Setting that defines when the transfers should happen.</param>
		///<param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		///<param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		///<param name="Ramping">Setting that defines the ramping profile.</param>
		///<returns></returns>
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			// The caller's configuration is cloned before WillBeWaitedFor is set, so the object
			// passed in is left unchanged and can be reused for other invocations.
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, commandObj).Wait();
		}

		///<summary>
		///Asynchronous static invocation
		///</summary>
		///<param name="DataTransfer">Data reference to the data transfer.</param>
		///<param name="TransferAt">Setting that defines when the transfers should happen.</param>
		///<param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		///<param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		///<param name="Ramping">Setting that defines the ramping profile.</param>
		///<returns>CommandAsync, Task(asynchronous result of the command)</returns>
		public static CommandAsyncResult InvokeAsync(DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			// The overloads without a context run in CurrentContext.AsCommandContext, so they
			// depend on a current context being present on the calling thread.
			return CurrentContext.AsCommandContext.InvokeAsync(commandObj);
		}
		
		///<summary>
		///Synchronous static invocation
		///</summary>
		///<param name="DataTransfer">Data reference to the data transfer.</param>
		///<param name="TransferAt">Setting that defines when the transfers should happen.</param>
		///<param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		///<param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		///<param name="Ramping">Setting that defines the ramping profile.</param>
		///<returns></returns>
		public static void InvokeAndWait(DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, commandObj).Wait();
		}
		
		///<summary>
		///Asynchronous static invocation
		///</summary>
		///<param name="invokeConfiguration">Configuration for how to invoke the command.</param>
		///<param name="DataTransfer">Data reference to the data transfer.</param>
		///<param name="TransferAt">Setting that defines when the transfers should happen.</param>
		///<param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		///<param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		///<param name="Ramping">Setting that defines the ramping profile.</param>
		///<returns>CommandAsync, Task(asynchronous result of the command)</returns>
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, commandObj);
		}

		///<summary>
		///Synchronous static invocation
		///</summary>
		///<param name="invokeConfiguration">Configuration for how to invoke the command.</param>
		///<param name="DataTransfer">Data reference to the data transfer.</param>
		///<param name="TransferAt">Setting that defines when the transfers should happen.</param>
		///<param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		///<param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		///<param name="Ramping">Setting that defines the ramping profile.</param>
		///<returns></returns>
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			// Cloned for the same reason as in the context overload: setting WillBeWaitedFor must
			// not alter the caller's configuration.
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, commandObj).Wait();
		}

		/// <summary>
		/// Create a command of type 'SetDataTransferSettings'
		/// </summary>
		/// <returns>A command object that can be invoked later.</returns>
		public static SetDataTransferSettings Create()
		{
			return new SetDataTransferSettings();
		}

		/// <summary>
		/// Create a command of type 'SetDataTransferSettings'
		/// </summary>
		/// <param name="DataTransfer">Data reference to the data transfer.</param>
		/// <param name="TransferAt">Setting that defines when the transfers should happen.</param>
		/// <param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		/// <param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		/// <returns>A command object that can be invoked later.</returns>
		public static SetDataTransferSettings Create(DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget)
		{
			// Ramping is not set by this overload, so it is not recorded in the specified-argument
			// list and the field stays at its default value.
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			return commandObj;
		}
		/// <summary>
		/// Create a command of type 'SetDataTransferSettings'
		/// </summary>
		/// <param name="DataTransfer">Data reference to the data transfer.</param>
		/// <param name="TransferAt">Setting that defines when the transfers should happen.</param>
		/// <param name="UnderRelaxationFactor">Convergence stability factor for highly non-linear couplings.</param>
		/// <param name="ConvergenceTarget">The target value used when evaluating convergence of the data transfer within a coupling iteration.</param>
		/// <param name="Ramping">Setting that defines the ramping profile.</param>
		/// <returns>A command object that can be invoked later.</returns>
		public static SetDataTransferSettings Create(DataReference DataTransfer, TransferAtType TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, RampingType Ramping)
		{
			var commandObj = new SetDataTransferSettings();
			commandObj.SetDataTransfer(DataTransfer);
			commandObj.SetTransferAt(TransferAt);
			commandObj.SetUnderRelaxationFactor(UnderRelaxationFactor);
			commandObj.SetConvergenceTarget(ConvergenceTarget);
			commandObj.SetRamping(Ramping);
			return commandObj;
		}
#endregion

#region Methods for specifying arguments
		/// <summary>
		/// Specify a value for the argument DataTransfer
		/// </summary>
		public SetDataTransferSettings SetDataTransfer(DataReference new_DataTransfer)
		{
			DataTransfer = new_DataTransfer;
			// Each setter records the argument name so the command knows which parameters were
			// given explicitly. Calling a setter twice adds the name twice, since the list does
			// not filter duplicates.
			_arguments_.Add("DataTransfer");
			return this;
		}
		/// <summary>
		/// Specify a value for the argument TransferAt
		/// </summary>
		public SetDataTransferSettings SetTransferAt(TransferAtType new_TransferAt)
		{
			TransferAt = new_TransferAt;
			_arguments_.Add("TransferAt");
			return this;
		}
		/// <summary>
		/// Specify a value for the argument UnderRelaxationFactor
		/// </summary>
		public SetDataTransferSettings SetUnderRelaxationFactor(double new_UnderRelaxationFactor)
		{
			UnderRelaxationFactor = new_UnderRelaxationFactor;
			_arguments_.Add("UnderRelaxationFactor");
			return this;
		}
		/// <summary>
		/// Specify a value for the argument ConvergenceTarget
		/// </summary>
		public SetDataTransferSettings SetConvergenceTarget(double new_ConvergenceTarget)
		{
			ConvergenceTarget = new_ConvergenceTarget;
			_arguments_.Add("ConvergenceTarget");
			return this;
		}
		/// <summary>
		/// Specify a value for the argument Ramping
		/// </summary>
		public SetDataTransferSettings SetRamping(RampingType new_Ramping)
		{
			Ramping = new_Ramping;
			_arguments_.Add("Ramping");
			return this;
		}
		/// <summary>
		/// Invoke the command synchronously in the context that specified.
		/// </summary>
		/// <param name="context">The context to invoke the command within.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			// Blocks the calling thread until the command finishes; unlike the static
			// InvokeAndWait overloads, this one does not set WillBeWaitedFor.
			context.InvokeAsync(this).Wait();
		}

		/// <summary>
		/// Invoke the command asynchronously in the context that specified.
		/// </summary>
		/// <param name="context">The context to invoke the command within.</param>
		/// <returns>The task that represents the asynchronous operation.</returns>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		/// <summary>
		/// Invoke the command synchronously in the context that specified.
		/// </summary>
		/// <param name="progressMonitor">A progress monitor object to monitor the progress of the operation.</param>
		/// <param name="context">The context to invoke the command within.</param>
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		/// <summary>
		/// Invoke the command asynchronously in the context that specified.
		/// </summary>
		/// <param name="progressMonitor">A progress monitor object to monitor the progress of the operation.</param>
		/// <param name="context">The context to invoke the command within.</param>
		/// <returns>The task that represents the asynchronous operation.</returns>
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
#endregion

#region Generic helper methods
		/// <summary>
		/// Exposes the names recorded by the setters. The setter copies the incoming sequence into
		/// a new list, so later changes to the caller's collection do not affect the command; a
		/// null value makes the List constructor throw.
		/// </summary>
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set
			{
				_argumentsList_ = new List<string>(value);
			}
		}

		/// <summary>
		/// Maps a parameter name to its documentation text. The empty name returns the command
		/// summary, and any unknown name returns null.
		/// </summary>
		public static string _GetDocumentation_(string paramName)
		{
			switch (paramName)
			{
			case "":
				return @"<summary>
 Sets the transfer settings of a data transfer
 </summary>";
			case "DataTransfer":
				return @"Data reference to the data transfer.";
			case "TransferAt":
				return @"Setting that defines when the transfers should happen.";
			case "UnderRelaxationFactor":
				return @"Convergence stability factor for highly non-linear couplings.";
			case "ConvergenceTarget":
				return @"The target value used when evaluating convergence of the data transfer within a coupling iteration.";
			case "Ramping":
				return @"Setting that defines the ramping profile.";
			default:
				return null;
			}
		}

		/// <summary>
		/// Created lazily on first use, so a command whose setters were never called keeps a null
		/// backing list and _SpecifiedArguments_ returns null rather than an empty sequence.
		/// </summary>
		private List<string> _arguments_
		{
			get
			{
				if(_argumentsList_ == null)
					_argumentsList_ = new List<string>();
				return _argumentsList_;
			}
		}
		public bool _IsArgListProcessed_ = false;

		private List<string> _argumentsList_;
#endregion
	}
}
