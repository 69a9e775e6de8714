namespace Melmedex.ACT.Core.UI
{
    public partial class UIContainer
    {
        /// <summary>
        /// Shows a notification on the container's page.
        /// </summary>
        public virtual void SendNotification(TypeNotification typeNotification, string message)
        {
            Service.SendMessage(new ServiceWebObject { Service = Name, Obj = new NotificationWebObject { TypeNotification = typeNotification, Message = message } });
        }
    }
}
