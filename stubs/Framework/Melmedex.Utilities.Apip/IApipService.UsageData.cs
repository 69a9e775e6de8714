// Stand-in of the host framework (see README): the usage-data service, written from part 017's calls.
namespace Melmedex.Utilities.Apip
{
    public partial interface IApipService
    {
        /// <summary>Whether the user agreed to send usage data.</summary>
        bool ShouldCollectData { get; }

        /// <summary>Adds one value to the usage data to send.</summary>
        void AddData(string key, object value);
    }
}
