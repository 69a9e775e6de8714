// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Melmedex.JobManager.Data;

namespace Melmedex.JobManager
{
    /// <summary>The programs a job runs, each with the application of each platform and its arguments, written to and
    /// read from the job's commands file:
    /// &lt;Commands&gt;&lt;Command Name=".."&gt;&lt;Application Platform="Linux64"&gt;mono&lt;/Application&gt;&lt;Argument Platform=".."&gt;..&lt;/Argument&gt;&lt;/Command&gt;&lt;/Commands&gt;</summary>
    public partial class JobCommands
    {
        public JobCommands(JobCommand[] commands) { Commands = commands.ToList(); }

        public List<JobCommand> Commands { get; private set; }

        public void WriteXmlTo(string path)
        {
            new XElement("Commands", Commands.Select(c => new XElement("Command", new XAttribute("Name", c.CommandName ?? ""),
                c.Applications.Applications.Select(a => new XElement("Application", new XAttribute("Platform", a.Platform), a.Value)),
                c.Arguments.Arguments.Select(a => new XElement("Argument", new XAttribute("Platform", a.Platform), a.Value))))).Save(path);
        }

        public static JobCommands ReadXmlFrom(string path)
        {
            return new JobCommands(XDocument.Load(path).Root.Elements("Command").Select(c =>
            {
                var applications = new JobApplicationsSetting();
                applications.Applications.AddRange(c.Elements("Application").Select(Value));
                var arguments = new JobArgumentsSetting();
                arguments.Arguments.AddRange(c.Elements("Argument").Select(Value));
                return new JobCommand(applications, arguments) { CommandName = (string)c.Attribute("Name") };
            }).ToArray());
        }

        private static JobSettingValue Value(XElement e)
        {
            return new JobSettingValue(e.Value, (JobCommandPlatform)System.Enum.Parse(typeof(JobCommandPlatform), (string)e.Attribute("Platform")));
        }
    }

    /// <summary>One program of a job.</summary>
    public partial class JobCommand
    {
        public JobCommand(JobApplicationsSetting applications, JobArgumentsSetting arguments)
        {
            Applications = applications;
            Arguments = arguments;
        }

        public string CommandName { get; set; }
        public JobApplicationsSetting Applications { get; private set; }
        public JobArgumentsSetting Arguments { get; private set; }

        /// <summary>The values meant for the platform, with those meant for every platform.</summary>
        public static IEnumerable<string> For(IEnumerable<JobSettingValue> values, JobCommandPlatform platform)
        {
            return values.Where(v => v.Platform == platform || v.Platform == JobCommandPlatform.Generic).Select(v => v.Value);
        }
    }

    public partial class JobApplicationsSetting
    {
        public List<JobSettingValue> Applications { get; } = new List<JobSettingValue>();
    }

    public partial class JobArgumentsSetting
    {
        public List<JobSettingValue> Arguments { get; } = new List<JobSettingValue>();
    }
}
