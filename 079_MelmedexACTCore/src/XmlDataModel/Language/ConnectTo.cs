/*
 * Links the enclosing action to an event, with both the action and the event named by mandatory
 * string attributes.
 */
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel.Language
{
   [XmlTag("connectTo", Description = "Connect the current action to an action event.")]
   [PublishedApplication("All")]
   public class ConnectTo : Tag
   {
       #region Properties

      /// <summary>
      /// Holds the target action's name as plain text, and nothing here checks that such an action
      /// exists.
      /// </summary>
      [XmlAttribute("action", Mandatory = true, 
                   Description = "Action to connect to.")]
      public string Action{ get; set; }

      [XmlAttribute("event", Mandatory = true,
                   Description = "Event to connect to.")]
      public string Event { get; set; }

      #endregion
   }
}
