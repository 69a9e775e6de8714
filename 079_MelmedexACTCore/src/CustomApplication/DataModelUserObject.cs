/*
 * Extends a simulation entity so that it reports to an owning data model and raises its own event
 * when a child is added. Change notifications go first to the base class and then to DataModel, so
 * DataModel must be assigned before any change arrives; it is used without a null check. CopyFrom
 * first creates, in this object, each property from the source whose name is missing here, placing
 * it in the matching group or the root group. Only then does it hand over to the base copy.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.CustomApplication
{
    [Serializable]
    public class DataModelUserObject : SimEntity
    {
        [DataModelAttributeMap("BasedOnXmlDefinition")]
        public bool BasedOnXmlDefinition
        {
            get;
            internal set;
        }

        public event DataModelChildAddedEventHandler ChildAdded;

        public DataModelUserObject(Extension ext) : base(ext)
        {
        }

        public DataModelUserObject(Extension ext, int id) : base(ext, id)
        {
        }

        protected DataModelUserObject(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public DataModelInstance DataModel
        {
            get;
            internal set;
        }

        public override void OnObjectChanged()
        {
            base.OnObjectChanged();

            DataModel.OnObjectChanged(this);
        }

        public override void OnChildAdded(SimEntity entity)
        {
            base.OnChildAdded(entity);

            if (ChildAdded != null)
            {
                // Child is null when the added entity is not a DataModelUserObject.
                ChildAdded(this, new DataModelChildAddedEventArgs{Child = entity as DataModelUserObject});
            }
        }

        public override void CopyFrom(SimEntity other, bool callMigrate, bool restorePropertyIds)
        {
            // The step that adds missing properties runs only when BasedOnXmlDefinition is false.
            // Either way, base.CopyFrom still runs afterwards.
            if (!BasedOnXmlDefinition)
            {
                foreach (var prop in other.AllProperties)
                {
                    // Properties are matched by name alone, so a same-named property of a
                    // different kind is left as it is.
                    if (!AllProperties.Any(p => p.Name == prop.Name))
                    {
                        var pGroup = prop.ParentPropertyGroup;
                        // The parent group is looked up by Id among this object's properties. For
                        // example, if the source's parent group has Id 5 and nothing here has Id
                        // 5, the new property goes to the root group.
                        var group = pGroup != null
                                        ? AllProperties.FirstOrDefault(p => p.Id == pGroup.Id) as
                                          SimPropertyGroup
                                        : null;
                        SimProperty newProp;
                        if (prop is SimPropertyTable)
                        {
                            // Each new property keeps the source Id, which is the value the group
                            // lookup above matches on.
                            newProp = new SimPropertyTable(Extension.ApplicationContext.ApplicationAPI,
                                                           Extension,
                                                           prop.Id);
                        }
                        else if (prop is SimPropertyGroup)
                        {
                            newProp = new SimPropertyGroup(Extension.ApplicationContext.ApplicationAPI,
                                                                      Extension,
                                                                      prop.Id);
                        }
                        else
                        {
                            newProp = new SimProperty(Extension.ApplicationContext.ApplicationAPI, Extension, prop.Id);
                        }

                        // Only Name, Caption and Control are set here.
                        newProp.Name = prop.Name;
                        newProp.Caption = prop.Caption;
                        newProp.Control = prop.Control;

                        if (group == null)
                        {
                            RootPropertyGroup.Properties.Add(newProp);
                        }
                        else
                        {
                            group.Properties.Add(newProp);
                        }   
                    }
                }
            }

            base.CopyFrom(other, callMigrate, restorePropertyIds);
        }
    }
}
