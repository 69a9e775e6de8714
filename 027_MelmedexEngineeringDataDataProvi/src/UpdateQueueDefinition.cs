/*
 * Immutable pairing of an update queue name with its update frequency, both fixed by the
 * constructor.
 */
namespace Melmedex.EngineeringData.DataProvider
{
    public class UpdateQueueDefinition
    {
        public readonly string Name;

        public readonly UpdateQueueFrequency UpdateFrequency;

        public UpdateQueueDefinition(string name, UpdateQueueFrequency frequency)
        {
            this.Name = name;
            this.UpdateFrequency = frequency;
        }
    }
}
