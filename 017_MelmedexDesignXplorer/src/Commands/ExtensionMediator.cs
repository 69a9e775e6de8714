namespace Melmedex.DesignXplorer.Commands
{
    using System;
    using System.Collections.Generic;
    using Melmedex.ACT.Core;
    using Melmedex.ACT.Core.SimData;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Utilities;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Single point through which the application talks to the plug-in framework. It owns the
    /// object manager and the table of extension references.
    /// </summary>
    public sealed class ExtensionMediator
    {
        /// <summary>
        /// Creates extension mediator
        ///  extension mediator - to interact with the ACT automation
        /// </summary>
        public ExtensionMediator()
        {
            _extensionReferences = new Dictionary<Melmedex.ACT.Core.Extension, List<DataObject>>();
            _objectManager = new ExtensionObjectManager();

            // The workbench add-in is found by name at run time rather than referenced at compile
            // time. If that assembly cannot be loaded, construction fails with TypeAccessException
            // and no mediator exists.
            Type type = Type.GetType("Melmedex.ACT.WorkBench.Addin, Melmedex.ACT.WorkBench");
            if (type == null)
            {
                throw new TypeAccessException("Can't access Melmedex.ACT.WorkBench.Addin.");
            }
            // RegisterApplication is called as a static method (null target) with the object
            // manager as its only argument. The 'as' cast gives null if the result is not an
            // ApplicationContext, and the next two lines would then throw.
            ApplicationContext applicationContext = type.GetMethod("RegisterApplication").Invoke(null, new object[] {
                this._objectManager }) as ApplicationContext;

            // The manager must hold the context before StartApplication runs, since
            // ApplicationContext, SaveToString and LoadFromString all read it through the manager.
            this._objectManager.SetApplicationContext(applicationContext);
            applicationContext.StartApplication();
        }

        public ApplicationContext ApplicationContext
        {
            get { return _objectManager.ApplicationContext; }
        }

        /// <summary>
        /// Gets list of optimizers within the registry
        /// </summary>
        public ReadOnlyCollection<string> OptimizerNames
        {
            get { return _objectManager.OptimizerNames; }
        }

        /// <summary>
        /// Gets list of design of experiments samplings within the registry
        /// </summary>
        public ReadOnlyCollection<string> SamplingNames
        {
            get { return _objectManager.SamplingNames; }
        }

        /// <summary>
        /// Checks if there exists optimizer in registry
        /// </summary>
        public bool HasOptimizer
        {
            // True when at least one optimizer name is registered; sampling methods do not count.
            get { return _objectManager.OptimizerNames.Count > 0; }
        }

        /// <summary>
        /// Creates extension optimizer in the registry
        /// </summary>
        /// <param name="methodName">method name</param>
        public Pair<int, Melmedex.Core.DataModel.DataEntitySpec> CreateMethod(string methodName)
        {
            var method = _objectManager.CreateExtensionMethod(methodName);
            return method;
        }

        /// <summary>
        /// Creates extension optimizer
        /// </summary>
        /// <param name="methodId">object id</param>
        public SimOptimizer LoadMethod(int methodId)
        {
            return _objectManager.LoadExtensionMethod(methodId);
        }

        /// <summary>
        /// Creates extension design of experiments sampling
        /// </summary>
        public SimSampling LoadSampling(int methodId)
        {
            return _objectManager.LoadSamplingMethod(methodId);
        }

        /// <summary>
        /// Creates extension object
        /// </summary>
        public SimExtensionObject LoadExtensionObject(int methodId)
        {
            return _objectManager.LoadExtensionObject(methodId);
        }

        /// <summary>
        /// Removes the method from ACT registry
        /// </summary>
        public void RemoveMethod(int objectId)
        {
            _objectManager.RemoveObject(objectId);
        }

        /// <summary>
        /// Sets a property value for the given method
        /// </summary>
        /// <param name="objectId">object id</param>
        /// <param name="propertyName">property name</param>
        /// <param name="propertyValue">property value</param>
        public void SetPropertyValue(int objectId, string propertyName, object propertyValue)
        {
            _objectManager.SetPropertyValue(objectId, propertyName, propertyValue);
        }

        /// <summary>
        /// Gets a property value for the given method.
        /// </summary>
        /// <param name="objectId">object id</param>
        /// <param name="propertyName">property name</param>
        /// <returns>property value</returns>
        public object GetPropertyValue(int objectId, string propertyName)
        {
            return _objectManager.GetPropertyValue(objectId, propertyName);
        }

        /// <summary>
        /// Checks if a property is visible for the given method
        /// </summary>
        /// <param name="objectId">Object Id</param>
        /// <param name="propertyName">Property Name</param>
        /// <returns>true if the property is visible, false otherwise</returns>
        public bool IsVisibleProperty(int objectId, string propertyName)
        {
            return _objectManager.IsVisibleProperty(objectId, propertyName);
        }

        /// <summary>
        /// Gets optimizer by object id
        /// </summary>
        public SimOptimizer GetOptimizer(int objectId)
        {
            // Gives null when the object is not an optimizer, or when GetObject returns null. The
            // same holds for GetSampling and GetExtensionObject.
            return _objectManager.GetObject(objectId) as SimOptimizer;
        }

        /// <summary>
        /// Gets design of experiments by object id
        /// </summary>
        public SimSampling GetSampling(int objectId)
        {
            return _objectManager.GetObject(objectId) as SimSampling;
        }

        /// <summary>
        /// Gets extension object by object id
        /// </summary>
        public SimExtensionObject GetExtensionObject(int objectId)
        {
            return _objectManager.GetObject(objectId) as SimExtensionObject;
        }


        /// <summary>
        /// Creates optimization method instance
        /// </summary>
        public object CreateOptimizationMethod(int objectId)
        {
            return _objectManager.CreateOptimizationMethod(objectId);
        }

        /// <summary>
        /// Creates sampling method instance
        /// </summary>
        public object CreateSamplingMethod(int objectId)
        {
            return _objectManager.CreateSamplingMethod(objectId);
        }


        /// <summary>
        /// Gets the object manager instance
        /// </summary>
        public ExtensionObjectManager ObjectManager
        {
            get { return _objectManager; }
        }

        /// <summary>
        /// Checks if the extension can run
        /// </summary>
        /// <returns>true if it can to optimize</returns>
        public bool CanRunOptimizer(int objectId)
        {
            return _objectManager.CanRunExtension(objectId);
        }

        /// <summary>
        /// Saves the registry extensions objects to a string
        /// </summary>
        public string SaveToString()
        {
            // With no context, saving yields an empty string, not an error.
            if (_objectManager.ApplicationContext == null)
            {
                return string.Empty;
            }

            byte[] bytes = _objectManager.ApplicationContext.SaveToArray();
            // Base64 turns the binary state into text that can be kept in a string field. For
            // example, 3 bytes become 4 characters.
            string save = System.Convert.ToBase64String(bytes);

            return save;
        }

        /// <summary>
        /// Loads the extension objects within the string into the ACT Automation
        /// </summary>
        /// <param name="extensions">extensions string</param>
        public void LoadFromString(string extensions)
        {
            // With no context, loading does nothing and the input is not parsed.
            if (_objectManager.ApplicationContext == null) 
            { 
                return; 
            }

            // The input must be valid Base64 such as SaveToString produces; otherwise
            // FromBase64String throws FormatException, and a null input throws
            // ArgumentNullException.
            byte[] bytes = System.Convert.FromBase64String(extensions);
            _objectManager.ApplicationContext.LoadFromArray(bytes);
        }

        public SimDataDefinition OptimizerDefinition(string optimizerFullName)
        {
            return _objectManager.OptimizerDefinition(optimizerFullName);
        }

        public SimDataDefinition SamplingDefinition(string samplingFullName)
        {
            return _objectManager.SamplingDefinition(samplingFullName);
        }

        public SimDataDefinition ExtensionObjectDefinition(string extensionObjectFullName)
        {
            return _objectManager.ExtensionObjectDefinition(extensionObjectFullName);
        }

        public string GetOptimizerCaption(string optimizerFullName)
        {
            return _objectManager.OptimizerCaption(optimizerFullName);
        }

        /// <summary>
        /// Counts the data objects that use each extension; an extension stays marked Used while at
        /// least one object refers to it. A null extension is ignored. The same method is never
        /// listed twice for one extension, so adding it again leaves the count unchanged.
        /// </summary>
        public void AddExtensionReference(Melmedex.ACT.Core.Extension extension, Melmedex.Core.DataModel.DataObjects.DataObject method)
        {
            if (extension == null)
            {
                return;
            }

            List<DataObject> referenceList;
            if (_extensionReferences.TryGetValue(extension, out referenceList))
            {
                if (!referenceList.Contains(method))
                {
                    referenceList.Add(method);
                }
            }
            else
            {
                //assume most  extensions only has 1 reference
                referenceList = new List<DataObject>(1);
                referenceList.Add(method);
                _extensionReferences.Add(extension, referenceList);
                // Used is also set after the branch, so this assignment changes nothing by itself;
                // both paths end with the extension marked Used.
                extension.Used = true;
            }
            extension.Used = true;
        }

        /// <summary>
        /// Reverses AddExtensionReference. Only when the last reference goes is the entry dropped
        /// and Used cleared. An extension that was never added, or a method that is not listed,
        /// leaves Used as it is.
        /// </summary>
        public void RemoveExtensionReference(Melmedex.ACT.Core.Extension extension, DataObject method)
        {
            if (extension == null)
            {
                return;
            }

            List<DataObject> referenceList;
            if (!_extensionReferences.TryGetValue(extension, out referenceList))
            {
                return;
            }
            //if found
            if (referenceList.Contains(method))
            {
                referenceList.Remove(method);
            }

            // This is checked even when the method was not in the list, but an entry is never
            // stored empty, so this only fires after a real removal.
            if (referenceList.Count == 0)
            {
                _extensionReferences.Remove(extension);
                extension.Used = false;
            }
        }

        private readonly ExtensionObjectManager _objectManager;
        /// <summary>
        /// Key: extension; value: the distinct data objects that use it. An entry exists only while
        /// its list is non-empty.
        /// </summary>
        private readonly Dictionary<Melmedex.ACT.Core.Extension, List<DataObject>> _extensionReferences;
    }
}
