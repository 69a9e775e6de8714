/*
 * Wraps a Step object and exposes it through the wizard-step, user-object and data-model
 * interfaces. Most members read or write straight through to the wrapped Step. The navigation
 * properties turn neighbouring Step objects back into their own UserStep wrappers, and return null
 * when there is no neighbour. The data-model members return fixed values: state "valid", system
 * type, project-tree location, no parent and no children. Nothing is cached, so every read
 * reflects the Step's current values.
 */
using System;
using System.Collections.Generic;

using Melmedex.ACT.Interfaces.Wizard;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core.Wizards
{
    public class UserStep : IWizardStep, IUserObject, IDataModelObject
    {
        /// <summary>
        /// Every member delegates to this Step. Because it is readonly, the wrapper stays bound to
        /// the one Step given at construction.
        /// </summary>
        private readonly Step _entity;
        public UserStep(Step entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// Subclasses reach the Step through this accessor. InternalObject returns the same object
        /// publicly.
        /// </summary>
        protected Step Entity 
        {
            get {return _entity;} 
        }

        public int Id
        {
            get { return Entity.Id; }
        }

        public string Name
        {
            get { return Entity.Name; }
        }

        public int Version
        {
            get { return Entity.Version; }
        }

        public string Caption
        {
            get
            {
                return Entity.Caption;
            }
            set
            {
                Entity.Caption = value;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return Entity.Enabled;
            }
            set
            {
                Entity.Enabled = value;
            }
        }

        public object Controller
        {
            get { return Entity.Controller; }
        }

        public IAttributeCollection Attributes
        {
            get { return Entity.Attributes; }
        }

        public IPropertyCollection Properties
        {
            get { return Entity.Properties; }
        }

        public IEnumerable<ISimProperty> AllProperties
        {
            get { return Entity.AllProperties; }
        }

        /// <summary>
        /// Returns the owning wizard's user-facing wrapper rather than the internal wizard, so
        /// callers only ever see interface types.
        /// </summary>
        public IWizard Wizard
        {
            get { return Entity.Wizard.UserWizard; }
        }

        public string SystemName
        {
            get
            {
                return Entity.SystemName;
            }
            set
            {
                Entity.SystemName = value;
            }
        }

        public string ComponentName
        {
            get { return Entity.ComponentName; }
            set
            {
                Entity.ComponentName = value;
            }
        }

        public int StepId
        {
            get { return Entity.StepId; }
        }

        public IWizardStep NextStep
        {
            get
            {
                // At the last step Entity.NextStep is null. The check returns null there instead
                // of dereferencing it. The other three navigation properties follow the same
                // pattern.
                Step step = Entity.NextStep;
                if (step == null)
                    return null;

                return step.UserStep;
            }
        }

        public IWizardStep PreviousStep
        {
            get
            {
                Step step = Entity.PreviousStep;
                if (step == null)
                    return null;

                return step.UserStep;
            }
        }

        public IWizardStep NextEnabledStep
        {
            get
            {
                // Skipping disabled steps is left to Step's NextEnabledStep. This property only
                // wraps whatever that returns.
                Step step = Entity.NextEnabledStep;
                if (step == null)
                    return null;

                return step.UserStep;
            }
        }

        public IWizardStep PreviousEnabledStep
        {
            get
            {
                Step step = Entity.PreviousEnabledStep;
                if (step == null)
                    return null;

                return step.UserStep;
            }
        }

        public IStepUserInterface UserInterface
        {
            get { return Entity.UserInterface; }
        }

        public string Icon
        {
            get { return Entity.Icon; }
        }

        public IExtension Extension
        {
            get { return Entity.Extension;  }
        }

        public string State
        {
            // Constant, whatever the step contains.
            get { return "valid"; }
        }

        public ObjectTypeEnum ObjectType
        {
            get { return ObjectTypeEnum.System; }
        }

        public ObjectLocationEnum ObjectLocation
        {
            get { return ObjectLocationEnum.ProjectTree; }
        }

        public IDataModelObject Parent
        {
            get { return null; }
        }

        /// <summary>
        /// Forwards the notification to the wrapped Step. The wrapper raises nothing itself.
        /// </summary>
        public void NotifyChange()
        {
            _entity.NotifyChange();
        }

        public ObjectLocationEnum[] SupportedLocations
        {
            // Builds a new one-element array on each read, so a caller that modifies it does not
            // affect later reads.
            get { return new ObjectLocationEnum[] { ObjectLocationEnum.ProjectTree }; }
        }

        /// <summary>
        /// Empty body: both the selection and notifyChange are ignored for steps.
        /// </summary>
        public void SetDefaultSelection(ISelectionInfo selection, bool notifyChange = false)
        {
        }

        public Step InternalObject
        {
          get { return _entity;  }
        }

        public string Layout
        {
            get
            {
                return _entity.Layout;
            }
            set
            {
                _entity.Layout = value;
            }
        }

        public string Context
        {
            get
            {
                // Exposes the Step's ContextName under the interface name Context.
                return _entity.ContextName;
            }
        }

        public string HelpFile
        {
            get
            {
                return _entity.HelpFile;
            }
            set
            {
                _entity.HelpFile = value;
            }
        }

        public IEnumerable<Melmedex.ACT.Interfaces.UserObject.IUserObject> Children
        {
            // yield break makes this an iterator that ends at once. Each read gives an empty
            // sequence rather than null.
            get { yield break;  }
        }
    }
}
