// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        /// <summary>A transfer the cell offers downstream: its name, display name and the output providers it hands on.</summary>
        public class TransferComponent
        {
            public string Name; public string DisplayText; public string[] Providers; public object Properties;
        }

        public List<TransferComponent> TransferComponents { get; } = new List<TransferComponent>();

        public ComponentTemplateRecord AddTransferComponent(string name, string displayText, string[] providers, object properties)
        {
            TransferComponents.Add(new TransferComponent { Name = name, DisplayText = displayText, Providers = providers, Properties = properties });
            return this;
        }
    }
}
