#region Namespaces

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using System.Collections.Generic;

#endregion
namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>    
    /// This class will help to invoke GUI operations through the main thread context.
    /// </summary>
    internal class InvokeGUIOperation
    {
        /// <summary>
        /// The _ context
        /// </summary>
        public IFullContext _Context;

        /// <summary>
        /// The _ system
        /// </summary>
        public DataReference _System;
        /// <summary>
        /// The _ cells to share
        /// </summary>
        public List<DataReference> _CellsToShare;
        /// <summary>
        /// The _ position
        /// </summary>
        public PositionType _Position;
        /// <summary>
        /// The _ relative to
        /// </summary>
        public DataReference _RelativeTo;
        /// <summary>
        /// The _ name
        /// </summary>
        public string _Name;
        /// <summary>
        /// The _ system copied
        /// </summary>
        public DataReference _SystemCopied;
        /// <summary>
        /// Initializes a new instance of the <see cref="InvokeGUIOperation"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="system">The system.</param>
        /// <param name="CellsToShare">The cells to share.</param>
        /// <param name="Position">The position.</param>
        /// <param name="RelativeTo">The relative to.</param>
        /// <param name="Name">The name.</param>
        public InvokeGUIOperation(IFullContext context, DataReference system, List<DataReference> CellsToShare, PositionType Position, DataReference RelativeTo, string Name)
        {
            // The constructor only stores its arguments; nothing is copied until DoOperation runs,
            // so the caller chooses the thread that performs the copy.
            _Context = context;
            _System = system;
            _CellsToShare = CellsToShare;
            _Position = Position;
            _RelativeTo = RelativeTo;
            _Name = Name;
        }

        /// <summary>
        /// Does the operation.
        /// </summary>
        public void DoOperation()
        {
            // Blocks until the copy command finishes and keeps the new system in _SystemCopied;
            // that field stays null until this has run, so read it only afterwards.
            _SystemCopied = CopySystemCommand.InvokeAndWait(_Context, _System, _CellsToShare, _Position, _RelativeTo, _Name);            
        }
    }
}
