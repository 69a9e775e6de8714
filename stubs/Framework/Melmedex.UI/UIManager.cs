// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Framework;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    /// <summary>The host's GUI: the registered operations, run by their name as the menus do, on the current view.</summary>
    public partial class UIManager
    {
        private static readonly UIManager instance = new UIManager();

        public UIManager()
        {
            Operations = new List<Type>();
            ImageDirectories = new List<string>();
            MainWindow = new FrameWindow();
            View = new ProjectSchematicView();
        }

        public static UIManager Instance { get { return instance; } }

        /// <summary>False in the start: no one sits at a window, dialogs take their answers from DialogAnswers.</summary>
        public static bool IsRunningInteractively { get; set; }

        public FrameWindow MainWindow { get; set; }
        public View View { get; set; }
        public List<Type> Operations { get; private set; }
        public List<string> ImageDirectories { get; private set; }

        public void RegisterOperations(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
                if (typeof(IGuiOperation).IsAssignableFrom(type) && !type.IsAbstract && !Operations.Contains(type)) Operations.Add(type);
        }

        /// <summary>The operation registered under the name of its menu item or of its class.</summary>
        public Type FindOperation(string name)
        {
            List<Type> named = Operations.Where(t => t.Name == name || t.GetCustomAttributes(typeof(GuiOperationAttribute), false).Cast<GuiOperationAttribute>().Any(a => a.Name == name)).ToList();
            // Several add-ins name an operation alike (a cell's "Edit..."): the menu shows the one that applies to the selection.
            Type found = named.Count > 1 ? named.FirstOrDefault(Applies) ?? named[0] : named.FirstOrDefault();
            if (found == null) throw new KeyNotFoundException("No GUI operation is registered as '" + name + "'.");
            return found;
        }

        private bool Applies(Type operation)
        {
            try
            {
                return CanInvoke(operation);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Sets up the operation's menu item; false where it would not be shown or enabled.</summary>
        public bool CanInvoke(Type operation)
        {
            IGuiOperationContainer container = Activator.CreateInstance(operation) as IGuiOperationContainer;
            if (container == null) return true;
            GuiInformationContext information = new GuiInformationContext(View, Session.Current.CommandManager.RootContext);
            container.GuiItemCallBack(information);
            return information.Visible && information.Enabled;
        }

        public void InvokeOperation(Type operation)
        {
            Validator.CheckOperation(operation);
            IGuiOperation instance = (IGuiOperation)Activator.CreateInstance(operation);
            instance.Invoke(new GuiOperationContext(View, Session.Current.CommandManager.RootContext));
        }
    }
}
