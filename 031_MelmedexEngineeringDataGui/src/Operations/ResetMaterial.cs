/*
 * Refreshes the selected materials from the linked data source named by each material's unique
 * source string. Invoke walks the selected outline materials, asks once for confirmation before
 * the first refresh, and runs UpdateMaterial with the unique ID, company and provider name parsed
 * from that string. The callback hides the item when the add-in is not initialized, the outline
 * view lacks focus or a header was clicked. It disables the item when any selected material has no
 * source string or its data source does not exist.
 */
using Melmedex.Core.Commands;

using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using System.Collections.Generic;
using Melmedex.EngineeringData.DataProvider;

namespace Melmedex.EngineeringData.Gui.Operations
{
    /// <summary>
    // Reset one or more materials in the Engineering Data Source to the values found in their linked data source.
    /// </summary>
    [GuiOperation("Refresh From Linked Source", ImageName = "LinkRefresh16x16")]
    [ContextMenuEntry(Priority = 12.1f)]
    [Visibility(AttributeOptions.FilterItem | AttributeOptions.ContextMenuItem | AttributeOptions.GroupedItem)]
    [ApplicableView("Data")]
    public class ResetMaterial : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        // Reset one or more materials in the Engineering Data Source to the values found in their linked data source.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            bool confirmed = false;
            // confirmed carries across loop iterations, so the Yes/No prompt appears at most once
            // per invocation.
            foreach (Melmedex.Core.DataModel.DataReference drMaterial in Gui.Util.GetSelectedEntityInOutline(context.View, "Material", false, true))
            {
                Material.IMaterial mat = null;
                using (LockHelper.ContainerReadLock(context.CommandContext, drMaterial.Container))
                {
                    mat = context.Project.Bind<Material.IMaterial>(drMaterial);

                    // A material with no source string ends the whole loop, so materials after it
                    // are not refreshed, while earlier ones already were.
                    if (string.IsNullOrEmpty(mat.UniqueSource(context.CommandContext)))
                    {
                        // Material has no unique source string to use for searching. So nothing we can do.
                        return;
                    }

                    if (!confirmed)
                    {
                        // Declining ends the operation before any update is made.
                        if (MessageBox.Show(null, Locale.RefreshItem, Locale.Confirm, MessageBoxType.Question, MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return;
                        }

                        confirmed = true;
                    }
                }

                // DataProviderManager splits the source string into unique ID, company and
                // provider name, and the update runs after the read lock is released.
                Commands.UpdateMaterial.InvokeAndWait(context.CommandContext, drMaterial, DataProviderManager.GetUniqueIDFromDataSourceStr(mat.UniqueSource(context.CommandContext)), DataProviderManager.GetCompanyFromSourceString(mat.UniqueSource(context.CommandContext)), DataProviderManager.GetProviderNameFromSourceString(mat.UniqueSource(context.CommandContext)));
                mat = context.Project.Bind<Material.IMaterial>(drMaterial);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!Addin.HasInitialized || !Addin.OutlineViewHasFocus)
            {
                context.Visible = context.Enabled = false;
                return;
            }

            // A header click hides the item and leaves Enabled unchanged.
            if (context.Source != null && context.Source is Coordinate && (context.Source as Coordinate).ViewRowIndex <= 0)
            {
                // Clicked on a row header or col header.
                context.Visible = false;
                return;
            }

            // Any material with an empty source string, or whose data source does not exist,
            // disables the item; this loop never sets visibility.
            IEnumerable<Melmedex.Core.DataModel.DataReference> drMaterials = Util.BaseGUIItemContextCheckForMaterials(context, false);
            foreach (Melmedex.Core.DataModel.DataReference drMaterial in drMaterials)
            {
                using (LockHelper.ContainerReadLock(context.QueryContext, drMaterial.Container))
                {
                    Material.IMaterial mat = context.QueryContext.Project.Bind<Material.IMaterial>(drMaterial);
                    if (string.IsNullOrEmpty(mat.UniqueSource(context.QueryContext)) || !DataProviderManager.DataSourceExists(mat.UniqueSource(context.QueryContext)))
                    {
                        context.Enabled = false;
                        return;
                    }
                }
            }
        }
    }
}
