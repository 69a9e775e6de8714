/*
 * Asks the data object behind Entity for a data connection of the requested DataType and hands
 * back the resulting Guid key. The type travels in a MELMEDEXTransferDataArgs object, and the work
 * is done by whatever ITransferData implementation Entity binds to.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.MELMEDEX.Commands
{
	[Command("AcquireSetupDataConnectionCommand", Namespace = "MAPDL", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Interface)]
	public partial class AcquireSetupDataConnectionCommand : ICommand
	{
		private DataReference entity;	
		private string dataType;	
		private Output<Guid> connectionKey;	

		[Parameter]
		public DataReference Entity { get { return entity; } set { entity = value; } }

		[Parameter]
		public string DataType { get { return dataType; } set { dataType = value; } }

		[Parameter(IsReturnValue = true)]
		public Output<Guid> ConnectionKey { get { return connectionKey; } set { connectionKey = value; } }

		public void Execute(IFullContext context)
		{
			var transferArgsDataObject = new Melmedex.MELMEDEX.Core.DataTransfer.MELMEDEXTransferDataArgs();
			transferArgsDataObject.DataType = DataType;
			// The entity is bound through the ITransferData interface, so the command works with
			// any data object that implements it and does no transfer work of its own.
			var transferDataWorker = context.TryBind<ITransferData>(Entity);
			// The key returned by AcquireDataConnection goes to ConnectionKey through
			// Output.SetIfNotNull, which is the command's return value.
			Output.SetIfNotNull(ConnectionKey, transferDataWorker.AcquireDataConnection(context, transferArgsDataObject));
			
		}
	}
	
	
}
