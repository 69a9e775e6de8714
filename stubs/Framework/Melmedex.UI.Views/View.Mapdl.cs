// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;
using Melmedex.UI.Workspaces;

namespace Melmedex.UI.Views
{
    public partial class View
    {
        private Workspace workspace;

        /// <summary>The workspace the view is in; the host's schematic view, and a view not put in one yet, are in the window's workspace.</summary>
        public Workspace Workspace
        {
            get
            {
                if (workspace == null) workspace = Workspace.Default;
                return workspace;
            }
            set { workspace = value; }
        }

        public Project Project { get { return Session.Current.Project; } }

        /// <summary>The schematic cells (coordinates) each container is shown in.</summary>
        public CoordinateMapDictionary CoordinateMap { get; } = new CoordinateMapDictionary();

        /// <summary>Runs an action of the view under the name the host's undo list shows.</summary>
        public void InvokeOperation(string name, OperationDelegate operation) { operation(); }
    }
}
