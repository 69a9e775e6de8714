using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Core.Attributes;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;


namespace Melmedex.ACT.Core.XmlDataModel.Language
{
    /// <summary>
    /// This input uses a value fixed.
    /// </summary>
    [PublishedApplication("All")]
    [XmlTag("inputValue", Description = "Input definition of an action.")]
    public class InputValue : Input
    {
        /// <summary>
        /// Value of the input.
        /// </summary>
        [XmlContent]
        public string Content { get; set; }
    }
    
    /// <summary>
    /// This input uses a value that comes from a previous operator.
    /// </summary>
    [PublishedApplication("All")]
    [XmlTag("inputFromOperator", Description = "Input definition of an action.")]
    public class InputFromOperator : Input
    {
        /// <summary>
        /// Name of the action from which the input must come from.
        /// </summary>
        [XmlAttribute("operator", Mandatory = true, Description = "Name of the operator.")]
        public String Operator { get; set; }
    }

    /// <summary>
    /// This input uses a value that comes from a previous action.
    /// </summary>
    [PublishedApplication("All")]
    [XmlTag("inputFromActionOutput", Description = "Input definition of an action.")]
    public class InputFromActionOutput : Input
    {
        /// <summary>
        /// Name of the action from which the input must come from.
        /// </summary>
        [XmlAttribute("action", Mandatory = true, Description = "Name of action.")]
        public String Action { get; set; }

        /// <summary>
        /// Name of the output where to collect the data.
        /// </summary>
        [XmlAttribute("output", Mandatory = true, Description = "Name of the output.")]
        public String Output { get; set; }
    }

    /// <summary>
    /// Describe an operator in a workflow.
    /// An operator is an imported .dll, with a definition file.
    /// It contains inputs and outputs definitions.
    /// </summary>
    [PublishedApplication("All")]
    [XmlTag("operator", Description = "Operator definition.")]
    public class Operator : Tag
    {
        /// <summary>
        /// Name of the variable associated to this operator in the scripting language.
        /// </summary>
        [XmlAttribute("Name", Mandatory = true, Description = "Name of the variable associated to this operator.")]
        public String Name {get;set;}
        
        /// <summary>
        /// Type of the operator.
        /// </summary>
        [XmlAttribute("Type", Mandatory = true, Description = "Type of the operator.")]
        public String Type { get; set; }




        /// <summary>
        /// Inputs of the operator.
        /// </summary>
        [XmlChildrenTags(typeof(InputFromActionOutput))]
        [XmlChildrenTags(typeof(InputFromOperator))]
        [XmlChildrenTags(typeof(InputValue))]
        public List<Input> Inputs { get; set; }
    }

    /// <summary>
    /// Represent a workflow to execute.
    /// </summary>
    [XmlTag("actions", Description = "Workflow definition.")]
    [PublishedApplication("All")]
    public class Workflow : Tag
    {
        /// <summary>
        /// Loaded state
        /// </summary>
        public bool Loaded = false;

        /// <summary>
        /// Name of the workflow.
        /// </summary>
        [XmlAttribute("Name", Mandatory = true, Description = "Name of the workflow.")]
        public String Name { get; set; }

        /// <summary>
        /// Main action to execute when the workflow is executed.
        /// </summary>
        [XmlAttribute("MainAction", Mandatory = true, Description = "Action to execute when the workflow is executed.")]
        public String MainAction { get; set; }

        /// <summary>
        /// List of possible actions in this workflow.
        /// </summary>
        [XmlChildrenTags(typeof(Action))]
        public List<Action> Actions { get; set; }

        /// <summary>
        /// List of possible operator in this workflow.
        /// </summary>
        [XmlChildrenTags(typeof(Operator))]
        public List<Operator> Operators { get; set; }

    }
}
