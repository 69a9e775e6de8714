/*
 * Extends an action definition with a script scope that it can carry at run time. The constructors
 * pass category, instance type, name, description and deserialized state straight to
 * ActionDefinition.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Microsoft.Scripting.Hosting;

using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Core.Language
{
    [Serializable]
    public class PythonActionDefinition : ActionDefinition
    {
        #region C'tor

        public PythonActionDefinition(Category category, Type actionInstanceType, string name, string description)
            : base(category, actionInstanceType, name, description)
        {
        }
        #endregion

        #region Serialization Support
        /// <summary>
        /// Only base state is read from info, so Scope stays null after deserialization until it is
        /// assigned again.
        /// </summary>
        protected PythonActionDefinition(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        #endregion

        #region Properties
        [Browsable(false), XmlIgnore()]
        public ScriptScope Scope { get; set; }
        #endregion
    }
}
