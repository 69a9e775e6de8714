using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.CustomApplication
{
    /// <summary>
    /// The ExtAPI of an extension's scripts inside a custom application: the application itself,
    /// and the user interface and tools of the context the application runs in.
    /// </summary>
    public class CustomAppExtAPI : ExtensionAPI, ICustomAppExtAPI
    {
        private readonly Application _application;

        public CustomAppExtAPI(Application application, Extension extension)
            : base(application.ApplicationContext, extension)
        {
            _application = application;
        }

        private object BaseApi
        {
            get
            {
                ApplicationContext baseContext = ((CustomApplicationContext)_application.ApplicationContext).BaseContext;
                return baseContext.ApplicationAPI.GetExtensionApi(null);
            }
        }

        public ICustomApplication Application
        {
            get { return _application; }
        }

        public IUserInterface UserInterface
        {
            get
            {
                var api = BaseApi as IExtAPI;
                return api == null ? null : api.UserInterface;
            }
        }

        public ITools Tools
        {
            get
            {
                var api = BaseApi as IToolsExtAPI<ITools>;
                return api == null ? null : api.Tools;
            }
        }

        public override void CleanUp()
        {
        }

        /// <summary>
        /// A custom application has no object of a product's data model.
        /// </summary>
        public override IApplicationObject ApplicationDataModel
        {
            get { return null; }
        }
    }
}
