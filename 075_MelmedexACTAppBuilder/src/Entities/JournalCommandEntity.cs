/*
 * Entity for one journal command: the command's name becomes both Name and CommandName, and its Id
 * is kept. Both properties are set only in the constructor.
 */
using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;

namespace Melmedex.ACT.AppBuilder.Entities
{
    [IDEEntity("Command", "")]
    class JournalCommandEntity : IDEEntity
    {
        public int CommandId { get; private set; }
        public string CommandName { get; private set; }
        public JournalCommandEntity(IIDEEditor parent, JournalCommandInfo commandInfo) : base(parent)
        {
            Name = commandInfo.Name;
            CommandName = commandInfo.Name;
            CommandId = commandInfo.Id;
        }
    }
}
