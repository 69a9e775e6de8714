using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.XmlDataModel.Application;

namespace Melmedex.ACT.Core.CustomApplication
{
    /// <summary>
    /// Provides an interface to access applications on one specific context.
    /// </summary>
    public class ApplicationsManager
    {
        /// <summary>
        /// Defines the signature of a delegate invoked when events are raised.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        public delegate void ApplicationDefinitionsEventHandler(ApplicationsManager sender, ApplicationDefinitionEventArgs e);

        /// <summary>
        /// Occurs when an application has been registered.
        /// </summary>
        public event ApplicationDefinitionsEventHandler ApplicationDefinitionRegistered;

        /// <summary>
        /// Occurs when an application has been unregistered.
        /// </summary>
        public event ApplicationDefinitionsEventHandler ApplicationDefinitionUnregistered;

        /// <summary>
        /// Occurs when the current application has stopped.
        /// </summary>
        public event EventHandler ApplicationEnded;

        /// <summary>
        /// Clear all functions binded to <see cref="ApplicationEnded"/> event.
        /// </summary>
        public void ClearApplicationEndedHandlers()
        {
            // Returns early when no handler is bound, because calling GetInvocationList on a null
            // delegate would throw.
            if (ApplicationEnded == null)
                return;
            // The invocation list is a snapshot array, so removing handlers while iterating it
            // leaves the loop unaffected.
            foreach (var handler in ApplicationEnded.GetInvocationList())
                ApplicationEnded -= (EventHandler)handler;
        }

        /// <summary>
        /// Gets the context's name.
        /// </summary>
        public string ContextName
        {
            // Throws if the manager was built with a null context, since the name is read on every
            // access.
            get { return ApplicationContext.Name; }
        }

        /// <summary>
        /// Gets or sets the main Melmedex ACT context.
        /// </summary>
        public ApplicationContext ApplicationContext { get; private set; }

        List<ApplicationDefinition> _applicationDefinitions = new List<ApplicationDefinition>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationsManager"/> class.
        /// </summary>
        /// <param name="appContext">Application context to construct the manager.</param>
        public ApplicationsManager(ApplicationContext appContext)
        {
            ApplicationContext = appContext;
        }

        /// <summary>
        /// Register <see cref="ApplicationDefinition"/> to application context.
        /// </summary>
        /// <param name="applicationDefinition">Applicatioon defintion to register.</param>
        public void RegisterApplicationDefinition(ApplicationDefinition applicationDefinition)
        {
            // Duplicates are not rejected; registering the same definition twice lists it twice
            // and raises the event twice.
            _applicationDefinitions.Add(applicationDefinition);

            if (ApplicationDefinitionRegistered != null)
            {
                ApplicationDefinitionRegistered(this, new ApplicationDefinitionEventArgs()
                {
                    ApplicationDefinition = applicationDefinition
                });
            }
        }

        /// <summary>
        /// Unregister Application definitino from context.
        /// </summary>
        /// <param name="applicationDefinition">Application defintion to unregister </param>
        public void UnregisterApplicationDefinition(ApplicationDefinition applicationDefinition)
        {
            // Removes only the first matching entry, yet the unregistered event fires even when
            // nothing was removed.
            _applicationDefinitions.Remove(applicationDefinition);

            if (ApplicationDefinitionUnregistered != null)
            {
                ApplicationDefinitionUnregistered(this, new ApplicationDefinitionEventArgs()
                {
                    ApplicationDefinition = applicationDefinition
                });
            }
        }

        /// <summary>
        /// Starts application.
        /// </summary>
        /// <param name="applicationDefinition">Application definition.</param>
        /// <param name="mainContainer">Main UI container for custom ICE.</param>
        /// <param name="appArgs">Application arguments.</param>
        /// <param name="projectAtStartup">Project at ACT startup.</param>
        /// <param name="debugMode">True if we start application in debug mode, false otherwise.</param>
        public void StartApplication(ApplicationDefinition applicationDefinition, UIContainer mainContainer, List<string> appArgs = null, string projectAtStartup = null, bool debugMode = false)
        {
            // The application is always interactive here, since IsBatch is forced to false.
            var application = new Application(applicationDefinition, mainContainer);
            application.ProjectAtStartUp = projectAtStartup;
            application.Args = appArgs;
            application.IsBatch = false;

            // prepare custom application context.
            var customApplicationContext = this.ApplicationContext.RegisterCustomApplication(application);
            // Debug mode belongs to the custom context, so it must be set before Initialize reads
            // that context.
            customApplicationContext.SetDebugMode(debugMode);

            application.Initialize(customApplicationContext);

            // Turn used flag on, to be sure custom ACT extension is called.
            applicationDefinition.Extension.Used = true;

            // Becomes the current application before the context starts, so handlers run during
            // startup already see it; a second start replaces it without stopping the first.
            _currentApplication = application;
            customApplicationContext.StartApplication();

            // The extension is looked up again in the custom context because the definition passed
            // in refers to the base context's extension object.
            var extension = customApplicationContext.Extensions.FirstOrDefault(e => e.Identifier.IsEqual(applicationDefinition.Extension.Identifier, true, true));
            if (extension == null)
                throw new Exception("Can't find extension.");

            // Matches by exact, case-sensitive name; the first application with that name in the
            // extension wins.
            var app = extension.DataModel.Applications.FirstOrDefault(_app => _app.Name == applicationDefinition.DataModel.Name);
            if (app == null)
                throw new Exception("Can't find application definition.");

            // This rebuilt definition points at the custom context's objects and is what the
            // application runs; the caller's definition is used only for naming.
            var appDef = new ApplicationDefinition()
            {
                DataModel = app,
                Extension = extension
            };

            if (mainContainer != null)
            {
                // Assumes the renderer is a UIRenderer; any other renderer yields null here and
                // the next call throws.
                var container = mainContainer.Renderer as UIRenderer;
                container.SetMainTitle(applicationDefinition.DataModel.Name);
            }

            // then start application
            application.StartApplication(appDef);
        }

        Application _currentApplication;

        /// <summary>
        /// Stops current running application.
        /// </summary>
        public void StopCurrentApplication()
        {
            // Throws if no application is current, because StopApplication is then called on null.
            ApplicationContext.UnregisterCustomApplication(_currentApplication);
            _currentApplication.StopApplication();
            _currentApplication = null;

            // ApplicationEnded fires only after the current application is cleared, so handlers
            // see CurrentApplication as null.
            if (ApplicationEnded != null)
                ApplicationEnded(this, new EventArgs());
        }

        /// <summary>
        /// Gets a list of application definitions.
        /// </summary>
        public IEnumerable<ApplicationDefinition> ApplicationDefinitions
        {
            get
            {
                // Returns the live list; callers can see later changes, and casting back allows
                // editing it.
                return _applicationDefinitions;
            }
        }

        /// <summary>
        /// Gets current running application. May be null.
        /// </summary>
        public Application CurrentApplication
        {
            get
            {
                return _currentApplication;
            }
        }
    }
}
