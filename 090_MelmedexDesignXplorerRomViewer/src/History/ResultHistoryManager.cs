using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.RomViewer.Core.UserObjectControllers;
using Melmedex.DesignXplorer.RomViewer.Interfaces;
using Melmedex.DesignXplorer.RomViewer.UI;

namespace Melmedex.DesignXplorer.RomViewer.History
{
    /// <summary>
    /// It represents an entry of a result in the result history.
    /// </summary>
    public class ResultHistoryEntry : IDisposable
    {
        private readonly int _id;
        private IEvaluationResult _result;

        private IMesh3D _mesh3D;
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultHistoryEntry"/> class.
        /// </summary>
        /// <param name="id">The id of the result history entry.</param>
        /// <param name="result">The evaluation result.</param>
        public ResultHistoryEntry(int id, IEvaluationResult result)
        {
            this._id = id;
            this._result = result;

            this._mesh3D = null;
        }
        
        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public int Id
        {
            get
            {
                return this._id;
            }
        }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        public string Caption
        {
            get
            {
                // For example, "Result_3 (<ShortDescription>)". Result must not be null.
                return string.Format("Result_{0} ({1})", this._id, this.Result.ShortDescription);
            }
        }

        /// <summary>
        /// Gets the summary.
        /// </summary>
        /// <value>
        /// The summary.
        /// </value>
        public string Summary
        {
            get
            {
                return this.Result.Summary;
            }
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <value>
        /// The view.
        /// </value>
        public IMesh3D View
        {
            get
            {
                return this._mesh3D;
            }

            // View stays null until it is assigned after construction.
            internal set
            {
                this._mesh3D = value;
            }
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        public IEvaluationResult Result
        {
            get
            {
                return this._result;
            }
        }
        
        /// <summary>
        /// Releases all resource used by this <see cref="ResultHistoryEntry"/> object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases resources used by this object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this._disposed)
            {
                return;
            }

            // On the finalizer path, the result is left alone.
            if (disposing)
            {
                // The entry owns its result and disposes it. A null result is allowed.
                if (this._result != null)
                {
                    this._result.Dispose();
                }

                // The mesh is only dereferenced here, not disposed.
                this._mesh3D = null;
            }

            this._disposed = true;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="ResultHistoryEntry"/> is reclaimed by garbage collection.
        /// </summary>
        ~ResultHistoryEntry()
        {
            this.Dispose(false);
        }
    }

    /// <summary>
    /// It represents a manager of the result history.
    /// </summary>
    public class ResultHistoryManager : CustomUserObjectController, IDisposable
    {
        /// <summary>
        /// The highest id issued or restored so far. It is 0 before any entry exists.
        /// </summary>
        private int _maxId;
        private List<ResultHistoryEntry> _entries;

        private ResultHistoryEntry _selectedEntry;
        private bool _disposed;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultHistoryManager"/> class.
        /// </summary>
        /// <param name="api">The API.</param>
        /// <param name="userObject">The user object.</param>
        public ResultHistoryManager(Melmedex.ACT.Interfaces.Common.ICustomAppExtAPI api, ICustomUserObject userObject) : base(api, userObject)
        {
            this._entries = new List<ResultHistoryEntry>();
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the selected entry.
        /// </summary>
        /// <value>
        /// The selected entry.
        /// </value>
        public ResultHistoryEntry SelectedEntry
        {
            get
            {
                return this._selectedEntry;
            }

            internal set
            {
                this._selectedEntry = value;
            }
        }

        /// <summary>
        /// Gets the last result.
        /// </summary>
        /// <value>
        /// The last result.
        /// </value>
        public ResultHistoryEntry LastResult
        {
            get
            {
                // Null when the history is empty. It is the most recently appended entry, not
                // necessarily the highest id.
                return this.Entries.LastOrDefault<ResultHistoryEntry>();
            }
        }

        /// <summary>
        /// Gets the entries.
        /// </summary>
        /// <value>
        /// The entries.
        /// </value>
        public List<ResultHistoryEntry> Entries
        {
            get
            {
                // This is the live list, so changes made by callers affect the manager directly.
                return _entries;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the entry in the history.
        /// </summary>
        /// <param name="result">The evaluation result.</param>
        /// <param name="refreshToolbar">if set to <c>true</c> the toolbar will be refreshed when 
        /// the entry is added to the history.</param>
        /// <returns>The newly added history entry.</returns>
        public ResultHistoryEntry AddEntry(IEvaluationResult result, bool refreshToolbar = true)
        {
            // Pre-increment makes the first id 1. After Resume, _maxId is the highest saved key,
            // so new ids continue past it: with saved ids 1, 2 and 5, the next entry gets 6.
            var entry = new ResultHistoryEntry(++this._maxId, result);
            this._entries.Add(entry);

            MainToolbarController mainToolbarController = ApplicationController.MainPanelController.MainToolbarController;
            // The history list item gets the caption at the time of adding and is not updated
            // later.
            mainToolbarController.HistoryList.AddItem(entry.Caption);

            // Passing false lets a caller add several entries and refresh the toolbar once.
            if (refreshToolbar)
            {
                mainToolbarController.RefreshComponent();
            }

            return entry;
        }

        #endregion

        #region Save Load Methods

        internal void Save()
        {
            // ToDictionary throws on a duplicate key. Ids are unique because they come from _maxId
            // or from the keys of a saved dictionary.
            var saveDescriptions = this.Entries.ToDictionary<ResultHistoryEntry, int, DataModel.EvaluationDescription>(entry => entry.Id, entry => new DataModel.EvaluationDescription(entry.Result));
            UserObject.Attributes.SetValue("SavedResults", saveDescriptions);
            // -1 marks "no selection". Ids start at 1, so on Resume -1 matches no entry and
            // SelectedEntry comes back null.
            UserObject.Attributes.SetValue("SelectedEntry", this.SelectedEntry == null ? - 1 : this.SelectedEntry.Id);
        }

        internal void Resume()
        {
            var descriptions = UserObject.Attributes.GetValue("SavedResults") as Dictionary<int, DataModel.EvaluationDescription>;
            // With no saved history, Resume leaves the list and _maxId unchanged.
            if (descriptions == null)
            {
                return;
            }

            // The unboxing cast needs "SelectedEntry" stored as an int whenever "SavedResults"
            // exists. Save always writes both.
            int entryId = (int)UserObject.Attributes.GetValue("SelectedEntry");

            var analysisController = ApplicationController.DataModelController.AnalysisController;
            // Entries already in the list are kept, and restored ones are appended after them.
            foreach (var description in descriptions)
            {
                if (description.Key > this._maxId)
                {
                    this._maxId = description.Key;
                }

                // Every restored result is rebuilt as a SteadyResultEvaluation from its saved
                // description.
                this.Entries.Add(new ResultHistoryEntry(description.Key, new DataModel.SteadyResultEvaluation(description.Value, analysisController)));
            }

            // Null when nothing was selected or the saved id is not among the restored entries.
            this.SelectedEntry = this.Entries.FirstOrDefault<ResultHistoryEntry>(entry => entry.Id == entryId);
        }
        #endregion

        #region Dispose Methods

        /// <summary>
        /// Releases all resources used by this <see cref="ResultHistoryManager"/> object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases resources used by this object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this._disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this._entries != null)
                {
                    foreach (var entry in this._entries)
                    {
                        // The manager owns its entries, so disposing it disposes every result.
                        entry.Dispose();
                    }

                    this._entries.Clear();
                    // After disposal, Entries returns null.
                    this._entries = null;
                }

                this._selectedEntry = null;
            }

            this._disposed = true;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="ResultHistoryManager"/> is reclaimed by garbage collection.
        /// </summary>
        ~ResultHistoryManager()
        {
            this.Dispose(false);
        }

        #endregion
    }
}
