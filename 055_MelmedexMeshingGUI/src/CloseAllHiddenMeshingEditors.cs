/*
 * Holds two types. The first is a beta context-menu operation that asks the core add-in's
 * application client to close hidden meshing editors; it is shown only when a system reference is
 * selected and beta options are on. The second is an event observer that removes a deleted
 * container's cell ID from the cache and matches save and solve events.
 */
using System;
using Melmedex.Meshing.Core;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.Core.Locale;
using Melmedex.UI.Views;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Events;

namespace Melmedex.Meshing.GUI
{
    [ContextMenuEntry(Priority = 1090.9f)]
    [Visibility(AttributeOptions.BetaFeature | AttributeOptions.Display)]
    [GuiOperation("Close All Hidden Meshing Editors (Beta)", AllowNestedOperations = true)]
    public class CloseAllHiddenMeshingEditors : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // Does nothing when the core add-in has no application client.
            if (Core.Addin.StaticHelper.ApplicationClient != null)
            {
                Core.Addin.StaticHelper.ApplicationClient.CloseAllHiddenMeshingEditors(false);
            }
        }
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Shown only when the selection holds a matching system reference and beta options are
            // enabled; hidden otherwise.
            if ((GetFirstMechanicalSystemReference(context.View) != null) && Melmedex.UI.OptionsHelper.ShowBetaOptions)
            {
                context.Visible = true;
            }
            else
            {
                context.Visible = false;
            }
        }

        static DataReference GetFirstMechanicalSystemReference(Melmedex.UI.Views.View v)
        {
            var selProp = v.GetSelection<DataReference>();
            foreach (var sys in selProp)
            {
                // Returns the first selected reference whose Type is "System" and whose BaseName
                // is "SYS", both compared case-sensitively, or null when there is none.
                if (sys.Type == "System" && sys.BaseName=="SYS")
                {
                    return sys;
                }
            }
            return null;
        }            
    }

    /// <summary>
    /// This class extends and reacts upon Core AddIn related events.
    /// </summary>
    internal class CoreAddinEventHandler : IEventObserver, IEventFilter
    {
        public CoreAddinEventHandler()
        {
            // Subscribes at construction, so creating the instance in Addin.Load is enough to
            // start handling deletions.
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.ContainerDeleted += new EventHandler<FrameworkEventArgs>(frameworkEvents_ContainerDeleted);
        }

        private void frameworkEvents_ContainerDeleted(object sender, FrameworkEventArgs e)
        {
            // A missing or differently typed "Container" value becomes null before it is passed to
            // RemoveContainerFromIdCache.
            ProtectedContainerAccessor container = e.EventInformation.GetData("Container") as ProtectedContainerAccessor;
            Addin.RemoveContainerFromIdCache(container);
        }

        public void Receive(IEvent eventInfo)
        {
        }

        public bool IsMatch(IEvent eventInfo)
        {
            // Matches only these two event names, compared ordinally; Receive takes no action on
            // them.
            if (eventInfo.Name.Equals("FileSaveProjectSelected") ||
                eventInfo.Name.Equals("Solve"))
                return true;
            return false;
        }
    }
}
