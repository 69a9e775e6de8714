/*
 * Renders a title component in the HTML UI, holding its title, subtitle, author, icon and version
 * on a TitleWebObject named after the component.
 */
using Melmedex.ACT.Interfaces.UserInterface.Components;

using Melmedex.ACT.Core.XmlDataModel.UI;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
   [UIComponent("titleComponent", true)]
   public class TitleComponentRenderer : ComponentRenderer, ITitleComponent
   {
      public TitleComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Melmedex.ACT.Core.XmlDataModel.UI.Component component):base(container, parent, layoutDefinition, definition, component)
      {
      }

      public void SetTitleData(string title, string subTitle, string author, string icon, string version)
      {
         // The cast expects _data to hold the TitleWebObject that InternalCreateData returns, so
         // every field below lands on that object.
         TitleWebObject titleWebObject = _data as TitleWebObject;
         titleWebObject.Title = title;
         titleWebObject.SubTitle = subTitle;

         titleWebObject.Author = author;
         titleWebObject.Icon = icon;
         titleWebObject.Version = version;
      }      

      /// <summary>
      /// Supplies the component's data as a TitleWebObject, named after the component's web object,
      /// which SetTitleData later fills.
      /// </summary>
      protected override DataWebObject InternalCreateData()
      {
         return new TitleWebObject(_componentWebObject.Name);
      }
      
   }
}
