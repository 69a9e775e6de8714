/*
 * One event topic, "Mechanical", the same text as CommandNamespace.CoreCommandNamespace.
 */
using System;

namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class EventTopics
    {
        public const String Simulation = "Mechanical";
    }
}
