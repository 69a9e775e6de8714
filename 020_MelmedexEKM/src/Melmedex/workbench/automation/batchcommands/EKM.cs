
using System;
using System.IO;


using Melmedex.EKM.Commands;
using Melmedex.EKM.IO;
using Melmedex.EKM.Models;

namespace melmedex.workbench.automation.batchcommands
{
    /// <summary>
    /// EKM Batch Command Class
    /// </summary>
    public class EKM : System.IDisposable
    {
        /// <summary>
        /// Every public method delegates to this builder, which is created once in the constructor
        /// and released in Dispose, so calls made after Dispose reach a disposed builder.
        /// </summary>
        internal ProjectBuilder _project;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wbpzFilePath"></param>
        public EKM(string wbpzFilePath)
        {
            // The path is handed to the builder unchanged; nothing here checks that the file
            // exists or that it has a .wbpz extension.
            _project = new ProjectBuilder(wbpzFilePath);
        }

        #endregion

        #region Scripting Commands
        /// <summary>
        /// Save the active project to EKM repository.  It checks to see if the project has changes to be saved before saving to the repository
        /// and notifies the user at the end about whether it saved in the upload.
        /// </summary>
        /// <remarks>
        /// Note that the screenshot in the repository won't be the view
        /// as it was on the screen (the scaling and panning, but for MELMEDEX Workbench 14, it will have all the application color schemes according to what was current for the application
        /// at that time)....it is the last view that was saved with the database (which is the results data and project definition)
        /// In Workbench 16, it will have the view as present on screen as the InGest Plugin must be running when you save to get the updated screenshot.
        /// </remarks>
        /// <example>
        /// The following example illustrates the saving of the specified archive to the specified EKM repository and updates the timestamp in the specified EKM record file. The additional
        /// arguments specify, in order:<br />
        /// (1)  Whether to obtain exclusive control for the archive after successful EKM upload (GetExclusiveControl).<br />
        /// (2)  Whether to place the uploaded archive under version control (PlaceUnderVersionControl).<br />
        /// (3)  Whether to check out the archived project after uploaded to EKM and placing it under version control (Checkout).<br />
        /// (4)  Whether or not to overwrite existing records for the same archive name (OverwriteRecord).<br />
        /// <code>
        ///     
        ///   EKM.UploadToRepository(r"C:\\Users\\anyuser\\path_to_my_wbpz_file.wbpz", r"$/path_to_my_EKM_repository", True, True, True, True)
        /// </code>
        /// </example>
        /// <param name="ArchiveFilePath">Local archive file path for the project requested</param>
        /// <param name="RepositoryFolderPath">Repository folder path to link records with</param>
        /// <param name="GetExclusiveControl">Boolean flag indicating whether to obtain exclusive control for the archive after successful EKM upload</param>
        /// <param name="PlaceUnderVersionControl">Boolean flag indicating whether to place the uploaded archive under version control</param>
        /// <param name="Checkout">Boolean flag indicating whether to check out the archived project after uploaded to EKM and placing it under version control</param>
        /// <param name="Comments">User comments added to data</param>
        /// <param name="OverwriteRecord">Boolean flag to overwrite record if it already exists for the archive file</param>
        public void UploadToRepositoryAndWait(string ArchiveFilePath, string RepositoryFolderPath,
            bool GetExclusiveControl, bool PlaceUnderVersionControl, bool Checkout, string Comments, bool OverwriteRecord)
        {
            // Arguments are forwarded in the same order as declared, so the three control flags
            // and the overwrite flag keep their positions; reordering parameters here silently
            // swaps their meaning for script callers.
            _project.UploadToRepositoryAndWait(ArchiveFilePath, RepositoryFolderPath,
                   GetExclusiveControl, PlaceUnderVersionControl,
                   Checkout, Comments, OverwriteRecord);
        }
        /// <summary>
        /// Save the active project to EKM repository.  It checks to see if the project has changes to be saved before saving to the repository
        /// and notifies the user at the end about whether it saved in the upload.
        /// </summary>
        /// <remarks>
        /// Note that the screenshot in the repository won't be the view
        /// as it was on the screen (the scaling and panning, but for MELMEDEX Workbench 14, it will have all the application color schemes according to what was current for the application
        /// at that time)....it is the last view that was saved with the database (which is the results data and project definition).
        /// In Workbench 16, it will have the view as present on screen as the InGest Plugin must be running when you save to get the updated screenshot.
        /// </remarks>
        /// <example>
        /// <code>
        /// def HelloEKMRepo(wb2=None, destFolder = []):
        ///    #Path variables
        ///    currentPath = os.getcwd()
        ///    workingDir = os.path.join(currentPath,'HelloEKM_Files')
        ///    dataDir = os.path.join(workingDir,'data')
        ///
        ///    #Some parameter values
        ///    overwrite = False
        ///        
        ///    #copy over the asynchronous option from the wb2 connection variable or use default
        ///    if wb2 is None:
        ///       wb2 = melmedex.workbench.pythonclient.client.Client()
        ///
        ///    #Connect to Workbench server
        ///    wb2.connect("EKMHelloWorld")        
        ///
        ///    project = wb2.project    
        ///       
        ///    #initialize credentials.  The username and passwords can be left blank
        ///    #if set using the <UserAuthorizations> in the registry key string, e.g.,
        ///    # <EKMBatchSession Enabled="1" URL="http://127.0.0.1:8080/com.melmedex.ingress.server/server" HubURL="https://127.0.0.1/ekm/repositories">
        ///    #    <UserAuthorizations>
        ///    #         <_Auth username="anyuser", password="myEKMPassword"/>
        ///    #         <_Auth username="someoneelse", password="theirEKMPassword"/>
        ///    #    </UserAuthorizations>
        ///    #</EKMBatchSession>
        ///    userName = "anyuser" #input a valid EKM user (or leave empty "" if configured internally)
        ///    password = "password4anyuser" 
        ///    credentials = [userName, password]
        ///     
        ///    ekm = wb2.EKM.EKM.instance(credentials)
        ///
        ///    #there may be several connections found in the list that have connected to the repository. 
        ///    #in this instance we will just choose the first one and note they can be
        ///    #different versions of the repository if you access different servers over different ports
        ///    url = ekm.GetActiveConnections().get(0,'')
        ///    time.sleep(3)
        ///
        ///    print ('Using EKM server URI ' + str(url))
        ///    
        ///    userFolder = ekm.GetUserFolderPath(url)
        ///    cacheFolder = ekm.GetCacheFolderPath(url)
        ///
        ///    #Get user given name and folders info.
        ///    userName = ekm.GetUserName(url)
        ///    print ("User name is " + str(userName) +": " + userFolder)
        ///
        ///
        ///    #Preparing to create a project and save it on the EKM server 
        ///    uploadFilePath = os.path.join(dataDir, 'HelloEKM.wbpz')            
        ///    archiveFilePath = os.path.join(dataDir, 'HelloEKM.wbpz')
        ///    wb2.project.Open(FilePath=archiveFilePath)
        ///    localRepositoryRecordFilePath = wb2.project.FolderPath + "/.ekmRepository.xml"
        ///    
        ///    #EKMBatch Repository path
        ///    checkinFolder ="$/Batch"    
        ///    #EKMBatch Repository path.  Confirm you want to overwrite a record that already exists.
        ///    print ('Saving to : ' + checkinFolder + 'with wbpz filename ' + uploadFilePath)
        ///    ekm.UploadToRepositoryAndWait(uploadFilePath, checkinFolder, False, False, False, ".HelloEKMRepo:Saved in EKM", overwrite)
        /// </code>
        /// </example>
        public void UploadToRepository(string ArchiveFilePath, string RepositoryFolderPath,
            bool GetExclusiveControl, bool PlaceUnderVersionControl, bool Checkout, string Comments, bool OverwriteRecord)
        {
            // Same forwarding as UploadToRepositoryAndWait but to the builder's non-waiting
            // variant, so control can return to the script before the upload finishes and nothing
            // here reports whether it succeeded.
            _project.UploadToRepository(ArchiveFilePath, RepositoryFolderPath,
                   GetExclusiveControl, PlaceUnderVersionControl,
                   Checkout, Comments, OverwriteRecord);
        }
        #endregion

        // IDisposable
        public void Dispose()
        {
            // Disposing the wrapper disposes the shared builder; the wrapper keeps no other state,
            // so it cannot be reused afterwards.
            _project.Dispose();
        }
    }
}
