/*
 * Describes one editor class: reads the editor's IDEEditorAttribute once, at construction, and
 * keeps its name and component type beside the editor type and the entity type it edits. An editor
 * without that attribute cannot be described, so construction throws.
 */
using System;
using System.Linq;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.AppBuilder
{
    public class EditorInfo
    {
        public EditorInfo(Type editorType, Type sourceEntityType)
        {
            EditorType = editorType;
            SourceEntityType = sourceEntityType;

            // Passing true lets an attribute declared on a base class count, and FirstOrDefault
            // keeps only the first match when there are several.
            var editorAttribute = (IDEEditorAttribute) editorType.GetCustomAttributes(typeof (IDEEditorAttribute), true).FirstOrDefault();

            if(editorAttribute == null)
            {
                string mess = Message.Format("Editor {0} haven't an IDEEditorAttribute.", editorType);
                throw new Exception(mess);
            }

            Name = editorAttribute.Name;
            ComponentType = editorAttribute.Component;
        }


        #region Properties

        public Type EditorType { get; private set; }
        
        public Type SourceEntityType { get; private set; }

        public String Name { get; private set; }

        public Type ComponentType { get; private set; }

        #endregion
    }
}
