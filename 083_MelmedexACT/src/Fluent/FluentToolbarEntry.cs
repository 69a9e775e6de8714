/*
 * Represents one native toolbar button as an application entry. The constructor resolves the
 * icon's image path, wraps InternalClick in a cdecl delegate, and registers the button with
 * FluentToolbarManager using the toolbar name, the entry name and the delegate's function pointer.
 * When native code calls that pointer, InternalClick raises Clicked with this entry as the sender.
 */
using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Fluent
{
    public class FluentToolbarEntry : IApplicationEntry
    {
        FluentToolbar _toolbar;
        /// <summary>
        /// Kept in a field for the entry's lifetime so the delegate behind the function pointer
        /// stays reachable. If it were garbage collected, a native click would call into freed
        /// memory.
        /// </summary>
        DelegateFunc _function;

        internal FluentToolbarEntry(FluentToolbar toolbar, string name, string caption, string icon, string tooltip)
        {
            _toolbar = toolbar;

            this.Name = name;
            this.Caption = caption;
            this.Icon = icon;
            this.Tooltip = tooltip;

            _function = new DelegateFunc(InternalClick);
            IntPtr intPtr = Marshal.GetFunctionPointerForDelegate((Delegate)_function);
            string imag_path = icon;
            // Without an extension, or with a blank icon, the icon string is passed unchanged as
            // the image path.
            if (_toolbar.Extension != null && !string.IsNullOrWhiteSpace(icon))
            {
                imag_path = _toolbar.Extension.FindImage(icon);
            }
            
            FluentToolbarManager.createToolbarButton(_toolbar.Name, name, caption, imag_path, tooltip, intPtr);
        }

        public string Caption { get; set; }

        public bool Checked { get; set; }

        public event System.EventHandler Clicked;

        internal void InternalClick()
        {
            if (Clicked != null) { Clicked(this, new System.EventArgs()); }
        }


        public void Click()
        {

        }

        public IApplicationEntry CreateEntry(EntryTypeEnum entryType, string name, string caption, string icon)
        {
            return null;
        }

        public event System.EventHandler<DropdownEntryEventArgs> DropDowned;

        public bool Enabled { get; set; }

        public ReadOnlyCollection<IApplicationEntry> Entries
        {
            get { throw new NotImplementedException(); }
        }

        public EntryTypeEnum EntryType
        {
            get { throw new NotImplementedException(); }
        }

        public string Icon { get; set; }

        public string Name { get; set; }

        public string Tooltip { get; set; }

        public bool Visible { get; set; }

        /// <summary>
        /// Native code must call the pointer with the cdecl convention and no arguments.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void DelegateFunc();

    }
}
