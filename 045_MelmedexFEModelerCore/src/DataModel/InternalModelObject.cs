using System;
using Melmedex.Core.DataModel;

using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Utilities.Collections;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.Core.Persistence;
using Melviren.FEModeler.RemoteItf;
using Melmedex.FEModeler.Core.Commands.HelperClasses;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.FEModeler.Core.DataModel
{
    /// <summary>
    /// InternalModelObject Documentation
    /// </summary>
    /// 
    [DataEntity("FEMInternalModel", Usage = SpecUsage.Input, Exposure = ExposureLevel.UserInterface)]
    public class InternalModelObject : DataObject, IFEMDataObject
    {
        #region PerDocumentDataMembersAndAccessors

        #region Edition Status
        /// <summary>
        /// EditRequired Documentation
        /// </summary>
        /// 
        [Spec]
        public bool EditRequired
        {
            get
            {
                return m_EditRequired;
            }
            set
            {
                m_EditRequired = value;
            }
        }
        private bool m_EditRequired;

        /// <summary>
        /// IncompatibleWithDPs Documentation
        /// </summary>
        /// 
        [Spec]
        public bool IncompatibleWithDPs
        {
            get
            {
                return m_IncompatibleWithDPs;
            }
            set
            {
                m_IncompatibleWithDPs = value;
            }
        }
        private bool m_IncompatibleWithDPs;

        /// <summary>
        /// NeedsUpdate Documentation
        /// </summary>
        /// 
        [Spec]
        public bool NeedsUpdate
        {
            get
            {
                return m_NeedsUpdate;
            }
            set
            {
                m_NeedsUpdate = value;
            }
        }
        private bool m_NeedsUpdate;

        /// <summary>
        /// UserFileImported Documentation
        /// </summary>
        [Spec]
        public ImportationStatus UserFileImported
        {
            get
            {
                return m_UserFileImported;
            }
            set
            {
                m_UserFileImported = value;
            }
        }
        private ImportationStatus m_UserFileImported;
        #endregion // Edition Status

        #region Progress Command Handling
        /// <summary>
        /// ProgressHelper Documentation
        /// </summary>
        /// 
        public ProgressHelper ProgressHelper
        {
            get
            {
                return m_ProgressHelper;
            }
            set
            {
                m_ProgressHelper = value;
            }
        }
        private ProgressHelper m_ProgressHelper;
        #endregion // Progress Command Handling

        #region ComponentState
        /// <summary>
        /// State Documentation
        /// </summary>
        /// 
        public ComponentState State
        {
            get
            {
                return m_State;
            }
            set
            {
                m_State = value;
            }
        }

        private ComponentState m_State;
        #endregion
        #endregion // PerDocumentDataMembersAndAccessors

        #region IDataObjectOverrides
        #region Construction / Destruction
        /// <summary>
        /// InternalModelObject Documentation
        /// </summary>
        /// <remarks>
        /// DataEntity constructors shall not be called directly.  All DataEntities
        /// offer at least a constructor that takes, in order, the name of the DataObject and the DataObject
        /// container in which this object shall be created.  Conventionally, these constructors do nothing more than
        /// to invoke the appropriate base constructor: this configures some book-keeping operations so that the object
        /// is created in a fashion consistent with other DataObjects.
        /// </remarks>
        public InternalModelObject ( string name, DataObjectContainer owningContainer )
            : base ( name, owningContainer )
        {
            m_EditRequired = false;
            m_IncompatibleWithDPs = false;
            m_NeedsUpdate = false;
            m_UserFileImported = ImportationStatus.NotApplicable;
       
            // Every instance owns its own progress helper from the start, so the property is
            // non-null unless someone sets it to null later.
            m_ProgressHelper = new ProgressHelper ();
        }

        /// <summary>
        /// User authored cleanup callback, to be invoked by framework. Do not invoke directly.
        /// </summary>
        public void Clean ( IProtectedContext context )
        {
        }

        /// <summary>
        /// User authored delete callback, to be invoked by framework. Do not invoke directly.
        /// </summary>
        public void Delete ( IFullContext context )
        {
            // Only the import status is cleared on delete; the editing flags keep their values.
            this.m_UserFileImported = ImportationStatus.NotApplicable;
        }

        /// <summary>
        /// User authored post-resume command.  Not required in most cases.
        /// </summary>
        /// <param name="context">
        /// The context with which to perform post-resume actions.  Because resume
        /// operations must occur in a non-blocking manner that neither settles
        /// events nor propogates state invalidation, the context will be strictly protected.
        /// </param>
        public void PerformPostResumeStep ( PersistenceContext context )
        {
        }

        /// <summary>
        /// User authored reset behavior, to be invoked by framework.
        /// Do not invoke directly.
        /// </summary>
        public void Reset ( IProtectedContext context )
        {
            this.m_EditRequired = false;
            this.m_IncompatibleWithDPs = false;
            this.m_NeedsUpdate = false;
            
            // A mesh that was never applicable stays NotApplicable. Any other state goes back to
            // NotYetImported so the file has to be imported again.
            if (this.m_UserFileImported != ImportationStatus.NotApplicable)
                this.m_UserFileImported = ImportationStatus.NotYetImported;
        }

        /// <summary>
        /// Clears the same state as Reset but needs no context. It is used when a setting change or
        /// a deleted unit system forces the data to be discarded.
        /// </summary>
        internal void ResetDueToPropertyChange ()
        {
            this.m_EditRequired = false;
            this.m_IncompatibleWithDPs = false;
            this.m_NeedsUpdate = false;

            if ( this.m_UserFileImported != ImportationStatus.NotApplicable )
                this.m_UserFileImported = ImportationStatus.NotYetImported;
        }
        #endregion
        #endregion // IDataObjectOverrides
    }
}
