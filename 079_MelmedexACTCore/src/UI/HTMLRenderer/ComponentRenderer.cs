/*
 * Connects one server-side UI component to its HTML/JavaScript counterpart. The constructor copies
 * the component's layout into a ComponentWebObject, wires page callbacks (click, drag and drop,
 * sort, ready, lock, ping) to handlers that raise .NET events, and opens two WebSubService
 * channels: one for the base layout and one for data messages. Property setters only change the
 * mirrored objects; nothing reaches the page until RefreshBaseComponent, Refresh or SendMessage
 * runs. SuspendRefresh and AllowRefresh form a counted lock that defers those sends and queues
 * messages until the count returns to zero. TriggerAction drives the page and then polls, pings
 * and waits until the page has handled the resulting callbacks.
 */
#pragma warning disable 1591

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Core.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using AttachmentDirection = Melmedex.ACT.Core.XmlDataModel.UI.AttachmentDirection;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Parent is typed PanelComponentRenderer but is also assigned to RealParent and has its
    /// protected ChildNeedToShow called from here, so panels are ComponentRenderer subclasses
    /// sharing this lock and refresh logic.
    /// </summary>
    public class ComponentRenderer : IComponentRenderer
    {
        // Data Store should keep WeakReference to data
        private static ConcurrentDictionary<string, WeakReference> _dragDropDataStore = new ConcurrentDictionary<string, WeakReference>();
        /// <summary>
        /// Owning container; it supplies the service that both WebSubService channels are built on
        /// and is passed to every CallbackWebObject created here.
        /// </summary>
        protected UIContainer _container;
        protected ComponentWebObject _componentWebObject;
        /// <summary>
        /// Data model sent with "Refresh" messages and used as the Model of _componentWebObject,
        /// except while RefreshBaseComponent briefly swaps it out.
        /// </summary>
        protected DataWebObject _data;
        /// <summary>
        /// Channel for SendMessageWebObject messages, named after _data.ServiceName.
        /// </summary>
        protected WebSubService _updateDataService;
        /// <summary>
        /// Channel for the whole _componentWebObject; used for layout refreshes and for the
        /// one-shot flags sent by Lock, Unlock, Ping and SetUnready.
        /// </summary>
        protected WebSubService _updateBaseComponentService;
        protected LayoutDefinition _layoutDefinition;
        protected string _componentType;
        protected string _cssFilename;
        protected string _htmlFilename;
        protected string _jsFilename;
        protected string _htmlDirectory;
        /// <summary>
        /// Placeholder Model used while sending the base component so that the layout is
        /// transmitted without the full data model.
        /// </summary>
        private DataWebObject _emptyDWO = new DataWebObject("__e__");
        /// <summary>
        /// Messages sent while refreshes are suspended; AllowRefresh drains them in FIFO order.
        /// </summary>
        private readonly Queue<SendMessageWebObject> _waitingMessages = new Queue<SendMessageWebObject>();
        /// <summary>
        /// Group tags consulted by ShowGroup and HideGroup; it is created last in the constructor,
        /// after the AddClassName calls.
        /// </summary>
        private readonly List<string> _groupNames;

        /// <summary>
        /// Setup order matters. _container is assigned before any CallbackWebObject is built. _data
        /// is created before its drag, drop and sort callbacks are attached. Both services exist
        /// before AddClassName triggers RefreshBaseComponent. The parent's lock count is copied
        /// before those AddClassName calls, so a component built while its parent is suspended
        /// defers its first base refresh.
        /// </summary>
        public ComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
        {
            DataModel = component;
            Parent = parent;
            RealParent = parent;
            IsReady = false;
            List<string> path;
            if (parent != null)
            {
                // Copies the parent's path with ToList so that adding this component's name does
                // not alter the parent's list; for example, parent path ["Main","Tabs"] and name
                // "Ok" give ["Main","Tabs","Ok"].
                path = parent.Path.ToList();
            }
            else
            {
                path = new List<string>();
            }
            path.Add(component.Name);

            ComponentDefinition = definition;
            _layoutDefinition = layoutDefinition;

            _cssFilename = definition.CSSFile;
            _htmlFilename = definition.HTMLFile;
            _jsFilename = definition.JSFile;
            _htmlDirectory = definition.Directory;
            _componentType = definition.Name;
            _container = container;
            IsLock = false;
            // Layout values come from the Component model. The Pinged and SetUnready flags start
            // false because they are set true only for the duration of a single send.
            _componentWebObject = new ComponentWebObject(component.Name)
            {
                Visible = component.Visible,
                BottomAttachment = component.BottomAttachment,
                BottomOffset = component.BottomOffset,
                ComponentName = component.ComponentType,
                HeightType = component.HeightType,
                HeightValue = component.HeightValue,
                LeftAttachment = component.LeftAttachment,
                LeftOffset = component.LeftOffset,
                MaxHeight = component.MaxHeight,
                MinHeight = component.MinHeight,
                MaxWidth = component.MaxWidth,
                MinWidth = component.MinWidth,
                RightAttachment = component.RightAttachment,
                RightOffset = component.RightOffset,
                TopAttachment = component.TopAttachment,
                TopOffset = component.TopOffset,
                WidthType = component.WidthType,
                WidthValue = component.WidthValue,
                CSSProperties = new List<CSSProperty>(),
                Path = path,
                Pinged = false,
                SetUnready = false,
                RightClickHaveACallback = false
            };

            // The trigger, ready, lock and ping callbacks turn off AutoUnlock and LockOnCall. The
            // click callbacks below keep whatever defaults CallbackWebObject has.
            _componentWebObject.OnTriggerAction = new CallbackWebObject("TriggerAction", _container);
            _componentWebObject.OnTriggerAction.AutoUnlock = false;
            _componentWebObject.OnTriggerAction.LockOnCall = false;
            _componentWebObject.OnTriggerAction.Called += OnTriggerActionCalled;

            _componentWebObject.OnReadyStateChange = new CallbackWebObject("OnReadyStateChange", _container);
            _componentWebObject.OnReadyStateChange.AutoUnlock = false;
            _componentWebObject.OnReadyStateChange.LockOnCall = false;
            _componentWebObject.OnReadyStateChange.Called += OnReadyStateChangeCalled;

            _componentWebObject.OnLockStateChange = new CallbackWebObject("OnLockStateChange", _container);
            _componentWebObject.OnLockStateChange.AutoUnlock = false;
            _componentWebObject.OnLockStateChange.LockOnCall = false;
            _componentWebObject.OnLockStateChange.Called += OnLockStateChange;

            _componentWebObject.OnPing = new CallbackWebObject("OnPingBack", _container);
            _componentWebObject.OnPing.AutoUnlock = false;
            _componentWebObject.OnPing.LockOnCall = false;
            _componentWebObject.OnPing.Called += OnPingBack;

            _componentWebObject.OnClick = new CallbackWebObject("OnClick", _container);
            _componentWebObject.OnClick.Called += OnCBClickCalled;

            _componentWebObject.OnRightClick = new CallbackWebObject("OnClick", _container);
            _componentWebObject.OnRightClick.Called += OnCBRightClickCalled;


            // A custom CSS file is read into memory and sent inline. Its path is resolved against
            // the extension's install directory when one exists, otherwise used as given. A
            // missing file only logs a warning and leaves CustomCSS unset.
            if (!string.IsNullOrWhiteSpace(component.CustomCSSFile))
            {
                // Modify infos
                string filename;
                if (_layoutDefinition != null && _layoutDefinition.Extension != null)
                {
                    filename = System.IO.Path.Combine(_layoutDefinition.Extension.InstallDir, component.CustomCSSFile);
                }
                else
                {
                    filename = component.CustomCSSFile;
                }
                if (!File.Exists(filename))
                {
                    Log.WriteWarning(string.Format("Custom css file {0} doesn't exist", filename));
                }
                else
                {
                    _componentWebObject.CustomCSS = File.ReadAllText(filename);
                }
            }
            if (!string.IsNullOrWhiteSpace(component.CustomJSFile))
            {
                // Modify infos
                if (_layoutDefinition != null && _layoutDefinition.Extension != null)
                {
                    _jsFilename = "file:///" + _layoutDefinition.Extension.InstallDir + "/" + component.CustomJSFile;
                }
                else
                {
                    _jsFilename = component.CustomJSFile;
                }
            }
            if (!string.IsNullOrWhiteSpace(component.CustomHTMLFile))
            {
                if (_layoutDefinition != null && _layoutDefinition.Extension != null)
                {
                    _htmlFilename = "file:///" + _layoutDefinition.Extension.InstallDir + "/" + component.CustomHTMLFile;
                }
                else
                {
                    _htmlFilename = component.CustomHTMLFile;
                }
            }
            // InternalCreateData is virtual and is called from this constructor, so a subclass
            // override runs before the subclass constructor body has run and cannot rely on that
            // subclass's own fields.
            _data = InternalCreateData();
            _componentWebObject.Model = _data;
            // Create drag and drop callback
            var dnd = _data.DragAndDropInfo;
            // Drag and drop callbacks are attached to the object returned by InternalCreateData,
            // so an override must return a DataWebObject whose DragAndDropInfo and SortInfo are
            // non-null.
            dnd.Dropped = new CallbackWebObject("Dropped", Container);
            dnd.Dropped.Called += DroppedOnCalled;

            dnd.DragStart = new CallbackWebObject("StartDrag", Container);
            dnd.DragStart.Called += DragStartOnCalled;
            dnd.DragStart.AutoUnlock = false;
            dnd.DragStart.LockOnCall = false;

            dnd.DragStop = new CallbackWebObject("StopDrag", Container);
            dnd.DragStop.Called += DragStopOnCalled;
            dnd.DragStop.AutoUnlock = false;
            dnd.DragStop.LockOnCall = false;

            dnd.TreeNodeDrop = new CallbackWebObject("TreeNodeDrop", Container);
            dnd.TreeNodeDrop.Called += TreeDropOnCalled;
            dnd.TreeNodeDrop.AutoUnlock = false;
            dnd.TreeNodeDrop.LockOnCall = false;

            var sort = _data.SortInfo;
            sort.SortUpdate = new CallbackWebObject("SortUpdate", Container);
            sort.SortUpdate.Called += SortUpdateOnCalled;

            sort.SortStart = new CallbackWebObject("SortStart", Container);
            sort.SortStart.Called += SortStartOnCalled;

            sort.SortReceive = new CallbackWebObject("SortReceive", Container);
            sort.SortReceive.Called += SortReceiveOnCalled;

            // The base-component service name joins "UpdateBaseComponent", the component name and
            // its Id, giving each component its own channel.
            _updateDataService = new WebSubService(_container.Service, _data.ServiceName);
            _updateBaseComponentService = new WebSubService(_container.Service, "UpdateBaseComponent" + _componentWebObject.Name + _componentWebObject.Id);
            // Registers with the parent and inherits its current suspension depth. Refreshes from
            // this component are then held until its own count drops back to zero through
            // AllowRefresh.
            if (Parent != null)
            {
                Parent.RegisterComponent(this);
                _refreshLockCount = Parent.RefresLockCount;
            }
            // Tags the element with its own name and its component type; AddClassName skips
            // duplicates, so if both are equal only one class is added.
            AddClassName(this.Name);
            AddClassName(_componentType);
            _groupNames = new List<string>();
        }

        /// <summary>
        /// The first subscriber sets ClickHaveACallback and pushes the base component so the page
        /// starts reporting clicks. Removing handlers leaves the flag set.
        /// </summary>
        public event EventHandler Clicked
        {
            add
            {
                if (!_componentWebObject.ClickHaveACallback)
                {
                    _componentWebObject.ClickHaveACallback = true;
                    RefreshBaseComponent();
                }
                _explicitClicked += value;
            }
            remove
            {
                _explicitClicked -= value;
            }
        }

        private EventHandler _explicitClicked;

        /// <summary>
        /// Raises Clicked with this renderer as sender; with no subscribers the page callback is
        /// ignored.
        /// </summary>
        private void OnCBClickCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            if (_explicitClicked != null)
            {
                _explicitClicked.Invoke(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Mirrors Clicked using RightClickHaveACallback, so the page is told only once, when the
        /// first right-click handler arrives.
        /// </summary>
        public event EventHandler RightClicked
        {
            add
            {
                if (!_componentWebObject.RightClickHaveACallback)
                {
                    _componentWebObject.RightClickHaveACallback = true;
                    RefreshBaseComponent();
                }
                _explicitRightClicked += value;
            }
            remove
            {
                _explicitRightClicked -= value;
            }
        }
        private EventHandler _explicitRightClicked;

        private void OnCBRightClickCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            if (_explicitRightClicked != null)
            {
                _explicitRightClicked.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stores only a weak reference, so the dropped object stays available only while something
        /// else keeps it alive.
        /// </summary>
        private static void AddDataToStore(string id, object obj)
        {
            // A later SetDragDropData with the same id replaces the stored entry.
            _dragDropDataStore[id] = new WeakReference(obj);
        }

        /// <summary>
        /// Returns null for an unknown id or an object already collected; a null id makes
        /// ConcurrentDictionary.TryGetValue throw ArgumentNullException.
        /// </summary>
        private static object GetDataFromStore(string id)
        {
            WeakReference r;
            if (_dragDropDataStore.TryGetValue(id, out r) && r.IsAlive)
            {
                return r.Target;
            }
            return null;
        }

        /// <summary>
        /// The drag and drop setters change _data only; the page sees the new values after the next
        /// Refresh.
        /// </summary>
        public virtual bool Draggable
        {
            get
            {
                return _data.DragAndDropInfo.Draggable;
            }
            set
            {
                _data.DragAndDropInfo.Draggable = value;
            }
        }

        public string DragScope
        {
            get
            {
                return _data.DragAndDropInfo.DragScope;
            }
            set
            {
                _data.DragAndDropInfo.DragScope = value;
            }
        }

        public bool Droppable
        {
            get { return _data.DragAndDropInfo.Droppable; }
            set { _data.DragAndDropInfo.Droppable = value; }
        }

        public string DropScope
        {
            get
            {
                return _data.DragAndDropInfo.DropScope;
            }
            set
            {
                _data.DragAndDropInfo.DropScope = value;
            }
        }

        /// <summary>
        /// Uses this component's data Id as the key, so each component holds one drag payload and a
        /// later call replaces it. DragDropDataId publishes the key that DroppedOnCalled expects as
        /// its first argument.
        /// </summary>
        public void SetDragDropData(object data)
        {
            AddDataToStore(_data.Id, data);
            _data.DragAndDropInfo.DragDropDataId = _data.Id;
        }

        public string Id { get { return _componentWebObject.Id; } }

        // Callbacks Handling
        public event EventHandler<DroppedEventArgs> Dropped;
        /// <summary>
        /// Expects at least five arguments: data id, X, Y, AbsoluteX, AbsoluteY, and an optional
        /// sixth used as Tag. Convert.ToInt32 rounds JSON numbers, so 12.6 becomes 13. Unlike the
        /// other events, Dropped is raised with the CallbackWebObject as sender.
        /// </summary>
        private void DroppedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            if (Dropped == null)
            {
                return;
            }
            List<object> args = callbackEventArgs.WebObject.Args;
            string dataId = args[0] as string;
            var e = new DroppedEventArgs(GetDataFromStore(dataId))
            {
                X = Convert.ToInt32(args[1]),
                Y = Convert.ToInt32(args[2]),
                AbsoluteX = Convert.ToInt32(args[3]),
                AbsoluteY = Convert.ToInt32(args[4]),
                Tag = args.Count > 5 ? args[5] : null
            };
            Dropped(sender, e);
        }


        public event EventHandler DragStart;

        private void DragStartOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            if (DragStart != null)
            {
                DragStart.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler DragStop;

        private void DragStopOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            if (DragStop != null)
            {
                DragStop.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler<TreeNodeDroppedEventArgs> TreeNodeDropped;

        /// <summary>
        /// The first argument must be a string or null; any other type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private void TreeDropOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            if (TreeNodeDropped == null)
            {
                return;
            }
            List<object> args = e.WebObject.Args;
            var dataId = (string)args[0];
            TreeNodeDropped(this, new TreeNodeDroppedEventArgs(dataId));
        }

        public XmlDataModel.UI.ComponentDefinition ComponentDefinition { get; private set; }

        /// <summary>
        /// Sets the flag polled by Ping to signal that the page answered.
        /// </summary>
        private void OnPingBack(CallbackWebObject sender, CallbackEventArgs e)
        {
            this._pingGetBack = true;
        }

        private bool _pingGetBack = false;

        public List<string> Path
        {
            get
            {
                return _componentWebObject.Path;
            }
        }

        public bool IsLock { get; private set; }

        /// <summary>
        /// The page reports its lock state as a bool in the first argument; WaitForUnlock polls the
        /// result.
        /// </summary>
        private void OnLockStateChange(CallbackWebObject sender, CallbackEventArgs e)
        {
            IsLock = (bool)e.WebObject.Args[0];
        }

        public bool IsReady { get; set; }

        public PanelComponentRenderer Parent { get; private set; }

        /// <summary>
        /// Property that store the realParent, actually in cases of panel !
        /// </summary>
        public ComponentRenderer RealParent { get; set; }

        /// <summary>
        /// Casts the result of the non-generic overload, so no match yields null.
        /// </summary>
        public T GetParentOfType<T>() where T : IPanelComponent
        {
            return (T)GetParentOfType(typeof(T));
        }

        /// <summary>
        /// Walks up from Parent rather than from this component, returning the nearest ancestor
        /// assignable to t, or null once the chain ends.
        /// </summary>
        public IPanelComponent GetParentOfType(Type t)
        {
            PanelComponentRenderer p = Parent;
            while (p != null && !t.IsAssignableFrom(p.GetType()))
            {
                p = p.Parent;
            }
            return p;
        }

        /// <summary>
        /// Set from the page; WaitForReady polls this value, and OnPrepareHide resets it to false.
        /// </summary>
        private void OnReadyStateChangeCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            IsReady = (bool)e.WebObject.Args[0];
        }

        /// <summary>
        /// The attachment, offset and size setters only update _componentWebObject; they send
        /// nothing until RefreshBaseComponent or Refresh runs.
        /// </summary>
        public string BottomAttachment
        {
            get
            {
                return _componentWebObject.BottomAttachment;
            }
            set
            {
                _componentWebObject.BottomAttachment = value;
            }
        }

        public string RightAttachment
        {
            get
            {
                return _componentWebObject.RightAttachment;
            }
            set
            {
                _componentWebObject.RightAttachment = value;
            }
        }

        public string LeftAttachment
        {
            get
            {
                return _componentWebObject.LeftAttachment;
            }
            set
            {
                _componentWebObject.LeftAttachment = value;
            }
        }

        public string TopAttachment
        {
            get
            {
                return _componentWebObject.TopAttachment;
            }
            set
            {
                _componentWebObject.TopAttachment = value;
            }
        }

        public int BottomOffset
        {
            get
            {
                return _componentWebObject.BottomOffset;
            }
            set
            {
                _componentWebObject.BottomOffset = value;
            }
        }

        public int RightOffset
        {
            get
            {
                return _componentWebObject.RightOffset;
            }
            set
            {
                _componentWebObject.RightOffset = value;
            }
        }

        public int LeftOffset
        {
            get
            {
                return _componentWebObject.LeftOffset;
            }
            set
            {
                _componentWebObject.LeftOffset = value;
            }
        }

        public int TopOffset
        {
            get
            {
                return _componentWebObject.TopOffset;
            }
            set
            {
                _componentWebObject.TopOffset = value;
            }
        }

        public ComponentLengthType HeightType
        {
            get
            {
                return _componentWebObject.HeightType;
            }
            set
            {
                _componentWebObject.HeightType = value;
            }
        }

        public ComponentLengthType WidthType
        {
            get
            {
                return _componentWebObject.WidthType;
            }
            set
            {
                _componentWebObject.WidthType = value;
            }
        }

        /// <summary>
        /// Virtual so subclasses can intercept size changes; the base version stores the value in
        /// HeightValue without refreshing.
        /// </summary>
        public virtual float Height
        {
            get
            {
                return _componentWebObject.HeightValue;
            }
            set
            {
                _componentWebObject.HeightValue = value;
            }
        }

        public virtual float Width
        {
            get
            {
                return _componentWebObject.WidthValue;
            }
            set
            {
                _componentWebObject.WidthValue = value;
            }
        }

        public int MaxHeight
        {
            get
            {
                return _componentWebObject.MaxHeight;
            }
            set
            {
                _componentWebObject.MaxHeight = value;
            }
        }

        public int MaxWidth
        {
            get
            {
                return _componentWebObject.MaxWidth;
            }
            set
            {
                _componentWebObject.MaxWidth = value;
            }
        }

        public int MinHeight
        {
            get
            {
                return _componentWebObject.MinHeight;
            }
            set
            {
                _componentWebObject.MinHeight = value;
            }
        }

        public int MinWidth
        {
            get
            {
                return _componentWebObject.MinWidth;
            }
            set
            {
                _componentWebObject.MinWidth = value;
            }
        }

        /// <summary>
        /// Sends a base refresh only when the text actually changes; the same value is a no-op.
        /// </summary>
        public string Tooltip
        {
            get
            {
                return _componentWebObject.Tooltip;
            }
            set
            {
                if (Tooltip == value)
                {
                    return;
                }
                _componentWebObject.Tooltip = value;
                this.RefreshBaseComponent();
            }
        }

        /// <summary>
        /// Replaces any existing property with the same Name and Filter. For example,
        /// ("color","red","") followed by ("color","blue","") leaves one entry, while
        /// ("color","blue",":hover") is kept alongside it.
        /// </summary>
        public void AddCSSProperty(CSSProperty newCSSProperty)
        {
            _componentWebObject.CSSProperties.RemoveAll((cssProp) => { return cssProp.Name == newCSSProperty.Name && cssProp.Filter == newCSSProperty.Filter; });
            _componentWebObject.CSSProperties.Add(newCSSProperty);
            RefreshBaseComponent();
        }

        public void AddCSSProperty(string name, string value, string filter = "")
        {
            AddCSSProperty(new CSSProperty(name, value, filter));
        }

        /// <summary>
        /// Builds the default model named after the component. Its GenericCallback forwards the raw
        /// page arguments to OnGenericCallbackReceive, which subclasses override.
        /// </summary>
        protected virtual DataWebObject InternalCreateData()
        {
            var res = new DataWebObject(_componentWebObject.Name);
            res.GenericCallback = new CallbackWebObject("GenericCallback", Container);
            res.GenericCallback.Called += (s, e) =>
            {
                this.OnGenericCallbackReceive(e.WebObject.Args);
            };
            return res;
        }

        /// <summary>
        /// No-op hook that receives the argument list of every GenericCallback.
        /// </summary>
        protected virtual void OnGenericCallbackReceive(List<object> Args)
        {
        }

        public string Name { get { return _componentWebObject.Name; } }

        public IPanel Panel
        {
            get
            {
                return Parent;
            }
        }

        public bool IsPrivate { get; internal set; }

        public ComponentWebObject ComponentWebObject
        {
            get
            {
                return _componentWebObject;
            }
        }

        public virtual void Initialize()
        {
            if (!string.IsNullOrEmpty(_jsFilename) && !string.IsNullOrEmpty(_htmlFilename) && !string.IsNullOrEmpty(_cssFilename))
            {
                _container.RegisterTemplate(_htmlDirectory, _componentType, _jsFilename, _htmlFilename, _cssFilename);
            }
        }

        /// <summary>
        /// PopulateObject overwrites only the members present in the JSON on the existing _data, so
        /// callbacks wired in the constructor survive unless the JSON names them.
        /// </summary>
        public virtual void InitDataFromJson(string jsonData)
        {
            JsonConvert.PopulateObject(jsonData, _data);
        }

        /// <summary>
        /// Drops the root element by copying its inner XML into a fragment before converting it to
        /// JSON. For example, &lt;templateform&gt;&lt;Text&gt;Hi&lt;/Text&gt;&lt;/templateform&gt;
        /// becomes {"Text":"Hi"}.
        /// </summary>
        public virtual void InitDataFromXml(string xml)
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            var fragment = doc.CreateDocumentFragment();
            // remove templateform root
            fragment.InnerXml = doc.DocumentElement.InnerXml; // templateform root is the document element, an xmldeclaration node may come before it
            string jsonText = JsonConvert.SerializeXmlNode(fragment);
            InitDataFromJson(jsonText);
        }



        /// <summary>
        /// While ignoring, Refresh returns before recording NeedRefresh, so changes made in that
        /// period are not replayed by AllowRefresh.
        /// </summary>
        public virtual void SetIgnoreRefresh(bool ignore)
        {
            _ignoreRefresh = ignore;
        }
        /// <summary>
        /// Set by Refresh while the lock is held; AllowRefresh reads it to perform the deferred
        /// full refresh.
        /// </summary>
        protected bool NeedRefresh { get; private set; }

        internal bool IsRefreshLock
        {
            get
            {
                return _refreshLockCount > 0;
            }
        }

        protected int RefresLockCount { get { return _refreshLockCount; } }

        /// <summary>
        /// Nesting depth of SuspendRefresh calls; any value above zero holds back sends.
        /// </summary>
        private int _refreshLockCount = 0;
        private bool _needBaseRefresh = false;
        private bool _ignoreRefresh = false;

        /// <summary>
        /// Only the call that brings the count to zero flushes; for example, two suspends give 2,
        /// the first AllowRefresh gives 1 and returns, and the second gives 0 and flushes.
        /// needToCallRefresh is captured before Refresh clears NeedRefresh. A pending full refresh
        /// already includes the base refresh. If the component is being fully sent, queued messages
        /// marked IgnoreIfRefresh are dropped; all other queued messages are sent in order.
        /// </summary>
        public virtual void AllowRefresh()
        {
            _refreshLockCount--;
            if (_refreshLockCount < 0)
            {
                throw new Exception("Too much call to AllowRefresh");
            }
            if (IsRefreshLock)
            {
                return;
            }
            bool needToCallRefresh = NeedRefresh;
            if (NeedRefresh)
            {
                Refresh();
            }
            else if (_needBaseRefresh)
            {
                RefreshBaseComponent();
            }
            bool needSend = needToCallRefresh || this.ComponentWillBeSend();
            while (_waitingMessages.Any())
            {
                SendMessageWebObject message = _waitingMessages.Dequeue();
                if (!needSend || !message.IgnoreIfRefresh)
                {
                    SendMessage(message);
                }
            }
        }

        /// <summary>
        /// Each call must be balanced by one AllowRefresh; an extra AllowRefresh makes the count
        /// negative and throws.
        /// </summary>
        public virtual void SuspendRefresh()
        {
            _refreshLockCount++;
        }


        /// <summary>
        /// Returns quietly if called before the constructor has created the service. While locked
        /// it only records that a base refresh is pending. The Model is swapped for _emptyDWO so
        /// the layout travels without the data, then restored so later full sends such as Lock and
        /// Ping carry _data again.
        /// </summary>
        public virtual void RefreshBaseComponent()
        {
            if (_updateBaseComponentService == null)
            {
                return;
            }
            if (IsRefreshLock)
            {
                _needBaseRefresh = true;
                return;
            }
            _needBaseRefresh = false;
            this._componentWebObject.Model = _emptyDWO;
            _updateBaseComponentService.SendMessage(_componentWebObject);
            this._componentWebObject.Model = _data;
        }

        /// <summary>
        /// Base components report that they do not send their children, so a child of a plain
        /// component must refresh itself.
        /// </summary>
        public virtual bool WillSendChildren()
        {
            return false;
        }

        /// <summary>
        /// A component with no RealParent counts as sent unless it is the container's current
        /// panel. Otherwise the answer depends on whether its RealParent sends its children.
        /// </summary>
        public bool ComponentWillBeSend()
        {
            if (RealParent == null)
            {
                // if it is a panel and is current panel, it will be send
                return Container.CurrentPanel != this; // if it is current panel, refresh is not send ( false), if it is set panel, needtorefresh is true
            }
            return RealParent.WillSendChildren();
        }

        /// <summary>
        /// True exactly when no parent or panel send will carry this component, meaning Refresh
        /// must send it itself.
        /// </summary>
        public bool NeedToCallRefreshToBeRefresh()
        {
            // if the component will not be send, we needToRefresh, else we will be refresh because of the parent
            // if real parent is null, we have to check if it's a panel who have been send previously
            return !ComponentWillBeSend();
        }

        /// <summary>
        /// Order of checks: ignored components and those carried by a parent return first. A locked
        /// component only marks NeedRefresh. Otherwise it clears the flag, sends the base layout,
        /// sends a "Refresh" message with _data (sent immediately because the lock is not held),
        /// and then calls OnAfterRefresh.
        /// </summary>
        public virtual void Refresh()
        {
            if (_ignoreRefresh || !NeedToCallRefreshToBeRefresh())
            {
                return;
            }
            if (IsRefreshLock)
            {
                NeedRefresh = true;
                return;
            }
            NeedRefresh = false;
            RefreshBaseComponent();
            SendMessage("Refresh", _data, true);
            OnAfterRefresh();
        }

        public virtual void OnAfterRefresh()
        {
        }

        /// <summary>
        /// Sends straight to the data channel, bypassing the refresh lock; AllowRefresh uses it to
        /// drain the queue.
        /// </summary>
        private void SendMessage(SendMessageWebObject message)
        {
            _updateDataService.SendMessage(message);
        }

        /// <summary>
        /// Messages created while refreshes are suspended are queued. ignoreIfRefresh defaults to
        /// true, so by default a queued message is dropped when AllowRefresh ends with a full send.
        /// </summary>
        protected void SendMessage(string name, object data = null, bool ignoreIfRefresh = true)
        {
            SendMessageWebObject message = new SendMessageWebObject()
            {
                Name = name,
                Data = data,
                IgnoreIfRefresh = ignoreIfRefresh
            };
            if (IsRefreshLock)
            {
                _waitingMessages.Enqueue(message);
            }
            else
            {
                SendMessage(message);
            }
        }

        /// <summary>
        /// Sends only if visibility changes. With bubbleCall the parent gets ChildNeedToShow, which
        /// shows hidden ancestors up the chain. ShowGroup passes false to avoid that.
        /// </summary>
        public virtual void Show(bool bubbleCall = true)
        {
            if (!this._componentWebObject.Visible)
            {
                _componentWebObject.Visible = true;
                RefreshBaseComponent();
            }
            if (Parent != null && bubbleCall)
            {
                Parent.ChildNeedToShow(this);
            }
        }

        public bool HideParentWhenHidden { get; set; }

        /// <summary>
        /// A parent is hidden along with this component only when HideParentWhenHidden is set;
        /// otherwise hiding stays local.
        /// </summary>
        public virtual void Hide()
        {
            if (this._componentWebObject.Visible)
            {
                _componentWebObject.Visible = false;
                RefreshBaseComponent();
            }
            if (Parent != null && HideParentWhenHidden)
            {
                Parent.ChildNeedToHide(this);
            }
        }

        /// <summary>
        /// Unlike Show and Hide, the setter refreshes even when the value is unchanged and does not
        /// notify the parent.
        /// </summary>
        public virtual bool IsVisible
        {
            get
            {
                return _componentWebObject.Visible;
            }

            set
            {
                _componentWebObject.Visible = value;
                RefreshBaseComponent();
            }
        }

        public virtual DataWebObject GetData()
        {
            return _data;
        }

        /// <summary>
        /// Performs a direct cast, so requesting a type that _data is not throws
        /// InvalidCastException.
        /// </summary>
        public T GetData<T>() where T : DataWebObject
        {
            return (T)_data;
        }

        public IContainer Container
        {
            get
            {
                return _container;
            }
        }


        /// <summary>
        /// Polls every 100 ms with no timeout until OnLockStateChange reports false, blocking the
        /// calling thread.
        /// </summary>
        protected void WaitForUnlock()
        {
            while (IsLock)
            {
                Thread.Sleep(100);
            }
        }

        public void WaitForReady()
        {
            while (!IsReady)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Waits until the page is unlocked and ready, then runs action, Refresh and cleanUp in
        /// that order. The flag set by action reaches the page only through that Refresh, which
        /// must send immediately. It then blocks until at least one callback has been seen, no
        /// callback is executing, and a ping round trip has passed with the count still zero. If
        /// the panel was hidden meanwhile, it also waits for the new current panel to become ready.
        /// </summary>
        protected void TriggerAction(TriggerableAction action, TriggerableAction cleanUp = null)
        {
            Log.WriteMessage(this.Name + " : Start w8 1st unlock...", LogMessageVisibility.Debug);
            WaitForUnlock();
            Log.WriteMessage(this.Name + " : w8 ready...", LogMessageVisibility.Debug);
            WaitForReady();
            Log.WriteMessage(this.Name + " : action Refresh and cleanup", LogMessageVisibility.Debug);
            _panelGotHide = false;
            // Created before the action runs; the loop below waits until its NoCallbackCalled
            // becomes false, and the object is disposed at the end.
            var callbackCalled = new CallbackCalledInfo();
            action();
            Refresh();
            if (cleanUp != null)
            {
                cleanUp();
            }
            Log.WriteMessage(this.Name + " : wait at least one message treated", LogMessageVisibility.Debug);
            // A message can arrive during the ping, so the execution count is checked again after
            // Ping returns before the loop exits.
            while (callbackCalled.NoCallbackCalled)
            {
                Thread.Sleep(100);
            }
            Log.WriteMessage(this.Name + " : wait all message treated", LogMessageVisibility.Debug);
            while (true)
            {
                // be sure all message are received
                if (CallbackWebObject.CallbackInExecutionCount == 0)
                {
                    Log.WriteMessage(this.Name + " : ping...", LogMessageVisibility.Debug);
                    float ping = this.Ping();
                    Log.WriteMessage("ping : " + ping + " ms", LogMessageVisibility.Debug);
                    if (CallbackWebObject.CallbackInExecutionCount == 0) // in case of message come in ping
                    {
                        break;
                    }
                }
                Thread.Sleep(100);
            }
            // if the current panel is hidden, the action is certainly applyed in the panel
            // we have to wait for it
            if (_panelGotHide)
            {
                Log.WriteMessage(this.Name + " : panel change w8 ready ...", LogMessageVisibility.Debug);
                PanelComponentRenderer panel = _container.CurrentPanel as PanelComponentRenderer;
                panel.WaitForReady();
            }
            Log.WriteMessage(this.Name + " : done", LogMessageVisibility.Debug);
            callbackCalled.Dispose();
        }
        protected delegate void TriggerableAction();

        /// <summary>
        /// Records page-triggered actions only while the container's UIRecorder is recording. The
        /// first argument is the action name and an optional second JArray supplies its arguments.
        /// Parents are pushed from nearest to outermost, so enumerating the Stack lists them root
        /// first; for example, Inner in Outer in Root yields Root, Outer, Inner.
        /// </summary>
        protected virtual void OnTriggerActionCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            UIRecorder recorder = ((UIRenderer)_container.Renderer).UIRecorder;
            if (!recorder.IsRecording)
            {
                return;
            }
            string action = (string)e.WebObject.Args[0];
            object[] args = null;
            if (e.WebObject.Args.Count > 1)
            {
                JArray jarray = (JArray)e.WebObject.Args[1];
                if (jarray != null)
                {
                    args = jarray.ToObject<object[]>();
                }
            }
            var panelTree = new Stack<string>();
            PanelComponentRenderer p = Parent;
            while (p != null)
            {
                panelTree.Push(p.Name);
                p = p.Parent;
            }
            // UIContainer is caller sender
            recorder.AddEntry(_container.Name, panelTree, _componentWebObject.Name, action, args);
        }

        public Component DataModel { get; set; }

        /// <summary>
        /// Sets DoLock for one send and then clears it so later sends do not repeat the lock. This
        /// send ignores the refresh lock and carries the full Model.
        /// </summary>
        public void Lock(string key)
        {
            _componentWebObject.DoLock = key;
            _updateBaseComponentService.SendMessage(_componentWebObject);
            _componentWebObject.DoLock = "";
        }
        /// <summary>
        /// Same one-shot pattern as Lock, using the DoUnlock field.
        /// </summary>
        public void Unlock(string key)
        {
            _componentWebObject.DoUnlock = key;
            _updateBaseComponentService.SendMessage(_componentWebObject);
            _componentWebObject.DoUnlock = "";
        }

        /// <summary>
        /// Sends a one-shot Pinged flag, then polls every 100 ms. It returns the elapsed
        /// milliseconds in steps of 100 (300 if the reply is seen on the third check), or -1 once
        /// 10000 ms pass without a reply. A panel hide ends the wait early and returns the elapsed
        /// time rather than -1.
        /// </summary>
        private float Ping(float timeout = 10000)
        {
            this._pingGetBack = false;
            this._componentWebObject.Pinged = true;
            _updateBaseComponentService.SendMessage(_componentWebObject);
            this._componentWebObject.Pinged = false;
            float elapsed = 0;
            while (!_pingGetBack && elapsed < timeout && !_panelGotHide)
            {
                Thread.Sleep(100);
                elapsed += 100;
            }
            if (!_pingGetBack && timeout <= elapsed)
            {
                return -1;
            }
            return elapsed;
        }

        /*********************WPFCOMPATIBILITY ************************/

        private bool _panelGotHide = false;

        /// <summary>
        /// Set by OnPrepareHide and cleared at the start of TriggerAction, which then waits for the
        /// new current panel.
        /// </summary>
        public event EventHandler PrepareShow;

        public event EventHandler PrepareHide;

        public virtual void OnPrepareShow()
        {
            if (PrepareShow != null)
            {
                PrepareShow(this, null);
            }
        }

        /// <summary>
        /// Clears IsLock and IsReady so that WaitForUnlock and WaitForReady depend on fresh page
        /// reports, and flags the hide for TriggerAction and Ping.
        /// </summary>
        public virtual void OnPrepareHide()
        {
            if (PrepareHide != null)
            {
                PrepareHide(this, null);
            }
            this.IsLock = false;
            this.IsReady = false;
            _panelGotHide = true;
        }

        public object Tag
        {
            get;
            set;
        }
        /// <summary>
        /// Shows this parent with bubbling on, so a chain of hidden ancestors is revealed level by
        /// level; for example, child.Show reaches Parent.Show, which reaches the grandparent's
        /// ChildNeedToShow.
        /// </summary>
        protected virtual void ChildNeedToShow(ComponentRenderer child)
        {
            if (!this._componentWebObject.Visible)
            {
                Show();
            }
        }
        /// <summary>
        /// Hides this parent; the hide continues upward only if this parent also has
        /// HideParentWhenHidden set.
        /// </summary>
        protected virtual void ChildNeedToHide(ComponentRenderer child)
        {
            if (this._componentWebObject.Visible)
            {
                Hide();
            }
        }


        /// <summary>
        /// One-shot flag like Lock: set for a single base send and then cleared.
        /// </summary>
        public void SetUnready()
        {
            _componentWebObject.SetUnready = true;
            _updateBaseComponentService.SendMessage(_componentWebObject);
            _componentWebObject.SetUnready = false;
        }

        public event EventHandler<SortChangeEventArgs> SortableUpdated;

        /// <summary>
        /// Expects two JArrays of ints, origin positions and target positions. The event arguments
        /// are built even when nobody is subscribed.
        /// </summary>
        private void SortUpdateOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            var origins = (JArray)e.WebObject.Args[0];
            var target = (JArray)e.WebObject.Args[1];
            var args = new SortChangeEventArgs(origins.ToObject<IEnumerable<int>>(), target.ToObject<IEnumerable<int>>());
            if (SortableUpdated != null)
            {
                SortableUpdated(this, args);
            }
        }

        public event EventHandler<SortStartEventArgs> SortableStarted;

        private void SortStartOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            var elements = (JArray)e.WebObject.Args[0];
            var args = new SortStartEventArgs(elements.ToObject<IEnumerable<int>>());
            if (SortableStarted != null)
            {
                SortableStarted(this, args);
            }
        }

        public event EventHandler<SortReceiveEventArgs> SortableReceived;

        private void SortReceiveOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            var elements = (JArray)e.WebObject.Args[0];
            var origins = (JArray)e.WebObject.Args[1];

            var args = new SortReceiveEventArgs(elements.ToObject<IEnumerable<int>>(), origins.ToObject<IEnumerable<int>>());
            if (SortableReceived != null)
            {
                SortableReceived(this, args);
            }
        }


        /// <summary>
        /// A null itemsElement defaults to the "&gt; *" selector; Refresh then pushes the new sort
        /// settings.
        /// </summary>
        public void SetIsSortable(bool sortable, string itemsElement = null, string connectWith = null, bool sortableClone = false)
        {
            _data.SortInfo.Sortable = sortable;
            _data.SortInfo.SortableItem = itemsElement == null ? "> *" : itemsElement;
            _data.SortInfo.SortableConnectedWith = connectWith;
            _data.SortInfo.SortableClone = sortableClone;
            Refresh();
        }

        /// <summary>
        /// Keeps ClassNames and RemovedClassNames disjoint. Adding removes the name from the
        /// removed list; removing moves it the other way. Example: Add "x", Remove "x", then Add
        /// "x" leaves "x" in ClassNames only.
        /// </summary>
        public void AddClassName(string className)
        {
            if (!_componentWebObject.ClassNames.All((string c) => { return c != className; }))
            {
                return;
            }
            _componentWebObject.ClassNames.Add(className);
            if (_componentWebObject.RemovedClassNames.Contains(className))
            {
                _componentWebObject.RemovedClassNames.Remove(className);
            }
            RefreshBaseComponent();
        }
        /// <summary>
        /// Returns early only if the name is already in the removed list; otherwise it records the
        /// removal, even for a name that was never added.
        /// </summary>
        public void RemoveClassName(string className)
        {
            if (_componentWebObject.RemovedClassNames.Contains(className))
            {
                return;
            }
            _componentWebObject.RemovedClassNames.Add(className);
            if (_componentWebObject.ClassNames.Contains(className))
            {
                _componentWebObject.ClassNames.Remove(className);
            }
            RefreshBaseComponent();
        }
        public bool HasClassName(string className)
        {
            return _componentWebObject.ClassNames.Any((string c) => { return c == className; });
        }

        /// <summary>
        /// Clears the drag, drop, sort and prepare events. Clicked, RightClicked and
        /// TreeNodeDropped keep their handlers.
        /// </summary>
        public virtual void ResetCallbacks()
        {
            DragStart = null;
            DragStop = null;
            Dropped = null;
            PrepareHide = null;
            PrepareShow = null;
            SortableReceived = null;
            SortableUpdated = null;
            SortableStarted = null;
        }

        /// <summary>
        /// Duplicates are allowed; ShowGroup and HideGroup only test membership.
        /// </summary>
        public void AddGroupName(string groupName)
        {
            _groupNames.Add(groupName);
        }

        /// <summary>
        /// Calls Show(false), so a group show does not force hidden parents to appear.
        /// </summary>
        public virtual void ShowGroup(string groupName)
        {
            if (_groupNames.Contains(groupName))
            {
                Show(false);
            }
        }

        public virtual void HideGroup(string groupName)
        {
            if (_groupNames.Contains(groupName))
            {
                Hide();
            }
        }

        /// <summary>
        /// Sets TriggerAllClick only for the Refresh inside TriggerAction and clears it afterwards,
        /// then waits for the page to finish handling the click.
        /// </summary>
        public void TriggerAllClick()
        {
            TriggerAction(
                () =>
                {
                    this._componentWebObject.TriggerAllClick = true;
                },
                () =>
                {
                    this._componentWebObject.TriggerAllClick = false;
                }
            );
        }

        public void TriggerRightClick()
        {
            TriggerAction(
                () =>
                {
                    this._componentWebObject.TriggerRightClick = true;
                },
                () =>
                {
                    this._componentWebObject.TriggerRightClick = false;
                }
            );
        }

        /// <summary>
        /// Returns null for any direction other than the four handled.
        /// </summary>
        public string GetAttachmentProp(AttachmentDirection dir)
        {
            if (dir == AttachmentDirection.Left)
            {
                return this.LeftAttachment;
            }
            if (dir == AttachmentDirection.Right)
            {
                return this.RightAttachment;
            }
            if (dir == AttachmentDirection.Top)
            {
                return this.TopAttachment;
            }
            if (dir == AttachmentDirection.Bottom)
            {
                return this.BottomAttachment;
            }
            return null;
        }

        /// <summary>
        /// Updates only the mirrored attachment; nothing is sent until the next refresh.
        /// </summary>
        public void SetAttachmentProp(AttachmentDirection dir, string value)
        {
            if (dir == AttachmentDirection.Left)
            {
                this.LeftAttachment = value;
            }
            if (dir == AttachmentDirection.Right)
            {
                this.RightAttachment = value;
            }
            if (dir == AttachmentDirection.Top)
            {
                this.TopAttachment = value;
            }
            if (dir == AttachmentDirection.Bottom)
            {
                this.BottomAttachment = value;
            }
        }

        /// <summary>
        /// Attachments refer to other components by Name; a null component throws
        /// NullReferenceException.
        /// </summary>
        public void SetAttachmentProp(AttachmentDirection dir, ComponentRenderer component)
        {
            SetAttachmentProp(dir, component.Name);
        }

        public void SetLeftAttachment(ComponentRenderer component)
        {
            SetAttachmentProp(AttachmentDirection.Left, component);
        }
        public void SetRightAttachment(ComponentRenderer component)
        {
            SetAttachmentProp(AttachmentDirection.Right, component);
        }
        public void SetTopAttachment(ComponentRenderer component)
        {
            SetAttachmentProp(AttachmentDirection.Top, component);
        }
        public void SetBottomAttachment(ComponentRenderer component)
        {
            SetAttachmentProp(AttachmentDirection.Bottom, component);
        }



        /// <summary>
        /// Integer sizes are stored in the float Width and Height properties; like the other layout
        /// setters, nothing is sent until a refresh.
        /// </summary>
        public void SetDims(ComponentLengthType widthType, int widthValue, ComponentLengthType heightType, int heightValue)
        {
            this.WidthType = widthType;
            this.Width = widthValue;
            this.HeightType = heightType;
            this.Height = heightValue;
        }

        /// <summary>
        /// Sets all four offsets without refreshing.
        /// </summary>
        public void SetOffsets(int left, int top, int right, int bottom)
        {
            this.LeftOffset = left;
            this.TopOffset = top;
            this.RightOffset = right;
            this.BottomOffset = bottom;
        }
    }
}
#pragma warning restore 1591
