/*
 * Represents one journaled callback parameter in the IDE tree. The user can either keep its
 * recorded initial value or bind it to one of the wizard step's properties. The constructor walks
 * up the editor chain to find the step's StepPropertiesEditor and recovers an existing binding by
 * parsing NewValue. ReadProperties turns the grid choice into a bound PropertyEntity, and
 * UpdateBind rewrites NewValue as an expression and refreshes the name. Rename and destroy events
 * from the bound property re-run UpdateBind so NewValue keeps following it.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.UserObject;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.AppBuilder.Entities
{
   [IDEEntity("Parameter", "")]
   internal class JournalParameterEntity : IDEEntity
   {

      public JournalParameterInfo ParameterInfo { get; private set; }
      private readonly StepPropertiesEditor _propertiesEditor;

      public JournalParameterEntity(IIDEEditor parent, JournalParameterInfo parameterInfo)
         : base(parent)
      {
         ParameterInfo = parameterInfo;
         // The casts assume the entity sits under a RecordEditor inside a step's
         // StepCallbacksEditor within a WizardEditor; any other parent throws
         // InvalidCastException, and First throws if the wizard has no StepPropertiesEditor.
         RecordEditor recordEditor = (RecordEditor) ParentEditor;
         StepCallbacksEditor stepCallbacksEditor = (StepCallbacksEditor)recordEditor.SourceEntity.ParentEditor;
         StepEntity stepEntity = stepCallbacksEditor.SourceEntity.StepEntity;
         WizardEditor wizardEditor = (WizardEditor) stepEntity.ParentEditor;
         _propertiesEditor = wizardEditor.Editors.OfType<StepPropertiesEditor>().First();
         // Subscribed for the entity's lifetime so that deleting a step property can drop the
         // binding; see OnPropertyDestroyed.
         _propertiesEditor.EntityDestroyed += OnPropertyDestroyed;

         // Recovers a binding from text that UpdateBind wrote: for
         // obj.Properties["speed"].ValueString the name starts after .Properties[" and ends before
         // "].Value, giving speed; a value without the marker stays unbound.
         string propertyName = ParameterInfo.NewValue;
         string str1 = ".Properties[\"";
         string str2 = "\"].Value";
         int istart = propertyName.IndexOf(str1);
         if (istart > 0)
         {
            propertyName = propertyName.Substring(istart + str1.Count());
            propertyName = propertyName.Substring(0, propertyName.IndexOf(str2));
            // A name with no matching step property yields null, which leaves the parameter
            // unbound.
            PropertyEntity propertyEntity = _propertiesEditor.GetProperties().FirstOrDefault(p => p.Name == propertyName);
            SetPropertyEntity(propertyEntity);
         }

         AddComponent(new CProperties(GetProperties, ReadProperties));
         UpdateName();
      }

      private void UpdateName()
      {
         // The separator shows the state: <> when bound to a property, = followed by the literal
         // value otherwise.
         if(_property != null)
            Name = ParameterInfo.Name + " <> " + _property.Name;
         else
            Name = ParameterInfo.Name + " = " + ParameterInfo.NewValue;
      }

      private IDEProperties GetProperties()
      {
         PropertyEntity[] propertyEntities = _propertiesEditor.GetProperties().ToArray();
         IDEProperties properties = new IDEProperties();
         List<string> propertyNames = new List<string>();
         propertyNames.Add(ParameterInfo.InitialValue);
         propertyNames.AddRange(propertyEntities.Select(p => p.Name));

         var prop = properties.Add(new LightPropertySelect(ParameterInfo.Name, propertyNames));
         if (_property != null)
         {
            prop.DefaultValue = _property.Name;
         }
         else
         {
            prop.DefaultValue = ParameterInfo.NewValue;
         }
         return properties;
      }

      //Property is null if initial value is chosen.
      private PropertyEntity _property;
      private void SetPropertyEntity(PropertyEntity propertyEntity)
      {
         if (_property != null)
         {
            _property.NameChanged -= OnPropertyNamedChange;
            _property = null;
         }
         if (propertyEntity != null)
         {
            _property = propertyEntity;
            _property.NameChanged += OnPropertyNamedChange;
         }
      }

      private void ReadProperties(IDEProperties properties)
      {
         PropertyEntity[] propertyEntities = _propertiesEditor.GetProperties().ToArray();
         string choice = properties.GetValue<string>(ParameterInfo.Name);
         // The initial value is the first entry of the select list, so choosing it unbinds; any
         // other choice binds to the step property of that name, or unbinds when none has it.
         if (choice != ParameterInfo.InitialValue)
         {
            string propertyName = choice;
            var propertyEntity = propertyEntities.FirstOrDefault(p => p.Name == propertyName);
            SetPropertyEntity(propertyEntity);
         }
         else
         {
            SetPropertyEntity(null);
         }

         UpdateBind();
      }

      private void UpdateBind()
      {
         if (_property == null)
         {
            ParameterInfo.NewValue = ParameterInfo.InitialValue;
         }
         else
         {
            string prependedName = "";

            CallbackEntity callback = this.GetParentOfType<CallbackEntity>();
            CallbackBase callbackTag = callback.Tag;
            ExtensionEntity extension = this.GetParentOfType<ExtensionEntity>();
            ExtensionCodeModifier extensionCodeModifier = extension.CodeModifier;
            FunctionCodeModifier functionCodeModifier = extensionCodeModifier.GetFunction(callbackTag.FunctionName);

            // The expression is prefixed with the name of the first callback parameter whose type
            // implements IUserObject, read from the function's code at the same index; with no
            // such parameter the prefix stays empty.
            Type[] parameterTypes = CallbackEditorUtils.GetParameterTypesWithDataModel(callbackTag).ToArray();
            for (int i = 0; i < parameterTypes.Count(); i++)
            {
               if (typeof(IUserObject).IsAssignableFrom(parameterTypes[i]))
               {
                  prependedName = functionCodeModifier.GetParameter(i);
                  break;
               }
            }
            // E.g. prefix obj and property speed give obj.Properties["speed"].ValueString, or
            // .Value.LocationSet when the property's control is scoping; the constructor's parser
            // reads either form back.
            ParameterInfo.NewValue = prependedName + ".Properties[\"" + _property.Name + "\"]";
            if (((ACT.Core.XmlDataModel.PropertyBase) _property.Tag).Control == "scoping")
               ParameterInfo.NewValue += ".Value.LocationSet";
            else
               ParameterInfo.NewValue += ".ValueString";
         }
         UpdateName();
      }

      private void OnPropertyNamedChange(object sender, EventArgs e)
      {
         UpdateBind();
      }

      private void OnPropertyDestroyed(object sender, EntityEventArgs e)
      {
         // Only the destruction of the currently bound property matters; the parameter then falls
         // back to its initial value.
         if (e.Entity == _property)
         {
            _property = null;
            UpdateBind();
         }
      }

      public bool IsModified()
      {
         return ParameterInfo.NewValue != ParameterInfo.InitialValue;
      }
   }
}
