/*
 * Fills script-callback fields of .NET objects by reflection and finds entity types in assemblies.
 * Fields marked with DataModelCallbackMapAttribute are matched, ignoring case, against one of
 * three sources: the callbacks listed in a data-model Callbacks entry, a single callback name, or
 * the members of a controller object. Each match creates a callback through a constructor that
 * takes the ApplicationAPI and initializes it against the script scope. A valid callback is then
 * stored in the field or appended to a list field. The controller pass caches each runtime type's
 * mapped fields in a static dictionary, and InitializeCallbacksAndController runs that pass before
 * the data-model pass for each Callbacks entry of a tag.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.Core.Locale;
using Microsoft.Scripting.Hosting;
using System;
using Assembly = System.Reflection.Assembly;


namespace Melmedex.ACT.Core.Attributes
{
    public static class AttributeHelper
    {
        /// <summary>
        /// Reflection data kept for one callback field, so later objects of the same type skip
        /// attribute lookups: the field, its ObsoleteAttribute if any, and its first
        /// DataModelCallbackMapAttribute.
        /// </summary>
        private class CBInfo
        {
            public FieldInfo FieldInfo;
            public ObsoleteAttribute ObsoleteAttrribute;
            public DataModelCallbackMapAttribute Attribute;
        }

        /// <summary>
        /// Hashmap type key to CBInfo property value
        /// </summary>
        private static Dictionary<Type, List<CBInfo>> _callbacksByType = new Dictionary<Type, List<CBInfo>>();

        /// <summary>
        /// Initializes the callbacks.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="inherit">if set to <c>true</c> [inherit].</param>
        /// <param name="callbacksDataModel">The callbacks data model.</param>
        /// <param name="scope">The scope.</param>
        /// <param name="application">The application.</param>
        public static void InitializeCallbacks(object obj, bool inherit, XmlDataModel.Callbacks callbacksDataModel, ScriptScope scope, ApplicationAPI application)
        {
            ScriptEngine engine = scope.Engine;
            // One ObjectOperations is created per call and shared by every callback initialized
            // below.
            var cbOp = engine.CreateOperations(scope);
            // Instance fields of any visibility that carry DataModelCallbackMapAttribute; the
            // query is lazy, so it runs again for each data-model callback.
            IEnumerable<FieldInfo> cbFields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(o => (o.HasAttribute<DataModelCallbackMapAttribute>(inherit)));

            // For each callback in the datamodel (meaning explicity created in the Specification.py)
            foreach (CallbackBase curCallbackDataModel in callbacksDataModel.CallbackCollection)
            {
                // Both sides are lower-cased with the invariant culture, so a data-model name
                // "OnShow" matches a field mapped to "onshow". Only the first
                // DataModelCallbackMapAttribute on a field takes part in the match.
                string callbackPropertyName = curCallbackDataModel.RealParentPropertyName.ToLower(CultureInfo.InvariantCulture);

                // To process callbacks action attribute is always processed separately
                IEnumerable<FieldInfo> cbFieldWithCorrectName = cbFields
                    .Where(field =>
                        field.GetSingleAttribute<DataModelCallbackMapAttribute>(inherit).PropertyName.ToLower(CultureInfo.InvariantCulture) == callbackPropertyName);

                // For these two names no field is touched and no error is logged.
                if (callbackPropertyName == "actions" || callbackPropertyName == "action")
                    continue;

                // An unmatched name is logged as an error and the loop goes on, so one bad
                // callback does not stop the rest.
                if (!cbFieldWithCorrectName.Any())
                {
                    Log.WriteError(Message.Format("Invalid callback '{0}' for object '{1}'.", new object[] { callbackPropertyName, obj.GetType().Name }));
                    continue;
                }

                // Several fields can map to the same name, and each one gets its own callback
                // instance.
                foreach (FieldInfo field in cbFieldWithCorrectName)
                {
                    // Can't create instance of interface
                    // Can't iterate IList Instance, it could be anything special a get will be no set real property
                    // instead in lists have to have add method for this to work

                    ObsoleteAttribute obsoleteAttribute = field.GetSingleAttribute<ObsoleteAttribute>(inherit);
                    // Being obsolete only produces a debug-level warning; the callback is still
                    // created.
                    if (obsoleteAttribute != null)
                        Log.WriteWarning(Message.Format("Obsolete callback '{0}': {1}", new object[] { callbackPropertyName, obsoleteAttribute.Message }), LogMessageVisibility.Debug);

                    Type cbType = field.FieldType;
                    // if list like type then we have to take element type
                    if (cbType.IsGenericType && typeof(System.Collections.IList).IsAssignableFrom(cbType))
                    {
                        // For a generic list field such as List<X>, X is the type instantiated. A
                        // non-generic IList field keeps its own field type.
                        cbType = cbType.GetGenericArguments().FirstOrDefault();
                        if (cbType == null) continue;
                    }

                    ICallback callbackObj;
                    try
                    {
                        // The type needs a public constructor taking the ApplicationAPI. Any
                        // failure in construction or in the cast leaves null, and the field is
                        // skipped without a log entry.
                        callbackObj = (ICallback)Activator.CreateInstance(cbType, application);
                    }
                    catch
                    {
                        callbackObj = null;
                    }

                    if (callbackObj == null) continue;

                    // IsValid is only read after Initialize has bound the callback to the scope
                    // and the data-model entry.
                    callbackObj.Initialize(scope, curCallbackDataModel, cbOp);

                    // When the field currently holds a list, valid callbacks are appended after
                    // any earlier entries and invalid ones are dropped. Otherwise the field is
                    // overwritten, and set to null when the callback is invalid.
                    if (field.GetValue(obj) is System.Collections.IList curList)
                    {
                        // Add the initialized callback to the list of callbacks (if valid)
                        if (callbackObj.IsValid)
                            curList.Add(callbackObj);
                    }
                    else
                    {
                        // If the callback isn't valid, null is assigned to the variable
                        field.SetValue(obj, (callbackObj != null && callbackObj.IsValid) ? callbackObj : null);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the callbacks for the previous API with the Set...Method
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="callbackName">Callback name</param>
        /// <param name="functionName">Name of the function in the Python</param>
        /// <param name="inherit">if set to <c>true</c> [inherit].</param>
        /// <param name="scope">The scope.</param>
        /// <param name="application">The application.</param>
        public static void SetCallback(object obj, string callbackName, string functionName, bool inherit, ScriptScope scope, ApplicationAPI application)
        {
            // Same flow as the data-model overload, but for one callback given by name together
            // with the script function to call.
            ScriptEngine engine = scope.Engine;
            var cbOp = engine.CreateOperations(scope);
            IEnumerable<FieldInfo> cbFields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(o => (o.HasAttribute<DataModelCallbackMapAttribute>(inherit)));

            // callbackName is compared as given against lower-cased mapped names, so only a
            // lower-case name can match.
            IEnumerable<FieldInfo> cbFieldWithCorrectName = cbFields
                .Where(field =>
                    field.GetSingleAttribute<DataModelCallbackMapAttribute>(inherit).PropertyName.ToLower(CultureInfo.InvariantCulture) == callbackName);

            if (callbackName == "actions" || callbackName == "action")
                return;

            if (!cbFieldWithCorrectName.Any())
            {
                Log.WriteError(Message.Format("Invalid callback '{0}' for object '{1}'.", new object[] { callbackName, obj.GetType().Name }));
                return;
            }

            foreach (FieldInfo field in cbFieldWithCorrectName)
            {
                // Can't create instance of interface
                // Can't iterate IList Instance, it could be anything special a get will be no set real property
                // instead in lists have to have add method for this to work

                ObsoleteAttribute obsoleteAttribute = field.GetSingleAttribute<ObsoleteAttribute>(inherit);
                if (obsoleteAttribute != null)
                    Log.WriteWarning(Message.Format("Obsolete callback '{0}': {1}", new object[] { callbackName, obsoleteAttribute.Message }), LogMessageVisibility.Debug);

                Type cbType = field.FieldType;

                // if list like type then we have to take element type
                if (cbType.IsGenericType && typeof(System.Collections.IList).IsAssignableFrom(cbType))
                {
                    cbType = cbType.GetGenericArguments().FirstOrDefault();
                    if (cbType == null) continue;
                }

                ICallback callbackObj;
                try
                {
                    callbackObj = (ICallback)Activator.CreateInstance(cbType, application);
                }
                catch
                {
                    callbackObj = null;
                }

                if (callbackObj == null) continue;

                // This overload is handed the function and callback names directly instead of a
                // data-model entry.
                callbackObj.Initialize(scope, functionName, callbackName, cbOp);

                if (field.GetValue(obj) is System.Collections.IList curList)
                {
                    // Add the initialized callback to the list of callbacks (if valid)
                    if (callbackObj.IsValid)
                        curList.Add(callbackObj);
                }
                else
                {
                    // If the callback isn't valid, null is assigned to the variable
                    field.SetValue(obj, (callbackObj != null && callbackObj.IsValid) ? callbackObj : null);
                }
            }
        }

        /// <summary>
        /// Controller pass: for each ICallback field mapped by DataModelCallbackMapAttribute, it
        /// reads the callback tag name from the same-named property of dataModelType. A callback is
        /// created only when the controller exposes a member with that name. A null controller
        /// returns at once and leaves every field as it was.
        /// </summary>
        public static void InitializeCallbacks(
            object obj, 
            bool inherit, 
            object controller, 
            Type dataModelType, 
            ScriptScope scope, 
            ApplicationAPI application
            )
        {
            if (controller == null)
                return;

            // Times the whole pass; it is stopped after the loop.
            var watcher = TimeMonitoring.StartTimer("Callbacks Initialization");
            ObjectOperations ops = null;

            IEnumerable<CBInfo> allCallbacks;

            Type typeOfobj = obj.GetType();

            // The cache is keyed by the object's runtime type. The list built on the first call,
            // with the inherit value used then, is reused for every later object of that type.
            if (_callbacksByType.ContainsKey(typeOfobj))
                allCallbacks = _callbacksByType[typeOfobj];
            else
            {
                // Finding ALl Fields Contained Callbacks Object
                IEnumerable<FieldInfo> allfields = typeOfobj.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(o => (typeof(ICallback).IsAssignableFrom(o.FieldType)));

                // Find ICallback fields with Attribute
                var temporary = new List<CBInfo>();
                // The list is registered before it is filled, but it is filled completely in this
                // same call before it is read.
                _callbacksByType.Add(typeOfobj, temporary);

                // Only fields whose declared type is assignable to ICallback are candidates, so
                // the list fields handled by the data-model overload are not part of this pass.
                foreach (var fieldInfo in allfields)
                {
                    var attrib = fieldInfo.GetSingleAttribute<DataModelCallbackMapAttribute>(inherit);
                    if (attrib == null)
                        continue;

                    var cbInfo = new CBInfo();
                    cbInfo.Attribute = attrib;
                    cbInfo.FieldInfo = fieldInfo;
                    cbInfo.ObsoleteAttrribute = fieldInfo.GetSingleAttribute<ObsoleteAttribute>(inherit);
                    temporary.Add(cbInfo);
                }

                allCallbacks = temporary;
            }

            // A controller whose type lives in an IronPython namespace is a script object, so its
            // members are listed through ObjectOperations. Any other controller is searched with
            // reflection on its public methods.
            bool isIron = controller.GetType().Namespace.StartsWith("IronPython");
            if (isIron)
                ops = scope.Engine.CreateOperations(scope);

            foreach (CBInfo curCb in allCallbacks)
            {
                DataModelCallbackMapAttribute attr = curCb.Attribute;
                ICallback callbackObj = (ICallback)curCb.FieldInfo.GetValue(obj);
                // A field that already holds a global callback keeps it.
                if (callbackObj != null && callbackObj.IsGlobal)
                    continue;

                // GetProperty without binding flags is case-sensitive and finds only public
                // properties, so PropertyName must spell the data-model property exactly.
                PropertyInfo property = dataModelType.GetProperty(attr.PropertyName);

                if (property == null)
                    Log.WriteError(string.Format("Property name '{0}' don't exist in the datamodel of type '{1}",
                        attr.PropertyName, dataModelType.Name));
                else
                {
                    // XmlTagCallbackAttribute allows only one use per property, so SingleOrDefault
                    // yields that one or null.
                    XmlTagCallbackAttribute xmlAttr = property.GetAttributes<XmlTagCallbackAttribute>().SingleOrDefault();
                    if (xmlAttr == null)
                    {
                        Log.WriteError(string.Format("The property '{0}' in the dataModel '{1}' isn't a callback (no XmlTagCallbackAttribute)",
                            attr.PropertyName, dataModelType.Name));
                        continue;
                    }

                    // The tag name is lower-cased, e.g. "OnInit" becomes "oninit", and compared
                    // with lower-cased member names.
                    string callbackName = xmlAttr.Name.ToLower(CultureInfo.InvariantCulture);

                    bool mustcreate = false;
                    MethodInfo method = null;

                    if (isIron)
                    {
                        var memberList = ops.GetMemberNames(controller);
                        mustcreate = memberList.Any((name) => name.ToLower(CultureInfo.InvariantCulture) == callbackName);
                    }
                    else
                    {
                        Type type = controller.GetType();
                        MethodInfo[] allMethods = type.GetMethods();
                        // Takes the first public method with a matching name. Its MethodInfo is
                        // kept so the callback can bind to it directly.
                        method = allMethods.FirstOrDefault((m) => m.Name.ToLower(CultureInfo.InvariantCulture) == callbackName);
                        mustcreate = method != null;
                    }

                    // With no matching member the field keeps its current value.
                    if (mustcreate)
                    {
                        // Display a warning if the callback is obsolete
                        ObsoleteAttribute obsoleteAttribute = curCb.ObsoleteAttrribute;
                        if (obsoleteAttribute != null)
                            Log.WriteWarning(Message.Format("Obsolete callback '{0}': {1}", new object[] { callbackName, obsoleteAttribute.Message }), LogMessageVisibility.Debug);

                        try
                        {
                            // Here the field's own declared type is instantiated, with the same
                            // constructor requirement as the other overloads.
                            callbackObj = (ICallback)Activator.CreateInstance(curCb.FieldInfo.FieldType, application);
                        }
                        catch
                        {
                            callbackObj = null;
                        }

                        if (callbackObj != null)
                        {
                            // method stays null on the IronPython path, so that callback is
                            // initialized by name through ops. The reflection path passes the
                            // MethodInfo.
                            if (method == null)
                                callbackObj.Initialize(scope, controller, callbackName, ops);
                            else
                                callbackObj.Initialize(scope, controller, method);

                            // An invalid callback clears the field to null.
                            curCb.FieldInfo.SetValue(obj, callbackObj.IsValid ? callbackObj : null);
                        }
                    }
                }
            }
            watcher.Stop();
        }

        /// <summary>
        /// Types in the assembly of SimData.SimEntity that carry DataModelSimEntityMapAttribute.
        /// The filter runs each time the result is enumerated.
        /// </summary>
        public static IEnumerable<Type> GetEntityTypes()
        {
            Assembly entitiesAssembly = Assembly.GetAssembly(typeof(Melmedex.ACT.Core.SimData.SimEntity));
            if (entitiesAssembly == null)
                return Enumerable.Empty<Type>();

            return (from type in entitiesAssembly.GetTypes()
                    where type.HasAttribute<DataModelSimEntityMapAttribute>()
                    select type);
        }

        /// <summary>
        /// Types in the assembly of XmlDataModel.SimEntity that carry SimEntityAttribute.
        /// </summary>
        public static IEnumerable<Type> GetDataModelEntityTypes()
        {
            Assembly entitiesAssembly = Assembly.GetAssembly(typeof(Melmedex.ACT.Core.XmlDataModel.SimEntity));
            if (entitiesAssembly == null)
                return Enumerable.Empty<Type>();

            return (from type in entitiesAssembly.GetTypes()
                    where type.HasAttribute<SimEntityAttribute>()
                    select type);
        }

        public static IEnumerable<string> GetEntityTypeNames()
        {
            Assembly entitiesAssembly = Assembly.GetAssembly(typeof(Melmedex.ACT.Core.XmlDataModel.SimEntity));
            if (entitiesAssembly == null) return Enumerable.Empty<string>();

            try
            {
                // GetTypes runs while the query is built, so a failure there is caught below. The
                // names are the distinct SimEntityAttribute names of types that also carry
                // DataModelSimEntityMapAttribute.
                return (from type in entitiesAssembly.GetTypes()
                        where type.HasAttribute<DataModelSimEntityMapAttribute>()
                        from attr in type.GetAttributes<SimEntityAttribute>()
                        select attr.Name).Distinct();
            }
            catch(Exception)
            {
                // no error, just the entitites are not found
            }

            // Reached only when the query construction threw.
            return Enumerable.Empty<string>();
        }


        // Note; the controller one must be created before the callbacks to avoid to create specific callback that names conflict with the controller methods
        public static object InitializeCallbacksAndController(Extension extension, Tag tag, object obj)
        {
            object controller = null;

            var propertyCallbacks = tag.GetType().GetProperty("Callbacks");
            // A tag type without a Callbacks property initializes nothing.
            if (propertyCallbacks == null)
                return null;

            List<XmlDataModel.Callbacks> callbacks = propertyCallbacks.GetValue(tag, null) as List<XmlDataModel.Callbacks>;
            // Without an extension nothing is initialized, and null is returned.
            if (extension != null)
            {
                // 1 Get the controller class
                PropertyInfo propertyControllerClass = tag.GetType().GetProperty("Class");
                // The controller step runs only when the tag type has a Class property, which
                // gives the controller class name.
                if (propertyControllerClass != null)
                {
                    string className = propertyControllerClass.GetValue(tag, null) as string;
                    // A property's controller is made for the property of its entity (api, entity, property).
                    var property = obj as SimProperty;
                    // For a SimProperty that has an entity, the controller is first built from the
                    // entity's user object and the property. The single-argument overload is used
                    // when that yields null or obj is not such a property.
                    if (property != null && property.Entity != null)
                        controller = extension.CreateObjectController(className, property.Entity.UserEntity, obj);
                    if (controller == null)
                        controller = extension.CreateObjectController(className, obj);
                    // The tag's own type serves as the data-model type, and inherit is false for
                    // both passes.
                    InitializeCallbacks(obj, false, controller, tag.GetType(), extension.ScriptScope, extension.ApplicationContext.ApplicationAPI);
                }

                // Treat normal callbacks
                foreach (XmlDataModel.Callbacks callback in callbacks)
                    InitializeCallbacks(obj, false, callback, extension.ScriptScope, extension.ApplicationContext.ApplicationAPI);
            }


            // Null when no controller was created.
            return controller;
        }

    }
} 
