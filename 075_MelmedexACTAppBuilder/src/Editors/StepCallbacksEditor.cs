/*
 * Builds the callback editor for one wizard step: it offers tools for the Create, Update and Reset
 * callbacks and wraps the step's existing callbacks as entities. Which tools appear depends on
 * whether the product is an AIM product and whether the wizard allows navigation. New callbacks
 * are created either by a tool or by CreateCallback. Both routes go through CreateCallbackEntity,
 * which writes a Callback tag under the step's Callbacks container. Lookups match entities by
 * name, GetOrCreateCallback combines a lookup with a create, and deleting an entity removes its
 * tag from the data model.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.AppBuilder.Editors
{
	[IDEEditor("Callbacks", Component = typeof(EditorCallbacksPanel))]
	internal class StepCallbacksEditor : IDEEditor<StepCallbacksEntity>
	{
		public StepCallbacksEditor(StepCallbacksEntity entity) : base(entity)
		{
			var step = entity.Tag;

			var tools = new List<IDEToolInfo>();

			WizardEntity wizardEntity = SourceEntity.GetParentOfType<WizardEntity>();
			ProductEntity productEntity = SourceEntity.GetParentOfType<ProductEntity>();

			// Create is offered only for AIM products whose wizard allows navigation.
			if (productEntity is AIMProductEntity && wizardEntity.Tag.AllowNavigation)
			{
				tools.Add(new IDEToolInfo("Create", null, CreateOnCreate, null, DestroyCallback, false, true));
				if (step.Create != null)
					AddExistingEntity(new CallbackEntity(this, "Create", step.Create));
			}

			// Update is offered for every product and wizard, with no condition.
			tools.Add(new IDEToolInfo("Update", null, CreateUpdate, null, DestroyCallback, false, true));
			if (step.Update != null)
				AddExistingEntity(new CallbackEntity(this, "Update", step.Update));

			// Reset is offered to every non-AIM product, but to AIM products only when navigation
			// is allowed. So an AIM product with navigation gets Create, Update and Reset, an AIM
			// product without navigation gets only Update, and any other product gets Update and
			// Reset.
			if (!(productEntity is AIMProductEntity) || wizardEntity.Tag.AllowNavigation)
			{
				tools.Add(new IDEToolInfo("Reset", null, CreateReset, null, DestroyCallback, false, true));
				if (step.Reset != null)
					AddExistingEntity(new CallbackEntity(this, "Reset", step.Reset));
			}

			Tools = tools;
		}

		/// <summary>
		/// Maps an editor callback name to its XML tag name; any other name passes through
		/// unchanged, e.g. "Custom" stays "Custom".
		/// </summary>
		private string GetTagName(string callbackName)
		{
			if (callbackName == "Update")
				return "onupdate";
			if (callbackName == "Reset")
				return "onreset";
			if (callbackName == "Create")
				return "oncreate";
			return callbackName;
		}

		/// <summary>
		/// Reuses the step's first Callbacks container, or creates and attaches one if the step has
		/// none, so every new callback lands in the same container. The returned entity is not
		/// added to the editor's Entities here; CreateCallback does that.
		/// </summary>
		private CallbackEntity CreateCallbackEntity(string callbackName)
		{
			var step = SourceEntity.Tag;

			var callbacks = step.Callbacks.FirstOrDefault();
			if (callbacks == null)
			{
				callbacks = TagsInfos.CreateTagOfType<Callbacks>();
				callbacks.AddToTagAsChildren(step);
			}

			var cb = TagsInfos.CreateTagOfType<Callback>();
			cb.TagName = GetTagName(callbackName);
			cb.AddToTagAsChildren(callbacks, step);

			return new CallbackEntity(this, callbackName, cb);
		}

		public CallbackEntity CreateUpdate(IDEProperties properties = null)
		{				
			// Returns null when the step already has an Update callback, which is how callers
			// learn that nothing was created; CreateReset and CreateOnCreate follow the same rule.
			return SourceEntity.Tag.Update != null ? null : CreateCallbackEntity("Update");
		}

		public CallbackEntity CreateReset(IDEProperties properties = null)
		{
			return SourceEntity.Tag.Reset != null ? null : CreateCallbackEntity("Reset");
		}

		public CallbackEntity CreateOnCreate(IDEProperties properties = null)
		{
			return SourceEntity.Tag.Create != null ? null : CreateCallbackEntity("Create");
		}

		/// <summary>
		/// The cast assumes the entity is a CallbackEntity, and the method always reports success.
		/// </summary>
		public bool DestroyCallback(IDEEntity entity)
		{
			var callbackEntity = (CallbackEntity)entity;
			callbackEntity.Tag.RemoveFromDataModel();

			return true;
		}

		/// <summary>
		/// Any name other than "Update", "Reset" or "Create" leaves the result null, as does a name
		/// whose callback already exists on the step. Only a non-null entity is registered in
		/// Entities.
		/// </summary>
		public CallbackEntity CreateCallback(string name)
		{
			CallbackEntity callbackEntity = null;

			if (name == "Update")
				callbackEntity = CreateUpdate();
			if (name == "Reset")
				callbackEntity = CreateReset();
			if (name == "Create")
				callbackEntity = CreateOnCreate();

			if (callbackEntity != null)
				AddExistingEntity(callbackEntity);

			return callbackEntity;
		}

		/// <summary>
		/// Searches the editor's entities by Name and returns null when none matches; the cast
		/// throws if the matching entity is not a CallbackEntity.
		/// </summary>
		public CallbackEntity GetCallback(string name)
		{
			var entity = (CallbackEntity)Entities.FirstOrDefault(ent => ent.Name == name);

			return entity;
		}

		public CallbackEntity GetUpdate()
		{
			return GetCallback("Update");
		}

		public CallbackEntity GetReset()
		{
			return GetCallback("Reset");
		}

		public CallbackEntity GetCreate()
		{
			return GetCallback("Create");
		}

		/// <summary>
		/// Prefers an existing entity. The fallback can still return null, for an unknown name or
		/// when the step has the tag but no entity carries that name.
		/// </summary>
		public CallbackEntity GetOrCreateCallback(string name)
		{
			return GetCallback(name) ?? CreateCallback(name);
		}

		/// <summary>
		/// Returns fixed help text; nothing in it depends on the step.
		/// </summary>
		public override EditorHelpInfo GetHelpInfo()
		{
			return new EditorHelpInfo
			{
				Title = "Callback Editor Help",
				Tooltip = "View callback editor help",

				Content =	  @"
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
        The Callback Editor is used to
        <ul>

            <li>Select the callback to view, create, and modify commands for</li>
            <li>Remove all commands from the selected callback by clicking the 'Clear Callback' button in the Callback header </li>section
            <li>Record (if the targeted MELMEDEX Product supports recording) and code commands</li>

        </ul>

        <div collapse='.record'>The Record portion of the Callback Editor is used to</div>
        <ul class='record'>
            <ul>
                <li>Start and Stop recording commands using the 'Start' and 'Stop' buttons in the Callback section</li>
                <li>Map user input from the Step Properties by clicking on the box for the command argument to link user input to (shown in the images below)</li>

                <img src='images/ide/help/record_a.png'/>
                <img src='images/ide/help/record_b.png'/>

                <li>Note: When you stop a recording session, you cannot add new or modify existing commands. You must press the 'Clear Callback' button and start recording from the beginning.</li>
            </ul>
        </ul>

        <div collapse='.code'>The Code portion of the Callback Editor is used to</div>
        <ul class='code'>
            <ul>
                <li>Add new python commands to the selected callback</li>
                <li>Edit or remove existing python commands (generated manually or through a recording)</li>
                <li>Note: If you use the 'code' tab to make modifications, the 'record' tab will become unavailable and you must click the 'Clear Callback' button before you can record again</li>
            </ul>
        </ul>
    </ul>
</div>
",
			};
		}
	}
}
