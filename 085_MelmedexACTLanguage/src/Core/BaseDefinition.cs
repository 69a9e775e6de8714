using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// What action and operator definitions share: category, name, the instance type created by
    /// the repository and the inputs. Serialized by value when pushed to a remote repository.
    /// </summary>
    [Serializable]
    public abstract class BaseDefinition : ISerializable
    {
        public Category Category { get; protected set; }
        public Type InstanceType { get; protected set; }
        public string Name { get; protected set; }
        public string Description { get; protected set; }
        public List<InOutDefinition> Inputs { get; protected set; }

        /// <summary>
        /// Name used for instances in a saved workflow: "Solver" gives "solver".
        /// </summary>
        public string VariableName
        {
            get { return string.IsNullOrEmpty(Name) ? Name : char.ToLowerInvariant(Name[0]) + Name.Substring(1); }
        }

        protected BaseDefinition(Category category, Type instanceType, string name, string description)
        {
            Category = category;
            InstanceType = instanceType;
            Name = name;
            Description = description;
            Inputs = new List<InOutDefinition>();
        }

        protected BaseDefinition(SerializationInfo info, StreamingContext context)
        {
            Category = info.GetValue("Category", typeof(Category)) as Category;
            InstanceType = info.GetValue("InstanceType", typeof(Type)) as Type;
            Name = info.GetString("Name");
            Description = info.GetString("Description");
            Inputs = info.GetValue("Inputs", typeof(List<InOutDefinition>)) as List<InOutDefinition>;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Category", Category);
            info.AddValue("InstanceType", InstanceType);
            info.AddValue("Name", Name);
            info.AddValue("Description", Description);
            info.AddValue("Inputs", Inputs);
        }

        public InOutDefinition GetInputDefinition(string name)
        {
            return Inputs.FirstOrDefault(i => i.Name == name);
        }

        /// <summary>
        /// Creates the definition that stands for this one in the repository named repositoryName,
        /// whose instances forward their calls to the repository at uri.
        /// </summary>
        public abstract IRemoteDefinition CreateRemoteDefinition(string repositoryName, string uri);
    }
}
