// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel.ProjectSystem;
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

        /// <summary>False in the start (dialogs take their answers from DialogAnswers) but while it loads the add-ins, as the
        /// host with its GUI up, and while a gui or select line runs.</summary>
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
            // Several add-ins name an operation alike (a cell's "Edit..."): the menu shows the one that applies to the
            // selection, first one whose item shows itself for it, then one that is left shown.
            Type found = named.Count > 1 ? named.FirstOrDefault(t => Applies(t, false)) ?? named.FirstOrDefault(t => Applies(t, true)) ?? named[0] : named.FirstOrDefault();
            if (found == null) throw new KeyNotFoundException("No GUI operation is registered as '" + name + "'.");
            return found;
        }

        private bool Applies(Type operation, bool shownUnlessHidden)
        {
            try
            {
                return CanInvoke(operation, shownUnlessHidden);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Sets up the operation's menu item; false where it would not be shown or enabled.</summary>
        public bool CanInvoke(Type operation)
        {
            return CanInvoke(operation, !OnlyShows(operation));
        }

        /// <summary>
        /// Whether the item's callback is one that only ever shows it (sets it visible, never hidden nor from a value, as
        /// 012's and 018's that say their item stays hidden otherwise): its item starts hidden, so it is on the menu only
        /// where the callback shows it. Read from the callback's code, where it sets the item's Visible. An item whose
        /// visibility its attributes toggle by the selection is given to its callback as they leave it (shown here).
        /// </summary>
        private static bool OnlyShows(Type operation)
        {
            Type[] toggles = { typeof(ToggleVisibilityAttribute), typeof(ToggleVisibilityContainerTypeAttribute), typeof(ToggleVisibilityEntityTypeAttribute), typeof(ToggleVisibilityImplementsAttribute) };
            if (!typeof(IGuiOperationContainer).IsAssignableFrom(operation) || toggles.Any(t => operation.IsDefined(t, true))) return false;
            MethodInfo callback = operation.GetInterfaceMap(typeof(IGuiOperationContainer)).TargetMethods[0];
            byte[] il = callback.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
            bool shows = false;
            for (int i = 1; i + 4 < il.Length; i++)
            {
                // A call (0x28) or callvirt (0x6F) of GuiInformationContext.set_Visible, after ldc.i4.1 (0x17) where it shows.
                if (il[i] != 0x28 && il[i] != 0x6F) continue;
                MethodBase called;
                try { called = callback.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)); }
                catch (Exception) { continue; }
                if (called.Name != "set_Visible" || called.DeclaringType != typeof(GuiInformationContext)) continue;
                if (il[i - 1] != 0x17) return false;
                shows = true;
            }
            return shows;
        }

        /// <summary>As CanInvoke; the item starts hidden unless shownUnlessHidden (then its callback must show it).</summary>
        private bool CanInvoke(Type operation, bool shownUnlessHidden)
        {
            // An item that names container types shows only for a selected container of one of them.
            List<string> types = operation.GetCustomAttributes(typeof(ToggleVisibilityContainerTypeAttribute), true).Cast<ToggleVisibilityContainerTypeAttribute>().Select(a => a.ContainerType).ToList();
            if (types.Count > 0)
            {
                DataContainerReference selected = View == null ? null : View.GetSingleUISelection<DataContainerReference>();
                if (selected == null || !types.Contains(selected.Type)) return false;
            }
            IGuiOperationContainer container = Activator.CreateInstance(operation) as IGuiOperationContainer;
            if (container == null) return shownUnlessHidden;
            GuiInformationContext information = new GuiInformationContext(View, Session.Current.CommandManager.RootContext);
            information.Visible = shownUnlessHidden;
            container.GuiItemCallBack(information);
            return information.Visible && information.Enabled;
        }

        public void InvokeOperation(Type operation)
        {
            Validator.CheckOperation(operation);
            IGuiOperation instance = (IGuiOperation)Activator.CreateInstance(operation);
            GuiOperationContext context = new GuiOperationContext(View, Session.Current.CommandManager.RootContext);
            RecentlyUsedFilesOperation files = instance as RecentlyUsedFilesOperation;
            if (files != null && !files.Browse(context)) return;
            instance.Invoke(context);
        }
    }
}
