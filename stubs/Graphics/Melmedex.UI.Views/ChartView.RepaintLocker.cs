// Stand-in of the host charting library (see README): written from 018's chart synchronizer.
using System;

namespace Melmedex.UI.Views
{
    public partial class ChartView
    {
        private int repaintLocks;

        /// <summary>Whether a repaint locker is held: the view is not redrawn until the last is disposed.</summary>
        public bool IsRepaintLocked { get { return repaintLocks > 0; } }

        /// <summary>Holds the view's repaints until disposed; the view is then drawn again once.</summary>
        public IDisposable GetRepaintLocker()
        {
            repaintLocks++;
            return new RepaintLocker(this);
        }

        private sealed class RepaintLocker : IDisposable
        {
            private ChartView view;

            public RepaintLocker(ChartView view) { this.view = view; }

            public void Dispose()
            {
                if (view == null) return;
                if (--view.repaintLocks == 0) view.Refresh();
                view = null;
            }
        }
    }
}
