/*
 * Groups editor descriptions by the entity type they edit, so that one entity type can have
 * several editors.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Utilities;

namespace Melmedex.ACT.AppBuilder
{
    public class EntityEditorInfoMap
    {
        private readonly DictionaryList<Type, EditorInfo> _editors; //key editor Type, Value editor info

        public EntityEditorInfoMap()
        {
            _editors = new DictionaryList<Type, EditorInfo>();
        }

        public void Add(EditorInfo editorInfo)
        {
            // The key is the description's SourceEntityType, not the editor type.
            _editors.Add(editorInfo.SourceEntityType,editorInfo);
        }

        public IEnumerable<EditorInfo> Get(Type entityType)
        {
            // An entity type with no editors gives null, not an empty sequence.
            return Contains(entityType) ? _editors[entityType] : null;
        }

        public bool Contains(Type entityType)
        {
            return _editors.ContainsKey(entityType);
        }
    }
}
