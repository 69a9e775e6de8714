using System;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.Core.UI;

namespace Melmedex.ACT.AppBuilder.Editors
{
    /// <summary>
    /// Records a callback's code from a connected product: while recording, the commands and
    /// parameters the product sends to the IDE's service land in the callback's journal, each as
    /// an entity of this editor; stopping writes the journal's code into the callback.
    /// </summary>
    [IDEEditor("Record", Component = typeof(EditorRecordPanel))]
    internal class RecordEditor : IDEEditor<CallbackEntity>
    {
        public event EventHandler RecordStarted;
        public event EventHandler RecordStoped;

        private AppBuilderClientServiceProxy _client;

        public RecordEditor(CallbackEntity entity) : base(entity)
        {
            // A journal kept from an earlier recording is shown again.
            if (entity.HaveJournal())
            {
                foreach (JournalCommandInfo commandInfo in entity.Journal.GetCommandsInfos())
                {
                    AddCommandEntities(commandInfo);
                    foreach (JournalParameterInfo parameterInfo in commandInfo.ParametersInfos)
                        AddExistingEntity(new JournalParameterEntity(this, parameterInfo));
                }
            }
        }

        public bool IsRecording { get; private set; }

        /// <summary>
        /// Recording starts only from an empty callback.
        /// </summary>
        public bool CanRecord()
        {
            return SourceEntity.CodeIsEmpty;
        }

        /// <summary>
        /// The record view shows an empty callback or a recorded one; code typed by hand removes
        /// the journal and hides it.
        /// </summary>
        public bool CanBeShown()
        {
            return SourceEntity.CodeIsEmpty || SourceEntity.HaveJournal();
        }

        public void StartRecording()
        {
            ProductEntity product = SourceEntity.GetParentOfType<ProductEntity>();
            _client = product != null ? product.GetClientService() : null;
            if (_client == null)
            {
                IDEApp.Notify(TypeNotification.Warning, "No connected product to record from.");
                return;
            }

            var journal = new JournalCode();
            journal.CommandAdded += OnCommandAdded;
            journal.ParameterAdded += OnParameterAdded;
            SourceEntity.Journal = journal;
            IDEApp.Connections.IDEService.JournalCodeListener = journal;

            IsRecording = true;
            _client.StartRecording();
            if (RecordStarted != null) RecordStarted(this, EventArgs.Empty);
        }

        public void StopRecording()
        {
            if (!IsRecording)
                return;
            if (_client != null)
                _client.StopRecording();
            JournalCode journal = IDEApp.Connections.IDEService.JournalCodeListener;
            IDEApp.Connections.IDEService.JournalCodeListener = null;
            if (journal != null)
            {
                journal.CommandAdded -= OnCommandAdded;
                journal.ParameterAdded -= OnParameterAdded;
            }
            IsRecording = false;
            SourceEntity.SaveJournal();
            if (RecordStoped != null) RecordStoped(this, EventArgs.Empty);
        }

        public override void Leave()
        {
            StopRecording();
            base.Leave();
        }

        private void AddCommandEntities(JournalCommandInfo commandInfo)
        {
            AddExistingEntity(new JournalCommandEntity(this, commandInfo));
            if (commandInfo.HasOuput())
                AddExistingEntity(new JournalOutputEntity(this, commandInfo));
        }

        private void OnCommandAdded(object sender, CommandAddedEventArgs e)
        {
            AddCommandEntities(e.CommandInfo);
        }

        private void OnParameterAdded(object sender, ParameterAddedEventArgs e)
        {
            AddExistingEntity(new JournalParameterEntity(this, e.ParameterInfo));
        }
    }
}
