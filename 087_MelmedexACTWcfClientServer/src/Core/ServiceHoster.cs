/*
 * Public wrapper that ServiceManager starts and stops for one service object. It delegates to an
 * internal WcfServiceHoster, which is created on the first Start and reused on every retry.
 */
namespace Melmedex.ACT.Wcf.ClientServer.Core
{
    public class ServiceHoster
    {
        WcfServiceHoster _serviceHoster;
        private readonly IServiceContract _serviceObject;
        private readonly ServiceManager _manager;

        public ServiceHoster(ServiceManager manager, IServiceContract serviceObject)
        {
            _serviceObject = serviceObject;
            _manager = manager;
        }

        /// <summary>
        /// Takes a ready-made hoster, so Start skips creating one.
        /// </summary>
        internal ServiceHoster(ServiceManager manager, WcfServiceHoster hoster )
        {
            _manager = manager;
            _serviceHoster = hoster;
        }

        public void Start(WcfServiceOptions options)
        {
            _serviceHoster = _serviceHoster ?? new WcfServiceHoster(_manager, _serviceObject);

            _serviceHoster.Start(options);
        }

        public void Stop()
        {
            // Expects a prior Start, which is where the hoster is created for the public
            // constructor.
            _serviceHoster.Stop();
        }
    }
}
