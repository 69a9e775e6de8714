/*
 * Connects the application registered as "Project" to a server. The command's Id and Uri
 * parameters are passed to its application context along with the IProjectExtAPI interface type.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Interfaces.Common;

using Melmedex.Core.DataSpecs;

namespace Melmedex.ACT.WorkBench.Commands
{
  [CommandAttribute("ConnectToServer", Namespace = "ACT", Exposure = ExposureLevel.DocumentedInternal)]
  public class ConnectToServerCommand : ICommand
  {
    [ParameterAttribute()]
    public String Id = null;

    [ParameterAttribute()]
    public String Uri = null;

    /// <summary>
    /// Executes the ConnectToServer command.
    /// </summary>
    /// <param name="context">Command context.</param>
    public void Execute(IFullContext context)
    {
      // The application is looked up by name in the repository. The command's context argument is
      // not used.
      ApplicationAPI api = ApplicationRepository.GetApplication("Project");
      ApplicationContext applicationContext = api.ApplicationContext;
      applicationContext.ConnectToServer(Id, Uri, typeof(IProjectExtAPI));
    }
  }

}
