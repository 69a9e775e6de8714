using System;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    // Models have always existed in DX, and all views visualize a model, so all
    // have a reference to the 'current model' selected. What is now required is
    // a consistent way for ALL of those views to:
    // - properly synchronize when the model changes
    // - manage, setup and clean their 'current' data
    // - take immediate action upon a model modification (e.g. chart notification)
    // All those functions are encapsulated in this interface, which will usually be
    // implemented by a 'driver' for each of those views
    public interface IViewSynchronizer : IDisposable
    {
        // This method is the entry point for setting a new 'current' model
        // on the current view. If 'model' is null, no model shall be visualized...
        // MODEL - The newly selected model
        // CELLCOORDINATES - These will be used to get each field's valueset
        // CELLDISPLAYTEXT - Used to set the model REName parameter value
        void SetModel(DataReference model, string cellCoordinates, string cellDisplayText);

        // This method is called when a new DX system is opened
        void Cleanup();

        // This method is called when the model or its sub-model (e.g. design point) changes
        void Update();

        // This method stops the view from reacting to various events.
        // This is required in a few situation e.g. when a lot of messages
        // are being exchanged at once (for instance when loading a new model)
        void SuspendUISync(bool saveCurrentSelection);

        // This method cancels the effect of SuspendUISynch.
        // If the model selection changed while the view synchronizer
        // was suspended, this method should trigger an update
        // of the view, to reflect changes in the model.
        void ResumeUISync();
    }
}
