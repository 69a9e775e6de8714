/*
 * Adapts the core ExtensionAPI base for this module, mainly by answering unit queries through the
 * module's UnitsManager.
 */
using System;

namespace Melmedex.DesignXplorer.Commands
{
    using ACT.Core;

    internal class ExtensionApi : ExtensionAPI
    {
        public ExtensionApi(Extension extension) : base(extension)
        {
        }

        public override void CleanUp()
        {
        }

        internal override string GetCurrentUnitFromQuantityName(string quantityName)
        {
            // Delegates to UnitsManager.GetUserUnitForQuantity and passes the quantity name on
            // unchanged.
            return Core.Units.UnitsManager.GetUserUnitForQuantity(quantityName);
        }

        public override ACT.Core.Application.Model.IApplicationObject ApplicationDataModel
        {
            get { throw new NotImplementedException(); }
        }
    }
}
