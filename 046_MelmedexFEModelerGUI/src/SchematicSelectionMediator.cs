using Melviren.FEModeler.RemoteItf;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.FEModeler.Core;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;

using System;
using System.Collections.Generic;

namespace Melmedex.FEModeler.GUI
{
    /// <summary>
    /// This class interfaces between the various events in the user interface that dictate setting up the user interface for displaying the
    /// FE Modeler cell and dynamically populating the properties panel as required by selection.
    /// </summary>
    public class SchematicSelectionMediator : IEventObserver
    {
        /// <summary>
        /// One translator instance is registered for whichever FE Modeler container is selected.
        /// </summary>
        private FEPropertyTranslator m_FETranslator;
        private DataContainerReference m_SelectedContainer;
        private DataReference m_SelectedEntity;
        private string m_ActiveViewName;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SchematicSelectionMediator()
        {
            m_FETranslator = new FEPropertyTranslator();
            m_SelectedContainer = null;
            m_ActiveViewName = String.Empty;
            m_SelectedEntity = null;
        }

        /// <summary>
        /// Gets or sets the selected entity.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference SelectedEntity
        {
            get
            {
                return m_SelectedEntity;
            }

            set
            {
                // The old entity is always taken out of the panel, even when the new one is
                // rejected below.
                RemoveSelectedEntityFromProperties();
                m_SelectedEntity = null;

                if (m_SelectedContainer == null)
                    return;

                // A container deleted since selection is dropped, and no entity is shown until one
                // is selected again.
                if (!m_SelectedContainer.IsAlive)
                {
                    m_SelectedContainer = null;
                }
                else
                {
                    m_SelectedEntity = value;
                    AddSelectedEntityToProperties();
                }
            }
        }

        /// <summary>
        /// This method receives events that have
        /// been subscribed to through OnStart.
        /// </summary>
        /// <param name="eventInfo">IEvent eventInfo</param>
        public void Receive(IEvent eventInfo)
        {
            if (eventInfo.Topic == "Project")
            {
                switch (eventInfo.Name)
                {
                    // Before the project is swapped out the translator is unregistered so it does
                    // not refer to the old container.
                    case "ProjectAboutToRecover":
                    case "ProjectAboutToReplace":
                    case "ProjectAboutToRevert":
                    case "ProjectAboutToUnarchive":
                        UnregisterPropertyTranslator();
                        break;
                }
            }

            if ((eventInfo is UISelectionEvent))
            {
                UISelectionEvent selectionEvent = eventInfo as UISelectionEvent;

                if (selectionEvent.View.Name == "ProjectSchematic")
                {
                    if (selectionEvent.HasSelectionChange<DataContainerReference>())
                    {
                        // Clearing the schematic selection empties the panel and unregisters the
                        // translator.
                        if (selectionEvent.GetSelection<DataContainerReference>().Count == 0)
                        {
                            RemoveSelectedEntityFromProperties();
                            UnregisterPropertyTranslator();
                            return;
                        }

                        // Only the first selected container is used for multiple selection.
                        DataContainerReference selectedContainer = selectionEvent.GetSelection<DataContainerReference>()[0];

                        if (!IsFEMContainerSelected(selectedContainer, selectionEvent.View.Workspace))
                            return;

                        // The entity chosen for a previous container is forgotten when the
                        // container changes.
                        if (m_SelectedContainer != selectedContainer)
                        {
                            RemoveSelectedEntityFromProperties();
                            UnregisterPropertyTranslator();
                            m_SelectedEntity = null;
                            m_SelectedContainer = selectedContainer;
                        }

                        DataReferenceTableModel.Instance.RegisterDataReferencePropertyTranslator(m_SelectedContainer, m_FETranslator);

                        // Without the Data view the model itself is shown, since no mesh can be
                        // picked there.
                        if ((m_SelectedEntity == null) || (!IsOutlineDisplayed(selectionEvent)))
                        {
                            RemoveSelectedEntityFromProperties();
                            m_SelectedEntity = Addin.GetFEMModel(CurrentContext.AsCommandContext, m_SelectedContainer);
                        }

                        AddSelectedEntityToProperties();
                    }
                }
                else if (selectionEvent.View.Name == "Data")
                {
                    // Handle selection of items in Details view
                    if (selectionEvent.HasSelectionChange<DataReference>())
                    {
                        IList<Melmedex.Core.DataModel.DataReference> list = selectionEvent.GetSelection<DataReference>();
                        // Empty selection in Data removes the entity from the panel through the
                        // setter.
                        if (list.Count == 0)
                        {
                            SelectedEntity = null;
                            return;
                        }
                        else if (!IsFEMContainerSelected(list[0].Container, selectionEvent.View.Workspace))
                        {
                            return;
                        }

                        DataReference selectedEntity = list[0];
                        SelectedEntity = selectedEntity;
                    }
                }
            }
            else if (eventInfo is ActiveViewChangedEvent)
            {
                ActiveViewChangedEvent viewChangedEvent = eventInfo as ActiveViewChangedEvent;
                // Other views do not change the remembered active view.
                if (viewChangedEvent.NewView.Name == "ProjectSchematic" || viewChangedEvent.NewView.Name == "Data")
                    m_ActiveViewName = viewChangedEvent.NewView.Name;
            }
        }

        /// <summary>
        /// Adds the currently selected entity to the properties navigation using it's property translater.
        /// </summary>
        private void AddSelectedEntityToProperties()
        {
            DataReferenceTableModel.Instance.AddProperties(m_SelectedEntity);
        }

        /// <summary>
        /// This helper method determines if the FE Modeler system is selected.
        /// </summary>
        /// <param name="selectedContainer">Current selection.</param>
        /// <param name="workspace">The current workspace.</param>
        /// <returns>True if the FE Modeler cell is currently selected, false otherwise.</returns>
        private bool IsFEMContainerSelected(DataContainerReference selectedContainer, Workspace workspace)
        {           
            string type = CurrentContext.AsCommandContext.Project.GetContainerType(selectedContainer);

            // Exact type string; must match the one in FETreeModel.GetRoots.
            return type.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup");
        }

        /// <summary>
        /// This helper method determines if the Outline view is being displayed.
        /// </summary>
        /// <param name="selectionEvent">Containes selection event for determining display view.</param>
        /// <returns>True if the Outline view is being displayed, false otherwise.</returns>
        private bool IsOutlineDisplayed(UISelectionEvent selectionEvent)
        {
            foreach (View view in selectionEvent.View.Workspace.GetVisibleViews())
            {
                // Looks only at whether the Data view is visible, not at which view has focus.
                if (view.Name == "Data")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the current selected entity from the property navigation.
        /// </summary>
        private void RemoveSelectedEntityFromProperties()
        {
            // Removing only when present avoids asking the table to remove properties it never
            // had.
            if ((m_SelectedEntity != null) && (DataReferenceTableModel.Instance.HasProperties(m_SelectedEntity)))
            {
                DataReferenceTableModel.Instance.RemoveProperties(m_SelectedEntity);
            }
        }

        /// <summary>
        /// Removes the current property translator.
        /// </summary>
        private void UnregisterPropertyTranslator()
        {
            if (m_SelectedContainer != null)
            {
                DataReferenceTableModel.Instance.UnregisterDataReferencePropertyTranslator(m_SelectedContainer);
            }
        }
    }
}
