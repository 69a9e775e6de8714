/*
 * Defines what an app-builder editor offers the rest of the IDE. It raises events as entities are
 * added, created, modified or destroyed, and as a creation is started or canceled. It provides the
 * operations behind those events, along with its tools, named sort comparisons and help. Editors
 * can hold child editors through AddEditor and RemoveEditor. Each Can* query pairs with a matching
 * action, so callers can check before acting. The enum lists feature flags and has one member.
 */
using System;
using System.Collections.Generic;

using Melmedex.ACT.Core.UI;

using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.CallbackEditor;



namespace Melmedex.ACT.AppBuilder
{
    public interface IIDEEditor
    {
        event EventHandler<EntityEventArgs> ExistingEntityAdded;
        event EventHandler<EntityEventArgs> EntityCreated;
        event EventHandler<EntityEventArgs> EntityModified;
        event EventHandler<EntityEventArgs> EntityDestroyed;
        event EventHandler<ToolInfoEventArgs> CreateEntityStarted;
        event EventHandler<ToolInfoEventArgs> CreateEntityCanceled;

        IDEApp IDEApp { get; }
        IEnumerable<IIDEEditor> Editors { get; }

        string Name { get; }
        IEnumerable<IDEToolInfo> Tools { get; }
        IEnumerable<IDEToolInfo> VisibleTools { get; }
        Dictionary<string, Comparison<IDEEntity>> SortMethods { get; }

        void Leave();
        void BeforeReloadExtension();

        void AddExistingEntity(IDEEntity entity);

        bool CanCreate(Type entityType);
        /// <summary>
        /// When tool is omitted it is null, so a caller can create an entity from the tool info
        /// alone.
        /// </summary>
        IDEEntity CreateEntity(IDEToolInfo toolInfo, IDEProperties tool = null);
        IDEProperties GetEditProperties(IDEEntity entity);
        void ApplyEditProperties(IDEEntity entity, IDEProperties properties);

        bool CanDestroy(IDEEntity entity);
        bool DestroyEntity(IDEEntity entity);

        bool CanDuplicate(IDEEntity entity);
        void Duplicate(IDEEntity entity);

        IEnumerable<IDEEntity> Entities { get; }
        EditorInfo EditorInfo { get; }
        IDEEntity SourceIEntity { get; }

        void AddEditor(IIDEEditor editor);
        void RemoveEditor(IIDEEditor editor);

        void StartCreateEntity(IDEToolInfo toolInfo);
        void StartCreateEntity(string toolname);

        void CancelCreateEntity(IDEToolInfo toolInfo);

        EditorHelpInfo GetHelpInfo();
    }

    public enum IDEFeatureFlag
    {
        UICreation
    }
}
