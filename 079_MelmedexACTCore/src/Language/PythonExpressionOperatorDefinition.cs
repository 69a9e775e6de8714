/*
 * Extends an operator definition, which also records an output type, with a script scope held
 * alongside it. Every constructor argument and all deserialized state go to OperatorDefinition
 * unchanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Microsoft.Scripting.Hosting;

using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Core.Language
{
    [Serializable]
    public class PythonExpressionOperatorDefinition : OperatorDefinition
    {
        #region C'tor

        public PythonExpressionOperatorDefinition(Category category, Type operatorInstanceType, string name, string description, Type outputType)
            : base(category, operatorInstanceType, name, description, outputType)
        {
        }
        #endregion

        #region Serialization Support
        protected PythonExpressionOperatorDefinition(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// Hidden from property grids and skipped by XmlSerializer; the serialization constructor
        /// never fills it, so it must be assigned after loading.
        /// </summary>
        [Browsable(false), XmlIgnore()]
        public ScriptScope Scope { get; set; }
        #endregion
    }
}
