/*
 * Singleton that makes sure extension data tied to the mesh is cleared whenever the mesh is
 * cleaned. When it is built, it installs a callback as the mesh-cleaned handler of the loaded
 * extension named "LSDYNA". When that handler fires, it calls OnClearData on the sim entity of
 * each registered user object. Callers register and unregister objects through the add and remove
 * methods. The callback reads the same list through its parent reference. The nested holder class
 * builds the single instance on the first read of Instance.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Application;
using System.Linq;
using System.Collections.Generic;

namespace LSDynaSolverExtension
{
	public sealed class MeshMessenger
	{
		public class ClearOnMeshCleaned: ActionCallback
		{			
			private readonly MeshMessenger _parent;

			public ClearOnMeshCleaned(ApplicationAPI application, MeshMessenger parent) : base(application)
            {
                _parent = parent;
                IsValid = true;
                UseStandardCallProcess = false;
                // Runs over the parent's current list when the mesh is cleaned, so objects added
                // after construction are included. Objects with no sim entity are skipped.
                CSharpDelegate = new System.Action(() =>
                {
                    foreach (var userObject in parent._userObjectsToClean)
                    {
                        var simEntity = parent.GetSimEntity(userObject);
                        if(simEntity != null)
                        {
                            simEntity.OnClearData();
                        }
                    }
                });
            }
        }        
        
        /// <summary>
        /// Shared with the ClearOnMeshCleaned callback. Duplicates are allowed, and Remove drops
        /// only the first matching entry.
        /// </summary>
        private List<IUserObject> _userObjectsToClean =
            new List<IUserObject>();

        private readonly IMechanicalExtAPI _api;

        private MeshMessenger() 
        {                    
            var appApi = MechanicalAPI.Instance.ApplicationAPI;            
            var global = new ClearOnMeshCleaned(appApi, this);
            // If no extension named "LSDYNA" is loaded, or its API is not a
            // MechanicalExtensionAPI, no handler is installed and registered objects are never
            // cleared.
            var ext = appApi.ApplicationContext.Extensions.FirstOrDefault(o => o.Name == "LSDYNA");
            if (ext != null)
            {
                var apia = ext.ExtensionAPI;
                var api = apia as MechanicalExtensionAPI;
                if (api != null)
                {
                    api.Extension.Interface.OnMeshCleaned = global;
                }
            }
        }

        public void AddUserObjectToObjectsToCleanWithMesh(IUserObject userObject)
        {
            _userObjectsToClean.Add(userObject);
        }
        public void RemoveUserObjectToObjectsToCleanWithMesh(IUserObject userObject)
        {
            _userObjectsToClean.Remove(userObject);
        }

        /// <summary>
        /// Looks up the entity by the user object's Id in the extension's application context.
        /// Returns null when the object's Extension is not an Extension.
        /// </summary>
        private SimEntity GetSimEntity(IUserObject userObject)
        {
            var extension = userObject.Extension as Extension;
            if (extension != null)
            {
                var count = extension.ApplicationContext.GetSimEntityById(userObject.Id);
                return count;
            }

            return null;
        }

        public static MeshMessenger Instance
        {
            get
            {
                return Nested.instance;
            }
        }

        private class Nested
        {
            /// <summary>
            /// An explicit static constructor stops C# from marking the type beforefieldinit. The
            /// instance is therefore created on first access to Nested.instance, meaning the first
            /// read of Instance.
            /// </summary>
            static Nested() {}

            internal static readonly MeshMessenger instance = new MeshMessenger();
        }
    }
}
