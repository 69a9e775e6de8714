/*
 * Base input element carrying only a mandatory name, with no XmlTag attribute of its own.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Language
{
   public class Input : Tag
   {

      #region Properties
      [XmlAttribute("Name", Mandatory=true, 
                   Description="Name of the input.")]
      public string Name { get; set; }
      #endregion

   }
}
