using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Progress status enumeration.
    /// </summary>
    [PublishedAttribute]
    public enum ProgressStatus
    {
        /// <summary>
        /// The normal execution status.
        /// </summary>
        [PublishedAttribute]
        kNormal,
        /// <summary>
        /// The exception occured.
        /// </summary>
        [PublishedAttribute]
        kExceptionOccured,
        /// <summary>
        /// The cancelled.
        /// </summary>
        [PublishedAttribute]
        kCancelled,
        /// <summary>
        /// The interrupted.
        /// </summary>
        [PublishedAttribute]
        kInterrupted,
        // The task states the workbench add-in (088) reports.
        TaskDone,
        TaskCanceled,
        TaskFailed,
        TaskInterrupted,
        TaskRunning,
        TaskReady,
    };

    /// <summary>
    /// Interface describing the Progress monitor object.
    /// </summary>
    [PublishedAttribute]
    public interface IProgressMonitor
    {
        /// <summary>
        /// Gets the name of the current work.
        /// </summary>
        /// <value>
        /// The name of the work.
        /// </value>
        [PublishedAttribute]
        string WorkName { get; }

        /// <summary>
        /// Gets or sets the work status.
        /// </summary>
        /// <value>
        /// The work status.
        /// </value>
        [PublishedAttribute]
        string WorkStatus { get; set; }

        /// <summary>
        /// Gets or sets the work details.
        /// </summary>
        /// <value>
        /// The work details.
        /// </value>
        [PublishedAttribute]
        string WorkDetails { get; set; }

        /// <summary>
        /// Gets the amount of work units completed.
        /// </summary>
        /// <value>
        /// The completed work units.
        /// </value>
        [PublishedAttribute]
        double CompletedWorkUnits { get; }

        /// <summary>
        /// Gets the total number of work units.
        /// </summary>
        /// <value>
        /// The total work units.
        /// </value>
        [PublishedAttribute]
        double TotalWorkUnits { get; }

        /// <summary>
        /// Gets the parent monitor.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        [PublishedAttribute]
        IProgressMonitor Parent { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance propagate work status.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [propagate work status]; otherwise, <c>false</c>.
        /// </value>
        [PublishedAttribute]
        bool PropagateWorkStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance propagate work details.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [propagate work details]; otherwise, <c>false</c>.
        /// </value>
        [PublishedAttribute]
        bool PropagateWorkDetails { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can abort.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can abort; otherwise, <c>false</c>.
        /// </value>
        [PublishedAttribute]
        bool CanAbort { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can interrupt.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can interrupt; otherwise, <c>false</c>.
        /// </value>
        [PublishedAttribute]
        bool CanInterrupt { get; set; }

        /// <summary>
        /// Begins a new work.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="units">The units.</param>
        /// <exception cref="System.ArgumentException">The 'units' parameter cannot be negative - units</exception>
        [PublishedAttribute]
        void BeginWork(string name, double units);

        /// <summary>
        /// Updates the work.
        /// </summary>
        /// <param name="units">The units.</param>
        [PublishedAttribute]
        void UpdateWork(double units);

        /// <summary>
        /// Ends the work.
        /// </summary>
        [PublishedAttribute]
        void EndWork();

        /// <summary>
        /// Creates the child monitor.
        /// </summary>
        /// <param name="units">The units.</param>
        /// <returns>A new child progress monitor</returns>
        [PublishedAttribute]
        IProgressMonitor CreateChildMonitor(double units);

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        [PublishedAttribute]
        ProgressStatus Status { get; }
    }
}
