/*
 * Internal factory contract whose single method returns an IApplicationProxy instance.
 */
namespace Melmedex.CFX.Foundation.App
{
   internal interface IApplicationConstructor
   {
      IApplicationProxy GetApplication();
   }
}
