namespace Melmedex.EngineeringData.DataModel
{
  using System;
  using System.Collections.Generic;

  using Melviren.ComponentSystem;
  using Melviren.TabularData.Commands;
  using Melviren.TabularData.Queries;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataModel.DataObjects;
  using Melmedex.Core.DataSpecs;
  using Melmedex.EngineeringData.Core;
  using Melmedex.EngineeringData.Material;

  [
    DataEntity(MaterialPropertyDataObject.EntityType, Version = 2, Exposure = ExposureLevel.NONE, JournalVariableName = "matlProp"),
    DataEntityMethod("DeleteData", typeof(DeleteTabularDataRowCommand)),
    DataEntityMethod("SetVariableProperty", typeof(SetTabularDataVariableProperty)),
    DataEntityMethod("SetData", typeof(SetTabularDataCommand)),
    DataEntityMethod("GetData", typeof(GetTabularData)),
    DataEntityMethod("SetQualifier", typeof(SetTabularDataQualifier)),
  ]
  public class MaterialPropertyDataObject : TypedAdapterDataObject<IMaterialProperty>
  {
    #region Data Model Publicly Accessible DataEntity Specifications

    public const string EntityType = "MaterialProperty";
    protected static IMaterialProperty NullMaterialProperty = null;

    [Spec(Default = "Isotropic Elasticity", IsPersistent = false)]
    public string TypeName;

    [Spec(Label = "Behavior", Default = "", IsPersistent = false)]
    public string Behavior;

    [Spec(Label = "Definition", Default = "", IsPersistent = false, DeprecatedAlias = "DefinitionMethod")]
    public string Definition;

    [Spec(Label = "Description", IsPersistent = false)]
    public string Description;

    [Spec(Label = "Domain", Access = SpecAccess.READ_ONLY, Exposure = ExposureLevel.READ_ONLY, IsPersistent = false)]
    public string Domain;

    [Spec(Label = "Target", Default = "", Exposure = ExposureLevel.READ_ONLY, IsPersistent = false)]
    public string Target;

    [Spec(Access = SpecAccess.READ_ONLY, IsPersistent = false, DeprecatedAlias = "PropertyDatas")]
    public DataReferenceSet PropertyDataColl;

    #endregion

    #region Data Model Properties

    [Spec(Label = "ID", Access = SpecAccess.READ_ONLY, Exposure = ExposureLevel.READ_ONLY, IsPersistent = false)]
    public uint ID
    {
      get { return this.AdaptedObject.ID; }
    }

    /// <summary>
    /// The setter raises DataModified only when the value actually changes, so setting the same
    /// value again fires no notice.
    /// </summary>
    public bool Suppressed
    {
      get
      {
        return this.AdaptedObject.Suppressed;
      }
      set
      {
        if (this.AdaptedObject.Suppressed != value)
        {
          this.AdaptedObject.Suppressed = value;
          (this.AdaptedObject as EDBaseClass).OnDataModified(new DataModifiedEventArgs("Suppressed", null, false));
        }
      }
    }

    #endregion

    #region Container Cleanup Flags

    private DataObjectContainer _temporaryContainerStorage;
    /// <summary>
    /// This flag tells us if we are being removed from the Mat DB Container.
    /// </summary>
    protected bool beingDeleted = false;

    #endregion

    #region Constructors

    protected bool _signalAdaptedObjectModification = true;

    /// <summary>
    /// Constructor for a null
    /// </summary>
    /// <param name="name">         The name of the material property data. </param>
    /// <param name="owningContainer">  The owning container. </param>
    public MaterialPropertyDataObject(string name, DataObjectContainer owningContainer)
      : base(NullMaterialProperty, name, owningContainer, allowNoObject: false, allowDtorControl: true)
    {
      // The owning container is kept so the object can still be cleaned up after it has been
      // removed from its container.
      this._temporaryContainerStorage = owningContainer;
    }

    /// <summary>
    /// Each property data table gets its own data object, linked to this one as its parent, before
    /// this object registers its own reference. The DataModified subscription is added last and is
    /// removed again in Dispose and in PrepareForDeletion.
    /// </summary>
    public MaterialPropertyDataObject(IMaterialProperty materialProperty, DataObjectContainer owningContainer)
      : base(materialProperty, materialProperty.TypeName, owningContainer, false, true)
    {
      this._temporaryContainerStorage = owningContainer;
      TabularDataCollection mpdItems = materialProperty.MaterialPropertyDatas;
      IEnumeratorCpp enumCppMPD = materialProperty.MaterialPropertyDatas.GetEnumerator();
      try
      {
        while (enumCppMPD.MoveNext())
        {
          IMaterialPropertyData mpd = (IMaterialPropertyData)enumCppMPD.Current;
          MaterialPropertyDataDataObject dataObject = new MaterialPropertyDataDataObject(mpd, owningContainer);
          Addin.AddParentRelation((dataObject as DataObject).GetDataReference(), this.GetDataReference());
        }
      }
      finally
      {
        if (enumCppMPD is IDisposable) (enumCppMPD as IDisposable).Dispose();
      }

      this.RefreshPropertyValues();
      Addin.AddDataReference(this);
      // Properties tagged with the "UserMat" qualifier are registered as custom models.
      // ReassignProperty makes the same check through Utility.IsPropertyUserMat.
      if (materialProperty.GetQualifierByName("UserMat") != null)
      {
        CustomModelRegistry.Instance().AddCustomModel(materialProperty, false);
      }

      if (materialProperty is MaterialPropertyClass)
      {
        (materialProperty as MaterialPropertyClass).DataModified += this.MaterialPropertyDataObject_DataModified;
      }
      this.InitializeSuppression();
    }
    #endregion

    #region Shutdown and Dispose

    /// <summary>
    /// The base shutdown runs first, then this class's link cleanup.
    /// </summary>
    public override void ShutdownDataObject()
    {
      base.ShutdownDataObject();
      this.Dispose();
    }

    public override void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
      base.Dispose();
    }

    private bool _disposed = false;
    /// <summary>
    /// Links are removed only while the object is loaded, because the whole document is unloaded
    /// before it is deleted. The order matters: the parent relation is removed first, then the
    /// property reference, then the field variable reference. A failed step is only traced and the
    /// next step still runs. _disposed is set even when nothing was removed, so a later call does
    /// nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!this._disposed)
      {
        if (this.IsLoaded) // All objects are unloaded prior to deleting the entire document.
        {
          DataReference propertyReference = Addin.GetPropertyDataReference(this.AdaptedObject.ID);
          if ((propertyReference != null) && !Addin.RemoveParentRelation(propertyReference))
          {
            TraceWrapper.WriteLine("\nMaterialPropertyDataObject::Dispose\tUnable to remove parent relationship for MaterialProperty:\t" + propertyReference.DataIdentifier);
          }
          if ((propertyReference != null) && !Addin.RemovePropertyDataReference(this.AdaptedObject.ID))
          {
            TraceWrapper.WriteLine("\nMaterialPropertyDataObject::Dispose\tUnable to remove MaterialProperty:\t" + this.AdaptedObject.ID);
          }
          if ((propertyReference != null) && !Addin.RemoveFieldVariableReference(propertyReference))
          {
            TraceWrapper.WriteLine("\nVariableDataObject::Dispose\tUnable to remove FieldVariableReference:\t" + this.AdaptedObject.ID);
          }
          if (this.AdaptedObject is MaterialPropertyClass)
          {
            (this.AdaptedObject as MaterialPropertyClass).DataModified -= this.MaterialPropertyDataObject_DataModified;
          }
        }

      }
      this._disposed = true;
    }
    #endregion

    #region Helper Methods
    /// <summary>
    /// A "Suppressed" = "true" qualifier is taken off and turned into the Suppressed state. Child
    /// data objects found in the container inherit that state. Because the qualifier is removed, a
    /// second call does not apply it again.
    /// </summary>
    private void InitializeSuppression()
    {
      if ( MaterialPropertyClass.TestQualifiersForOption(this.AdaptedObject, "Suppressed", "true") )
      {
        this.AdaptedObject.QualifierColl.Remove(this.AdaptedObject.QualifierColl.GetByName("Suppressed"));
        this.Suppressed = true;
        IEnumeratorCpp enumCppMPD = this.AdaptedObject.MaterialPropertyDatas.GetEnumerator();
        try
        {
          while (enumCppMPD.MoveNext())
          {
            IVariableTable mpd = (IVariableTable)enumCppMPD.Current;
            DataReference mpdRef = Addin.GetPropertyDataDataReference(mpd);
            // This assumes every property data table already has a registered data reference. The
            // constructor registers them before this call.
            MaterialPropertyDataDataObject dataObject = this.Container.GetDataObject<MaterialPropertyDataDataObject>(mpdRef.Name);
            if (dataObject != null)
            {
              dataObject.Suppressed = this.Suppressed;
            }
          }
        }
        finally
        {
          if (enumCppMPD is IDisposable) (enumCppMPD as IDisposable).Dispose();
        }
      }
    }

    public void RefreshPropertyValues()
    {
      base.RefreshPropertyValues();
    }

    /// <summary>
    /// Reattaches only an object that is not loaded and is given a non-null property. It repeats
    /// the registration steps of the constructor, except that the child data objects are not
    /// created again.
    /// </summary>
    public void ReassignProperty(IMaterialProperty materialProperty)
    {
      if (this.IsLoaded || materialProperty == null)
      {
        return;
      }

      this.RestoreAdaptedObject(materialProperty);
      Addin.AddDataReference(this);

      if (Utility.IsPropertyUserMat(materialProperty))
      {
        CustomModelRegistry.Instance().AddCustomModel(materialProperty, false);
      }

      if (materialProperty is MaterialPropertyClass)
      {
        (materialProperty as MaterialPropertyClass).DataModified += this.MaterialPropertyDataObject_DataModified;
      }
      InitializeSuppression();
    }

    #region Propagate adapted objects event

    public bool SignalAdaptedObjectModification
    {
      get { return _signalAdaptedObjectModification; }
      set { _signalAdaptedObjectModification = value; }
    }

    /// <summary>
    /// Change notices are dropped while signalling is turned off or the object is being deleted. A
    /// change from a child that has a data reference is reported as an output-only change of that
    /// child entity. Every other change is reported as a change of this object's own properties.
    /// </summary>
    void MaterialPropertyDataObject_DataModified(object sender, DataModifiedEventArgs args)
    {
      // Only signal a change if we aren't suspended and we aren't being deleted
      if (this._signalAdaptedObjectModification && !this.beingDeleted)
      {
        if (args.CausedByChildModification)
        {
          IMaterialPropertyData item = args.OriginalSource as IMaterialPropertyData;
          if (item != null)
          {
            DataReference reference = Addin.GetPropertyDataDataReference((args.OriginalSource as IMaterialPropertyData).ID);
            if (reference != null)
            {
              this.SignalAffiliatedEntityChange(reference, SpecUsage.OUTPUT_ONLY);
            }
            else
            {
              this.SignalPropertyChanges();
            }
          }
          else
          {
            this.SignalPropertyChanges();
          }
        }
        else
        {
          this.SignalPropertyChanges();
        }
      }
    }
    #endregion
    #endregion

    #region Deletion preparation

    /// <summary>
    /// Sets beingDeleted before anything else, so change notices that fire while children are
    /// removed are ignored. Each child is prepared and then deleted from the container, which
    /// removes its links. If any child has no data reference, the call throws after the enumerator
    /// is disposed, and children already handled stay deleted.
    /// </summary>
    public void PrepareForDeletion(DataObjectContainer container)
    {
      this.beingDeleted = true;
      try
      {
        // First make sure we unhook events prior to removing this object. This allows us to prevent a recursion that
        // can occur after we remove this object but prior to the MaterialPropertyDataObject being deleted.
        // The FlagForDeletion should prevent the parent from adding a reference, but just to be safe we will
        // unhook this event as well.
        (this.AdaptedObject as MaterialPropertyClass).DataModified -= this.MaterialPropertyDataObject_DataModified;
      }
      catch (Exception)
      {
      }

      // First delete all the children
      IEnumeratorCpp enumCppMPD = this.AdaptedObject.MaterialPropertyDatas.GetEnumerator();
      try
      {
        while (enumCppMPD.MoveNext())
        {
          IMaterialPropertyData mpd = (IMaterialPropertyData)enumCppMPD.Current;
          DataReference mpdRef = Addin.GetPropertyDataDataReference(mpd);
          if (mpdRef == null)
          {
            throw new KeyNotFoundException(Locale.PropertyDataIDNotFound);
          }
          MaterialPropertyDataDataObject dataObject = container.GetDataObject<MaterialPropertyDataDataObject>(mpdRef.Name);
          if (dataObject != null)
          {
            dataObject.PrepareForDeletion(container);
            // We need to specifically delete the object so the links are removed
            container.DeleteDataObject(dataObject);
          }
        }
      }
      finally
      {
        if (enumCppMPD is IDisposable) (enumCppMPD as IDisposable).Dispose();
      }
    }
    #endregion

    #region Dependency Stubs

    /// <summary>
    /// Overridden to allow clearing the container when it is going to be deleted.
    /// </summary>
    /// <param name="container"> When non-null, specifies the data object container. </param>
    protected override void SetContainerInternally(DataObjectContainer container)
    {
      this.beingDeleted = false;
      base.SetContainerInternally(container);
    }

    /// <summary>
    /// This dataentity overrides the property lookup in the base dataentity since the data does not exist in an
    /// XML cache 
    /// </summary>
    /// <param name="propertyName"> Name of the property. </param>
    /// <param name="propertyValue"> The property value. </param>
    /// <returns>
    /// true if it succeeds, false if it fails. 
    /// </returns>
    protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
    {
      switch (propertyName)
      {
        case "TypeName":
          propertyValue = this.AdaptedObject.TypeName;
          break;

        case "Behavior":
          propertyValue = this.AdaptedObject.Behavior;
          break;

        case "Definition":
          propertyValue = this.AdaptedObject.DefinitionMethod;
          break;

        case "Description":
          propertyValue = this.AdaptedObject.Description;
          break;

        // Domain and Target fall back to an empty string if the adapted object throws, so a lookup
        // of these two always succeeds.
        case "Domain":
          try
          {
            propertyValue = this.AdaptedObject.Domain;
          }
          catch
          {
            propertyValue = "";
          }
          break;

        case "Target":
          try
          {
            propertyValue = this.AdaptedObject.Target;
          }
          catch
          {
            propertyValue = "";
          }
          break;

        // Every property data table must resolve to a data reference. One unresolved table throws
        // KeyNotFoundException and fails the whole lookup, so there is no partial list.
        case "PropertyDataColl":
          // Returns null during deletion, because the child data objects may already have been
          // removed from the container.
          if (this.beingDeleted)
          {
            propertyValue = null;
            break; // Don't attempt to get child data objects. They are gone!
          }
          List<DataReference> referenceList = new List<DataReference>();
          IEnumeratorCpp enumCppMPD = this.AdaptedObject.MaterialPropertyDatas.GetEnumerator();
          try
          {
            while (enumCppMPD.MoveNext())
            {
              IMaterialPropertyData mpd = (IMaterialPropertyData)enumCppMPD.Current;
              DataReference refArg = Addin.GetPropertyDataDataReference(mpd);
              if (refArg != null)
              {
                referenceList.Add(refArg);
              }
              else
              {
                throw new KeyNotFoundException(Locale.PropertyDataIDNotFound);
              }
            }
          }
          finally
          {
            if (enumCppMPD is IDisposable) (enumCppMPD as IDisposable).Dispose();
          }
          propertyValue = new DataReferenceSet(referenceList);
          break;

        default:
          return base.DoPropertyLookup(propertyName, out propertyValue);
      }

      return true;
    }

    /// <summary>
    /// This dataentity overrides the property change in the base data entity since the data does not exist in an
    /// XML cache 
    /// </summary>
    /// <param name="propertyName"> Name of the property. </param>
    /// <param name="propertyValue"> The property value. </param>
    /// <returns>
    /// true if it succeeds, false if it fails. 
    /// </returns>
    protected override bool DoPropertyChange(string propertyName, object propertyValue)
    {
      // The flag is saved here and put back after the switch, so handling of DataModified returns
      // to its earlier state once the change is applied. The default branch also puts it back and
      // returns early.
      bool oldModv = this.SignalAdaptedObjectModification;

      // SignalAdaptedObjectModification is used to block events from the C++ objects when making changes
      // within .NET. This will ensure that we don't try to send back values to the C++ side.
      this.SignalAdaptedObjectModification = true;

      switch (propertyName)
      {
        case "TypeName":
          this.AdaptedObject.TypeName = (string)propertyValue;
          break;

        // A behavior is applied only when some property data table pairs it with the current
        // definition. The comparison is ordinal and case sensitive, so "Elastic" will not match
        // "elastic". With no match the adapted object is left unchanged and the call still returns
        // true.
        case "Behavior":
          // On the C++ side, some property, behavior combos are invalid. Not all combos are checked however.
          // Check behaviors for all combinations. Currently this check is case specific. Might need to check for 
          // equality instead.
          bool foundBehavior = false;
          IEnumeratorCpp enumCppMPD = this.AdaptedObject.MaterialPropertyDatas.GetEnumerator();
          try
          {
            while (enumCppMPD.MoveNext())
            {
              IVariableTable mpd = (IVariableTable)enumCppMPD.Current;
              if (mpd.Behavior == (string)propertyValue &&
                  mpd.DefinitionMethod == this.AdaptedObject.DefinitionMethod)
              {
                foundBehavior = true;
                break;
              }
            }
          }
          finally
          {
            if (enumCppMPD is IDisposable) (enumCppMPD as IDisposable).Dispose();
          }

          // If false, we don't want to modify this value. Events will have already fired. Revert to old value for
          // behavior. Note that the error message gets removed if reload occurs. Here it gets reverted on a per
          // property basis.
          if (foundBehavior)
          {
            this.AdaptedObject.Behavior = (string)propertyValue;
          }
          break;

        // A definition is applied only when some property data table has that definition with the
        // current behavior. If a table has the definition but not with the current behavior,
        // behavior is cleared and the definition applied. If no table has the definition, neither
        // value changes.
        case "Definition":
          // On the C++ side, some property, behavior combos are invalid. Not all combos are checked however.
          // Check behaviors for all combinations.
          bool foundCombo = false;
          bool foundDefinitionMethod = false;
          IEnumeratorCpp enumCppManualMPD = this.AdaptedObject.MaterialPropertyDatas.GetEnumerator();
          try
          {
            while (enumCppManualMPD.MoveNext())
            {
              IVariableTable mpd = (IVariableTable)enumCppManualMPD.Current;
              if (mpd.DefinitionMethod == (string)propertyValue)
              {
                foundDefinitionMethod = true;
                if (mpd.Behavior == this.AdaptedObject.Behavior)
                {
                  foundCombo = true;
                  break;
                }
              }
            }
          }
          finally
          {
            if (enumCppManualMPD is IDisposable) (enumCppManualMPD as IDisposable).Dispose();
          }

          // If false, we don't want to modify this value. Events will have already fired. Revert to old value for
          // behavior
          if (foundCombo)
          {
            this.AdaptedObject.DefinitionMethod = (string)propertyValue;
          }
          else if (foundDefinitionMethod)
          {
            // Didn't find the combo so if we can find this definition prop it's because we maintain a list
            // of bogus combos on the client side. Revert the properties to the new but valid combo.
            this.AdaptedObject.Behavior = string.Empty;
            this.AdaptedObject.DefinitionMethod = (string)propertyValue;
          }
          break;

        case "Description":
          break;

        case "Target":
          this.AdaptedObject.Target = (string)propertyValue;
          break;

        // Any name other than those handled above is passed to the base, which reads and writes
        // the XML cache.
        default:
          this.SignalAdaptedObjectModification = oldModv;
          return base.DoPropertyChange(propertyName, propertyValue);
      }

      this.SignalAdaptedObjectModification = oldModv;

      return true;
    }

    #endregion DependencyStubs
  }
}
