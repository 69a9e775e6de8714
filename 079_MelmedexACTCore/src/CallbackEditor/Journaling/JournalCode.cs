/*
 * Records a sequence of scripted commands, each with the code text it ran and the named parameter
 * values it used, so those values can be edited later and the script rebuilt. JournalCode appends
 * commands, attaches parameters to the latest one and raises an event after each addition. GetCode
 * walks the commands in order, rewrites each changed parameter assignment in that command's text
 * and joins the results, adding a context-switch line for commands whose output is activated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace   Melmedex.ACT.Core.CallbackEditor.Journaling
{
    [Serializable]
    public class JournalCommandInfo
    {
        public int Id;
        public string Name;
        public string Code;
        public List<JournalParameterInfo> ParametersInfos; 
        public bool OutputActivated;
        public string OutputVariableName;
       

        public JournalCommandInfo()
        {
            
        }

        /// <summary>
        /// A null output variable name is stored as an empty string, and output starts deactivated.
        /// </summary>
        public JournalCommandInfo(int id , string name, string code, string outputVariableName)
        {
            Id = id;
            Name = name;
            Code = code;
            ParametersInfos = new List<JournalParameterInfo>();
            OutputVariableName = outputVariableName ?? "";
            OutputActivated = false;
        }

        /// <summary>
        /// Only checks the variable name; GetCode emits the output line only when OutputActivated
        /// is also true.
        /// </summary>
        public bool HasOuput()
        {
            return !string.IsNullOrEmpty(OutputVariableName);
        }
    }

    [Serializable]
    public class JournalParameterInfo
    {
        public string Name;
        public string InitialValue;
        public string NewValue;
        public int CommandId;
        public string CommandName;

        public JournalParameterInfo()
        {
         
        }

        /// <summary>
        /// Both values start equal, so the parameter counts as unchanged until NewValue is edited;
        /// the command's Id and Name are copied, not the command itself.
        /// </summary>
        public JournalParameterInfo(JournalCommandInfo commandInfo, string name, string value)
        {
            Name = name;
            InitialValue = NewValue= value;
            CommandId = commandInfo.Id;
            CommandName = commandInfo.Name;
        }
    }

    public class CommandAddedEventArgs : EventArgs
    {
        public JournalCommandInfo CommandInfo
        {
            get;set;
        }

        public CommandAddedEventArgs()
        {
            
        }
    }

    public class ParameterAddedEventArgs : EventArgs
    {
        public JournalCommandInfo CommandInfo
        {
            get; set;
        }
        public JournalParameterInfo ParameterInfo
        {
            get; set;
        }
        public ParameterAddedEventArgs()
        {

        }
    }

    [Serializable]
    public class JournalCode
    {

        public event EventHandler<CommandAddedEventArgs> CommandAdded;
        public event EventHandler<ParameterAddedEventArgs> ParameterAdded;

        public object Tag;

        public List<JournalCommandInfo> CommandInfos = new List<JournalCommandInfo>();

        public JournalCode()
        {
            
        }

        public void AddCommand(string commandName, string code, string outputVariableName = null)
        {

            // The Id is the command's list position at insertion, e.g. 0, 1, 2 for three calls,
            // since commands are only appended here.
            var commandInfo = new JournalCommandInfo(CommandInfos.Count, commandName, code, outputVariableName);
            CommandInfos.Add(commandInfo);

            // Raised after the command is in the list, so handlers already see it there.
            if (CommandAdded != null)
            {
                CommandAdded(this, new CommandAddedEventArgs(){CommandInfo = commandInfo});
            }

        }
        public void AddParameterOnLastLine(string name, string value)
        {
            // Parameters always attach to the most recently added command; with no commands, Last
            // throws InvalidOperationException.
            var commandInfo = CommandInfos.Last();
            var parameterInfos = new JournalParameterInfo(commandInfo, name, value);
            commandInfo.ParametersInfos.Add(parameterInfos);

            if (ParameterAdded != null)
            {
                ParameterAdded(this, new ParameterAddedEventArgs(){CommandInfo = commandInfo , ParameterInfo = parameterInfos});
            }
        }

        public IEnumerable<JournalCommandInfo> GetCommandsInfos()
        {
            // Returns the list itself rather than a copy.
            return CommandInfos;
        }

        public IEnumerable<JournalParameterInfo> GetParametersInfos()
        {
            return CommandInfos.SelectMany(ci => ci.ParametersInfos);
        }

        public string GetCode()
        {
            var code = "";
            foreach (var commandInfo in CommandInfos)
            {
                var commandCode = commandInfo.Code;

                foreach (var parameterInfo in commandInfo.ParametersInfos)
                {
                    var parameterName = parameterInfo.Name;
                    var initValue = parameterInfo.InitialValue;
                    var newValue = parameterInfo.NewValue;

                    // Parameters whose value is unchanged leave the command text untouched.
                    if (string.Compare(initValue , newValue ,StringComparison.Ordinal ) != 0)
                    {
                        var testParamValueSeparator = " = ";
                        var indexParamNameInCode = commandCode.IndexOf(parameterName, StringComparison.Ordinal);
                        var indexValueInCode = commandCode.IndexOf(initValue, StringComparison.Ordinal);

                        // Picks the assignment spelling: " = " is used only when it is found after
                        // the name and before the first occurrence of the old value. For
                        // "Run(width = 5)" it is at 9, before "5" at 12, so " = " is kept; for
                        // "Run(width=5)" it is not found and "=" is used.
                        var indexParamValueSeparator = commandCode.IndexOf(
                            testParamValueSeparator, indexParamNameInCode, StringComparison.Ordinal);
                      
                        if (indexParamValueSeparator==-1 || indexParamValueSeparator > indexValueInCode)
                        {
                            testParamValueSeparator = "=";
                        }
                        // Replaces every occurrence of name, separator and old value in this
                        // command's text, e.g. "width = 5" becomes "width = 7".
                        commandCode = commandCode.Replace(
                            parameterName + testParamValueSeparator + initValue, parameterName + testParamValueSeparator + newValue);
                    }
                   
                }

                // No separator is inserted between commands, so each command's code must supply
                // its own line ending.
                code += commandCode;
                if (commandInfo.OutputActivated && !string.IsNullOrEmpty(commandInfo.OutputVariableName))
                {
                    code += "Study.ChangeModelSelectionContextTo(" + commandInfo.OutputVariableName + ")" + Environment.NewLine;
                }
            }

            return code;
        }
    }

}
