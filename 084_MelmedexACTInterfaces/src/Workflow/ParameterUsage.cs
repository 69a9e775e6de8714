using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Workflow
{
    /// <summary>
    /// This enum describes the usage (i.e. whether a parameter is an input or output variable
    /// or interface).
    /// </summary>
    [PublishedAttribute]
    public enum ParameterUsage
    {
        /// <summary>
        /// Parameter is an input value.  Properties with this type are typically
        /// calculated in the base object constructor.  These parameters are exposed
        /// (and therefore can be connected) through the base UserObject.CS file.
        /// </summary>
        
        [PublishedAttribute]
        Input,
        ///<summary>
        /// Parameter is an output variable.  These properties are typically added
        /// dynamically through the task (i.e. via script).
        /// 
        /// Typically, the user would use the Init(TaskTemplate taskTemplate) method
        /// to emit these variables.
        /// </summary>
        [PublishedAttribute]
        Output,
        /// <summary>
        /// Unknown data type.
        /// </summary>
       
        [PublishedAttribute]
        Unknown
    }
}
