/*
 * Presents a wizard's steps as a chain of step entities joined by link components, in the order
 * the steps appear in the wizard tag. The constructor wraps each existing Step tag and links every
 * step to the one after it. It also registers a single tool that connects three callbacks:
 * CreateStepTool builds the form, CreateStepEntity inserts the new step, and DestroyStep removes
 * one. Both insertion and removal edit the XML data and then patch the links, so the chain keeps
 * matching the tag order. CanDestroy keeps at least one step in the wizard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.Core;

namespace Melmedex.ACT.AppBuilder.Editors
{
    [IDEEditor("Wizard", Component = typeof(EditorWizardPanel))]
    class WizardEditor : IDEEditor<WizardEntity>
    {
        public WizardEditor(WizardEntity entity) : base(entity)
        {
            // Holds the entity built in the previous pass, so each new step gets linked from the
            // step before it. The result is A→B→C for steps A, B, C.
            IDEEntity previousEntity = null;

            Wizard wizardTag = entity.Tag;
            foreach (Step stepTag in wizardTag.Steps)  
            {
                StepEntity stepEntity = new StepEntity(this, stepTag);
                AddExistingEntity(stepEntity);

                // Every step gets its own CLinks component before any link is added. Both the add
                // and remove paths call GetComponent<CLinks>() on neighbouring steps without a
                // null check.
                stepEntity.AddComponent(new CLinks());
                if (previousEntity != null)
                {
                    previousEntity.GetComponent<CLinks>().AddLink(stepEntity);
                }
                previousEntity = stepEntity;
            }

            // The tool passes in the creation, form and destruction methods below as its
            // callbacks.
            Tools = new IDEToolInfo[]
            {
                new IDEToolInfo(
                    "New Step",
                    "images/ide/addStep.png",
                    CreateStepEntity,
                    CreateStepTool,
                    DestroyStep,
                    false,
                    true
                )
            };
        }

        public IDEProperties CreateStepTool()
        {
            // Starts from the step entity's non-init properties for this wizard and adds a
            // previous-step selector to them.
            IDEProperties entityProperties = StepEntity.GetNonInitProperties(SourceEntity);

            // The leading empty entry means "insert at the start". The default is the last step's
            // name, so the new step is appended unless the user picks another. Example: for steps
            // A and B the options are "", A, B and the default is B.
            List<string> allSteps = new List<string> { "" };
            allSteps.AddRange(SourceEntity.Tag.Steps.Select(s => s.Name));

            entityProperties.Add(new LightPropertySelect("previous step", allSteps, allSteps.LastOrDefault())
            {
                Caption = "Previous Step"
            });

            return entityProperties;
        }

        private IDEEntity FindEntityWithTag(Tag tag)
        {
            // Uses Enumerable.First, so it throws if no entity has a CXmlTag whose Tag equals the
            // given tag.
            return Entities.First(e => e.HasComponent<CXmlTag>() && e.GetComponent<CXmlTag>().Tag == tag);
        }

        public StepEntity CreateStepEntity(IDEProperties properties)
        {
            // Create XmlData
            string previousStepName = properties.GetValue<string>("previous step");
            // Index ends one past the matched step, which is where the new step is inserted.
            // Example: for steps A, B, C and "B", index is 2, so the step goes after B. An empty
            // name gives 0 (first position). A name that matches nothing runs the loop to the end
            // and gives Steps.Count, which appends the step.
            int index = 0;
            if (!String.IsNullOrEmpty(previousStepName))
            {
                foreach (Step previousStepTag in SourceEntity.Tag.Steps)
                {
                    index++;
                    if (previousStepTag.Name == previousStepName)
                        break;
                }
            }

            Wizard wizardTag = SourceEntity.Tag;            

            Step newStepTag = TagsInfos.CreateTagOfType<Step>();
            // The neighbour lookups below read Steps[index - 1] and Steps[index + 1]. They rely on
            // the new tag sitting at position index in Steps after this insert.
            wizardTag.AddChild(newStepTag, index);
            newStepTag.Version = 1;

            StepEntity stepEntity = new StepEntity(this, newStepTag, properties);

            // Create links
            stepEntity.AddComponent(new CLinks());

            // Get the entities for the previous and the next steps
            IDEEntity previousEntity = null, nextEntity = null;
            // Splices the new step into the chain. Example: inserting B between A and C adds A→B
            // and B→C, then removes the old A→C link.
            if (index > 0)
            {
                Step previousStepTag = wizardTag.Steps[index - 1];
                previousEntity = FindEntityWithTag(previousStepTag);
                previousEntity.GetComponent<CLinks>().AddLink(stepEntity);
            }
            // Steps.Count already includes the new step, so this holds only when some step follows
            // it.
            if (index < wizardTag.Steps.Count - 1)
            {
                Step nextStepTag = wizardTag.Steps[index + 1];
                nextEntity = FindEntityWithTag(nextStepTag);
                stepEntity.GetComponent<CLinks>().AddLink(nextEntity);
            }
            if (previousEntity != null && nextEntity != null)
            {
                // Delete the link between the two entities
                previousEntity.GetComponent<CLinks>().RemoveLink(nextEntity);
            }

            return stepEntity;
        }

        /// <summary>
        /// Bridges around the entity: every entity that links into it gets linked to every entity
        /// it links to, and then its own links are cleared. Example: removing B from A→B→C adds
        /// A→C.
        /// </summary>
        private void RemoveLinkOfEntity(IDEEntity entity)
        {
            CLinks cLinks = entity.GetComponent<CLinks>();

            IEnumerable<IDEEntity> links = cLinks.GetLinks();
            IEnumerable<IDEEntity> reverseLinks = cLinks.GetReverseLink();

            foreach (IDEEntity reverseLink in reverseLinks)
            {
                foreach (IDEEntity link in links)
                {
                    reverseLink.GetComponent<CLinks>().AddLink(link);
                }
            }

            cLinks.RemoveAllLinks();
        }

        public bool DestroyStep(IDEEntity entity)
        {
            StepEntity stepEntity = (StepEntity)entity;

            Step tag = stepEntity.GetComponent<CXmlTag>().GetTag<Step>();
            // Removes the step from the XML data first, then repairs the link chain around its
            // entity.
            tag.RemoveFromDataModel();

            RemoveLinkOfEntity(stepEntity);
            
            // Always reports success. The refusal case is handled earlier by CanDestroy.
            return true;
        }

        public override bool CanDestroy(IDEEntity entity)
        {
            // A wizard must keep at least one step, so the last remaining step cannot be deleted,
            // whatever the base rules say.
            if (SourceEntity.Tag.Steps.Count == 1)
                return false;

            return base.CanDestroy(entity);
        }

        public override EditorHelpInfo GetHelpInfo()
        {
            // Static help text for the step map panel. It does not depend on the wizard's
            // contents.
            return new EditorHelpInfo()
            {
                Title = "Step Map Help",
                Tooltip = "View step map help",
                Content =
            @"
<div class='title2' collapse='.overview'>Overview</div>

<ul>
    <div class='overview'>
        <div> This page displays the MELMEDEX Products that have been added to the open ACT Project.</div>

        <div collapse='.overactions'>You can perform the following actions on the Project, Product, or Wizard pages</div>
        <ul class='overactions'>
            <ul>
                <li><img src='images/ide/toolbar/save.png' align='right'/>Save the ACT Project by clicking the 'Save project' button in the toolbar at the top</li>
                <li><img src='images/ide/toolbar/reload.png' align='right'/>Upload the latest features from the open ACT Project to the targeted MELMEDEX Product(s) by clicking the 'Reload extension' button in the toolbar at the top</li>
                <li><img src='images/ide/toolbar/export.png' align='right'/>Export the open ACT Project to a scripted Extension by clicking the 'Export extension' button in the toolbar at the top</li>
                <li><img src='images/ide/toolbar/binary.png' align='right'/>Build the open ACT Project as a binary (.wbex) file by clicking the 'Binary extension builder' button in the toolbar at the top</li>
            </ul>
        </ul>
    </div>
</ul>

<div class='title2' collapse='.workflow'>Workflow</div>

<div class='workflow'>
    <ul>
        The Step Map is used to

        <ul>
            <li>Add a new Step to the Wizard by clicking the 'Add step' button to the left of the steps</li>
            <li>Edit the name or caption of an existing Step (using the right click context menu)</li>
            <li>Remove an existing Step (using the right click context menu)</li>
            <li>Click on a rectangle to select a Step in order to view and modify its Properties and Callbacks</li>
        </ul>
    </ul>
</div>
            "
            };
        }
    }
}
