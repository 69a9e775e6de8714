// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Melmedex.UI
{
    /// <summary>What a GUI add-in's Load gets: it registers its operations and images.</summary>
    public partial class GuiDefineContext
    {
        public GuiDefineContext(UIManager manager) { Manager = manager; }

        public UIManager Manager { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterAllFromExecutingAssembly() { Manager.RegisterOperations(Assembly.GetCallingAssembly()); }

        public void RegisterImageDirectory(string directory) { Manager.ImageDirectories.Add(directory); }
    }
}
