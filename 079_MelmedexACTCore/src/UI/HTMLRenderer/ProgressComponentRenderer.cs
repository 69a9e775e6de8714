using System.Collections.Generic;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
  /// <summary>
  /// This class manages the renderer for a ProgressComponent control.
  /// </summary>
  [UIComponent("progressComponent", true)]
  public class ProgressComponentRenderer : ComponentRenderer, IProgressComponent
  {
    public delegate void CancelClickedEventHandler();
    /// <summary>
    /// This is raised only from the cancel callback, after IsCancel is already true.
    /// </summary>
    public event CancelClickedEventHandler CancelClicked;
    
    /// <summary>
    /// This stays true from a cancel click until Reset. UpdateProgress returns it.
    /// </summary>
    public bool IsCancel { get; private set; }

    public ProgressComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
      XmlDataModel.UI.ComponentDefinition definition, Component component)
      : base(container, parent, layoutDefinition, definition, component)
    {
    }

    protected override DataWebObject InternalCreateData()
    {
      ProgressWebObject obj = new ProgressWebObject(_componentWebObject.Name);
      obj.TranslatedTexts = new Dictionary<string, string>();
      // The Cancel caption is translated once, when the data object is created.
      obj.TranslatedTexts["Cancel"] = Message.Format("Cancel");

      return obj;
    }

    /// <summary>
    /// This method updates the message, position and the handle cancel flag of the control.
    /// </summary>
    /// <param name="message">The new message.</param>
    /// <param name="pct">The new position.</param>
    /// <param name="handleCancel">true to activate the cancel button in the ProgressComponentRenderer.</param>
    /// <param name="typeMessage">the type of the message that need to display</param>
    /// <returns>true if the cancel button was clicked by the user, false otherwise.</returns>
    public bool UpdateProgress(string message, int pct, bool handleCancel, ProgressTypeMessage typeMessage = ProgressTypeMessage.withTotal)
    {
      // as UpdateProgress is called a lot, the existing data object is reused
      // instead of creating a new one every time
      (_data as ProgressWebObject).Message = message;
      (_data as ProgressWebObject).Position = pct;
      (_data as ProgressWebObject).HandleCancel = handleCancel;

      // Every call with handleCancel true creates a new callback object, subscribes to it and
      // replaces the previous one. A call with false leaves the old callback object in place.
      if (handleCancel)
      {
        //An object is created every time the HandleCancel is passed to true
        CallbackWebObject obj = new CallbackWebObject("cancel", Container);
        obj.Called += CancelClickedOnCalled;
        (_data as ProgressWebObject).CancelClicked = obj;
      }

      Refresh();

      // This reflects cancel clicks received before this call, not any response to the refresh
      // just sent.
      return IsCancel;
    }

    private void CancelClickedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
    {
      IsCancel = true;
      if (CancelClicked != null)
        CancelClicked();
      // Refresh runs after the listeners so that any changes they make are included.
      Refresh();
    }

    /// <summary>
    /// This method resets the receiver. The message and position of the control are emptied
    /// and the handle cancel flag is set to false.
    /// </summary>
    public void Reset()
    {
      (_data as ProgressWebObject).Message = "";
      (_data as ProgressWebObject).Position = 0;
      (_data as ProgressWebObject).HandleCancel = false;
      // Reset does not call Refresh, and the last cancel callback object stays assigned.
      IsCancel = false;
    }

    /// <summary>
    /// This method programmatically emulates a click on the cancel button.
    /// </summary>
    public void TriggerCancel()
    {
      // The first action sets TriggerCancel to true and the second sets it back to false. IsCancel
      // is not changed here.
      TriggerAction(()=>((ProgressWebObject)_data).TriggerCancel = true, 
        ()=>((ProgressWebObject)_data).TriggerCancel = false);
    }
  }
}
