/*
 * Runs a product task. It creates the named product, copies matching settings onto it, and drives
 * the converters found for each "DataModel" input through the product. It reports percentage
 * progress after each step. A first pass only counts the valid converter delegates, so the total
 * is known in advance. Execution then walks the same inputs four times in a fixed order: send each
 * data model, send each created object, send back each object, then send back each data model.
 * Cancellation, an exception and normal completion all set the task state, call OnTaskEnded and
 * stop the product.
 */
using System;
using System.Linq;

using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Products;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.Workflow.Executors
{
    /// <summary>
    /// Executor
    /// </summary>
    public class ProductTaskExecutor : TaskExecutor
    {
        /// <summary>
        /// Custom constructor
        /// </summary>
        public ProductTaskExecutor(Task task, CustomApplication.Application application) : base(task, application)
        {
        }

        /// <summary>
        /// Expects _task to be a ProductTask. The counting pass and the four execution passes must
        /// enumerate the same inputs and converters under the same conditions, or the reported
        /// percentages stop matching the work actually done.
        /// </summary>
        protected override void InternalExecute()
        {
            ProductTask localTask = _task as ProductTask;
            IProduct product = _application.ProductsFactory.CreateProduct(localTask.ProductName);

            // When the factory returns no product for ProductName, the method does nothing: the
            // task state is not changed and OnTaskEnded is not called.
            if (product != null)
            {
                if (localTask.Settings != null)
                {
                    System.Collections.Generic.List<Settings> productSsettings = (product as Product).GetSettings();

                    foreach (Settings s in productSsettings)
                    {
                        // Each task setting replaces the product setting of exactly the same
                        // runtime type. The first match wins, subclasses do not match, and product
                        // settings with no counterpart keep their values.
                        Settings foo = localTask.Settings.FirstOrDefault(si => si.GetType() == s.GetType());
                        if (foo != null)
                            s.Apply(foo);
                    }
                }

                // Counts one unit for each valid delegate the execution passes will invoke: each
                // data-model converter's OnSendData and OnSendBackData. For products that
                // implement IProvideExtAPI, it also counts each user-object converter's OnSendData
                // and OnSendBackData for every created object.
                int nbTasks = 0;
                // Inputs are picked by the name "DataModel", and their node's InnerData is taken
                // as the data model instance. This query and the converter lookup are rebuilt in
                // every pass.
                foreach (DataModelInstance dataModel in localTask.GetInputsData().Where(i => i.Name == "DataModel").Select(i => (i.Node as Data).InnerData))
                {
                    System.Collections.Generic.IEnumerable<ProductDataModelConverter> productDataModelConverters = _application.GetConvertersForDataModel(localTask.ProductName, dataModel);
                    foreach (ProductDataModelConverter productDataModelConverter in productDataModelConverters)
                    {
                        if (productDataModelConverter.OnSendData != null && productDataModelConverter.OnSendData.IsValid)
                            nbTasks++;
                        foreach (DataModelUserObject dataModelUserObject in dataModel.AllCreatedObjects)
                        {
                            if (product is IProvideExtAPI)
                            {
                                IUserObject userObject = dataModelUserObject.UserEntity;
                                System.Collections.Generic.IEnumerable<UserObjectConverter> userObjectConverters = productDataModelConverter.GetConvertersForUserObject(dataModelUserObject);
                                foreach (UserObjectConverter userObjectInputConverter in userObjectConverters)
                                {
                                    if (userObjectInputConverter.OnSendData != null && userObjectInputConverter.OnSendData.IsValid)
                                        nbTasks++;
                                    if (userObjectInputConverter.OnSendBackData != null && userObjectInputConverter.OnSendBackData.IsValid)
                                        nbTasks++;
                                }
                            }
                        }
                        if (productDataModelConverter.OnSendBackData != null && productDataModelConverter.OnSendBackData.IsValid)
                            nbTasks++;
                    }
                }
                // Adds one unit for the initial progress report, which keeps nbTasks at least 1 so
                // the divisions below never divide by zero. Example: one converter with both
                // delegates valid, plus two objects each with one user-object converter with both
                // delegates valid, gives 2 + 4 + 1 = 7. Progress is then reported as 14, 28, 42,
                // 57, 71, 85, 100.
                nbTasks++;

                int currentTask = 0;
                // Start is called before the try, so if it throws, the catch below does not run
                // and the task state is left unchanged.
                product.Start();
                try
                {
                    bool cancel = false;
                    currentTask++;
                    // A true return from OnTaskProgressUpdated is treated as a cancel request.
                    // Each cancel check marks the task Interrupted, calls OnTaskEnded, stops the
                    // product and returns without running later steps.
                    cancel = _task.OnTaskProgressUpdated(null, (currentTask * 100) / nbTasks);
                    if (cancel)
                    {
                        _task.State = GraphNodeState.Interrupted;
                        OnTaskEnded();
                        product.Stop();
                        return;
                    }

                    foreach (DataModelInstance dataModel in localTask.GetInputsData().Where(i => i.Name == "DataModel").Select(i => (i.Node as Data).InnerData))
                    {
                        System.Collections.Generic.IEnumerable<ProductDataModelConverter> productDataModelConverters = _application.GetConvertersForDataModel(localTask.ProductName, dataModel);
                        foreach (ProductDataModelConverter productDataModelConverter in productDataModelConverters)
                        {
                            Log.WriteMessage(string.Format("Convert data model {0}.", dataModel.Name));
                            if (productDataModelConverter.OnSendData != null && productDataModelConverter.OnSendData.IsValid)
                            {
                                // The data-model send receives no object as its first argument.
                                // The second argument is the product's ExtAPI when the product
                                // provides one, otherwise null.
                                productDataModelConverter.OnSendData.Invoke(null, product is Products.IProvideExtAPI ? (product as Products.IProvideExtAPI).ExtAPI : null);
                                currentTask++;
                                cancel = _task.OnTaskProgressUpdated(null, (currentTask * 100) / nbTasks);
                                if (cancel)
                                {
                                    _task.State = GraphNodeState.Interrupted;
                                    OnTaskEnded();
                                    product.Stop();
                                    return;
                                }
                            }
                        }
                    }

                    foreach (DataModelInstance dataModel in localTask.GetInputsData().Where(i => i.Name == "DataModel").Select(i => (i.Node as Data).InnerData))
                    {
                        System.Collections.Generic.IEnumerable<ProductDataModelConverter> productDataModelConverters = _application.GetConvertersForDataModel(localTask.ProductName, dataModel);
                        foreach (ProductDataModelConverter productDataModelConverter in productDataModelConverters)
                        {
                            // Copies the created objects before looping, so this pass walks a
                            // fixed list even if invoking a converter changes AllCreatedObjects.
                            System.Collections.Generic.List<DataModelUserObject> allCreatedObjects = dataModel.AllCreatedObjects.ToList<DataModelUserObject>();
                            foreach (DataModelUserObject dataModelUserObject in allCreatedObjects)
                            {
                                Log.WriteMessage(string.Format("Convert object {0} of type {1}.", dataModelUserObject.Caption, dataModelUserObject.Name));

                                // User-object converters run only for products that implement
                                // IProvideExtAPI, which is the same condition the counting pass
                                // uses.
                                if (product is IProvideExtAPI)
                                {
                                    IUserObject userObject = dataModelUserObject.UserEntity;
                                    System.Collections.Generic.IEnumerable<UserObjectConverter> userObjectConverters = productDataModelConverter.GetConvertersForUserObject(dataModelUserObject);
                                    foreach (UserObjectConverter userObjectInputConverter in userObjectConverters)
                                    {
                                        if (userObjectInputConverter.OnSendData != null && userObjectInputConverter.OnSendData.IsValid)
                                        {
                                            userObjectInputConverter.OnSendData.Invoke(userObject, (product as IProvideExtAPI).ExtAPI);
                                            currentTask++;
                                            cancel = _task.OnTaskProgressUpdated(null, (currentTask * 100) / nbTasks);
                                            if (cancel)
                                            {
                                                _task.State = GraphNodeState.Interrupted;
                                                OnTaskEnded();
                                                product.Stop();
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Send-back of objects starts only after every object of every data model has
                    // been sent, because it is a separate full pass rather than part of the send
                    // loop.
                    foreach (DataModelInstance dataModel in localTask.GetInputsData().Where(i => i.Name == "DataModel").Select(i => (i.Node as Data).InnerData))
                    {
                        System.Collections.Generic.IEnumerable<ProductDataModelConverter> productDataModelConverters = _application.GetConvertersForDataModel(localTask.ProductName, dataModel);
                        foreach (ProductDataModelConverter productDataModelConverter in productDataModelConverters)
                        {
                            System.Collections.Generic.List<DataModelUserObject> allCreatedObjects = dataModel.AllCreatedObjects.ToList<DataModelUserObject>();
                            foreach (DataModelUserObject dataModelUserObject in allCreatedObjects)
                            {
                                Log.WriteMessage(string.Format("Convert object {0} of type {1}.", dataModelUserObject.Caption, dataModelUserObject.Name));

                                if (product is IProvideExtAPI)
                                {
                                    IUserObject userObject = dataModelUserObject.UserEntity;
                                    System.Collections.Generic.IEnumerable<UserObjectConverter> userObjectConverters = productDataModelConverter.GetConvertersForUserObject(dataModelUserObject);
                                    foreach (UserObjectConverter userObjectInputConverter in userObjectConverters)
                                    {
                                        if (userObjectInputConverter.OnSendBackData != null && userObjectInputConverter.OnSendBackData.IsValid)
                                        {
                                            userObjectInputConverter.OnSendBackData.Invoke(userObject, (product as IProvideExtAPI).ExtAPI);
                                            currentTask++;
                                            cancel = _task.OnTaskProgressUpdated(null, (currentTask * 100) / nbTasks);
                                            if (cancel)
                                            {
                                                _task.State = GraphNodeState.Interrupted;
                                                OnTaskEnded();
                                                product.Stop();
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    foreach (DataModelInstance dataModel in localTask.GetInputsData().Where(i => i.Name == "DataModel").Select(i => (i.Node as Data).InnerData))
                    {
                        System.Collections.Generic.IEnumerable<ProductDataModelConverter> productDataModelConverters = _application.GetConvertersForDataModel(localTask.ProductName, dataModel);
                        foreach (ProductDataModelConverter productDataModelConverter in productDataModelConverters)
                        {
                            Log.WriteMessage(string.Format("Retrieve data model {0}.", dataModel.Name));
                            if (productDataModelConverter.OnSendBackData != null && productDataModelConverter.OnSendBackData.IsValid)
                            {
                                // Unlike the send step, which passes null, the data-model
                                // send-back receives the data model instance itself as its first
                                // argument. This is the last converter step.
                                productDataModelConverter.OnSendBackData.Invoke(dataModel, product is IProvideExtAPI ? (product as IProvideExtAPI).ExtAPI : null);
                                currentTask++;
                                cancel = _task.OnTaskProgressUpdated(null, (currentTask * 100) / nbTasks);
                                if (cancel)
                                {
                                    _task.State = GraphNodeState.Interrupted;
                                    OnTaskEnded();
                                    product.Stop();
                                    return;
                                }
                            }
                        }
                    }

                    // For a SpaceClaimProduct, the project is saved to a fixed file path before
                    // the task is marked complete.
                    if (product is SpaceClaimProduct)
                    {
                        (product as SpaceClaimProduct).SaveProjectAs("e:\\test.scdoc");
                    }

                    // The state is set before OnTaskEnded runs, as on the cancel paths, and the
                    // product is stopped last.
                    _task.State = GraphNodeState.Completed;
                    OnTaskEnded();
                    product.Stop();
                }
                catch
                {
                    // Any exception from a converter, the progress callback or the save marks the
                    // task Interrupted, ends it and stops the product. It then rethrows the
                    // original exception with its stack trace intact.
                    _task.State = GraphNodeState.Interrupted;
                    OnTaskEnded();
                    product.Stop();
                    throw;
                }
            }
        }
    }
}
