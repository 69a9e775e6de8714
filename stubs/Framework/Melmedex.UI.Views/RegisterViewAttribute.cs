// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>Registers a view class under a name and in a category of the View menu.</summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public partial class RegisterViewAttribute : System.Attribute
    {
        public RegisterViewAttribute(string name, ViewCategory category)
        {
            Name = name;
            Category = category;
        }

        public string Name { get; private set; }
        public ViewCategory Category { get; private set; }
    }
}
