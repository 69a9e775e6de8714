/*
 * Populates the Repository from Repository.GetOrCreate by reflection, in two ways.
 * RegisterAllEventsAndActionsFromAssembly asks each action or operator type for its definition
 * through a static GetDefinition, and also registers an EventDefinition for each event-marked
 * property. RegisterMethods and RegisterStaticMethods wrap attribute-marked methods of an object
 * or a type in method-based definitions, under a category named by the prefix. UnRegisterMethods
 * removes entries by the same prefix plus attribute name.
 */
using System;
using System.Reflection;
using Melmedex.ACT.Language.Generic;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Fills the repository: definitions returned by the static GetDefinition() of an assembly's
    /// types, their events, and methods marked with ActionDefinition or OperatorDefinition.
    /// </summary>
    public static class Helpers
    {
        public static void RegisterAllEventsAndActionsFromAssembly(Assembly assembly)
        {
            var repository = Repository.GetOrCreate();
            foreach (Type type in assembly.GetTypes())
            {
                // Only a public, static, parameterless GetDefinition declared on the type itself
                // counts, so a subclass without its own GetDefinition is skipped.
                var getDefinition = type.GetMethod("GetDefinition", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                bool isElement = typeof(ActionInstance).IsAssignableFrom(type) || typeof(OperatorInstance).IsAssignableFrom(type);
                // Open generic types are skipped because a method of a generic type definition
                // cannot be invoked.
                if (getDefinition == null || !isElement || type.IsGenericTypeDefinition)
                    continue;

                // Static call, so there is no target object; a result that is neither kind of
                // definition is ignored.
                var definition = getDefinition.Invoke(null, null);
                if (definition is ActionDefinition)
                {
                    var actionDefinition = definition as ActionDefinition;
                    repository.RegisterAction(actionDefinition);
                    // These event definitions describe the action for the repository; each
                    // ActionInstance builds its own EventDefinition objects in its constructor.
                    foreach (var prop in type.GetProperties())
                    {
                        var attribute = prop.GetCustomAttribute<EventDefinitionAttribute>();
                        if (attribute != null)
                            repository.RegisterEvent(new EventDefinition(actionDefinition.Category, attribute.Name, attribute.Description));
                    }
                }
                else if (definition is OperatorDefinition)
                {
                    repository.RegisterOperator(definition as OperatorDefinition);
                }
            }
        }

        /// <summary>
        /// Registers the marked public methods of obj under the category prefix, created if needed:
        /// RegisterMethods("Application", app) makes "Application.Save" of [ActionDefinition("Save")].
        /// </summary>
        public static void RegisterMethods(string prefix, object obj)
        {
            // Instance methods are bound to obj, so the definitions call this object.
            Register(prefix, obj, obj.GetType(), BindingFlags.Public | BindingFlags.Instance);
        }

        public static void RegisterStaticMethods(string prefix, Type type)
        {
            // No target object: the static methods are called without an instance.
            Register(prefix, null, type, BindingFlags.Public | BindingFlags.Static);
        }

        /// <summary>
        /// Matches the prefix + "." + attribute name used at registration, and reads public
        /// instance methods just as RegisterMethods does.
        /// </summary>
        public static void UnRegisterMethods(string prefix, object obj)
        {
            var repository = Repository.GetOrCreate();
            foreach (var method in obj.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                var action = method.GetCustomAttribute<ActionDefinitionAttribute>();
                if (action != null)
                    repository.UnRegisterAction(prefix + "." + action.Name);
                var op = method.GetCustomAttribute<OperatorDefinitionAttribute>();
                if (op != null)
                    repository.UnRegisterOperator(prefix + "." + op.Name);
            }
        }

        private static void Register(string prefix, object obj, Type type, BindingFlags flags)
        {
            var repository = Repository.GetOrCreate();
            repository.RegisterCategory(new Category { Identifier = prefix, Description = prefix });
            // Definitions take the category that FindCategory returns rather than the object built
            // on the line above.
            var category = repository.FindCategory(prefix);
            foreach (var method in type.GetMethods(flags))
            {
                // A method that carries both attributes is registered both as an action and as an
                // operator.
                var action = method.GetCustomAttribute<ActionDefinitionAttribute>();
                if (action != null)
                    repository.RegisterAction(new MethodActionDefinition(category, action.Name, action.Description, obj, method));
                var op = method.GetCustomAttribute<OperatorDefinitionAttribute>();
                if (op != null)
                    repository.RegisterOperator(new FunctionOperatorDefinition(category, op.Name, op.Description, obj, method));
            }
        }
    }
}
