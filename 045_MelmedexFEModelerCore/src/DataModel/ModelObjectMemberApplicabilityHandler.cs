/*
 * Chooses which model object members to commit. It returns an empty array unless the program runs
 * interactively, the "Data" view is its workspace's active view, and that view's first tree root
 * has at least one child. In that case UnitSystem is returned, plus GeometryImportAnalysisType
 * when the ShowBetaOptions preference is true.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;
using Melmedex.Core.Preference.Queries;

#endregion

namespace Melmedex.FEModeler.Core.DataModel
{
    public class ModelObjectMemberApplicabilityHandler
    {
        #region Methods
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj,Dictionary<string, object> data, IQueryContext context)
        {
            List<string> membersToCommit = new List<string>();
            
            if (UIManager.IsRunningInteractively)
            {
                UIManager uiManager = UIManager.Instance;
                Workspace workspace =uiManager.GetActiveWorkspace();
                View dataView = workspace.GetView("Data");
                if (dataView != null && dataView == dataView.Workspace.ActiveView)
                {
                    // The Data view's model is cast directly to TreeTableAdapter. Only the first
                    // root returned is checked for children.
                    TreeTableAdapter adapter = (TreeTableAdapter)dataView.Model;
                    List<TreeNodeInfo> roots = new List<TreeNodeInfo>(adapter.TreeModel.GetRoots(adapter.TreeContext));
                    if (roots.Count > 0)
                    {
                        TreeNodeInfo root = roots[0];
                        if (ListOperations.Count(adapter.TreeModel.GetChildren(root)) > 0)
                        {
                            membersToCommit.Add("UnitSystem");
                            // The preference query's result is unboxed straight to bool. Beta
                            // members are added only when it is true.
                            bool showBetaOptions = (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
                            if (showBetaOptions)
                            {
                                membersToCommit.Add("GeometryImportAnalysisType");
                            }
                        }
                    }
                }
            }
            return membersToCommit.ToArray();
        }
        #endregion
    }
}
