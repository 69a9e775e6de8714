/*
 * Settable implementation of IDescribeServiceFeatures; a null timeout leaves the binding defaults
 * in place.
 */
using System;

namespace Melmedex.ACT.Wcf.ClientServer.Core
{
    public class ServiceFeatures : IDescribeServiceFeatures
    {
        public bool ProtoBufEnabled { get; set; }
        public TimeSpan? SendAndReceiveTimeout { get; set; }
    }
}
