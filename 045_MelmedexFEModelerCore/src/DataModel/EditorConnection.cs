/*
 * Wraps one running editor process, reached through an IFEModelerHelper proxy and an
 * IServerToClientConnection, as a data object that is not persisted. Initialize must run first to
 * set the helper, model hash and connection and to hook the process-exit and disconnect
 * notifications. The status properties check the initialized flag before touching either.
 * CallEditorMember calls helper members by name through reflection and turns editor failures into
 * user-facing errors built from the helper's messages. Teardown happens in CloseEditor,
 * KillEditor, ProcessExited and EditorDisconnecting; m_Lock guards the connection and flag, and
 * OnDisconnectingEditorConnection is raised outside that lock.
 */
#region Using Directives
using System;
using System.Collections.Generic;

using Melviren.IPC.Remoting.Server;
using Melviren.IPC.Remoting.Common;

using Melmedex.Core;
using Melmedex.Core.Commands;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melviren.FEModeler.RemoteItf;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Persistence;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Locale;
#endregion

namespace Melmedex.FEModeler.Core.DataModel
{
    [DataEntity("FEMEditorConnection", Usage = SpecUsage.Internal, Exposure = ExposureLevel.Private, IsPersistent = false)]
    public class EditorConnection : DataObject, IFEMDataObject
    {
        private IFEModelerHelper m_Helper;
        private IServerToClientConnection m_Connection;
        private Melmedex.FEModeler.Core.Commands.FEModelerEventHandler m_EventHandler;
        private bool m_bInitialized;
        /// <summary>
        /// Empty until Initialize or the ModelHash setter gives it a value; StartProcessEvents
        /// refuses to run while it is empty.
        /// </summary>
        private string m_ModelHash;
        /// <summary>
        /// Guards m_Connection and m_bInitialized, which the exit and disconnect handlers clear
        /// together inside this lock.
        /// </summary>
        private object m_Lock = new object();
        public EditorConnection(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
            m_bInitialized = false;
            m_ModelHash = string.Empty;
            m_Helper = null;
            m_Connection = null;
            m_EventHandler = null;
        }

        #region Delegates
        public delegate void AnonymousMethod();
        public delegate ReturnType AnonymousMethod<ReturnType>();
        #endregion
        

        #region Events
        /// <summary>
        /// ProcessExited and the typed EditorDisconnecting handler raise this after their teardown,
        /// and the other EditorDisconnecting overload forwards it.
        /// </summary>
        public event EventHandler OnDisconnectingEditorConnection;
        #endregion

        #region DataProperties
        [Spec]
        public string ModelHash
        {
            get { return m_ModelHash; }
            set { m_ModelHash = value; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The &amp;&amp; short-circuits, so an uninitialized object answers false without touching
        /// m_Helper.
        /// </summary>
        public bool IsBusy
        {
            get { return m_bInitialized && m_Helper.IsBusy; }
        }
        public bool IsInitialized
        {
            get { return m_bInitialized; }
        }
        public bool IsReadOnlyMode
        {
            get { return m_bInitialized && m_Helper.IsReadOnlyMode; }
        }
        public bool IsRunning
        {
            // Read under m_Lock because the exit and disconnect handlers set m_Connection to null
            // and clear the flag inside the same lock.
            get { lock (m_Lock) { return m_bInitialized && m_Connection.IsClientRunningAndConnected(); } }
        }
        public bool IsValid
        {
            get { lock (m_Lock) { return m_bInitialized && !m_Connection.ClientProcess.HasExited; } }
        }
        #endregion

        #region API Methods
        /// <summary>
        /// Each shorter overload fills in defaults (no parameters, a generic error text, no failure
        /// callback) and ends at the five-argument form.
        /// </summary>
        public ReturnType CallEditorMember<ReturnType>(string memberName)
        {
            return CallEditorMember<ReturnType>(memberName, (object[])null);
        }
        public ReturnType CallEditorMember<ReturnType>(string memberName, object[] parameters)
        {
            return CallEditorMember<ReturnType>(memberName, parameters, Message.Format("An error occurred during the operation."));
        }
        public ReturnType CallEditorMember<ReturnType>(string memberName, string errorMessageToDisplay)
        {
            return CallEditorMember<ReturnType>(memberName, null, errorMessageToDisplay);
        }
        public ReturnType CallEditorMember<ReturnType>(string memberName, object[] parameters, string errorMessageToDisplay)
        {
            return CallEditorMember<ReturnType>(memberName, parameters, errorMessageToDisplay, null);
        }
        /// <summary>
        /// The helper member's result is cast to ReturnType. Bad arguments and unknown member names
        /// become InvalidOperationException. Any other failure goes to TreatException, which ends
        /// in a throw, and that includes exceptions thrown inside the editor call, which reflection
        /// wraps in TargetInvocationException.
        /// </summary>
        public ReturnType CallEditorMember<ReturnType>(string memberName, object[] parameters, string errorMessageToDisplay, MethodToExecuteAfterFailureDelegate methodToExecuteAfterFailure)
        {
            try
            {
                return (ReturnType)InvokeHelperMember(memberName, parameters);
            }
            catch (ArgumentException e)
            {
                throw new InvalidOperationException(Message.Format("An error occurred with the arguments while trying to invoke a member."), e);
            }
            catch (MemberNotFoundException e)
            {
                throw new InvalidOperationException(Message.Format("We couldn't find the member to invoke."), e);
            }
            catch (Exception)
            {
                TreatException(errorMessageToDisplay, methodToExecuteAfterFailure);
                return default(ReturnType);
            }
        }
        public void CallEditorMember(string memberName)
        {
            CallEditorMember(memberName, (object[])null);
        }
        public void CallEditorMember(string memberName, object[] parameters)
        {
            CallEditorMember(memberName, parameters, Message.Format("An error occurred during the operation."), null);
        }
        public void CallEditorMember(string memberName, string errorMessageToDisplay)
        {
            CallEditorMember(memberName, null, errorMessageToDisplay, null);
        }
        public void CallEditorMember(string memberName, object[] parameters, string errorMessageToDisplay)
        {
            CallEditorMember(memberName, parameters, errorMessageToDisplay, null);
        }
        /// <summary>
        /// Same error mapping as the generic form; the helper member's return value is discarded.
        /// </summary>
        public void CallEditorMember(string memberName, object[] parameters, string errorMessageToDisplay, MethodToExecuteAfterFailureDelegate methodToExecuteAfterFailure)
        {

            try
            {
                InvokeHelperMember(memberName, parameters);
            }
            catch (ArgumentException e)
            {
                throw new InvalidOperationException(Message.Format("An error occurred with the arguments while trying to invoke a member."), e);
            }
            catch (MemberNotFoundException e)
            {
                throw new InvalidOperationException(Message.Format("We couldn't find the member to invoke."), e);
            }
            catch (Exception)
            {
                TreatException(errorMessageToDisplay, methodToExecuteAfterFailure);
            }
        }

        #region Event Management 
        /// <summary>
        /// The event is looked up by name on the IFEModelerHelper interface and the handler is
        /// attached to m_Helper, so Initialize must have set the helper. An unknown name throws
        /// MemberNotFoundException.
        /// </summary>
        public void ConnectEvent(string eventName, Delegate eventhandler)
        {
            Type helper = typeof(IFEModelerHelper);

            System.Reflection.EventInfo eventInfo = helper.GetEvent(eventName);
            if (eventInfo == null)
            {
                throw new MemberNotFoundException(helper, eventName);
            }
            eventInfo.AddEventHandler(m_Helper, eventhandler);
        }
        public void DisconnectEvent(string eventName, Delegate eventhandler)
        {
            Type helper = typeof(IFEModelerHelper);

            System.Reflection.EventInfo eventInfo = helper.GetEvent(eventName);
            if (eventInfo == null)
            {
                throw new MemberNotFoundException(helper, eventName);
            }
            eventInfo.RemoveEventHandler(m_Helper, eventhandler);
        }
        #endregion
        #endregion

        #region Public implementation of IEditorConnection
        /// <summary>
        /// this method initializes the model manager after it has been created.
        /// </summary>
        public void Initialize(string modelHash, IFEModelerHelper femHelper, IServerToClientConnection wbConnection)
        {
            // This can run again on an already initialized object. The previous connection is
            // unhooked and disposed before the new one is stored and hooked, so its exit and
            // disconnect callbacks no longer reach this object.
            m_bInitialized = true;
            m_ModelHash = modelHash;
            m_Helper = femHelper;
            // Remove the reference informations on the agbClient
            if (m_Connection != null)
            {
                m_Connection.ClientProcess.Exited -= ProcessExited;
                m_Connection.OnDisconnectingConnection -= EditorDisconnecting;
                m_Connection.Dispose();
            }
            m_Connection = wbConnection;
            m_Connection.ClientProcess.Exited += ProcessExited;
            m_Connection.OnDisconnectingConnection += EditorDisconnecting;
        }


        /// <summary>
        /// With save true the event handler only detaches its events ahead of saving and stays set;
        /// with false it is disposed. Exit is sent only while the client is running. The
        /// connection, if one is still set, is disposed either way.
        /// </summary>
        public void CloseEditor(bool save)
        {
            DisconnectFEModelerEvents(save);
            if (IsRunning)
            {
                CallEditorMember("Exit", new object[] { save }, Message.Format("An error occurred while closing the FE Modeler Editor"));
            }
            // Only the read is locked: the dispose raises the disconnect event, whose handlers
            // must run outside m_Lock.
            IServerToClientConnection connection;
            lock (m_Lock)
            {
                connection = m_Connection;
            }
            if (connection != null)
            {
                connection.Dispose();
            }
        }

        /// <summary>
        /// Unlike CloseEditor, this sends no Exit call. A running client is closed and disconnected
        /// with a 20 second timeout, then the connection is closed and disposed. A connection whose
        /// client is no longer running is left to the exit and disconnect handlers.
        /// </summary>
        public void KillEditor()
        {
            DisconnectFEModelerEvents(false);
            IServerToClientConnection connection;
            lock (m_Lock)
            {
                // IsRunning takes m_Lock again; Monitor locks are reentrant on the same thread, so
                // this does not block.
                connection = IsRunning ? m_Connection : null;
            }
            if (connection != null)
            {
                connection.CloseClientAndDisconnect(new TimeSpan(0, 0, 20));
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// Needs a connection, a helper and a non-empty model hash, which Initialize supplies; the
        /// new event handler receives this object.
        /// </summary>
        public void StartProcessEvents()
        {
            if (m_Connection == null || m_Helper == null || m_ModelHash == string.Empty)
            {
                throw new InvalidOperationException("Impossible to start processing the FEModeler events since the EditorConnection object is badly initialized");
            }
            m_EventHandler = new Melmedex.FEModeler.Core.Commands.FEModelerEventHandler(this);
        }

        public List<Melviren.FEModeler.RemoteItf.FEModelerMessage> TakeOutAllMessages()
        {
            return m_Helper.GetAllMessages();
        }
        public List<Melviren.FEModeler.RemoteItf.FEModelerMessage> TakeOutMessages(Melviren.FEModeler.RemoteItf.MessageType type)
        {
            return m_Helper.GetMessages(type);
        }

        /// <summary>
        /// Builds a new list with each message passed through the FEModelerMessage constructor, so
        /// TreatException works on its own copies.
        /// </summary>
        private List<Melviren.FEModeler.RemoteItf.FEModelerMessage> CloneMessages(List<Melviren.FEModeler.RemoteItf.FEModelerMessage> messages)
        {
            List<Melviren.FEModeler.RemoteItf.FEModelerMessage> clonedMessages = new List<Melviren.FEModeler.RemoteItf.FEModelerMessage>();
            foreach (Melviren.FEModeler.RemoteItf.FEModelerMessage message in messages)
                clonedMessages.Add(new Melviren.FEModeler.RemoteItf.FEModelerMessage(message));
            return clonedMessages;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Before a save the handler only detaches its events and stays set; otherwise it is
        /// disposed and cleared, so a later call does nothing.
        /// </summary>
        private void DisconnectFEModelerEvents(bool willSaveBeforeQuiting)
        {
            if (m_EventHandler != null)
            {
                if (willSaveBeforeQuiting)
                {
                    m_EventHandler.DisconnectEventsBeforeSaving();
                }
                else
                {
                    m_EventHandler.Dispose();
                    m_EventHandler = null;
                }
            }
        }
        /// <summary>
        /// Returns at once when teardown has already happened, so a notification after
        /// ProcessExited or an earlier disconnect is ignored. Under the lock it unhooks the exit
        /// handler, disposes the connection and clears the flag. The event handler disposal and the
        /// event run after the lock is released.
        /// </summary>
        private void EditorDisconnecting(IServerToClientConnection sender, DisconnectingEventArgs args)
        {
            lock (m_Lock)
            {
                if (!m_bInitialized)
                    return;

                m_Connection.ClientProcess.Exited -= ProcessExited;
                m_Connection.Dispose();
                m_Connection = null;
                m_bInitialized = false;
            }
            DisconnectFEModelerEvents(false);
            if (OnDisconnectingEditorConnection != null)
            {
                OnDisconnectingEditorConnection(this, args);
            }
        }
        /// <summary>
        /// Only forwards the notification with this object as sender; it does no teardown.
        /// </summary>
        private void EditorDisconnecting(object sender, EventArgs args)
        {
            if (OnDisconnectingEditorConnection != null)
            {
                OnDisconnectingEditorConnection(this, args);
            }
        }
        /// <summary>
        /// Looks up an IFEModelerHelper method whose parameter types fit the runtime types of the
        /// arguments, e.g. Exit with { true } searches for Exit(bool). Without a match it falls
        /// back to a property of that name. No argument reads it, one argument writes it and
        /// returns null, and more throws ArgumentException. If there is neither a method nor a
        /// property, it throws MemberNotFoundException.
        /// </summary>
        private object InvokeHelperMember(string memberName, object[] parameters)
        {
            Type helper = typeof(IFEModelerHelper);
            Type[] paramsTypes = null;
            if (parameters == null)
            {
                paramsTypes = new Type[0];
            }
            else
            {
                paramsTypes = new Type[parameters.Length];
                int i = 0;
                foreach (object obj in parameters)
                {
                    // Every element must be non-null, since its runtime type selects the overload.
                    paramsTypes[i++] = obj.GetType();
                }
            }

            System.Reflection.MethodInfo method = helper.GetMethod(memberName, paramsTypes);
            if (method != null)
            {
                return method.Invoke(m_Helper, parameters);
            }
            else
            {
                System.Reflection.PropertyInfo property = helper.GetProperty(memberName);
                if (property != null)
                {
                    if (parameters == null || parameters.Length == 0)
                    {
                        return property.GetValue(m_Helper, null);
                    }
                    else if (parameters.Length == 1)
                    {
                        property.SetValue(m_Helper, parameters[0], null);
                        return null;
                    }
                    throw new ArgumentException(Message.Format("We shouldn't get more than one parameter for a 'Set' on the {0} property of m_Helper.",memberName));
                }
                throw new MemberNotFoundException(helper, memberName);
            }
        }
        /// <summary>
        /// Copies the helper's messages first, then runs the optional callback, publishing its
        /// failure rather than rethrowing so the original error is still reported. Every path ends
        /// in a throw. No messages gives InvalidOperationException. One message gives
        /// AddinUserException with the display text and that message. Several messages are
        /// published to the message view by type before a general AddinUserException. An unknown
        /// message type throws a plain Exception partway through publishing.
        /// </summary>
        private void TreatException(string messageToDisplay, MethodToExecuteAfterFailureDelegate methodToExecuteAfterFailure)
        {
            List<Melviren.FEModeler.RemoteItf.FEModelerMessage> clonedMessages = CloneMessages(m_Helper.GetAllMessages());

            // Before treating th failure, we will execute the other method if necessary.
            if (methodToExecuteAfterFailure != null)
            {
                try
                {
                    methodToExecuteAfterFailure();
                }
                catch (Exception e)
                {
                    ErrorHelper.PublishErrorMessage(Message.Format("An error occurred during the execution of the method to execute after a command failure: {0}.", e.Message));
                }
            }

            if (clonedMessages.Count == 0)
            {
                throw new InvalidOperationException(Message.Format("An unexpected internal error has occurred. No error message could be retrieved."));
            }
            else if (clonedMessages.Count == 1)
            {
                throw new AddinUserException(Message.Format("{0}: {1}.", messageToDisplay, clonedMessages[0].Message));
            }
            else
            {
                foreach (Melviren.FEModeler.RemoteItf.FEModelerMessage message in clonedMessages)
                {
                    if (message.Type == Melviren.FEModeler.RemoteItf.MessageType.Info)
                    {
                        ErrorHelper.PublishInfoMessage(message.Message);
                    }
                    else if (message.Type == Melviren.FEModeler.RemoteItf.MessageType.Warning)
                    {
                        ErrorHelper.PublishWarningMessage(message.Message);
                    }
                    else if (message.Type == Melviren.FEModeler.RemoteItf.MessageType.Error || message.Type == Melviren.FEModeler.RemoteItf.MessageType.Exception)
                    {
                        ErrorHelper.PublishErrorMessage(message.Message);
                    }
                    else
                    {
                        throw new Exception("We have an unknown message Type !");
                    }
                }

                throw new AddinUserException(Message.Format("{0}. You can review the errors in the Message View.", messageToDisplay));
            }
        }
        /// <summary>
        /// Same guarded teardown as the typed EditorDisconnecting, but it unhooks the disconnect
        /// handler instead of the exit one. The event handler reference is simply cleared, and
        /// subscribers are told outside the lock.
        /// </summary>
        private void ProcessExited(object sender, EventArgs args)
        {
            lock (m_Lock)
            {
                if (!m_bInitialized)
                {
                    return;
                }
                m_Connection.OnDisconnectingConnection -= EditorDisconnecting;
                m_Connection.Dispose();
                m_Connection = null;
                m_bInitialized = false;
            }
            m_EventHandler = null;

            if (OnDisconnectingEditorConnection != null)
            {
                OnDisconnectingEditorConnection(this, args);
            }
        }
        #endregion

        #region IFEMDataObject member
        public void Clean(IProtectedContext context)
        {
        }
        public void Delete(IFullContext context)
        {
        }
        public void PerformPostResumeStep(PersistenceContext context)
        {
        }
        /// <summary>
        /// Always throws, so callers must not reset this object.
        /// </summary>
        public void Reset(IProtectedContext context)
        {
            throw new InvalidOperationException("Impossible to call EditorConnectionObject.Reset as it should already be destroyed.");
        }
        #endregion
    }
}
