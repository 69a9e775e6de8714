/*
 * Builds DataObject subclasses through reflection. The public overloads all forward to one private
 * routine, which picks a constructor argument list from whether a type name and an initial value
 * are supplied. It then finds the ObjectType constructor that matches those arguments and invokes
 * it while holding the target container's write lock.
 */
using Melmedex.AQWA.DataModel.StringConstants;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using System;

namespace Melmedex.AQWA.Core
{
    public static class AQWADataModelHelper
    {
        public static ObjectType CreateDataObject<ObjectType>(IFullContext context, string name, DataObjectContainer container) where ObjectType : DataObject
        {
            return GenerateDataObject<ObjectType>(context, "", name, container, null);
        }

        public static ObjectType CreateDataObject<ObjectType>(IFullContext context, string typeName, string name, DataObjectContainer container) where ObjectType : DataObject
        {
            return GenerateDataObject<ObjectType>(context, typeName, name, container, null);
        }

        public static ObjectType CreateDataObject<ObjectType>(IFullContext context, string typeName, string name, DataObjectContainer container, object initialValue) where ObjectType : DataObject
        {
            return GenerateDataObject<ObjectType>(context, typeName, name, container, initialValue);
        }

        private static ObjectType GenerateDataObject<ObjectType>(IFullContext context, string typeName, string name, DataObjectContainer container, object initialValue) where ObjectType : DataObject
        {            
            Type newObjectType = typeof(ObjectType);
            object[] args = null;

            // An empty type name selects the (name, container) constructor, and any initial value
            // is dropped; a null type name throws here.
            if (typeName.Equals(""))
            {
                args = new object[] { name, container };
            }
            else if (initialValue == null)
            {
                args = new object[] { typeName, name, container };
            }
            else
            {
                args = new object[] { typeName, name, container, initialValue };
            }

            // The lookup uses each argument's runtime type, so ObjectType needs a public
            // constructor whose parameters accept exactly this argument shape.
            System.Reflection.ConstructorInfo constructor = newObjectType.GetConstructor(Type.GetTypeArray(args));
            ObjectType obj;
            // The object is built under the container's write lock, and the using block releases
            // it even if the constructor throws.
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                obj = (ObjectType)constructor.Invoke(args);
            }

            return obj;
        }
    }
}
