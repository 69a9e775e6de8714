/*
 * Wraps a Teamcenter client type that is reached only through reflection. The constructor loads an
 * assembly from a path, looks up the wrapper type and caches its Login, CheckIn, Logout and
 * error-message methods, then builds one instance bound to a server path and certificate file.
 * Every public call forwards its arguments unchanged to the cached MethodInfo on that instance and
 * casts the result, so the loaded methods must return int or string as each wrapper expects.
 * CreateTeamcenterInstance must have created an instance before any of these calls, since they all
 * target the object it builds.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Melmedex.Core.Locale;

namespace Melmedex.DesignModeler.Utilities.CAD
{
    class TeamcenterAssembly
    {
        Type teamcenter = null;
        object teamcenterObject;

        public string TeamcenterServerPath;

        MethodInfo tcLogin;
        MethodInfo tcCheckIn;
        MethodInfo tcLogout;
        MethodInfo tcGetErrorMessage;
        MethodInfo tcGetDetailedErrorMessage;

        public TeamcenterAssembly(string AssemblyPath, string TeamcenterServerPath, string SSLCACertificateFile)
        {
            // The field is cleared just before the check, so in the constructor the branch always
            // runs, and the assembly is loaded and the methods looked up again for each new
            // wrapper.
            this.teamcenter = null;

            if (this.teamcenter == null)
            {
                ProxyTeamcenterDomain proxy = new ProxyTeamcenterDomain();
                System.Reflection.Assembly assembly = proxy.GetAssembly(AssemblyPath);

                // GetType returns null when this type name is absent from the loaded assembly, and
                // the GetMethod calls that follow then fail; each GetMethod returns null for a
                // missing method, which only surfaces when that call is invoked.
                this.teamcenter = assembly.GetType("Teamcenter.MELMEDEX.WBPlugInTCWrapper");
                this.tcLogin = this.teamcenter.GetMethod("Login");
                this.tcCheckIn = this.teamcenter.GetMethod("CheckIn");
                this.tcLogout = this.teamcenter.GetMethod("Logout");
                this.tcGetErrorMessage = this.teamcenter.GetMethod("GetErrorMessage");
                this.tcGetDetailedErrorMessage = this.teamcenter.GetMethod("GetDetailedErrorMessage");
            }

            CreateTeamcenterInstance(TeamcenterServerPath, SSLCACertificateFile);
        }

        public void CreateTeamcenterInstance(string TeamcenterServerPathNew, string SSLCACertificateFile)
        {
            if (teamcenter == null)
            {
                return;
            }
            else
            {
                // Recreation is skipped when the path matches the current one. On first use the
                // field is still null, so a null first path also skips creation and leaves
                // teamcenterObject unset.
                if (TeamcenterServerPath == TeamcenterServerPathNew)
                {
                    return;
                }
            }

            TeamcenterServerPath = TeamcenterServerPathNew;
            // The wrapper type needs a public constructor that takes the server path and then the
            // certificate file, in that order. Any earlier instance is simply replaced.
            this.teamcenterObject = Activator.CreateInstance(this.teamcenter, new object[] { TeamcenterServerPathNew, SSLCACertificateFile });
        }

        public int Login(string TeamcenterUserName, string TeamcenterUserPassword, string TeamcenterGroup, string TeamcenterRole, string TeamcenterLocale, string TeamcenterDiscriminator)
        {
            // Arguments are passed by position, so their order must match the wrapper's Login
            // signature. Exceptions thrown inside it arrive wrapped in TargetInvocationException.
            return (int)this.tcLogin.Invoke(this.teamcenterObject, new object[] { TeamcenterUserName, TeamcenterUserPassword, TeamcenterGroup, TeamcenterRole, TeamcenterLocale, TeamcenterDiscriminator });
        }

        public int Logout()
        {
            return (int)this.tcLogout.Invoke(this.teamcenterObject, null);
        }

        public int CheckIn(string ItemName, string ItemUID, string ItemRevision, string ItemRevisionUID, string DatasetName, string DatasetDescription, string DatasetType, string DatasetToolUsed, bool DatasetRevisionOption, string NamedReferece, string ArchiveFileName, string ArchiveFileDirectoryName, bool NamedReferenceIsText, bool NamedReferenceAllowReplace)
        {
            return (int)this.tcCheckIn.Invoke(this.teamcenterObject, new object[] {ItemName,
                                                                                    ItemUID,
                                                                                    ItemRevision,
                                                                                    ItemRevisionUID,
                                                                                    DatasetName,
                                                                                    DatasetDescription,
                                                                                    DatasetType,
                                                                                    DatasetToolUsed,
                                                                                    DatasetRevisionOption,
                                                                                    NamedReferece,
                                                                                    ArchiveFileName,
                                                                                    ArchiveFileDirectoryName,
                                                                                    NamedReferenceIsText,
                                                                                    NamedReferenceAllowReplace});
        }

        public string GetErrorMessage()
        {
            return (string)this.tcGetErrorMessage.Invoke(this.teamcenterObject, null);
        }

        public string GetDetailedErrorMessage()
        {
            return (string)this.tcGetDetailedErrorMessage.Invoke(this.teamcenterObject, null);
        }
    }

    /// <summary>
    /// Helper derived from MarshalByRefObject that loads the Teamcenter assembly
    /// so that types from it can be instantiated.
    /// </summary>
    class ProxyTeamcenterDomain : System.MarshalByRefObject
    {
        /// <summary>
        /// This is called on an instance made with new, so the assembly loads into the caller's own
        /// application domain. LoadFrom resolves the path and returns the loaded assembly.
        /// </summary>
        public System.Reflection.Assembly GetAssembly(string AssemblyPath)
        {
            try
            {
                //This function loads the Teamcenter assembly. The function returns an assembly object which we will be using when instantiating types from the Teamcenter assembly.
                return System.Reflection.Assembly.LoadFrom(AssemblyPath);
            }
            catch (Exception ex1)
            {
                throw ex1;
            }
        }
    }
}
