/*
 * Four parameterless callbacks an acquirable object implements, named for release and exits.
 */
namespace Melmedex.CFX.Foundation.Data
{
   public interface IAcquirable
   {
      void ForceProxyRelease();
      void NormalAppExit();
      void AbnormalAppExit();
      void SaveAndQuit();
   }
}
