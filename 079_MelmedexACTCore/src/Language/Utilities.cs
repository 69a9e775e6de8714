/*
 * Converts a workflow repository to the XML data model and back. On writing, each action and
 * operator instance becomes an element named by its definition's variable name followed by its Id.
 * Event connections and inputs fed from action outputs or operators are stored as those names.
 * Reading runs in two passes: every instance is first created and registered by name, and only
 * then are connections and inputs resolved, so a reference may point to an element listed later.
 * Literal input values are written as invariant-culture text and parsed back by ConvertInputValue,
 * using each input's declared type.
 */
using System.Linq;
using Melmedex.ACT.Core.XmlDataModel.Language;
using Melmedex.ACT.Core.Xml;

namespace Melmedex.ACT.Core.Language
{
    /// <summary>
    /// Utility class to convert language instance to Xml data model and save them to file or convert a file to language instance 
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Create XmlDataModel representation of the action instance
        /// </summary>
        /// <param name="action">   Action instance </param>
        /// <returns></returns>
        public static Action CreateXmlDataModel(this Melmedex.ACT.Language.Core.ActionInstance action)
        {
            // Name joins VariableName and Id with no separator, so variable "Mesh" with Id 3 gives
            // "Mesh3". ReadFromXml resolves every reference by this string, and a repeated name
            // makes its Dictionary.Add throw. Type is the category identifier, a dot, then the
            // definition name, and it is what CreateActionInstance receives on read.
            var actionModel = new Action
            {
                Name = action.Definition.VariableName + action.Id.ToString(),
                Type = action.Definition.Category.Identifier+"."+action.Definition.Name
            };
            // Create all outgoing connections
            actionModel.ConnectTo = new System.Collections.Generic.List<ConnectTo>();
            actionModel.Inputs = new System.Collections.Generic.List<Input>();
            // One ConnectTo is added for each pair of event and attached instance, so an event
            // with no attached instances adds nothing.
            foreach (var anEvent in action.Events.Values)
            {
                foreach (var instance in anEvent.Instances)
                {
                    var actionModelConnection = new ConnectTo
                    {
                        Action = instance.ActionInstance.Definition.VariableName + instance.ActionInstance.Id.ToString(),
                        Event = anEvent.Name
                    };
                    actionModel.ConnectTo.Add(actionModelConnection);
                }
            }
            // Inputs are visited in the definition's declared order. An input whose expression is
            // null is skipped, so on read SetInputValue is never called for it.
            foreach (var inputName in action.Definition.Inputs.Select(i=>i.Name))
            {
                var inputExpression = action.GetInputExpression(inputName);
                if (inputExpression == null) continue;
                // The two reference kinds are tested first, and any other non-null expression
                // falls through to the literal branch.
                if (inputExpression is Melmedex.ACT.Language.Core.ActionInstanceArgument)
                {
                    var argument = inputExpression as Melmedex.ACT.Language.Core.ActionInstanceArgument;
                    // Only the source action's name and output name are kept; ReadFromXml rebuilds
                    // a new ActionInstanceArgument from them.
                    var input = new InputFromActionOutput
                    {
                        Name = inputName,
                        Action = argument.ActionInstance.Definition.VariableName + argument.ActionInstance.Id.ToString(),
                        Output = argument.OutputName
                    };
                    actionModel.Inputs.Add(input);
                }
                else if (inputExpression is ACT.Language.Core.OperatorInstance)
                {
                    var arg = inputExpression as ACT.Language.Core.OperatorInstance;
                    // arg.Id is concatenated implicitly, giving the same name form as the Name
                    // written for that operator in its own CreateXmlDataModel.
                    var input = new InputFromOperator
                    {
                        Name = inputName,
                        Operator = arg.Definition.VariableName + arg.Id
                    };
                    actionModel.Inputs.Add(input);
                }
                else
                {
                    // The value is stored as culture-invariant text; ReadFromXml converts it back
                    // to the input's declared type, so a type whose text form
                    // cannot be parsed back will not round-trip.
                    var input = new InputValue
                    {
                        Name = inputName,
                        Content = System.Convert.ToString(inputExpression, System.Globalization.CultureInfo.InvariantCulture)
                    };
                    actionModel.Inputs.Add(input);
                }
            }

            return actionModel;
        }

        /// <summary>
        /// Create XmlDataModel representation of the operator instance
        /// </summary>
        /// <param name="instance">   Operator instance </param>
        /// <returns></returns>
        public static Operator CreateXmlDataModel(this Melmedex.ACT.Language.Core.OperatorInstance instance)
        {
            // Operators use the same Name and Type scheme as actions but have no ConnectTo list,
            // because only their inputs are serialized.
            var actionModel = new Operator
            {
                Name = instance.Definition.VariableName + instance.Id.ToString(),
                Type = instance.Definition.Category.Identifier + "." + instance.Definition.Name
            };

            actionModel.Inputs = new System.Collections.Generic.List<Input>();
            foreach (var inputName in instance.Definition.Inputs.Select(i => i.Name))
            {
                // Same three-way dispatch as the action overload. A null expression is skipped,
                // and anything that is neither an action argument nor an operator is written as
                // invariant-culture text.
                var inputExpression = instance.GetInputExpression(inputName);
                if (inputExpression == null) continue;
                if (inputExpression is Melmedex.ACT.Language.Core.ActionInstanceArgument)
                {
                    var argument = inputExpression as Melmedex.ACT.Language.Core.ActionInstanceArgument;
                    var input = new InputFromActionOutput
                    {
                        Name = inputName,
                        Action = argument.ActionInstance.Definition.VariableName + argument.ActionInstance.Id.ToString(),
                        Output = argument.OutputName
                    };
                    actionModel.Inputs.Add(input);
                }
                else if (inputExpression is ACT.Language.Core.OperatorInstance)
                {
                    var arg = inputExpression as ACT.Language.Core.OperatorInstance;
                    var input = new InputFromOperator
                    {
                        Name = inputName,
                        Operator = arg.Definition.VariableName + arg.Id
                    };
                    actionModel.Inputs.Add(input);
                }
                else
                {
                    var input = new InputValue
                    {
                        Name = inputName,
                        Content = System.Convert.ToString(inputExpression, System.Globalization.CultureInfo.InvariantCulture)
                    };
                    actionModel.Inputs.Add(input);
                }
            }
            return actionModel;
        }

        /// <summary>
        /// Write the repository to XML
        /// </summary>
        /// <param name="repository">   Repository to write </param>
        /// <param name="name">         Worfklow name </param>
        /// <returns>                   XML string representation of the current workflow</returns>
        public static string WriteToXml(this Melmedex.ACT.Language.Core.Repository repository, string name)
        {
            // MainAction, which ReadFromXml looks up at the end, is set below to the first action
            // that no event connection leads to.
            var workflow = new XmlDataModel.Language.Workflow{Name = name};
            workflow.Actions = new System.Collections.Generic.List<Action>();
            workflow.Operators = new System.Collections.Generic.List<Operator>();
            var actions = repository.GetAllActions();
            foreach (var action in actions)
            {
                workflow.Actions.Add(action.CreateXmlDataModel());
            }
            // Picks the first action name that appears in no ConnectTo. For A1→B2→C3 the
            // referenced names are B2 and C3, so MainAction is A1. With several unreferenced
            // actions, the order from GetAllActions decides. With no actions, or when every action
            // is a target, it is null.
            workflow.MainAction = workflow.Actions.Select(a => a.Name).FirstOrDefault(n => !workflow.Actions.Any(a => a.ConnectTo.Any(c => c.Action == n)));

            // Operators are added after MainAction is chosen and play no part in that choice.
            var operators = repository.GetAllOperators();
            foreach (var op in operators)
            {
                workflow.Operators.Add(op.CreateXmlDataModel());
            }
            return XmlWriters.WriteXml(workflow);
        }

        /// <summary>
        /// Read a repository from an XML file
        /// </summary>
        /// <param name="repository">   Repository to read in </param>
        /// <param name="filename">     Name of XML file to read from</param>
        public static void ReadFromXmlFile(this Melmedex.ACT.Language.Core.Repository repository, string filename)
        {
            var contentXml = ""; ;
            // The whole file is read into a string and the reader is disposed before any parsing
            // starts.
            using (var reader = new System.IO.StreamReader(filename))
            {
                contentXml = reader.ReadToEnd();
            }
            // The main action returned by ReadFromXml is discarded here; callers that need it must
            // use the string or model overload.
            repository.ReadFromXml(contentXml);
        }

        /// <summary>
        /// Rebuild the repository with newly imported content in string representing XML file
        /// </summary>
        /// <param name="repository">   Repository to read in </param>
        /// <param name="content">      String containing XML workflow definition</param>
        /// <returns>                   Main action instance</returns>
        public static Melmedex.ACT.Language.Core.ActionInstance ReadFromXml(this Melmedex.ACT.Language.Core.Repository repository, string content)
        {
            // Deserializes the text into the Workflow model, then delegates all rebuilding to the
            // model overload.
            var model = Core.Xml.XmlReaders.ReadXml<XmlDataModel.Language.Workflow>(content);
            return repository.ReadFromXml(model); 
        }

        /// <summary>
        /// Rebuild the repository with newly imported content from XML file
        /// </summary>
        /// <param name="repository">   Repository to read in </param>
        /// <param name="model">        Workflow definition created from XML</param>
        /// <returns>                   Main action instance</returns>
        public static Melmedex.ACT.Language.Core.ActionInstance ReadFromXml(this Melmedex.ACT.Language.Core.Repository repository, XmlDataModel.Language.Workflow model)
        {

            model.Loaded = true;
            // Create all actions and operators
            System.Collections.Generic.Dictionary<string, Melmedex.ACT.Language.Core.ActionInstance> actions = new System.Collections.Generic.Dictionary<string, Melmedex.ACT.Language.Core.ActionInstance>();
            System.Collections.Generic.Dictionary<string, Melmedex.ACT.Language.Core.OperatorInstance> ops = new System.Collections.Generic.Dictionary<string, Melmedex.ACT.Language.Core.OperatorInstance>();
            foreach (var actionModel in model.Actions)
            {
                // Each action instance is created and registered before any connection is made,
                // which is what lets a ConnectTo or input name an action that appears later. A
                // repeated Name makes Add throw ArgumentException.
                Melmedex.ACT.Language.Core.ActionInstance instance = repository.CreateActionInstance(actionModel.Type, model.Name);
                actions.Add(actionModel.Name, instance);
            }
            foreach (var operatorModel in model.Operators)
            {
                // Operators are also registered before any input is resolved, so an
                // InputFromOperator can reference any operator in the file.
                Melmedex.ACT.Language.Core.OperatorInstance instance = repository.CreateOperatorInstance(operatorModel.Type, model.Name);
                ops.Add(operatorModel.Name, instance);
            }

            // Connect all actions
            foreach (var action in model.Actions)
            {
                var actionInstance = actions[action.Name];
                foreach (var connection in action.ConnectTo)
                {
                    // A target name missing from the dictionary throws KeyNotFoundException,
                    // leaving the instances created so far in the repository.
                    var targetAction = actions[connection.Action];
                    var eventName = connection.Event;
                    actionInstance.AttachActionToEvent(eventName, targetAction);
                }

                //Setup Inputs
                foreach (var input in action.Inputs)
                {
                    if (input is InputValue)
                    {
                        var inputName = input.Name;
                        // The declared type comes from the input definition. For a double input,
                        // content "2.5" becomes 2.5 on any machine culture, because both
                        // directions use the invariant culture.
                        actionInstance.SetInputValue(inputName, ConvertInputValue((input as InputValue).Content, actionInstance.Definition.GetInputDefinition(inputName).Type));
                    }
                    else if (input is InputFromActionOutput)
                    {
                        var inputName = input.Name;
                        // A fresh argument is built that points at the registered source instance
                        // and carries the stored output name.
                        ACT.Language.Core.ActionInstanceArgument argument = new ACT.Language.Core.ActionInstanceArgument(actions[(input as InputFromActionOutput).Action]) { OutputName = (input as InputFromActionOutput).Output };
                        actionInstance.SetInputValue(inputName, argument);
                    }
                    else if (input is InputFromOperator)
                    {
                        var inputName = input.Name;
                        // The same operator instance is shared by every input that names it.
                        var op = ops[(input as InputFromOperator).Operator];
                        actionInstance.SetInputValue(inputName, op);
                    }
                }
            }

            //Connect all operator
            foreach (var op in model.Operators)
            {
                // The operator pass mirrors the action input handling, minus event connections.
                var operatorInstance = ops[op.Name];

                foreach (var input in op.Inputs)
                {
                    if (input is InputValue)
                    {
                        var inputName = input.Name;
                        // Converted like action inputs, using the operator definition's declared
                        // input type.
                        operatorInstance.SetInputValue(inputName, ConvertInputValue((input as InputValue).Content, operatorInstance.Definition.GetInputDefinition(inputName).Type));
                    }
                    else if (input is InputFromActionOutput)
                    {
                        var inputName = input.Name;
                        // Operators may take inputs from action outputs, so the actions dictionary
                        // must already be complete here.
                        ACT.Language.Core.ActionInstanceArgument argument = new ACT.Language.Core.ActionInstanceArgument(actions[(input as InputFromActionOutput).Action]) { OutputName = (input as InputFromActionOutput).Output };
                        operatorInstance.SetInputValue(inputName, argument);
                    }
                    else if (input is InputFromOperator)
                    {
                        var inputName = input.Name;
                        // An operator can be fed by another operator, resolved through the same
                        // name dictionary.
                        var inputOp = ops[(input as InputFromOperator).Operator];
                        operatorInstance.SetInputValue(inputName, inputOp);
                    }
                }
            }
            // Returns the instance registered under MainAction. A null MainAction throws
            // ArgumentNullException, and an unknown name throws KeyNotFoundException.
            return actions[model.MainAction];
        }

        private static object ConvertInputValue(string content, System.Type type)
        {
            // Enums are parsed from their member name, such as "Red", or from a numeric string.
            // Matching is case-sensitive because no ignoreCase flag is passed.
            if (type.IsEnum) return System.Enum.Parse(type, content);
            // ChangeType handles IConvertible targets such as int, double, bool and string under
            // the invariant culture. Other target types throw InvalidCastException, and malformed
            // text throws FormatException.
            return System.Convert.ChangeType(content, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
