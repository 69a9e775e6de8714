using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using System.Reflection;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Class used to hide behind other classes functionality from Melmedex.Core that is not SDK safe
    /// </summary>
    public static class SimDataModelHelper
    {
        /// <summary>
        /// Used to create a DataObject
        /// </summary>
        /// <typeparam name="ObjectType">Type of the object to generate (must be a DataObject)</typeparam>
        /// <param name="context">Context in which to generate object</param>
        /// <param name="name">Name of the object</param>
        /// <param name="container">Container inw hich to place in</param>
        /// <returns>ObjectType generated</returns>
        public static ObjectType CreateDataObject<ObjectType>(IFullContext context, string name,
            DataObjectContainer container) where ObjectType : DataObject
        {
            // An empty type name selects the constructor overload taking (name, container).
            return GenerateDataObject<ObjectType>(context, "", name, container, null);
        }

        /// <summary>
        /// Used to create a DataObject
        /// </summary>
        /// <typeparam name="ObjectType">Type of the object to generate (must be a DataObject)</typeparam>
        /// <param name="context">Context in which to generate object</param>
        /// <param name="typeName">The type of object to generate, resource defined</param>
        /// <param name="name">Name of the object</param>
        /// <param name="container">Container inw hich to place in</param>
        /// <returns>ObjectType generated</returns>
        public static ObjectType CreateDataObject<ObjectType>(IFullContext context, string typeName, string name,
            DataObjectContainer container) where ObjectType : DataObject
        {
            return GenerateDataObject<ObjectType>(context, typeName, name, container, null);
        }

        /// <summary>
        /// Used to create a DataObject
        /// </summary>
        /// <typeparam name="ObjectType">Type of the object to generate (must be a DataObject)</typeparam>
        /// <param name="context">Context in which to generate the object</param>
        /// <param name="typeName">The type of object to generate, resource defined</param>
        /// <param name="name">Name of the object</param>
        /// <param name="container">Container inw hich to place in</param>
        /// <param name="initialValue">Value to create the object with, correct behavior depends on ObjectType</param>
        /// <returns>ObjectType generated</returns>
        /// <remarks>Not all object types will use initialValue.  Check the constructor to see if it is required</remarks>
        public static ObjectType CreateDataObject<ObjectType>(IFullContext context, string typeName, string name,
            DataObjectContainer container, object initialValue) where ObjectType : DataObject
        {
            return GenerateDataObject<ObjectType>(context, typeName, name, container, initialValue);
        }

        private static ObjectType GenerateDataObject<ObjectType>(IFullContext context, string typeName, string name,
            DataObjectContainer container, object initialValue) where ObjectType : DataObject
        {
            var t = typeof (ObjectType);
            object[] obParams = null;
            // The constructor is chosen by argument count: the empty type name gives 2 arguments,
            // no initial value gives 3, and otherwise 4. A non-empty type name is therefore needed
            // for initialValue to be passed.
            if (typeName.Equals(""))
                obParams = new object[] {name, container};
            else if (initialValue == null)
                obParams = new object[] {typeName, name, container};
            else
                obParams = new[] {typeName, name, container, initialValue};
            // Argument types come from the runtime values, so null values throw in GetTypeArray.
            // The match is exact, so ObjectType needs a public constructor with exactly those
            // runtime types, or this returns null.
            var constructors = t.GetConstructor(Type.GetTypeArray(obParams));
            if (constructors == null)
                throw new MissingMethodException(t.FullName, ".ctor");
            ObjectType newObject;
            // The constructor runs under the container's write lock, because constructing the
            // object places it in the container.
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                // Any exception thrown by the constructor surfaces wrapped in a
                // TargetInvocationException.
                newObject = (ObjectType) constructors.Invoke(obParams);
            }
            return newObject;
        }
    }
}
