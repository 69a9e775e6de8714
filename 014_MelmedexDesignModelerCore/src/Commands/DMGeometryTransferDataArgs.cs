/*
 * Carries one settable data type string as the argument object of a geometry transfer. The
 * property reads and writes the backing field with no checks, so null or empty values are kept as
 * given.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Events;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignModeler.Core.DataModel;


namespace Melmedex.DesignModeler.Core.Commands
{
    public class DMGeometryTransferDataArgs : ITransferDataArgs
    {
        private string dataType;
        public String DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
    }
}
