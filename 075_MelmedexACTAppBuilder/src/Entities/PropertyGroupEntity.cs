/*
 * Wraps a step PropertyGroup XML tag as an IDE entity with a name and caption, handled through the
 * PropertyBase members it shares with properties. Its naming keeps the full name unique among
 * sibling entities in the same way as single properties.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.AppBuilder.Utils;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.XmlDataModel;
using System.Linq;
using ACTPropertyGroup = Melmedex.ACT.Core.XmlDataModel.PropertyGroup;

namespace Melmedex.ACT.AppBuilder.Entities
{
   [IDEEntity("Group", "images/ide/propertyGroup.png")]
   internal class PropertyGroupEntity : IDEEntity
   {

      public ACTPropertyGroup Tag
      {
         get { return GetComponent<CXmlTag>().GetTag<ACTPropertyGroup>(); }
      }

      public PropertyGroupEntity(IIDEEditor parent, ACTPropertyGroup tag, IDEProperties properties = null)
         : base(parent)
      {
         AddComponent(new CXmlTag(tag));
         AddComponent(new CProperties(GetProperties, ReadProperties));

         if (properties != null)
            ReadProperties(properties);
         // Runs whether or not grid values were given, so a fresh group gets a unique display
         // name.
         UpdateName();
      }

      private bool NameTaken(string name)
      {
         return ParentEditor.Entities.Any(e => e != this && e.Name == name);
      }

      public void UpdateName()
      {
         string fullName = ((PropertyBase) Tag).GetFullName();
         if (NameTaken(fullName))
         {
            string name = ((PropertyBase) Tag).Name;
            int i = 0;
            // Tries name_0, name_1 and so on from the original name until no sibling entity has
            // the resulting full name, then logs a warning with the old and new names.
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

      public IDEProperties GetProperties()
      {
         IDEProperties properties = IDEPropertiesFactory.CreateStepGroupPropertyProperties();
         properties.SetValue("name", ((PropertyBase) Tag).Name);
         properties.SetValue("caption", ((PropertyBase) Tag).Caption);
         return properties;
      }

      public void ReadProperties(IDEProperties properties)
      {
         string name = properties.GetValue<string>("name");
         string caption = properties.GetValue<string>("caption");
         ((PropertyBase) Tag).Name = name;
         // An empty caption keeps the current one; the name is always taken from the grid.
         if (!string.IsNullOrEmpty(caption))
            ((PropertyBase) Tag).Caption = caption;
         UpdateName();
      }
   }
}
