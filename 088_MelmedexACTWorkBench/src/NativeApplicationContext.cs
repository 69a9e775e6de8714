/*
 * Provides the workbench's application context. Debug mode is read by running a query and waiting
 * for its result. Registering a custom application adds it to the repository, builds a context
 * tied to this one, initializes it with the shared manager and hands it to the default native
 * manager.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.Application;

namespace Melmedex.ACT.WorkBench
{
	public class NativeApplicationContext : Melmedex.ACT.Core.ApplicationContext
	{
		public override bool DebugMode
		{
			get
			{
				return Melmedex.ACT.WorkBench.Queries.GetDebugModeQuery.InvokeAndWait();
			}
		}
		public override Melmedex.ACT.Core.CustomApplication.CustomApplicationContext RegisterCustomApplication(ACT.Core.Application.ApplicationAPI application)
		{
			ApplicationRepository.RegisterApplication(application);

			CustomApplicationContext customApplication = new CustomApplicationContext(this);
			// The context is initialized before it is registered, so the default manager receives
			// it already bound to the manager and the application.
			customApplication.Initialize(Manager, application);
			NativeManager.DefaultManager.RegisterContext(customApplication);

			return customApplication;
		}

		public override void UnregisterCustomApplication(ApplicationAPI application)
		{
			ApplicationRepository.UnregisterApplication(application);
		}
	}
}
