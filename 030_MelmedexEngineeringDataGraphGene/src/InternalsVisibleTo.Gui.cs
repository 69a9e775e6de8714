using System.Runtime.CompilerServices;

// The Engineering Data GUI (031) reads the graphing controller's chart view (GraphingController.ChartView).
[assembly: InternalsVisibleTo("Melmedex.EngineeringData.Gui")]
