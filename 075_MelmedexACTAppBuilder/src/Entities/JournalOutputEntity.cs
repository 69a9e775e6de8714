/*
 * Entity for a journal command's output variable, named after that variable. Activated reads and
 * writes the command info's OutputActivated flag directly, so the value is shared with every
 * holder of that info object.
 */
using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.AppBuilder.Attributes;

namespace Melmedex.ACT.AppBuilder.Entities
{
    [IDEEntity("Output", "")]
    class JournalOutputEntity : IDEEntity
    {
        private readonly JournalCommandInfo _commandInfo;

        public JournalOutputEntity(IIDEEditor parent, JournalCommandInfo commandInfo) : base(parent)
        {
            _commandInfo = commandInfo;
            Name = _commandInfo.OutputVariableName;
        }

        public bool Activated
        {
            get { return _commandInfo.OutputActivated; }
            set
            {
                // Each assignment raises NotifyChange, even when the value does not actually
                // change.
                _commandInfo.OutputActivated = value;
                NotifyChange();
            }
        }
    }
}
