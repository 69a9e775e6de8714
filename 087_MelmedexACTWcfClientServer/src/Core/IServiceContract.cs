using System.ServiceModel;
namespace Melmedex.ACT.Wcf.ClientServer.Core
{
    /// <summary>
    /// Base contract for any service.
    /// </summary>
    [ServiceContract]
    public interface IServiceContract
    {
        IDescribeServiceFeatures ServiceFeatures { get; }

        [OperationContract]
        bool Available();
    }
}
