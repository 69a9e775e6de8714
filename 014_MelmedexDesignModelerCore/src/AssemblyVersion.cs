#region Architecture

// Namespace                    Project                 Subplot
// Melmedex.DesignModeler.Core     Core Library            Pure Data
//      Melmedex.DesignModeler.Core.DataModel
//      Melmedex.DesignModeler.Core.Preferences
//
// Remarks:
// "Pure Data" classes are to defined all the data related to the other "Subplot" classes.
// They are free from functionality, and never handle concerns of any other subplot.

#endregion Architecture
