/*
 * Keeps one shared table of named string values in a static dictionary. Callers test a name with
 * IsDefined, read it with GetValue, which gives null for an unknown name, and write it with Set,
 * which adds a new name or overwrites an existing one.
 */
using System.Collections.Generic;

namespace Melmedex.ACT.AppLauncher
{
    /// <summary>
    /// 用户自定义的变量类
    /// </summary>
    public static class UserDefineVariables
    {
        /// <summary>
        /// 用字典保存变量和对应的值
        /// </summary>
        public static Dictionary<string,string> Variables = new Dictionary<string, string>();

        /// <summary>
        /// 查询是否已经定义相应的变量
        /// </summary>
        /// <param name="variable">变量名</param>
        /// <returns>是否已经定义</returns>
        public static bool IsDefined(string variable)
        {
            // The default string comparer makes lookups case-sensitive, so "Path" and "path" are
            // separate variables, and a null name throws ArgumentNullException.
            return Variables.ContainsKey(variable);
        }

        /// <summary>
        /// 返回已定义变量对应的值
        /// </summary>
        /// <param name="variable">已定义的变量名</param>
        /// <returns>变量对应的值，如果未定义，返回Null</returns>
        public static string GetValue(string variable)
        {
            // A variable stored with a null value also returns null here, so null alone cannot
            // tell an unset name from one set to null.
            if (!IsDefined(variable))
                return null;
            else
                return Variables[variable];
        }

        /// <summary>
        /// 设置或者更改某个变量的值，如果该变量未定义就添加一个新的变量
        /// </summary>
        /// <param name="variable">变量名</param>
        /// <param name="value">变量的值</param>
        public static void Set(string variable, string value)
        {
            if (IsDefined(variable))
            {
                Variables[variable] = value;
            }
            else
            {
                Variables.Add(variable, value);
            }
        }
    }
}
