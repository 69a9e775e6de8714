/*
 * Frequency levels for update queues, ordered Never, Low, Medium, High.
 */
namespace Melmedex.EngineeringData.DataProvider
{
    public enum UpdateQueueFrequency
    {
        Never,
        Low,
        Medium,
        High
    }
}
