/*
 * Serializable record that keeps only the name given at construction.
 */
using System;

namespace Melmedex.ACT.Core.Workflow
{
    [Serializable]
    public class TaskGroup
    {
        public string Name { get; private set; }

        public TaskGroup(Workflow workflow, string name)
        {
            Name = name;
        }
    }
}
