using System;

using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.ForteAddin.Data;

namespace Melmedex.ForteAddin.Commands
{
    using Core = Melmedex.Core;

    /// <summary>
    /// Command to acquire connection to Forte cell
    /// Takes reference to ForteResultProvider DataEntity and returns a GUID as connection key
    /// </summary>
    [Core.Commands.Command("AcquireSolutionConnection")]
	[DataEntityMethodForJournaling("Melmedex.ForteAddin:SetupContainer", "ForteSetupData", "AcquireDataConnection")]
	public class AcquireSolutionConnectionCommand : ICommand
	{
		/// <summary>
		/// DataReference to Entity (of type ForteResultProvider ) to which connection is to be made
		/// </summary>
		[Core.Commands.Parameter]
		public Core.DataModel.DataReference Entity
		{
			get;
			set;
		}

        /// <summary>
        /// Returns a GUID as Connection Key
        /// </summary>
        [Core.Commands.Parameter(IsReturnValue = true, IsOptional = true)]
		public Core.Commands.Output<Guid> ConnectionKey
		{
			get;
			set;
		}

        /// <summary>
        /// Resolves the setup data object from the referenced entity's container, then asks it for
        /// a connection key keyed by the entity's type. A failed cast throws rather than returning
        /// an empty key.
        /// </summary>
        public void Execute(IFullContext context)
		{
            // Starts as Guid.Empty but is always overwritten by the call below before being
            // output.
            Guid conn=Guid.Empty;
            ForteSetupData fm = (ForteSetupData)Addin.GetMyObject(this.Entity.Container, nameof(ForteSetupData), context, "Melmedex.ForteAddin.Addin:ForteSetupContainer");

            conn=fm.AcquireSolutionConnection(context,this.Entity.Type);
            
            // The key is written only when the caller supplied an output slot, since the parameter
            // is optional.
            Core.Commands.Output.SetIfNotNull(ConnectionKey, conn);

        }

    }


}
