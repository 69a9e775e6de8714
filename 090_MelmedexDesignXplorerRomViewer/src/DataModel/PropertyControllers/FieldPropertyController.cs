/*
 * Offers the analysis's fields, and each component of any field whose Dimension is not 1, as the
 * choices of a string property, and evaluates the chosen one. The property is shown as a
 * select-and-apply list with an Evaluate button. The stored value is a field short id, optionally
 * followed by "::" and a zero-based component index. value2string turns that value into captions
 * for display, and onvalidate splits it again and passes the id and index to the analysis
 * controller.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.RomApi.DataModel;
using Melmedex.DesignXplorer.RomViewer.Core.PropertyControllers;
using Melmedex.DesignXplorer.RomViewer.DataModel.UserObjectControllers;
using Melmedex.DesignXplorer.RomViewer.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.DesignXplorer.RomViewer.DataModel.PropertyControllers
{
    public class FieldPropertyController : PropertyController<string>
    {
        private const string ComponentSeparator = "::";
        private const string EmptySelectionText = "Please Select:";

        /// <summary>
        /// Supplied by the caller; the option list and every short-id lookup read this same list.
        /// </summary>
        private readonly List<Field> _fields;
        private readonly AnalysisUserObjectController _analysis;

        public FieldPropertyController(ICustomAppExtAPI api, AnalysisUserObjectController analysis, ACT.Core.SimData.SimProperty prop, List<Field> fields) : base(api, analysis.UserObject, prop)
        {
            _analysis = analysis;
            _fields = fields;
            prop.Controller = this;
        }

        public AnalysisUserObjectController Analysis { get { return _analysis; } }

        /// <summary>
        /// Compares short ids exactly and case-sensitively, and returns the first match or null.
        /// </summary>
        private Field FindField(string shortId)
        {
            return _fields.FirstOrDefault(f => string.Equals(f.GetShortId(), shortId));
        }

        /// <summary>
        /// A field with short id "T", a Dimension other than 1 and three component captions yields
        /// "T", "T::0", "T::1" and "T::2". A field with Dimension 1 yields only "T".
        /// </summary>
        private List<string> GetOptionsFromFields()
        {
            var options = new List<string>();
            foreach (var field in _fields)
            {
                options.Add(field.GetShortId());
                if (field.Dimension == 1)
                    continue;
                for (int component = 0; component < field.ComponentCaptions.Count; component++)
                {
                    options.Add(string.Format("{0}{1}{2}", field.GetShortId(), ComponentSeparator, component));
                }
            }
            return options;
        }

        public void oninit(IUserObject userObject, ISimProperty prop)
        {
            // The options reflect the contents of _fields at the moment this runs.
            prop.Attributes.SetValue("presentation", "selectapply");
            prop.Attributes.SetValue("buttoncaption", "Evaluate");
            Property.Options = GetOptionsFromFields();
        }

        /// <summary>
        /// Blank values and ids that match no field show the placeholder text. "T" shows the
        /// field's Caption, and "T::1" shows Caption + "::" + ComponentCaptions[1].
        /// </summary>
        public string value2string(IUserObject userObject, ISimProperty prop, object value)
        {
            var stringValue = value as string;
            if (string.IsNullOrWhiteSpace(stringValue))
                return EmptySelectionText;

            var separatorIndex = stringValue.IndexOf(ComponentSeparator, StringComparison.Ordinal);
            if (separatorIndex != -1)
            {
                var fieldWithComponent = FindField(stringValue.Substring(0, separatorIndex));
                if (fieldWithComponent == null)
                    return EmptySelectionText;
                // The text after the separator is the component index written by
                // GetOptionsFromFields.
                var component = int.Parse(stringValue.Substring(separatorIndex + ComponentSeparator.Length));
                return fieldWithComponent.Caption + ComponentSeparator + fieldWithComponent.ComponentCaptions[component];
            }

            var field = FindField(stringValue);
            return field != null ? field.Caption : EmptySelectionText;
        }

        /// <summary>
        /// A null or empty selection does nothing. A component selection whose id matches no field
        /// is ignored, and a plain id is evaluated with component 0. Evaluation exceptions are
        /// caught and shown to the user as an error message instead of propagating.
        /// </summary>
        public void onvalidate(IUserObject userObject, ISimProperty prop)
        {
            if (Property.Value == null)
                return;
            var selection = PropertyValue;
            if (string.IsNullOrEmpty(selection))
                return;

            var separatorIndex = selection.IndexOf(ComponentSeparator);
            if (separatorIndex != -1)
            {
                var id = selection.Substring(0, separatorIndex);
                if (FindField(id) == null)
                    return;
                var component = int.Parse(selection.Substring(separatorIndex + ComponentSeparator.Length));
                try
                {
                    Analysis.EvaluateResult(id, component);
                }
                catch (Exception ex)
                {
                    ApplicationController.DisplayErrorMessage(string.Format("Evaluation Failed: {0}", ex.Message));
                }
            }
            else
            {
                try
                {
                    Analysis.EvaluateResult(selection, 0);
                }
                catch (Exception ex)
                {
                    ApplicationController.DisplayErrorMessage(string.Format("Evaluation Failed: {0}", ex.Message));
                }
            }
        }
    }
}
