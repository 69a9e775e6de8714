/*
 * Keeps an object of type T together with the extension API it was created with and a list of
 * child controllers of the same T, so that subclasses can form a tree.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.DesignXplorer.RomViewer.Core
{
    public abstract class ACTObjectGenericController<T>
    {
        private readonly ICustomAppExtAPI _api;
        private readonly T _controlledObj;
        private readonly List<ACTObjectGenericController<T>> _children;
        
        protected ACTObjectGenericController(ICustomAppExtAPI api, T controlledObj)
        {
            _api = api;
            _controlledObj = controlledObj;
            _children = new List<ACTObjectGenericController<T>>();
        }

        public ICustomAppExtAPI Api { get { return _api; } }

        internal T ControlledObject { get { return _controlledObj; } }

        /// <summary>
        /// Returns the list itself, so callers add children through this property.
        /// </summary>
        public List<ACTObjectGenericController<T>> Children { get { return _children;} }

        /// <summary>
        /// The direct cast throws if Api.Application is not an Application, while the as-cast gives
        /// null if its Controller is not an ApplicationController.
        /// </summary>
        public ApplicationController ApplicationController => ((Application) Api.Application).Controller as ApplicationController;
    }
}
