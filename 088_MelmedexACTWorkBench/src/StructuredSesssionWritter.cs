/*
 * Builds a JournalCode from the journal lines a session recorder reports. Each Write callback
 * appends one command labelled by its kind. Method calls, commands, object queries and property
 * gets note their return variable name. Arguments of method calls and commands, and the value of a
 * property set, are attached to the command just added, unless the value equals a variable name
 * noted earlier. Transaction writers are this same instance, so all lines feed one journal code.
 */
#region

using System.Collections.Generic;
using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.Core.Commands.Journal;

#endregion

namespace Melmedex.ACT.WorkBench
{
    class StructuredSesssionWritter : IWriteStructuredSession
    {
        /// <summary>
        /// The single journal code built over this writer's lifetime; GetJournalCode hands out this
        /// same object.
        /// </summary>
        private readonly JournalCode _journalCode = new JournalCode();

        /// <summary>
        /// Return variable names seen so far; duplicates are kept and the list is never cleared.
        /// </summary>
        private readonly List<string> _variablesNames = new List<string>();

        /// <summary>
        /// Notes that a variable with the given name was created earlier
        /// </summary>
        /// <param name="variableName"></param>
        void AddVariableName(string variableName)
        {
            // Null or empty names are skipped, so lines without a return variable add nothing.
            if (!string.IsNullOrEmpty(variableName))
            {
                _variablesNames.Add(variableName);
            }
        }

        /// <summary>
        /// Adds a parameter name,value pair to the last command in the journal code
        /// Assumes that the last command hasn't been commited to the journal code
        /// values matching existing variable names are not processed
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramValue"></param>
        void AddParameterOnJournalCode(string paramName, string paramValue)
        {

            
                // The match is exact and case-sensitive. For example, if an earlier call returned
                // "mesh", a later argument whose value is "mesh" gets no parameter.
                if (!_variablesNames.Contains(paramValue))
                {
                    _journalCode.AddParameterOnLastLine(paramName, paramValue);
                }
            
        }
        #region IWriteSession Membres

        public void WriteHeader(string journalText, JournalLineDetail detail)
        {
            _journalCode.AddCommand("header", journalText, null);
        }

        public void WriteMethodCall(string journalText, JournalLineDetail detail)
        {
            var returnVariableName = detail.ReturnVariableName;
            // Noting the variable before the arguments are processed means an argument equal to
            // this call's own return name is also skipped.
            AddVariableName(returnVariableName);
            // The command must be added before its arguments, because parameters are attached to
            // the last line.
            _journalCode.AddCommand(detail.MethodName, journalText, returnVariableName);

            foreach (var arg in detail.Arguments)
            {
                AddParameterOnJournalCode(arg.Key, arg.Value);
            }
        }

        public void WritePropertySet(string journalText, JournalLineDetail detail)
        {
            _journalCode.AddCommand(detail.PropertyName, journalText, null);
            // The new value becomes a parameter named after the property.
            AddParameterOnJournalCode(detail.PropertyName, detail.PropertyValue);

        }

        public void WriteStringBasedCommand(string journalText, JournalLineDetail detail)
        {
            // String-based commands record only their text, with no parameters or return variable.
            _journalCode.AddCommand("string based", journalText, null);
        }

        public void WriteCommand(string journalText, JournalLineDetail detail)
        {

            var returnVariableName = detail.ReturnVariableName;
            AddVariableName(returnVariableName);
            _journalCode.AddCommand(detail.CommandName, journalText, returnVariableName);
            foreach (var arg in detail.Arguments)
            {
                AddParameterOnJournalCode(arg.Key, arg.Value);
            }
        }

        public void WriteObjectQuery(string journalText, JournalLineDetail detail)
        {
            var returnVariableName = detail.ReturnVariableName;
            AddVariableName(returnVariableName);
            // Object queries record a return variable but no parameters.
            _journalCode.AddCommand("object query", journalText, returnVariableName);
        }

        public void WritePropertyGet(string journalText, JournalLineDetail detail)
        {
            var returnVariableName = detail.ReturnVariableName;
            AddVariableName(returnVariableName);
            _journalCode.AddCommand("journal text", journalText, returnVariableName);
        }

        #endregion

        #region ISessionWriter

        public IWriteStructuredSession CreateTransactionWriter()
        {
            // Returning this instance sends transaction lines into the same journal code.
            return this;
        }

        public JournalCode GetJournalCode()
        {
            return _journalCode;
        }

        public void Flush(){}

        public void Close() { }

        public string GetRecordedJournal()
        {
            // Always empty; recorded content is available only through GetJournalCode.
            return "";
        }

        /// <summary>
        /// called back when a transaction that has journal lines has been completed
        /// </summary>
        /// <param name="journalText"></param>
        /// <param name="fromTransactionWriter"></param>
        public void WriteCompletedTransaction(string journalText, IWriteStructuredSession fromTransactionWriter)
        {
        }
        #endregion
    }
}
