using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    /// <summary>
    /// Base form class for all the forms (guis) associated with the component systems of MPT.
    /// Provides;
    /// 1. A method to register, access and remove GUI widgets from the form
    /// 2. A method to populate the design data from the gui
    /// 3. A method to populate the gui from the design data
    /// 4. A method to clear the form 
    /// </summary>
    public class baseForm : Form
    {
        /// <summary>
        /// Keep track of all form widgets registered for this form.
        /// </summary>
        private List<IFormWidget> _widgets = new List<IFormWidget>();

        /// <summary>
        /// Return the list of widgets registered with the form.
        /// </summary>
        public List<IFormWidget> Widgets
        {
            get { return _widgets; }
        }

        /// <summary>
        /// Add new GUI widget to this form.
        /// </summary>
        /// <param name="widget"></param>
        public void AddWidgetToForm(IFormWidget widget)
        {
            // Widgets are kept in registration order, and every bulk operation below walks them in
            // that order; the same widget added twice is visited twice.
            _widgets.Add(widget);
        }

        public void RemoveWidgetFromForm(IFormWidget widget)
        {
            // Only the first matching entry is removed; the widget's events are detached whether
            // or not it was registered.
            _widgets.Remove(widget);

            //Remove the attached events
            widget.RemoveEvents();

            // This clears only the local parameter; the caller's reference and any handlers still
            // on the control are unaffected.
            widget = null;
        }

        /// <summary>
        /// Get GUI widget for the control passed in parameter
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public IFormWidget GetWidget(Control ctrl)
        {
            // Several widgets can share one control; this returns the first registered match, or
            // null if none.
            foreach (IFormWidget widget in _widgets)
            {
                if (widget.Ctrl == ctrl)
                    return widget;
            }
            return null;
        }

        /// <summary>
        /// Get GUI widgets for the control passed in parameter
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public List<IFormWidget> GetWidgets(Control ctrl)
        {
            // An empty list, never null, is returned when no widget uses the control.
            List<IFormWidget> widgets = new List<IFormWidget>();
            foreach (IFormWidget widget in _widgets)
            {
                if (widget.Ctrl == ctrl)
                    widgets.Add(widget);
            }
            return widgets;
        }

        /// <summary>
        /// Get GUI widgets for the design point passed in parameter
        /// </summary>
        /// <param name="designPoint"></param>
        /// <returns></returns>
        public List<IFormWidget> GetWidgets(DataReference designPoint)
        {
            List<IFormWidget> widgets = new List<IFormWidget>();
            foreach (IFormWidget widget in _widgets)
            {
                // Reference equality is used, so widgets whose DesignPoint returns null match only
                // a null argument.
                if (widget.DesignPoint == designPoint)
                    widgets.Add(widget);
            }
            return widgets;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Disposing on close means a closed form cannot be shown again and must be rebuilt.
            this.Dispose();
        }

        /// <summary>
        /// Switch the units on the GUI widgets from SI to English and vice versa
        /// </summary>
        /// <param name="SIunits"> Denotes if system of units are SI units or not</param>
        public void SwitchUnits(bool SIunits)
        {
            foreach (IFormWidget widget in _widgets)
            {
                widget.SwitchUnits(SIunits);
            }
        }

        /// <summary>
        /// Clear the widget results
        /// </summary>
        /// <param name="unitsFlag"> Denotes if the results are cleared because of a units switch</param>
        public void ClearResults(bool unitsFlag)
        {
            foreach (IFormWidget widget in _widgets)
            {
                widget.ClearResults(unitsFlag);
            }
        }

        /// <summary>
        /// Push GUI data into datamodel
        /// </summary>
        public void PopulateDataModel(bool SIunits)
        {
            foreach (IFormWidget widget in _widgets)
            {
                // Parameterized properties are skipped so that values driven by parameters are not
                // overwritten from the text boxes.
                if (!widget.Parameterized())
                    widget.PopulateDataModel(SIunits);
            }
        }

        /// <summary>
        /// Populate the GUI using the data from the datamodel
        /// </summary>
        public void PopulateGUI(bool SIunits)
        {
            foreach (IFormWidget widget in _widgets)
            {
                widget.PopulateGUI(SIunits);
            }
        }

        /// <summary>
        /// Populate results window data into datamodel
        /// </summary>
        public void PopulateResults(bool SIunits)
        {
            foreach (IFormWidget widget in _widgets)
            {
                widget.PopulateResults(SIunits);
            }
        }

        /// <summary>
        /// Clear the GUI: virtual method implemented on the GUI
        /// </summary>
        public virtual void ClearGUI(bool switchingUnits)
        {
            // Derived forms must override this, since the input widgets call it on every text
            // change.
            throw new NotImplementedException("The virtual method ClearGUI needs to be overriden in the GUIForm");
        }

        /// <summary>
        /// virtual method for format exception
        /// </summary>
        public virtual void FormatError(System.FormatException fEx, Control ctrl)
        {
            // Derived forms must override this; the numeric input widgets route parse failures
            // here instead of letting them escape.
            throw new NotImplementedException("The virtual method FormatError needs to be overridden in the GUIForm");
        }

        /// <summary>
        /// virtual method for general exception
        /// </summary>
        public virtual void ArgumentError(System.ArgumentException argEx, Control ctrl)
        {
            // Derived forms must override this; the numeric input widgets route limit violations
            // here.
            throw new NotImplementedException("The virtual method ArgumentError needs to be overridden in the GUIForm");
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Hiding before the base handler runs removes the form from view even if a handler
            // cancels the close.
            this.Hide();
            base.OnClosing(e);
        }
    }
}
