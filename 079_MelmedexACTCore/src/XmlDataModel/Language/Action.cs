/*
 * Describes an action element with a mandatory name and type, a list of inputs of three kinds, and
 * connections from this action to events of other actions.
 */
using System.Collections.Generic;

using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel.Language
{
   [PublishedApplication("All")]
   [XmlTag("action", Description = "Action definition.")]
   public class Action : Tag
   {

      #region Properties
      [XmlAttribute("Name", Mandatory=true, 
                   Description="Name of the variable associated to this action.")]
      public string Name { get; set; }

      [XmlAttribute("Type", Mandatory=true, 
                   Description="Type of the action.")]
      public string Type { get; set; }

      /// <summary>
      /// Three child tag types are declared for one List&lt;Input&gt;, so elements of any of these
      /// kinds are collected together in this single list.
      /// </summary>
      [XmlChildrenTags(typeof(InputFromActionOutput))]
      [XmlChildrenTags(typeof(InputValue))]
      [XmlChildrenTags(typeof(InputFromOperator))]
      public List<Input> Inputs { get; set; }

      [XmlChildrenTags(typeof(ConnectTo))]
      public List<ConnectTo> ConnectTo { get; set; }
      #endregion

   }
}
