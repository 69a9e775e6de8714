/*
 * Checks that the contract types in Melviren.AQWA.RemoteItf survive BinaryFormatter serialization
 * and keep their behaviour afterwards. CrossProcessBoundary writes a value to a MemoryStream and
 * reads it back. The tests use it to sort parameter arguments by id and to round-trip a cancel
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Melviren.AQWA.RemoteItf;
using Xunit;

namespace Melmedex.Tests.P007
{
    public class ContractTests
    {
        /// <summary>
        /// The stream must be rewound before reading, or Deserialize would start at its end. A type
        /// that is not serializable throws SerializationException here.
        /// </summary>
        private static T CrossProcessBoundary<T>(T value)
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, value);
            stream.Position = 0;
            return (T)new BinaryFormatter().Deserialize(stream);
        }

        [Fact]
        public void ParameterArgumentsCrossTheBoundaryAndSortById()
        {
            // One element is round-tripped and the other is not, so the sort compares both kinds.
            var args = new List<CreateParameterArgs>
            {
                new CreateParameterArgs { id = "P2", Name = "Draft", access = AQWAParameterAccess.eAQWAParameterOutput, Value = 3.5 },
                CrossProcessBoundary(new CreateParameterArgs { id = "P1", Name = "Mass", type = AQWAParameterType.eAQWAParameterInteger, Value = 7 }),
            };
            // Sort uses the arguments' own CompareTo, which orders them by id, so P2 and P1 become
            // P1 and P2.
            args.Sort();
            Assert.Equal(new[] { "P1", "P2" }, args.ConvertAll(a => a.id));
            Assert.Equal(7, args[0].Value);
            // folderDSId was never set, yet it reads as an empty string after the round trip.
            Assert.Equal("", args[0].folderDSId);
            // A new instance has no id, and comparing it throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => new CreateParameterArgs().CompareTo(args[0]));
        }

        [Fact]
        public void CancelCrossesTheBoundary()
        {
            Exception back = CrossProcessBoundary<Exception>(new SimulationCancelException());
            Assert.IsType<SimulationCancelException>(back);
        }
    }
}
