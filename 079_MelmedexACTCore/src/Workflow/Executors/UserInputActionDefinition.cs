/*
 * Serializable action definition that passes construction straight to ActionDefinition and adds a
 * settable Application reference.
 */
using System;
using System.Runtime.Serialization;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Core.Workflow.Executors
{
    [Serializable]
    public class UserInputActionDefinition : ActionDefinition
    {
        public UserInputActionDefinition(Category category, Type actionInstanceType, string name, string description) : base(category, actionInstanceType, name, description)
        {
        }

        /// <summary>
        /// Deserialization constructor that reads nothing beyond the base, so Application stays
        /// null until it is set again.
        /// </summary>
        protected UserInputActionDefinition(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public CustomApplication.Application Application { get; set; }
    }
}
