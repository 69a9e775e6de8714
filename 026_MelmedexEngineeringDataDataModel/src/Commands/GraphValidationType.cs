// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
namespace Melmedex.EngineeringData.Commands
{
    /// <summary>How a chart is checked before it is shown.</summary>
    public enum GraphValidationType { UI, Blue, Active, InitializeGraph }
}
