/*
 * Marks a class with an editor name and the component and layout types to use for it. The
 * constructor sets the list panel and list layout by default, and named attribute arguments can
 * replace either one.
 */
using System;

namespace Melmedex.ACT.AppBuilder.Attributes
{
    /// <summary>
    /// Declares an editor with its component and layout.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class IDEEditorAttribute : Attribute
    {
        public IDEEditorAttribute(string name)
        {
            Name = name;
            Component = typeof(Panels.Editor.EditorListPanel);
            Layout = typeof(Panels.Layouts.EditorListLayout);
        }

        public string Name { get; private set; }

        public Type Component { get; set; }

        public Type Layout { get; set; }
    }
}
