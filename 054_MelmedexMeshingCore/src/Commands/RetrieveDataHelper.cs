/*
 * Looks up transfer data previously acquired for a stored reference and key, returning its data or
 * raising a user-facing error if none exists.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core.Commands;
using Melmedex.Addins.Infrastructure.Exceptions;

namespace Melmedex.Meshing.Core.Commands
{
	public class RetrieveDataHelper : DataTransferBase
	{
		private DataReference entity;
		private Guid key;

		public RetrieveDataHelper(DataReference e,Guid k)
		{
			this.entity = e;
			this.key = k;
		}

		public DataReference Execute( IFullContext context )
		{
			KeyValuePair<string, TransferData> transferData = base.FindTransferDataByGUID(context, this.entity.Container, this.key);
			// A null key, as in a default KeyValuePair, signals no match, so Value is never read
			// in that case.
			if ( transferData.Key == null )
			{
				throw new AddinUserException(Message.Format("The Data Connection must be acquired before attempting to retrieve the data {0}:{1}", new object[]
				{
					this.entity.Name,
					this.key.ToString()
				}));
			}
			// Returns the found entry's data, not the stored reference.
			return transferData.Value.Data;
        }
    }
}
