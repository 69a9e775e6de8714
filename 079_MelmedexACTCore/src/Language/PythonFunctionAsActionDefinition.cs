/*
 * Wraps one named function from a script scope as an action whose instance type the main
 * constructor fixes to PythonFunctionAsActionInstance.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Melmedex.ACT.Language.Core;
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.Core.Language
{
    [Serializable]
    public class PythonFunctionAsActionDefinition : ActionDefinition
    {
        #region C'tor

        public PythonFunctionAsActionDefinition(Category category, string name, string description, ScriptScope scope, string functionName)
            : base(category, typeof(PythonFunctionAsActionInstance), name, description)
        {
            Scope = scope;
            // Scope is assigned first because this lookup reads it; a null scope throws here, and
            // GetVariable throws when functionName is missing.
            Function = Scope.GetVariable(functionName);
        }
        #endregion

        #region Serialization Support
        protected PythonFunctionAsActionDefinition(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        #endregion

        #region Properties
        [Browsable(false), XmlIgnore()]
        public ScriptScope Scope { get; set; }
        /// <summary>
        /// Only the main constructor sets this; after deserialization both Function and Scope
        /// remain null.
        /// </summary>
        public object Function { get; set; }
        #endregion
    }
}
