// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Scripting.Description
{
    public partial class CommandParameterAttribute
    {
        public CommandParameterAttribute()
        {
        }

        /// <summary>Documents the parameter under its name (063's generated commands).</summary>
        public CommandParameterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Exposure { get; set; }
    }
}
