/*
 * Provides the menu operations for the Resource Filter and outline views. Each class pairs Invoke,
 * which performs the action, with GuiItemCallBack, which sets the item's Visible and Enabled
 * flags. The operations add an engineering data container as a favorite library and remove
 * favorite libraries, offering to save containers that are still being edited. CreateMaterial and
 * AddMaterialContextMenu are marked obsolete and add a uniquely named material to a container.
 * Container state is read inside a container read lock. AddMaterialContextMenu reuses
 * CreateMaterial's visibility check and then narrows it to the outline's Data table.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.Units.DataModel;
using Melmedex.Units.Queries;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.EngineeringData.Gui.Operations
{
    /// <summary>
    /// Adds an Engineering Data library to the Favorites.
    /// </summary>
    [GuiOperation("Add Library")]
    [VisibilityAttribute(Melmedex.UI.Attributes.AttributeOptions.HideIfInvisibleParent | Melmedex.UI.Attributes.AttributeOptions.HideIfInvisibleToUser | Melmedex.UI.Attributes.AttributeOptions.HideIfNoSelection)]
    [ApplicableView("Resource Filter")]
    public class CreateLibrary : IGuiOperation, IGuiOperationContainer
    {
        //To allow adding a library to the Favorites from the Resource Filter or from the Outline
        public void Invoke(GuiOperationContext context)
        {
            // The project is needed later to resolve the chosen container into its engineering
            // data object.
            var project = context.CommandContext.Project;
            // Stays null until one of the two selection paths below supplies a container, and that
            // null is what triggers the fallback and the final check.
            DataContainerReference selectedContainerRef = null;

            //Resource Filter case
            foreach (DataContainerReference containerRef in context.View.GetSelection<DataContainerReference>())
            {
                // Each candidate is tested under its own read lock. The first engineering data
                // container wins, and the break means any later selections are ignored.
                using (LockHelper.ContainerReadLock(context.CommandContext, containerRef))
                {
                    if (Commands.Util.IsEDContainer(context.CommandContext, containerRef))
                    {
                        selectedContainerRef = containerRef;
                        break;
                    }
                }
            }

            //Outline View case
            if (selectedContainerRef == null)
            {
                // Outline fallback: only a single selected reference of type
                // EngineeringDataCategory counts, and its owning container becomes the candidate.
                var dr = context.View.GetSingleUISelection<DataReference>();
                if (dr != null && dr.Type == "EngineeringDataCategory")
                    selectedContainerRef = dr.Container;
            }

            // The outline path has not yet tested the container type, so it is checked here. A
            // missing or non-engineering-data container ends the operation with an
            // ArgumentException.
            if (selectedContainerRef == null || !Commands.Util.IsEDContainer(context.CommandContext, selectedContainerRef))
                throw new ArgumentException();

            using (LockHelper.ContainerReadLock(context.CommandContext,selectedContainerRef))
            {
                //Prepare for favoriting
                var edContainer = Util.GetEDContainer(project, selectedContainerRef, false);
                // A container with no Source cannot be recorded as a library. The user is told to
                // save first, and no event is published.
                if (string.IsNullOrEmpty(edContainer.Source))
                {
                    MessageBox.Show(Locale.SaveItemBeforeAddToFavorite(edContainer.DisplayName));
                    return;
                }
                LibraryRecord record = Commands.Addin.LibraryManager.GetRecord(edContainer);
                // An existing record prevents a duplicate library entry, but the change event
                // below is still published in both cases.
                if (record == null)
                {
                    Commands.Addin.LibraryManager.AddNormalLibrary(edContainer.Source, edContainer.DisplayName);
                }
                // PublishAndWait blocks until subscribers have handled the FavoriteChanged event
                // for this container.
                context.EventManager.PublishAndWait(new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", selectedContainerRef));
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Always shown and enabled here, so hiding depends only on the class's visibility
            // attributes.
            context.Enabled = context.Visible = true;
        }
    }

    //Remove a library from the Favorites.
    [ContextMenuEntry(Priority = 20.2f)]
    [VisibilityAttribute(Melmedex.UI.Attributes.AttributeOptions.HideIfInvisibleParent | Melmedex.UI.Attributes.AttributeOptions.HideIfInvisibleToUser | Melmedex.UI.Attributes.AttributeOptions.HideIfNoSelection)]
    [GuiOperation("Remove from List")]
    [ApplicableView("Resource Filter")]
    public class RemoveFavoriteLibrary : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // Records are handled in order. Choosing Cancel for one record stops the loop, so
            // earlier records stay removed and later ones are untouched.
            foreach (LibraryRecord library in context.View.GetSelection<LibraryRecord>())
            {
                //Save changes if needed before removing from Favorites
                if (library.Container != null && library.Container.InEditeMode)
                {
                    // Yes saves the container before removal, No removes it without saving, and
                    // Cancel aborts.
                    DialogResult result = MessageBox.Show(null, Locale.SaveChangedContainer, Locale.PromptForSave, MessageBoxType.Question, MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Cancel)
                        return;
                    else if (result == DialogResult.Yes)
                    {
                        //Acquire information needed for save materials
                        GetMaterials.InvokeAndWait(context.CommandContext, library.Container.ContainerReference, string.Empty);

                        //Acquire information needed for save library
                        DataReference unitSystemDataRef = GetProjectUnitSystemQuery.InvokeAndWait(context.CommandContext);
                        string unitSystem = string.Empty;
                        using (LockHelper.ContainerReadLock(context.CommandContext, unitSystemDataRef.Container))
                        {
                            var targetUnitSystem = context.Project.Bind<UnitSystemEntity>(unitSystemDataRef);
                            if (targetUnitSystem != null)
                                unitSystem = targetUnitSystem.UnitSystemName;
                        }

                        //Invoke commands
                        SaveLibrary.InvokeAndWait(context.CommandContext, library.Container.ContainerReference, string.Empty);
                    }
                }

                //remove the library
                Util.RemoveLibrary(context.CommandContext, library);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Hidden unless the add-in is initialized and engineering data is being edited in this
            // workspace.
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
            {
                context.Visible = context.Enabled = false;
                return;
            }

            //The pattern checks if the first row is clicked.
            if (context.Source != null && context.Source is Coordinate && (context.Source as Coordinate).ViewRowIndex <= 0)
            {
                // A click on the header row (ViewRowIndex 0 or below) hides the item but leaves
                // Enabled unchanged.
                context.Visible = false;
                return;
            }

            bool visible = false;
            // The loop only tests whether this check yields at least one library record. If it
            // yields one, the item is shown and enabled.
            var libraryItems = Util.BaseGUIItemContextCheckForLibrary(context, "ignore:Engineering Data Favorite Library");

            foreach (LibraryRecord item in libraryItems)
            {
                visible = true;
                break;
            }
            
            context.Visible = context.Enabled = visible;
        }
    }

    //Adds a material to an existing Engineering data container
    //OBSOLTE! The following code is no longer called after favorties are converted to libraries
    //moving code for legacy code preservation.

    // GuiOperation to add new material to engineering data document
#pragma warning disable CS0618 // Type or member is obsolete
    [Obsolete]
    public class CreateMaterial : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // A null container is passed straight through, and ExecuteAddMaterial turns it into a
            // no-op.
            var container = context.View.GetSelectedEDContainer();
            ExecuteAddMaterial(context.CommandContext, container);
        }

        /// <summary>
        /// Returns null when there is no container. Otherwise it returns the reference produced by
        /// the create-material command.
        /// </summary>
        internal static DataReference ExecuteAddMaterial(IProtectedContext context, DataContainerReference container)
        {
            if (container == null)
                return null;

            string name = Locale.NewMaterialName;
            string materialName = null;

            using (LockHelper.ContainerReadLock(context, container))
            {
                var edContainer = Util.GetEDContainer(context.Project, container, false);
                // The localized base name is made unique against the library's existing materials
                // while the read lock is held.
                materialName = edContainer.Library.GetMaterials().GetUniqueName(name);
            }

            // The command runs after the read lock has been released.
            return Commands.CreateMaterial.InvokeAndWait(context, container, materialName);
        }

        public virtual void GuiItemCallBack(GuiInformationContext context)
        {
            // process in outline pane, for the active container
            DataContainerReference container = Models.OutlineModel.Instance(context.Workspace).Container;
            if (container == null)
            {
                context.Visible = context.Enabled = false;
                return;
            }

            // make command visible/enabled if container is in edit mode or is project container and project is editable
            if (!Util.IsEDContainerEditable(context.QueryContext, container))
            {
                // A container that is not editable stays visible only when it is the project's
                // engineering data container and IsViewingSlaveEDCell is true.
                if (!Commands.Util.IsProjectEDContainer(context.QueryContext, container) || !Gui.Operations.EditEngineeringData.IsViewingSlaveEDCell)
                {
                    using (LockHelper.ContainerReadLock(context.QueryContext, container))
                        context.Visible = context.Enabled = false;
                    return;
                }
            }
            context.Visible = context.Enabled = true;
        }

        public virtual void Cancel()
        {

        }
    }

    // GuiOperation to add a new material context menu
    [Obsolete]
    public class AddMaterialContextMenu : CreateMaterial
    {
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // The base rules run first, and this override can only hide an item the base rules
            // made visible.
            base.GuiItemCallBack(context);
            if (context.Visible)
            {
                // The view must be named Data, and its table model must be the very instance of
                // the workspace's outline model.
                if (context.View.Name != "Data" || !object.ReferenceEquals((context.View as Melmedex.UI.Views.TableView).TableModel, Models.OutlineModel.Instance(context.Workspace)))
                    context.Visible = context.Enabled = false;
                else
                {
                    // The pattern checks if the first row is clicked.
                    if (context.Source != null && context.Source is Coordinate && (context.Source as Coordinate).ViewRowIndex <= 0)
                        context.Visible = context.Enabled = false;
                }
            }
        }
    }
#pragma warning restore CS0618 // Type or member is obsolete
}
