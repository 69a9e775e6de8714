using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// An event of an action (e.g. "Then" of a condition): firing it executes the actions attached
    /// to it, in the order they were attached.
    /// </summary>
    public class EventDefinition
    {
        public Category Category { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public List<EventInstance> Instances { get; private set; }

        public EventDefinition(Category category, string name, string description)
        {
            Category = category;
            Name = name;
            Description = description;
            Instances = new List<EventInstance>();
        }

        public void Fire()
        {
            foreach (var instance in Instances.ToArray())
            {
                instance.ActionInstance.Execute();
            }
        }
    }
}
