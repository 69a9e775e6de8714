/*
 * Exposes an AppBuilderClientService through IAppBuilderClientService and forwards each interface
 * call by reflection. Each forwarding method passes its arguments to TryToCallOnService. That
 * helper reads the caller's name from the stack and invokes the public method of that name on the
 * wrapped service. Failures are swallowed, so void calls silently do nothing and GetIDEExtension
 * yields null.
 */
using Melmedex.ACT.AppBuilder.Utils;
using Melmedex.ACT.Core.ConnectionServices;
using Melmedex.ACT.Interop;
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Melmedex.ACT.AppBuilder
{
    public class AppBuilderClientServiceProxy : IAppBuilderClientService
    {
        AppBuilderClientService Service { get; set; }

        public string Name { get; private set; }

        public ProductEnum Product { get; private set; }

        /// <summary>
        /// Name and Product are copied once here, so later changes on the service are not seen.
        /// </summary>
        public AppBuilderClientServiceProxy(AppBuilderClientService service)
        {
            this.Service = service;
            this.Name = service.Name;
            this.Product = service.Product;
        }

        /// <summary>
        /// Only a SocketException counts as invalid; any other exception reaches the caller.
        /// </summary>
        public bool IsValid()
        {
            try
            {
                return this.Service.IsConnected;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public bool SameService(AppBuilderClientService service)
        {
            return service == this.Service;
        }

        /// <summary>
        /// Frame 1 must be the public proxy method, so this helper and every forwarding method are
        /// NoInlining; inlining would shift which method's name is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private object TryToCallOnService(params object[] args)
        {
            var stackTrace = new StackTrace();
            var sf = stackTrace.GetFrame(1);
            var methodName = sf.GetMethod().Name;

            try
            {
                // The target is matched by name only, so a proxy method needs a same-named public
                // method with matching parameters; otherwise the exception is caught and null
                // returned.
                MethodInfo method = typeof(AppBuilderClientService).GetMethod(methodName);

                if (method == null)
                {
                    throw new Exception("proxy fail to execute unknown method");
                }
                return method.Invoke(this.Service, args);
            }
            catch (Exception)
            {

            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FinalizeConnection(IAppBuilderService appBuilderService)
        {
            this.TryToCallOnService(appBuilderService);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendMessage(string msg)
        {
            TryToCallOnService(msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartRecording()
        {
            TryToCallOnService();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopRecording()
        {
            TryToCallOnService();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IExtensionDefinition GetIDEExtension()
        {
            // A failed call returns null, and casting null gives null instead of throwing.
            return (IExtensionDefinition)this.TryToCallOnService();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateIDEExtension(string extensionFolder, string xml)
        {
            TryToCallOnService(extensionFolder, xml);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FinalizeDisconnection()
        {
            TryToCallOnService();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenLog()
        {
            TryToCallOnService();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenConsole()
        {
            TryToCallOnService();
        }
    }
}
