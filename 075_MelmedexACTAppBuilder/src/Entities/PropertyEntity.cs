/*
 * Wraps a step Property XML tag as an IDE entity and converts between the stored XML form and the
 * control kinds the property editor offers. GetProperties builds the grid from the tag, showing a
 * tag with a slider or multiselect presentation attribute as that control. ReadProperties writes
 * the grid back, storing radio as select and slider as float with presentation, min and max
 * attributes. Both creation paths end in UpdateName, which renames the tag until its full name is
 * unique among its siblings.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.AppBuilder.Utils;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.Core.Units;
using System;
using System.Linq;
using ACTProperty = Melmedex.ACT.Core.XmlDataModel.Property;
using ACTAttributes = Melmedex.ACT.Core.XmlDataModel.Attributes;

namespace Melmedex.ACT.AppBuilder.Entities
{
   [IDEEntity("Property", "images/ide/property.png")]
   internal class PropertyEntity : IDEEntity
   {

      public ACTProperty Tag
      {
         get { return GetComponent<CXmlTag>().GetTag<ACTProperty>(); }
      }

      public PropertyEntity(IIDEEditor parent, ACTProperty tag, IDEProperties properties = null)
         : base(parent)
      {
         AddComponent(new CXmlTag(tag));
         AddComponent(new CProperties(GetProperties, ReadProperties));

         // Given grid values, the new tag is filled from them; otherwise the tag already holds its
         // data and only the display name is set.
         if (properties != null)
         {
            ReadProperties(properties);
         }
         else
         {
            UpdateName();
         }
      }

      public IDEProperties GetProperties()
      {
         string control = ((PropertyBase) Tag).Control;
         // Slider and multiselect are stored as presentation attributes, so they override the raw
         // control when building the grid.
         if (GetAttribute("presentation") == "slider")
            control = "slider";
         else if (GetAttribute("presentation") == "multiselect")
            control = "multiselect";

         ProductEntity productEntity = this.GetParentOfType<ProductEntity>();
         IDEProperties properties = IDEPropertiesFactory.CreateStepPropertyProperties(productEntity, ((Tag) Tag).GetParentOfType<Step>(false), control);
         properties.SetValue("name", ((PropertyBase) Tag).Name);
         properties.SetValue("caption", ((PropertyBase) Tag).Caption);
         properties.SetValue("defaultValue", ((PropertyBase) Tag).Default);
         properties.SetValue("help", ((PropertyBase) Tag).Help);
         properties.SetValue("readonly", ((PropertyBase) Tag).Readonly);

         if (control == "select" || control == "multiselect")
         {
            properties.SetValue("options", GetAttribute("options"));
         }
         else if (control == "float" || control == "slider")
         {
            properties.SetValue("unit", ((PropertyBase) Tag).Unit);
            if (control == "slider")
            {
               properties.SetValue("min", GetAttribute("min"));
               properties.SetValue("max", GetAttribute("max"));
            }
         }
         else if (control == "scoping")
         {
            properties.SetValue("filter", GetAttribute("selection_filter"));
         }
         return properties;
      }

      private string GetAttribute(string name)
      {
         // Returns null when the tag has no Attributes child or lacks the key.
         if (((PropertyBase)Tag).Attributes == null || !((PropertyBase)Tag).Attributes.Values.ContainsKey(name))
            return null;
         return ((PropertyBase)Tag).Attributes.Values[name];
      }

      private void AddAttribute(string name, string value)
      {
         // Creates and attaches an Attributes child on first use so later adds have a container.
         if (((PropertyBase)Tag).Attributes == null)
         {
            ACTAttributes attributes = TagsInfos.CreateTagOfType<ACTAttributes>();
            attributes.AddToTagAsChildren(Tag, null, -1);
         }
         ((PropertyBase) Tag).Attributes.Add(name, value);
      }

      private bool NameTaken(string name)
      {
         // Uniqueness is checked against the display names of the other entities in the same
         // editor.
         return ParentEditor.Entities.Any(e => e != this && e.Name == name);
      }

      public void UpdateName()
      {
         string fullName = ((PropertyBase) Tag).GetFullName();
         if (NameTaken(fullName))
         {
            string name = ((PropertyBase) Tag).Name;
            int i = 0;
            // Suffixes count from zero on the original name: if p is taken, p_0 is tried, then
            // p_1, until the full name is free.
            while (NameTaken(((PropertyBase) Tag).GetFullName()))
            {
               ((PropertyBase) Tag).Name = name + "_" + i;
               ++i;
            }
            Log.WriteWarning(string.Format("A property with the name {0} already exist so it is rename to {1}", name, ((PropertyBase) Tag).Name));
            fullName = ((PropertyBase) Tag).GetFullName();
         }
         Name = fullName;
      }

      public void ReadProperties(IDEProperties properties)
      {
         string name = properties.GetValue<string>("name");
         string caption = properties.GetValue<string>("caption");
         string defaultValue = properties.GetValue<string>("defaultValue");
         string help = properties.GetValue<string>("help");
         bool readonly_ = properties.GetValue<bool>("readonly");

         ((PropertyBase) Tag).Name = name;
         ((PropertyBase) Tag).Default = defaultValue;
         ((PropertyBase) Tag).Readonly = readonly_;
         // An empty caption or help leaves the stored value unchanged, while name, default and
         // readonly are always overwritten.
         if (!string.IsNullOrEmpty(caption))
         {
            ((PropertyBase) Tag).Caption = caption;
         }
         if (!string.IsNullOrEmpty(help))
         {
            ((PropertyBase) Tag).Help = help;
         }

         if (((PropertyBase) Tag).Control == "float" || ((PropertyBase) Tag).Control == "slider")
         {
            string unit = properties.GetValue<string>("unit");
            if (!string.IsNullOrEmpty(unit))
            {
               ((PropertyBase) Tag).Unit = unit;
               // A default that already ends with a bracketed unit is left alone; otherwise, e.g.,
               // 10 becomes 10 [q], where q is the SI quantity string for the unit.
               if (!string.IsNullOrEmpty(defaultValue) && !defaultValue.TrimEnd().EndsWith("]"))
               {
                  var quantity = UnitsManager.GetQuantityUnitForUnitSystem("SI", ((PropertyBase) Tag).Unit);
                  ((PropertyBase)Tag).Default += " [" + quantity + "]";
               }
            }
         }
         else if (((PropertyBase) Tag).Control == "select" || ((PropertyBase) Tag).Control == "multiselect" || ((PropertyBase) Tag).Control == "radio")
         {
            string options = properties.GetValue<string>("options");
            AddAttribute("options", options);
         }
         else if (((PropertyBase) Tag).Control == "scoping")
         {
            string filter = properties.GetValue<string>("filter");
            if (!string.IsNullOrEmpty(filter))
               AddAttribute("selection_filter", filter);
         }

         // Radio is not stored as its own control: it becomes select with presentation radio.
         if (((PropertyBase) Tag).Control == "radio")
         {
            ((PropertyBase) Tag).Control = "select";
            AddAttribute("presentation", "radio");
         }
         // Matches both a newly chosen slider and a float already marked as slider, so min and max
         // are rewritten from the grid each time.
         if (((PropertyBase) Tag).Control == "slider" || GetAttribute("presentation") == "slider")
         {
            ((PropertyBase) Tag).Control = "float";
            AddAttribute("presentation", "slider");
            AddAttribute("min", properties.Get("min").ValueString);
            AddAttribute("max", properties.Get("max").ValueString);
         }

         UpdateName();
      }
   }
}
