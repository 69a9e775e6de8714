// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel
{
    /// <summary>Names a method of an entity type and the command that carries it out on an entity.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class DataEntityMethodAttribute : Attribute
    {
        public DataEntityMethodAttribute(string methodName, Type commandType)
        {
            MethodName = methodName;
            CommandType = commandType;
        }

        public string MethodName { get; private set; }
        public Type CommandType { get; private set; }
    }
}
