/*
 * Turns a Teamcenter configuration XML file into a collection of configurations, each with the
 * servers it defines. The constructor loads the whole document once. ReadConfiguration then walks
 * every /root/config element, keyed by its id attribute, and tries four server layouts in a fixed
 * order, stopping at the first that yields servers. Each reader reports failure as false rather
 * than throwing, so a missing or malformed section just moves on to the next layout.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.Locale;

namespace Melmedex.DesignModeler.Utilities.CAD
{
    public class TeamcenterConfigurationReader
    {
        XmlDocument configurationXMLDoc;

        ///ctor
        ///Constructor for TeamcenterConfigurationReader
        ///Reads the Teamcenter configuration file and creates a Teamcenter configuration collection
        public TeamcenterConfigurationReader(string PathToConfigurationXML)
        {
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(PathToConfigurationXML))
            {
                ArgumentNullException argNullEx = new ArgumentNullException(Message.Format("The configuration file name must be specified.", new Object[] { }));
                throw argNullEx;
            }

            this.configurationXMLDoc = new XmlDocument();
            // With no resolver, external references such as DTDs or entities in the file are not
            // fetched while loading.
            this.configurationXMLDoc.XmlResolver = null;
            this.configurationXMLDoc.Load(PathToConfigurationXML);
        }

        public Version GetVersion()
        {
            if (null == this.configurationXMLDoc)
            {
                return null;
            }
            XmlNode node = this.configurationXMLDoc.SelectSingleNode("/root/settings/version");
            // The value attribute must parse as a Version, for example "1.2" or "10.1.3". A
            // missing node or attribute throws NullReferenceException, and a malformed string
            // throws from the Version constructor.
            Version ver = new Version(node.Attributes["value"].InnerText);
            return ver;
        }

        public TeamcenterConfigurationCollection ReadConfiguration()
        {
            if (null == this.configurationXMLDoc)
            {
                return null;
            }

            // The version is read once here and handed to ReadT2T4Configuration, so a file without
            // /root/settings/version fails before any config is read.
            Version ver = GetVersion();

            XmlNodeList xmlNodes = this.configurationXMLDoc.SelectNodes("/root/config");

            // The {0} placeholder is filled with the location the document was loaded from.
            if (xmlNodes.Count <= 0)
            {
                Exception Ex = new Exception(Message.Format("The configuration file {0} does not contain any valid Teamcenter configuration.", new Object[] { this.configurationXMLDoc.BaseURI }));
                throw Ex;
            }

            List<TeamcenterConfiguration> configs = new List<TeamcenterConfiguration>();
            for (int i = 0; i < xmlNodes.Count; i++)
            {
                XmlNode configNode = xmlNodes[i];

                TeamcenterConfiguration tcConfig = new TeamcenterConfiguration(configNode.Attributes["name"].InnerText, configNode.Attributes["id"].InnerText);
                // The configuration is added before its servers are read, so one for which all
                // four readers return false still appears in the collection, with no servers.
                configs.Add(tcConfig);

                // Order matters: IIOP comes first, then HTTP, then the T2/T4 environs list, then
                // the tcdata folder. A config with several sections gets servers only from the
                // first one that succeeds.
                if (false == Read2TierConfiguration(tcConfig))                          //Can the servers be read and added ?
                    if (false == Read4TConfiguration(tcConfig))                         //Can the servers be read and added ?
                        if (false == ReadT2T4Configuration(tcConfig, ver))              //Can the servers be read and added ?
                            if (false == ReadTCDATAConfiguration(tcConfig))             //Can the servers be read and added ?
                                continue;                                               //There are no servers
            }
            return new TeamcenterConfigurationCollection(configs);
        }

        private bool Read2TierConfiguration(TeamcenterConfiguration tcConfig)
        {
            TeamcenterServer tcServer = null;

            try
            {
                // The id is placed inside the XPath predicate in single quotes, so each reader
                // finds only the config element whose id attribute equals it. If several configs
                // share an id, SelectSingleNode takes the first.
                XmlNode serversNode = this.configurationXMLDoc.SelectSingleNode("/root/config[@id='" + tcConfig.ID + "']/data/IIOPServers/servers");

                string serverName = (string)serversNode.Attributes["value"].InnerText;
                tcServer = new TeamcenterServer(serverName);

                //Both Server Name and Configuration folder are read
                XmlNode connectPortNode = this.configurationXMLDoc.SelectSingleNode("/root/config[@id='" + tcConfig.ID + "']/data/IIOPServers/connectPort");
                // A missing connectPort or configFolder node throws here, and the outer catch
                // turns that into false even though the servers value was already read.
                string connectPort = (string)connectPortNode.Attributes["value"].InnerText;

                XmlNode serverConfigPathNode = this.configurationXMLDoc.SelectSingleNode("/root/config[@id='" + tcConfig.ID + "']/data/IIOPServers/configFolder");
                string serverConfigPath = (string)serverConfigPathNode.Attributes["value"].InnerText;

                //Read tcserver.xml from the folder defined in the config.xml file, if it is available
                // retrive activator and name(if available)  and instantiate something similar to CORBALOC
                // with iiop://activator:port/name(if available)  OR iiop://activator:port
                try 
                {
                    // Any failure while reading tcserver.xml is swallowed, so the server is still
                    // added, just without IIOPURL and IIOPCommandWorkingDir.
                    XmlDocument tcServerxmlDoc = new XmlDocument();
                    tcServerxmlDoc.XmlResolver = null;
                    tcServerxmlDoc.Load(Path.Combine(serverConfigPath, "tcserver.xml"));

                    XmlNode implRepoAttNode = tcServerxmlDoc.SelectSingleNode("/ImplementationRepository/Servers");
                    String serverImplRepName = String.Empty;
		            try{
			            // The name attribute is preferred. When it is missing or empty, poa_name
			            // is used, and if both are absent the name stays empty.
			            serverImplRepName = implRepoAttNode.Attributes["name"].InnerText;
		            }catch(Exception){}
		            try{
			            if(String.IsNullOrEmpty(serverImplRepName)){
                            serverImplRepName = implRepoAttNode.Attributes["poa_name"].InnerText;
			            }
		            }catch(Exception){}
                    string Activator = implRepoAttNode.Attributes["activator"].InnerText;

                    string serverNamenew = "iiop:";
                    serverNamenew += Activator;
                    if (connectPort != String.Empty)
                    {
                        serverNamenew += ":" + connectPort;
                    }
                    // Traced: activator host1, port 1572 and name TcSrv give
                    // iiop:host1:1572/TcSrv; an empty port gives iiop:host1/TcSrv.
                    serverNamenew += "/" + serverImplRepName;
                    tcServer.IIOPURL = serverNamenew;
                    tcServer.IIOPCommandWorkingDir = serverConfigPath;
                }catch{}
            }
            catch
            {
                tcServer = null;
            }

            if (tcServer == null)
            {
                return false;
            }

            tcConfig.AddTeamcenterServer(tcServer);
            return true;
        }

        private bool Read4TConfiguration(TeamcenterConfiguration tcConfig)
        {
            TeamcenterServer tcServer = null;
            try
            {
                XmlNode serversNode = this.configurationXMLDoc.SelectSingleNode("/root/config[@id='" + tcConfig.ID + "']/data/HTTPServers/servers");
                string serverName = (string)serversNode.Attributes["value"].InnerText;
                tcServer = new TeamcenterServer(serverName);
            }
            catch (Exception)
            {
                tcServer = null;
            }

            if (tcServer == null)
            {
                return false;
            }

            tcConfig.AddTeamcenterServer(tcServer);
            return true;
        }

        private bool ReadT2T4Configuration(TeamcenterConfiguration tcConfig, Version version)
        {
            // This becomes true once servers are added here, so ReadTCDATAConfiguration is then
            // skipped.
            bool returnValue = false;

            try
            {
                XmlNode serversNode = this.configurationXMLDoc.SelectSingleNode("/root/config[@id='" + tcConfig.ID + "']/data/TcCSEnvironsT2andT4Component/environs");
                string serverName = (string)serversNode.Attributes["value"].InnerText;
                // Success means AddTeamcenterServers returned a non-null result for the environs
                // value read from the file. An exception from it counts as failure.
                returnValue = tcConfig.AddTeamcenterServers(serverName, version, true) != null;
            }
            catch (Exception)
            {
                returnValue = false;
            }

            return returnValue;
        }

        private bool ReadTCDATAConfiguration(TeamcenterConfiguration tcConfig)
        {
            TeamcenterServer tcServer = null;

            try
            {
                XmlNode tcDataNode = this.configurationXMLDoc.SelectSingleNode("/root/config[@id='" + tcConfig.ID + "']/data/tcdata/path");
                string tcDataFolder = (string)tcDataNode.Attributes["value"].InnerText;
                // This layout builds the server from the config id and the tcdata folder, not from
                // a server name.
                tcServer = new TeamcenterServer(tcConfig.ID, tcDataFolder);
            }
            catch (Exception)
            {
                tcServer = null;
            }

            if (tcServer == null)
            {
                return false;
            }

            tcConfig.AddTeamcenterServer(tcServer);
            return true;
        }
    }
}
