/*
 * A diagram block that holds a dictionary of named workflow properties and shows their status
 * through its images. The constructor builds the Name, Version and Icon entries and starts with
 * the attention-required image. SetProperty converts and stores a value, copies Name into the
 * block text and loads Icon into the left image. It then re-checks every property and refreshes
 * the parent diagram.
 */
using Melmedex.Core.DataSpecs;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using System;
using System.Drawing;
using System.IO;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
    /// <summary>
    /// Block icon with special behavior.
    /// </summary>
    public class WorkflowBuilderBlock : DiagramGridBlockTextCell
    {
        #region Constructors

        public WorkflowBuilderBlock() : this(string.Empty)
        {
        }
        public WorkflowBuilderBlock(string blockName) : base(blockName)
        {
            InitializeProperties();
            // The block starts flagged until a later SetProperty call runs EvaluateState.
            RightImage = UIManager.Instance.ImageLibrary["attentionRequired"];
        }
        #endregion
        #region Methods

        public virtual void InitializeProperties()
        {
            // Builds a new dictionary, so any earlier property values are dropped; Name starts
            // from the block's current Text.
            _properties = new System.Collections.Generic.Dictionary<string, WorkflowProperty>();

            _properties.Add("Name", new WorkflowProperty(this, "Name", new StringSpec(), Text, false, true));
            _properties.Add("Version", new WorkflowProperty(this, "Version", new IntegerSpec<int>(), 1, false, false));
            _properties.Add("Icon", new WorkflowProperty(this, "Icon", new FilePathSpec(), "", false, true));
        }
        public virtual void SetProperty(string propertyName, object propertyValue)
        {
            if (_properties.ContainsKey(propertyName))
            {
                WorkflowProperty wProperty = _properties[propertyName];
                // The raw value goes through the property's spec conversion before it is stored.
                wProperty.SetValue(wProperty.Spec.ConvertToImplementationType(propertyValue, null));
                _properties[propertyName] = wProperty;
                switch (propertyName)
                {
                    case "Name":
                        Text = wProperty.Value as string;
                        break;
                    case "Icon":
                        string blockIconPath = wProperty.Value as string;
                        // The icon loads only when the path names an existing file; the image is
                        // then found by its bare file name, so C:\icons\pump.png is stored under
                        // "pump".
                        if (System.IO.File.Exists(blockIconPath))
                        {
                            string imageName = Path.GetFileNameWithoutExtension(blockIconPath);
                            UIManager.Instance.ImageLibrary.AddImageFromFile(blockIconPath);
                            this.LeftImage = UIManager.Instance.ImageLibrary[imageName];
                        }
                        break;
                }
            }
            // This runs even for an unknown property name, and ParentDiagram must not be null.
            EvaluateState();
            ParentDiagram.Refresh();
        }
        private void EvaluateState()
        {
            bool flag = true;
            foreach (WorkflowProperty prop in GetProperties().Values)
            {
                if (prop.Required && !prop.IsSet)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                // A null RightImage stays null here, but missing required values always set
                // attention-required.
                if (RightImage != null)
                    RightImage = UIManager.Instance.ImageLibrary["upToDate"];
            }
            else
                RightImage = UIManager.Instance.ImageLibrary["attentionRequired"];
        }
        public virtual System.Collections.Generic.Dictionary<string, WorkflowProperty> GetProperties()
        {
            return _properties;
        }
        #endregion
        #region Members
        protected System.Collections.Generic.Dictionary<string, WorkflowProperty> _properties;
        #endregion
    }

}
