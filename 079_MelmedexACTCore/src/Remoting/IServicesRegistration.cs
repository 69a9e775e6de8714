/*
 * Declares registering named services at a URI, by type or by instance, plus repository services
 * and retrieval of data per application id.
 */
using System;

namespace Melmedex.ACT.Core.Remoting
{
	public interface IServicesRegistration
	{
		void RegisterService(String name, Type serviceType, string uri);
		void RegisterService(String name, object obj, string uri);

		void RegisterRepositoryService(String name, string uri);
		void GetRepositoryContent(String name, string uri);

		Object RetrieveDataForApplication(String appId);
	}
}
