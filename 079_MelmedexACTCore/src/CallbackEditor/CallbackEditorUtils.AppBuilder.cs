using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core.CallbackEditor
{
    public static partial class CallbackEditorUtils
    {
        /// <summary>
        /// Parameter names for a new function of the callback, one a parameter type, from the
        /// type's name: IUserObject gives "userObject", a second one "userObject1".
        /// </summary>
        public static string[] GenerateParams(CallbackBase callback)
        {
            var names = new List<string>();
            foreach (Type type in GetParameterTypesWithDataModel(callback))
            {
                string name = type.Name;
                int generic = name.IndexOf('`');
                if (generic > 0)
                    name = name.Substring(0, generic);
                if (type.IsInterface && name.Length > 1 && name[0] == 'I' && char.IsUpper(name[1]))
                    name = name.Substring(1);
                name = char.ToLowerInvariant(name[0]) + name.Substring(1);
                string unique = name;
                for (int i = 1; names.Contains(unique); i++)
                    unique = name + i;
                names.Add(unique);
            }
            return names.ToArray();
        }
    }
}
