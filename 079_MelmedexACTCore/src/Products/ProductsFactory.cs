/*
 * Maps names to product types and builds products by reflection through their public parameterless
 * constructors. Each created product is tracked only by a weak reference, so Clear disposes those
 * still alive without keeping any from being collected.
 */
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.Products
{
    public class ProductsFactory : IProductsFactory
    {
        private Dictionary<string, Type> _applications = new Dictionary<string, Type>();
        private List<WeakReference> _createdApplications = new List<WeakReference>();

        public ProductsFactory()
        {
            RegisterApplicationType<WorkbenchProduct>("Workbench");
            RegisterApplicationType<SpaceClaimProduct>("SpaceClaim");
            RegisterApplicationType<FluentProduct>("Fluent");
        }

        public void RegisterApplicationType<T>(string name)
        {
            // Dictionary.Add throws on a name already registered, so each name can be registered
            // only once.
            _applications.Add(name, typeof(T));
        }

        public IProduct CreateProduct(string name)
        {
            Type appType = null;
            if(_applications.TryGetValue(name, out appType))
            {
                var constructor = appType.GetConstructor(new Type[] { });
                if(constructor != null)
                {
                    // A type that is not a Product yields null here, and that null is still
                    // tracked and returned.
                    var app = constructor.Invoke(new object[] { }) as Product;
                    _createdApplications.Add(new WeakReference(app));
                    return app;
                }
            }
            // Null also comes back for an unknown name or a type without a public parameterless
            // constructor.
            return null;
        }

        public void Clear()
        {
            foreach(var app in _createdApplications)
            {
                var product = app.Target as Product;
                if(product != null)
                {
                    product.Dispose();
                }
            }
            _createdApplications.Clear();
        }
    }
}
