// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>The scripting documentation's summary of a command.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class SummaryDocumentationAttribute : Attribute
    {
        public SummaryDocumentationAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    /// <summary>The level at which a command or query is exposed to a kind of caller.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ExposeToAttribute : Attribute
    {
        public ExposeToAttribute(Melmedex.Core.DataSpecs.ExposureLevel level)
        {
            Level = level;
        }

        public Melmedex.Core.DataSpecs.ExposureLevel Level { get; private set; }
    }
}
