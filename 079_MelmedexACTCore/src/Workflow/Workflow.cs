/*
 * Holds a workflow graph. Tasks are created through it and indexed by name, and each link joins a
 * named output of one task to a named input of another. Start tasks are those with nothing feeding
 * their PreviousTask port.
 */
using Melmedex.ACT.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Core.Workflow
{
    [Serializable]
    public class Workflow
    {
        private Dictionary<string, Task> _tasks = new Dictionary<string, Task>();
        private List<GraphLink> _taskLinks = new List<GraphLink>();
        private List<GraphLink> _dataLinks = new List<GraphLink>();

        public Workflow()
        {
            AttributeCollection = new AttributeCollection();
        }

        public T CreateTask<T>(string name) where T : Task
        {
            // T needs a public constructor taking (Workflow, string). Dictionary.Add throws if a
            // task with the same name already exists.
            var task = Activator.CreateInstance(typeof(T), this, name) as T;
            _tasks.Add(task.Name, task);
            return task;
        }

        public GraphLink CreateLink(string name, Task from, string fromName, Task to, string toName)
        {
            var link = new GraphLink(this, name, from, fromName, to, toName);
            // Both endpoints are updated, so each task sees the other through its own named port.
            from.AddOutput(fromName, to);
            to.AddInput(toName, from);
            _taskLinks.Add(link);
            return link;
        }

        public Task GetTask(string name)
        {
            // Throws KeyNotFoundException for an unknown name.
            return _tasks[name];
        }

        public IEnumerable<Task> Tasks { get {return _tasks.Values; }}

        public IEnumerable<GraphLink> Links { get { return _taskLinks; } }

        public IEnumerable<Task> GetStartTasks()
        {
            // Evaluated lazily, so the result reflects the links present when it is enumerated.
            return Tasks.Where(
                task => !task.GetInputs().Where(o => o.Name == "PreviousTask").Any());
        }

        public AttributeCollection AttributeCollection { get; private set; }
    }
}
