/*
 * Per-extension API for the Project application. It exposes the user interface, tools, parameter
 * manager and data model of one extension, creating the interface, tools and data model lazily on
 * first access. ExecuteCommand runs commands through the base class while temporarily switching
 * ProjectApplicationAPI's static callback mode, so callbacks raised during the command run in
 * command mode. The tools object comes from a type that is loaded by reflection from a separate
 * assembly.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.DataModel;
using Melmedex.ACT.Core.Application.Model;

namespace Melmedex.ACT.WorkBench.Project
{


    internal class ProjectExtensionAPI : ExtensionAPI, Melmedex.ACT.Interfaces.Common.IProjectExtAPI, IDataModelProvider
    {
        /// <summary>
        /// Represents the Application API to put in the context.
        /// </summary>
        internal ProjectApplicationAPI ApplicationAPI { get; private set; }


        /// <summary>
        /// The base receives the application's context, so ApplicationAPI must already be
        /// initialized when extension APIs are created.
        /// </summary>
        public ProjectExtensionAPI(ProjectApplicationAPI application, Core.Extension extension)
            : base(application.ApplicationContext, extension)
        {
            ApplicationAPI = application;
        }

        
        public override Core.Utilities.ProgressHelper CreateProgressHelper()
        {
            throw new NotImplementedException();
        }

        #region IProjectExtAPI Members
        private ProjectUserInterface _userInterface;


        public Melmedex.ACT.Interfaces.UserInterface.IUserInterface UserInterface
        {
            // Created once per instance on first access and reused afterwards.
            get { return _userInterface ?? (_userInterface = new ProjectUserInterface(this)); }
        }

        public override void CleanUp()
        {
        }
        public override Dictionary<string, object> ExecuteCommand(string cmd, Dictionary<string,object> args = null, string vars = null)
        {
            // The old value is restored so that callbacks raised during the command go through
            // ExecuteCallbackCommand. It is restored even if base.ExecuteCommand throws.
            bool oldValue = ProjectApplicationAPI.UseExecuteCallbackCommand;
            // The switch is static, so it affects callbacks from any caller while the command
            // runs. With nesting, each call restores what it saved: the outer call saves false and
            // sets true, the inner call saves and restores true, and the outer call restores
            // false.
            ProjectApplicationAPI.UseExecuteCallbackCommand = true;
            try
            {
                Dictionary<string, object> retValue = base.ExecuteCommand(cmd, args, vars);
                return retValue;
            }
            finally
            {
                ProjectApplicationAPI.UseExecuteCallbackCommand = oldValue;
            }
        }

        /// <summary>
        /// Gets the current unit.
        /// </summary>
        /// <param name="quantityName">Name of the quantity.</param>
        /// <returns></returns>
        internal override string GetCurrentUnitFromQuantityName(string quantityName)
        {
            // Returns the user's current unit for the named quantity, as held by the UnitsManager.
            return Melmedex.Core.Units.UnitsManager.GetUserUnitForQuantity(quantityName);               
        }

        /// <summary>
        /// Gets the application data model
        /// </summary>
        /// <value>The application data model.</value>
        public override IApplicationObject ApplicationDataModel
        {
            get { throw new NotImplementedException(); }
        }

        private Melmedex.ACT.Interfaces.Common.ITools _tools;


        public Melmedex.ACT.Interfaces.Common.ITools Tools
        {
            get
            {
                // Created on first access from the ApiHelpers type. If the created object is not
                // an ITools, _tools stays null and the next access loads it again.
                if(_tools == null)
                {
                    System.Reflection.Assembly wb1Assembly = System.Reflection.Assembly.Load("Melmedex.ACT.WB1");
                    Type apiHelperType = wb1Assembly.GetType("Melmedex.ACT.Common.ApiHelpers");
                     _tools = Activator.CreateInstance(apiHelperType) as Melmedex.ACT.Interfaces.Common.ITools;
                }
                return _tools;
            }
        }

        /// <summary>
        /// Each extension API gets its own parameter manager, created together with the instance.
        /// </summary>
        private ProjectParameterManager _parameterManager = new ProjectParameterManager();

        /// <summary>
        /// Get Project parameter manager
        /// </summary>
        [Melmedex.Utilities.Sdk.Published]
        public ProjectParameterManager ParameterManager { get { return _parameterManager; } }

        
        private ProjectDataModel _dataModel;

        /// <summary>
        /// Shares _dataModel with the public DataModel property, so both accessors return the same
        /// instance, built against the owning ProjectApplicationAPI.
        /// </summary>
        object IDataModelProvider.DataModel { get { return _dataModel ?? (_dataModel = new ProjectDataModel(ApplicationAPI)); } }

        public Melmedex.ACT.Interfaces.Project.IProjectDataModel DataModel
        { get { return _dataModel ?? (_dataModel = new ProjectDataModel(ApplicationAPI)); } }

        #endregion
    }
}
