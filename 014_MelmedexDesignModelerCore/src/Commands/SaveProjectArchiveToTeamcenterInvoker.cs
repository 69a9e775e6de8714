namespace Melmedex.DesignModeler.Core.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SaveProjectArchiveToTeamcenterInvoker
    {
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static string Name = "SaveProjectArchiveToTeamcenter";
        
        public SaveProjectArchiveToTeamcenterInvoker()
        {
        }
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                string ArchiveFileName, bool DeleteArchiveOnExit, string SSLCACertificateFile, 
                string TeamcenterUserName, string TeamcenterUserPassword, 
                string TeamcenterGroup, string TeamcenterRole, string TeamcenterLocale, 
                string TeamcenterDiscriminator, string ItemName, string ItemUID, 
                string ItemRevision, string ItemRevisionUID, string ItemSequence, 
                string DatasetDescription, string TeamcenterInstallationDirectory, 
                string TeamcenterConfigurationName, string TeamcenterServerPath, int WaitForExitMillisecond, 
                string DatasetRevisionOption, string ItemRevisionOption, string DatasetName)
        {
            SaveProjectArchiveToTeamcenterInvoker invoker = new SaveProjectArchiveToTeamcenterInvoker();
            invoker.SetArchiveFileName(ArchiveFileName);
            invoker.SetDeleteArchiveOnExit(DeleteArchiveOnExit);
            invoker.SetSSLCACertificateFile(SSLCACertificateFile);
            invoker.SetTeamcenterUserName(TeamcenterUserName);
            invoker.SetTeamcenterUserPassword(TeamcenterUserPassword);
            invoker.SetTeamcenterGroup(TeamcenterGroup);
            invoker.SetTeamcenterRole(TeamcenterRole);
            invoker.SetTeamcenterLocale(TeamcenterLocale);
            invoker.SetTeamcenterDiscriminator(TeamcenterDiscriminator);
            invoker.SetItemName(ItemName);
            invoker.SetItemUID(ItemUID);
            invoker.SetItemRevision(ItemRevision);
            invoker.SetItemRevisionUID(ItemRevisionUID);
            invoker.SetItemSequence(ItemSequence);
            invoker.SetDatasetDescription(DatasetDescription);
            invoker.SetTeamcenterInstallationDirectory(TeamcenterInstallationDirectory);
            invoker.SetTeamcenterConfigurationName(TeamcenterConfigurationName);
            invoker.SetTeamcenterServerPath(TeamcenterServerPath);
            invoker.SetWaitForExitMillisecond(WaitForExitMillisecond);
            invoker.SetDatasetRevisionOption(DatasetRevisionOption);
            invoker.SetItemRevisionOption(ItemRevisionOption);
            invoker.SetDatasetName(DatasetName);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                string ArchiveFileName, bool DeleteArchiveOnExit, string SSLCACertificateFile, 
                string TeamcenterUserName, string TeamcenterUserPassword, 
                string TeamcenterGroup, string TeamcenterRole, string TeamcenterLocale, 
                string TeamcenterDiscriminator, string ItemName, string ItemUID, 
                string ItemRevision, string ItemRevisionUID, string ItemSequence, 
                string DatasetDescription, string TeamcenterInstallationDirectory, 
                string TeamcenterConfigurationName, string TeamcenterServerPath, int WaitForExitMillisecond, 
                string DatasetRevisionOption, string ItemRevisionOption, string DatasetName)
        {
            SaveProjectArchiveToTeamcenterInvoker invoker = new SaveProjectArchiveToTeamcenterInvoker();
            invoker.SetArchiveFileName(ArchiveFileName);
            invoker.SetDeleteArchiveOnExit(DeleteArchiveOnExit);
            invoker.SetSSLCACertificateFile(SSLCACertificateFile);
            invoker.SetTeamcenterUserName(TeamcenterUserName);
            invoker.SetTeamcenterUserPassword(TeamcenterUserPassword);
            invoker.SetTeamcenterGroup(TeamcenterGroup);
            invoker.SetTeamcenterRole(TeamcenterRole);
            invoker.SetTeamcenterLocale(TeamcenterLocale);
            invoker.SetTeamcenterDiscriminator(TeamcenterDiscriminator);
            invoker.SetItemName(ItemName);
            invoker.SetItemUID(ItemUID);
            invoker.SetItemRevision(ItemRevision);
            invoker.SetItemRevisionUID(ItemRevisionUID);
            invoker.SetItemSequence(ItemSequence);
            invoker.SetDatasetDescription(DatasetDescription);
            invoker.SetTeamcenterInstallationDirectory(TeamcenterInstallationDirectory);
            invoker.SetTeamcenterConfigurationName(TeamcenterConfigurationName);
            invoker.SetTeamcenterServerPath(TeamcenterServerPath);
            invoker.SetWaitForExitMillisecond(WaitForExitMillisecond);
            invoker.SetDatasetRevisionOption(DatasetRevisionOption);
            invoker.SetItemRevisionOption(ItemRevisionOption);
            invoker.SetDatasetName(DatasetName);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static SaveProjectArchiveToTeamcenterInvoker Create()
        {
            return new SaveProjectArchiveToTeamcenterInvoker();
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetArchiveFileName(string ArchiveFileName)
        {
            _args["ArchiveFileName"] = ArchiveFileName;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetDeleteArchiveOnExit(bool DeleteArchiveOnExit)
        {
            _args["DeleteArchiveOnExit"] = DeleteArchiveOnExit;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetSSLCACertificateFile(string SSLCACertificateFile)
        {
            _args["SSLCACertificateFile"] = SSLCACertificateFile;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetTeamcenterUserName(string TeamcenterUserName)
        {
            _args["TeamcenterUserName"] = TeamcenterUserName;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetTeamcenterUserPassword(string TeamcenterUserPassword)
        {
            _args["TeamcenterUserPassword"] = TeamcenterUserPassword;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetTeamcenterGroup(string TeamcenterGroup)
        {
            _args["TeamcenterGroup"] = TeamcenterGroup;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetTeamcenterRole(string TeamcenterRole)
        {
            _args["TeamcenterRole"] = TeamcenterRole;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetTeamcenterLocale(string TeamcenterLocale)
        {
            _args["TeamcenterLocale"] = TeamcenterLocale;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetTeamcenterDiscriminator(string TeamcenterDiscriminator)
        {
            _args["TeamcenterDiscriminator"] = TeamcenterDiscriminator;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetItemName(string ItemName)
        {
            _args["ItemName"] = ItemName;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetItemUID(string ItemUID)
        {
            _args["ItemUID"] = ItemUID;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetItemRevision(string ItemRevision)
        {
            _args["ItemRevision"] = ItemRevision;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetItemRevisionUID(string ItemRevisionUID)
        {
            _args["ItemRevisionUID"] = ItemRevisionUID;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetItemSequence(string ItemSequence)
        {
            _args["ItemSequence"] = ItemSequence;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetDatasetDescription(string DatasetDescription)
        {
            _args["DatasetDescription"] = DatasetDescription;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetTeamcenterInstallationDirectory(string TeamcenterInstallationDirectory)
        {
            _args["TeamcenterInstallationDirectory"] = TeamcenterInstallationDirectory;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetTeamcenterConfigurationName(string TeamcenterConfigurationName)
        {
            _args["TeamcenterConfigurationName"] = TeamcenterConfigurationName;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetTeamcenterServerPath(string TeamcenterServerPath)
        {
            _args["TeamcenterServerPath"] = TeamcenterServerPath;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetWaitForExitMillisecond(int WaitForExitMillisecond)
        {
            _args["WaitForExitMillisecond"] = WaitForExitMillisecond;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetDatasetRevisionOption(string DatasetRevisionOption)
        {
            _args["DatasetRevisionOption"] = DatasetRevisionOption;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetItemRevisionOption(string ItemRevisionOption)
        {
            _args["ItemRevisionOption"] = ItemRevisionOption;
            return this;
        }
        
        public SaveProjectArchiveToTeamcenterInvoker SetDatasetName(string DatasetName)
        {
            _args["DatasetName"] = DatasetName;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
