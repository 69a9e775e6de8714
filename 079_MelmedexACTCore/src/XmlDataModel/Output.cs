namespace Melmedex.ACT.Core.XmlDataModel
{
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.System;

    /// <summary>
    /// Definition of a task output
    /// </summary>
    [PublishedApplication("Project")]
    [SimEntity("output", Public=true, Description="Definition of a task output.")]
    public class Output : IOItem
    {
    }
}
