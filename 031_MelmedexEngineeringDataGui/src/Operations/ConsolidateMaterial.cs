using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Interfaces;
using Melmedex.EngineeringData.Commands;
using Melmedex.Core.Commands;
using Melmedex.UI;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.GUI;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core;
using Melmedex.EngineeringData.Utilities.Locking;

using OutlineModel = Melmedex.EngineeringData.Gui.Models.OutlineModel;

namespace Melmedex.EngineeringData.Gui.Operations
{
  /// <summary>
  /// Consolidates selected materials that share equal properties and the same unique source, so
  /// duplicates collapse into one.
  /// </summary>
  [Melmedex.UI.Attributes.ApplicableView("Data")]
  [Melmedex.UI.Attributes.GuiOperation("Consolidate", ImageName="Consolidate")]
  [Melmedex.UI.Attributes.ContextMenuEntry(Priority=10.3f)]
  [Melmedex.UI.Attributes.Visibility(Melmedex.UI.Attributes.AttributeOptions.RibbonTab | Melmedex.UI.Attributes.AttributeOptions.ContextMenu)]
  [Melmedex.UI.Attributes.MenuEntry("Edit", Priority=20.3f)]
  public class ConsolidateMaterial : IGuiOperation, IGuiOperationContainer
  {
    /// <summary>
    /// Rebuilt on every callback and every invoke, so Invoke always regroups from the current
    /// selection rather than trusting a stale map.
    /// </summary>
    private Dictionary<IMaterial, List<DataReference>> _consolidateMap = null;

    public void Invoke(GuiOperationContext context)
    {
      //We need to retrieve the materials that are in the UI selection, typically a material collection.
      FillMap(context.Project, context.View.GetSelection<DataReference>().Items);

      // Every key stays, even one with an empty list; the list holds only the references found
      // after the first match, never the first one itself.
      var dict = this._consolidateMap.Where(
          keyValuePair => keyValuePair.Value.Count >= 1
      ).ToDictionary(
          keyValuePair => Melmedex.EngineeringData.DataModel.Addin.GetMaterialDataReference(keyValuePair.Key),
          keyValuePair => keyValuePair.Value
      );

      using (LockHelper.SuspendLocks(context.CommandContext))
      {
        Commands.ConsolidateMaterials.InvokeAndWait(context.CommandContext, dict);
      }
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      Melmedex.UI.Views.TableModel.Coordinate coord = context.Source as Melmedex.UI.Views.TableModel.Coordinate;
      // Row index zero or below is the header row, where consolidation makes no sense.
      if (coord != null && coord.ViewRowIndex <= 0)//Headers
      {
        context.Visible = false;
        return;
      }

      //Get all materials first
      IEnumerable<DataReference> materials = Util.BaseGUIItemContextCheckForMaterials(context, false);

      //Set visiblity as a return value can determine whether or not to show it in the UI
      context.Visible = context.Enabled = this.FillMap(context.QueryContext.Project, materials);
    }

    /// <summary>
    /// Populates the consolidate map which is useful for operations performed by callback
    /// functions.
    /// </summary>
    /// <param name="project">The data model used to bind the materials.</param>
    /// <param name="materials">The material references to group.</param>
    /// <returns>true if will need to consolidate</returns>
    private bool FillMap(IReadDataModel project, IEnumerable<DataReference> materials)
    {
      //Populate the Dictionary<IMaterial, List<DataReference>> _consolidateMap
      //in terms of equivalent materials and their location in outline or library.
      _consolidateMap = new Dictionary<IMaterial, List<DataReference>>();
      //Disable buttons if there are no materials to consolidate
      bool willConsolidate = false;
      foreach (DataReference matDr in materials)
      {
        // References that do not bind to a material are skipped silently, so a mixed selection
        // still works.
        IMaterial material = project.TryBind<IMaterial>(matDr);

        if (material != null)
        {
          bool foundDuplicateMat = false;

          foreach (var uniqueMatDr in _consolidateMap.Keys)
          {
            // Grouping is a linear scan over the keys, so the cost is quadratic in the number of
            // selected materials; the first matching key wins.
            if (uniqueMatDr.MaterialProperties.EqualsTo(material.MaterialProperties) && (uniqueMatDr.UniqueSource(CurrentContext.AsCommandContext) == material.UniqueSource(CurrentContext.AsCommandContext)))
            {
              _consolidateMap[uniqueMatDr].Add(matDr);
              foundDuplicateMat = true;
              break;
            }
          }

          //For a GUI function that has materials selected, you will want to see whether or not to turn it off
          willConsolidate = willConsolidate ? true : foundDuplicateMat;

          if (!foundDuplicateMat)
          {
            // A material with no earlier match becomes a new key with an empty list; later equal
            // materials append to it.
            _consolidateMap.Add(material, new List<DataReference>());
          }
        }
      }

      // False for an empty selection, for one material, or when all materials differ.
      return willConsolidate;
    }
  }
}
