/*
 * Settings a hosted service exposes: whether its endpoints use protobuf, and an optional timeout
 * applied to both sending and receiving.
 */
using System;

namespace Melmedex.ACT.Wcf.ClientServer.Core
{
    public interface IDescribeServiceFeatures
    {
        bool ProtoBufEnabled { get; }
        TimeSpan? SendAndReceiveTimeout { get; }
    }
}
