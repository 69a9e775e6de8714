/*
 * Supports a callback editor that produces Python-style function source for callbacks in an
 * extension data model. A callback's signature comes from the XmlTagCallbackAttribute on the
 * property that holds it, found by reflection over its owners. That attribute's CallbackType is
 * walked up to Callback<> and the delegate's generic arguments are split into parameters and an
 * optional return type. Function names join the attribute name with the nearest named ancestor tag
 * and get a counter suffix when taken. The other helpers validate identifiers, build and parse
 * "def" lines, and split, indent and unindent code text line by line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.ACT.Core.Attributes;
using Melmedex.Core.Locale;
using System.Reflection;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.XmlDataModel;


namespace Melmedex.ACT.Core.CallbackEditor
{
    public static partial class CallbackEditorUtils
    {
        /// <summary>
        /// Compares by reference each value of the properties the extension has recorded for the
        /// callback's runtime type. The first matching property that carries an
        /// XmlTagCallbackAttribute wins, so a match without the attribute keeps the search going.
        /// Returns null when nothing matches.
        /// </summary>
        public static XmlTagCallbackAttribute GetCallbackAttributeWithCallbackBase(CallbackBase callbackBase)
        {
            // Look through all the XmlTagCallbackAttribute of all CallbackBase properties
            // of all their parent to find the one with the same PropertyInfo and return it.
            // It is used to get its function name and parameters

            XmlDataModel.Extension extension = callbackBase.GetParentOfType<XmlDataModel.Extension>(false);
            // Look into the parent hierarchy to find one property of a callback
            XmlTagCallbackAttribute callbackAttribute = null;
            foreach (var kvp in extension.ParentPropertiesInfosByType[callbackBase.GetType()])
            {
                var propertiesInfos = kvp.Value;
                foreach (var propertyInfo in propertiesInfos)
                {
                    object value = propertyInfo.GetValue(kvp.Key);
                    if (value == callbackBase)
                    {
                        callbackAttribute = propertyInfo.GetAttributes<XmlTagCallbackAttribute>().FirstOrDefault();
                        if (callbackAttribute != null)
                            break;
                    }
                }
                // The inner break only leaves the property loop, so this check is needed to stop
                // the owner loop and keep the first match.
                if (callbackAttribute != null)
                    break;
            }

            return callbackAttribute;
        }

        /// <summary>
        /// Climbs from the attribute's CallbackType through base types to a closed
        /// Callback&lt;T&gt; and treats T as a delegate type. Example: Callback&lt;Func&lt;int,
        /// string, bool&gt;&gt; gives parameters [int, string] and return type bool, while
        /// Callback&lt;Action&lt;int&gt;&gt; gives [int] and null. With no Callback&lt;&gt; in the
        /// chain, parameters is empty and returnType is null.
        /// </summary>
        private static void GetGenericTypes(CallbackBase callbackDataModel, out IEnumerable<Type> parameters, out Type returnType)
        {
            var callbackAttribute = GetCallbackAttributeWithCallbackBase(callbackDataModel);
            var type = callbackAttribute.CallbackType;
            while (type != null)
            {
                var isGen = type.IsGenericType;
                if (isGen && type.GetGenericTypeDefinition() == typeof(Callback<>))
                {
                    type = type.GetGenericArguments()[0];
                    break;
                }
                type = type.BaseType;
            }
            if (type != null)
            {
                // The test is on the type name, so any T whose name contains "Action" takes all
                // its generic arguments as parameters, and any other name takes the last one as
                // the return type.
                bool hasReturnType = type.Name.IndexOf("Action", StringComparison.Ordinal) < 0;
                Type[] genericArguments = type.GetGenericArguments();
                int argsCount = hasReturnType ? genericArguments.Count() - 1 : genericArguments.Count();
                parameters = new List<Type>();
                for (int i = 0; i < argsCount; i++)
                    ((List<Type>)parameters).Add(genericArguments[i]);
                returnType = hasReturnType ? genericArguments[genericArguments.Count() - 1] : null;
            }
            else
            {
                parameters = new List<Type>();
                returnType = null;
            }
        }

        /// <summary>
        /// Wrapper that keeps only the parameter list from GetGenericTypes.
        /// </summary>
        public static IEnumerable<Type> GetParameterTypesWithDataModel(CallbackBase callbackDataModel)
        {
            IEnumerable<Type> names;
            Type type;
            GetGenericTypes(callbackDataModel, out names, out type);
            return names;
        }

        /// <summary>
        /// Wrapper that keeps only the return type from GetGenericTypes; null means no value is
        /// returned.
        /// </summary>
        public static Type GetReturnType(CallbackBase callbackDataModel)
        {
            IEnumerable<Type> names;
            Type type;
            GetGenericTypes(callbackDataModel, out names, out type);
            return type;
        }

        /// <summary>
        /// Example: attribute name "OnClick" with nearest named ancestor "my_cmd2" gives "onClick"
        /// plus "Mycmd", so "onClickMycmd". If that name is taken, the method tries onClickMycmd1,
        /// onClickMycmd2 and so on, and returns the first free one.
        /// </summary>
        public static string GenerateUniqueFunctionName(CallbackBase callback, ExtensionCodeModifier codes)
        {
            //We are searching for the first "XmlCommand" parent to retrieve the command name
            //The method to recover the "XmlCommand" parent is not simple because there is tags
            //in the hirarchie that are not Commands but have a "Name" attribute.

            string childName = "";
            // The queue makes the search breadth-first, so the nearest named ancestor wins, and at
            // each level XmlParent is tried before IndirectParent.
            Queue<Tag> parents = new Queue<Tag>();
            if (callback.XmlParent != null)
                parents.Enqueue(callback.XmlParent);
            if (callback.IndirectParent != null)
                parents.Enqueue(callback.IndirectParent);

            while (parents.Count != 0)
            {
                //Look the name of the actual Tag
                Tag tag = (Tag) parents.Dequeue();
                // Only a public property called Name of type string counts. Tags without one, or
                // with a null or empty value, are passed over and their own parents are queued.
                PropertyInfo namesPropertyInfo = tag.GetType().GetProperty("Name");
                if (namesPropertyInfo != null && namesPropertyInfo.PropertyType == typeof(string))
                {
                    childName = (string) namesPropertyInfo.GetValue(tag);
                    if (!string.IsNullOrEmpty(childName))
                        break;
                }

                //Look it parents
                if (tag.XmlParent != null)
                    parents.Enqueue(tag.XmlParent);
                if (tag.IndirectParent != null)
                    parents.Enqueue(tag.IndirectParent);
            }

            string functionName = GetCallbackAttributeWithCallbackBase(callback).Name;
            if (!string.IsNullOrEmpty(childName))
            {
                // Non-letters are removed, so digits and underscores vanish, and if nothing is
                // left no suffix is added.
                childName = new string(childName.Where(Char.IsLetter).ToArray());

                // A one-letter name keeps its original case; longer names get an upper-case first
                // letter.
                if (childName.Count() > 1)
                    childName = char.ToUpper(childName[0]) + childName.Substring(1);
            }
            // The attribute name must be non-empty, because its first character is read directly.
            functionName = char.ToLower(functionName[0]) + functionName.Substring(1); //We certify the first letter will be lower
            functionName += childName;

            //then we put a number after it if someone with that name already exists
            List<string> functionsNames = codes.GetAllFunctionsNames().ToList();
            // The counter starts at 1 and rises until a free name is found, so the bare name is
            // used only when nobody has it yet.
            if (functionsNames.Contains(functionName))
            {
                int i = 1;
                for (; functionsNames.Contains(functionName + i); i++)
                {

                }
                functionName += i;
            }
            return functionName;
        }

        /// <summary>
        /// Lazy iterator over the callback values held by properties recorded under the
        /// CallbackBase key. Null values and non-callbacks fail the type test and are skipped. When
        /// functionName is given, only callbacks with that exact name (case-sensitive) are yielded.
        /// </summary>
        private static IEnumerable<CallbackBase> GetCallbacksOnDataModel(Tag dataModel, string functionName = null)
        {
            foreach (var kvp in dataModel.ParentPropertiesInfosByType[typeof(CallbackBase)])
            {
                var propertiesInfos = kvp.Value;
                foreach (var propertyInfo in propertiesInfos)
                {
                    object value = propertyInfo.GetValue(kvp.Key);
                    if (value is CallbackBase)
                    {
                        CallbackBase callback = (CallbackBase)value;
                        if(functionName != null && callback.FunctionName != functionName)
                            continue;
                        yield return callback;
                    }
                }
            }
        }

        /// <summary>
        /// Each callback is renamed while the iterator is still running; the filter reads the old
        /// name before a callback is yielded.
        /// </summary>
        public static void ChangeAllFunctionNameWith(Tag dataModel, string functionName, string newFunctionName)
        {
            IEnumerable<CallbackBase> callbacks = GetCallbacksOnDataModel(dataModel, functionName);
            foreach (var callbackBase in callbacks)
            {
                callbackBase.FunctionName = newFunctionName;
            }
        }

        /// <summary>
        /// Builds a stub body: the placeholder line, then "return #&lt;TypeName&gt;" if the
        /// callback returns a value, or "pass" otherwise. Example: with return type Boolean the
        /// second line is "return #Boolean".
        /// </summary>
        public static string GenerateNewFunctionCode(CallbackBase callback)
        {
            Type returnType = GetReturnType(callback);
            string code = "#put your code here";
            if (returnType != null)
                code += Environment.NewLine + "return #" + returnType.Name;
            else
                code += Environment.NewLine + "pass";

            return code;
        }

        /// <summary>
        /// Checks run in a fixed order: empty, forbidden, whitespace, character set, leading digit.
        /// The first failure sets reason and returns false. Example: "a b" is reported as spaces,
        /// not special characters, and "2abc" passes the character set but fails the leading-digit
        /// test. On success reason is "".
        /// </summary>
        public static bool NamingIsValid(string name, string[] forbiddenNames, out string reason)
        {
            var regEx = new Regex("^[a-zA-Z0-9_]*$");

            if (String.IsNullOrEmpty(name))
            {
                reason = Message.Format("This can't be empty.");
                return false;
            }
            if (forbiddenNames.Contains(name))
            {
                reason = Message.Format("Already exist.");
                return false;
            }
            if (name.Any(Char.IsWhiteSpace))
            {
                reason = Message.Format("Spaces are forbidden.");
                return false;
            }
            if (!regEx.IsMatch(name))
            {
                reason = Message.Format("Special characters are forbidden.");
                return false;
            }
            if (Regex.IsMatch(name, "^\\d"))
            {
                reason = Message.Format("The first charactere can't be a number.");
                return false;
            }

            reason = "";
            return true;
        }

        /// <summary>
        /// Example: ("f", ["a", "b"]) gives "def f(a, b):", and an empty sequence gives "def f():".
        /// </summary>
        public static string GenerateDeclLine(string functionName, IEnumerable<string> parametersName)
        {
            string parameterString = "";

            bool first = true;
            foreach (string name in parametersName)
            {
                if (!first)
                    parameterString += ", ";
                else
                    first = false;

                parameterString += name;
            }

            return "def " + functionName + "(" + parameterString + "):";
        }

        public static string[] DivideCodeByLines(string code)
        {
            // CRLF is listed first so it counts as one break, not two. Text ending in a newline
            // yields a final empty element.
            return Regex.Split(code, "\r\n|\r|\n");
        }

        /// <summary>
        /// Keeps the line count: empty lines stay unindented and lines are rejoined without a
        /// trailing newline. Example: "a\n\nb" with four spaces gives "    a", "", "    b".
        /// </summary>
        public static string AddTabulationToCode(string code, string tabulation)
        {
            string[] lines = DivideCodeByLines(code);
            string result = "";

            for (int i = 0; i < lines.Count(); i++)
            {
                if(!String.IsNullOrEmpty(lines[i]))
                    result += tabulation + lines[i];

                if(i < lines.Count() - 1)
                    result += Environment.NewLine;
            }

            return result;
        }

        /// <summary>
        /// Detect if a line is commented, the tabulation at the beginning are ignored
        /// </summary>
        public static bool IsCommented(string line)
        {
            // The line must still have a character after trimming, since the first one is read
            // directly.
            return line.TrimStart(' ').TrimStart('\t')[0] == '#';
        }

        public static bool IsTabulationChar(char c)
        {
            return Char.IsWhiteSpace(c) || c == '\t';
        }

        /// <summary>
        /// Removes the first level of tabulation when it is possible to remove all of them
        /// </summary>
        public static string RemoveFirstTabulationFromFunctionCode(string functionCode, int startLineIndex = 0)
        {
            string tabulationRemoved = "";
            string[] lines = DivideCodeByLines(functionCode);

            // tabMaxCount is set by the first processed non-empty line and caps how much leading
            // whitespace is removed from later lines. Example with startLineIndex 1: "def f():", "
            // a", "        b" keeps the header, sets the cap to 4 from "a", and leaves "b" with
            // four spaces.
            int tabMaxCount = -1;
            for (int i = 0; i < lines.Count(); i++)
            {
                string line = lines[i];

                //Skip empty/null string and the lines we don't want to be modified
                if (String.IsNullOrEmpty(line) || i < startLineIndex)
                {
                    tabulationRemoved += line + Environment.NewLine;
                    continue;
                }

                //Here we count the number of tabulation (maximum tabMaxCount)
                //This allow us to only remove the tabulation level we want
                int tabMax = line.Count();
                if (tabMaxCount != -1)
                    tabMax = System.Math.Min(tabMaxCount, line.Count());

                int tabs;
                // Counting stops at the first non-whitespace character or at the cap, so a
                // whitespace-only line within the cap becomes empty.
                for (tabs = 0; tabs < tabMax; tabs++)
                {
                    char c = line[tabs];
                    if (!IsTabulationChar(c))
                        break;
                }

                if (tabMaxCount == -1)
                    tabMaxCount = tabs;

                tabulationRemoved += line.Substring(tabs);
                if (i < lines.Count() - 1)
                    tabulationRemoved += Environment.NewLine;
            }
            return tabulationRemoved;
        }

        /// <summary>
        /// Takes the text between the first '(' and the first ')' and removes all whitespace.
        /// Example: "def f(a, b):" gives ["a", "b"], and "def f():" gives an empty array. Both
        /// parentheses must be present, with '(' first, for the Substring call to work.
        /// </summary>
        public static string[] ParseDeclLineAndGetParameter(string declLine)
        {
            int openPar = declLine.IndexOf('(');
            int closePar = declLine.IndexOf(')');

            string parameters = declLine.Substring(openPar + 1, closePar - openPar - 1);//get what is between the parenteses
            string fusion = new string(parameters.Where(c => !Char.IsWhiteSpace(c)).ToArray());//we remove the spaces

            if(string.IsNullOrEmpty(fusion))
                return new string[0];

            return fusion.Split(',');

        }


    }
}
