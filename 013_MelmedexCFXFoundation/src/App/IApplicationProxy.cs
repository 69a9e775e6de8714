using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;

namespace Melmedex.CFX.Foundation.App
{
   /// <summary>
   /// Internal to this assembly. AcquireData takes both the IAcquirable and a full context; the
   /// settable JournalContext is separate from that argument.
   /// </summary>
   internal interface IApplicationProxy
   {
      void AcquireData(IAcquirable acquirableData, IFullContext context);
      IFullContext JournalContext { get; set; }
      void ReleaseData();
      bool HasAcquiredData();

      ///Notfies the application proxy whether the proxy will be run in a 
      ///connected project, in which case it will stay open and run queries,
      ///or if the proxy will be used for single project tasks, in which
      ///case it will only stay open long enough to do a query or two.
      void SetModeHint(string modeHint);
      void Terminate();
      void SaveAndTerminate();
      string Name { get; }
      //Implementation is allowed to do nothing for this.
      void SetEditorTitle(string title);
   }
}
