// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Reflection;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>A container of the type, whose entity types the assembly holds.</summary>
        public DataObjectContainer(Assembly assembly, string type) : this(type) { AddEntityTypesFromAssembly(assembly); }

        /// <summary>The container's name in the project (its type until it joins one).</summary>
        public string Name { get { return ContainerReference != null ? ContainerReference.Name : Type; } }

        /// <summary>Ends the container's work when the project removes it.</summary>
        public virtual void ShutdownContainer() { }
    }
}
