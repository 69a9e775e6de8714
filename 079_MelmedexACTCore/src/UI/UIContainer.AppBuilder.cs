namespace Melmedex.ACT.Core.UI
{
    public partial class UIContainer
    {
        /// <summary>
        /// Set once the container is disposed.
        /// </summary>
        protected bool _isDisposed;

        /// <summary>
        /// The renderer, as the hosts' containers name it.
        /// </summary>
        protected UIRenderer _renderer
        {
            get { return Renderer; }
        }

        /// <summary>
        /// Shows a notification on the container's page.
        /// </summary>
        public virtual void SendNotification(TypeNotification typeNotification, string message)
        {
            Service.SendMessage(new ServiceWebObject { Service = Name, Obj = new NotificationWebObject { TypeNotification = typeNotification, Message = message } });
        }

        /// <summary>
        /// The window's state, size and place, for a container that is a window (IWindow); a
        /// container that is none reports a normal state and a size of zero.
        /// </summary>
        public WindowState WindowState
        {
            get { var window = this as IWindow; return window != null ? window.WindowState : WindowState.Normal; }
            set { var window = this as IWindow; if (window != null) window.WindowState = value; }
        }

        public void GetSize(out int w, out int h)
        {
            var window = this as IWindow;
            if (window != null) window.GetSize(out w, out h);
            else { w = Width; h = Height; }
        }

        public void SetSize(int w, int h)
        {
            var window = this as IWindow;
            if (window != null) window.SetSize(w, h);
            else { Width = w; Height = h; }
        }

        public void GetLocation(out int x, out int y)
        {
            var window = this as IWindow;
            if (window != null) window.GetLocation(out x, out y);
            else { x = 0; y = 0; }
        }

        public void SetLocation(int x, int y)
        {
            var window = this as IWindow;
            if (window != null) window.SetLocation(x, y);
        }

        /// <summary>
        /// Hands the container's page traffic on to the web socket server at the url.
        /// </summary>
        public void SetClient(string url)
        {
            var client = new WSClient(url);
            Service.Client = client;
            client.Open();
        }
    }
}
