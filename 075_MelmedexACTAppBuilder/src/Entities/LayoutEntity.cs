/*
 * Wraps a Layout XML tag as an IDE tree entity whose only editable property is its name, and keeps
 * step references to the layout in line with renames. The name field is validated by the parent
 * FeaturesEditor.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;

namespace Melmedex.ACT.AppBuilder.Entities
{
   [IDEEntity("Layout", "images/ide/uilayout.png")]
   internal class LayoutEntity : IDEEntity
   {

      public LayoutEntity(IIDEEditor parent, Layout tag)
         : base(parent)
      {
         AddComponent(new CXmlTag(tag));
         AddComponent(new CProperties(GetProperties, ReadProperties));

         Name = tag.Name;
         LayoutModifier = new LayoutModifier(tag);
      }

      /// <summary>
      /// Layout Modifier.
      /// </summary>
      public  LayoutModifier LayoutModifier { get; private set; }


      private IDEProperties GetProperties()
      {
         IDEProperties properties = new IDEProperties();
         var tag = properties.Add(new LightPropertyText("Name", Tag.Name)
         {
            Tag = this
         });
         // Assumes the parent editor is a FeaturesEditor; otherwise the cast throws.
         tag.Validating += ((FeaturesEditor)ParentEditor).LayoutNameIsValid;
         return properties;
      }

      private void ReadProperties(IDEProperties properties)
      {
         string layoutNameBeforeModif = Tag.Name;
         Tag.Name = (string)properties.GetValue("Name");
         Name = Tag.Name;

         // Steps reference a layout as name@extension, so renaming Main to Main2 in extension Ext
         // rewrites every step's Main@Ext to Main2@Ext across all wizards; a previously empty or
         // unchanged name skips the scan.
         if (!string.IsNullOrEmpty(layoutNameBeforeModif) && layoutNameBeforeModif != Tag.Name)
         {
            Core.XmlDataModel.Extension extension = this.GetParentOfType<ExtensionEntity>().Tag;
            foreach (Wizard wizard in extension.Wizards)
               foreach (Step step in wizard.Steps)
                  if (step.Layout == layoutNameBeforeModif + "@" + extension.Name)
                     step.Layout = Tag.Name + "@" + extension.Name;
         }
      }

      public Layout Tag { get { return GetComponent<CXmlTag>().GetTag<Layout>(); } }
   }
}
