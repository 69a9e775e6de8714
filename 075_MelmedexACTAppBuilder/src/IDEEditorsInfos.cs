using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.ACT.AppBuilder
{
    /// <summary>
    /// This class list all editors informations
    /// </summary>
    /// <remarks>IDEEditorInfo are unique because this class is a singleton and IDEEditorInfo are computed only once.</remarks>
    internal static class IDEEditorsInfos
    {
        // 1) key : entity type, 2) Value : IdeEditorInfo
        private static readonly EntityEditorInfoMap _entityEditorMap;

        private static readonly Dictionary<Type, EditorInfo> _editorTypeToEditorInfoMap;

        /// <summary>
        /// Find the first type argument of IDEEditor: the Entity
        /// </summary>
        /// <param name="type">A type to test</param>
        /// <returns>The type of the Entity</returns>
        private static Type GetEntityType(Type type)
        {
            // Climbs base types until it reaches a constructed IDEEditor<>. For example, class A :
            // IDEEditor<X> gives X. A type outside this hierarchy gives null.
            while (type != null && type != typeof(object))
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDEEditor<>))
                {
                        return type.GetGenericArguments()[0];
                }
                type = type.BaseType;
            }
            return null;
        }

        public static IEnumerable<Type> FindDerivedTypes(Type[] types, Type baseType)
        {
            // Every type in the array assignable to the base type except the base type itself,
            // including interfaces and abstract types.
            return types.Where(t =>
                               t != baseType
                               && baseType.IsAssignableFrom(t));
        }

        private static void AddEditorInfo(Type editorType, Type entityType)
        {
            var editorInfo = new EditorInfo(editorType, entityType);
            _entityEditorMap.Add(editorInfo);
            // The first registration of an editor type wins. Later calls for the entity's derived
            // types add only to the entity map.
            if (!_editorTypeToEditorInfoMap.ContainsKey(editorType)) _editorTypeToEditorInfoMap.Add(editorType, editorInfo);
        }

        /// <summary>
        /// Runs once, before the first use. It scans only this assembly, so editors defined
        /// elsewhere are never registered.
        /// </summary>
        static IDEEditorsInfos()
        {
            _entityEditorMap = new EntityEditorInfoMap();
            _editorTypeToEditorInfoMap = new Dictionary<Type, EditorInfo>();

            // find all editors classes
            var assembly = Assembly.GetAssembly(typeof(IDEEditorsInfos));

            var types = assembly.GetTypes();
            foreach (var type in types)
            {
                // a type is an editor if it has IDEEditor<T> as Base Type
                var entityType = GetEntityType(type);
                // Skips open generic types, including IDEEditor<> itself, so only closed, concrete
                // editor classes are registered.
                if (entityType != null && !type.IsGenericType)
                {
                    var editorType = type;
                    AddEditorInfo(editorType, entityType);

                    // An editor for X is also registered for every type in the assembly that
                    // derives from X.
                    foreach (var derivedType in FindDerivedTypes(types,entityType))
                    {
                        AddEditorInfo(editorType, derivedType);
                    }
                }
            }
        }

        public static EditorInfo GetEditorInfoForEditor< T> () where T : IIDEEditor
        {
            return GetEditorInfoForEditor(typeof (T));
        }

        public static EditorInfo GetEditorInfoForEditor(Type editorType)
        {
            // The indexer throws KeyNotFoundException for an editor type that was not registered.
            var editorInfo = _editorTypeToEditorInfoMap[editorType];
            return editorInfo;
        }

        public static IEnumerable<EditorInfo> GetEditorsForEntity(Type entityType)
        {
            return _entityEditorMap.Get(entityType);
        }

        public static bool HasEditor(Type entityType)
        {
            return _entityEditorMap.Contains(entityType);
        }
    }
}
