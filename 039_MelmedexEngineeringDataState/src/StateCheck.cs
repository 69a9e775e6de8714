/*
 * Works out a state for an object by running state identifiers that are named in an
 * EngineeringData.config file beside the executing assembly, and records the result in
 * ResultCache. GetState loads the identifiers on first use, asks each one in turn, and stops at
 * the first answer that is supported, non-null and not OK; if none gives such an answer, it
 * reports OK. Every return from GetState first logs its result in ResultCache, which
 * ResultCache.GetState relies on to read the entry back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Reflection;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using MelmedexCore = Melmedex.Core;
using CoreCommands = Melmedex.Core.Commands;
using ProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using Melviren.ComponentSystem;


namespace Melmedex.EngineeringData.State
{
    internal class StateCheck
    {
        static internal readonly EDState NullState = new EDState(EnumState.OK, "");

        /// <summary>
        /// Null until the first load. InitializeIdentifier assigns an empty list before it can
        /// fail, so a failed load is never retried and later calls just return OK.
        /// </summary>
        static internal List<IStateIdentifier> identifiers;

        /// <summary>
        /// return a state
        /// </summary>
        /// <param name="edObject">a state owner</param>
        /// <returns>the state</returns>
        static public IState GetState(Object edObject)
        {
            // The right-hand call runs only when the list is still null.
            if (identifiers == null && !InitializeIdentifier())
            {
                ResultCache.LogValidation(edObject, NullState);
                return NullState;
            }

            bool isSupported = false;

            foreach (IStateIdentifier identifier in identifiers)
            {
                IState state = identifier.CheckState(edObject, out isSupported);
                // All three conditions must hold. MelmedexMaterialStateCheck, for example, returns
                // null for a non-material while still setting isSupported to true, so the next
                // identifier is asked.
                if (isSupported && state != null && state.State != EnumState.OK)
                {
                    ResultCache.LogValidation(edObject, state);
                    return state;
                }
            }

            /// Success...cache and return
            IState ok = new EDState(EnumState.OK, String.Empty);
            ResultCache.LogValidation(edObject, ok);
            return ok;
        }


        /// <summary>
        /// initialize identifier
        /// </summary>
        static private bool InitializeIdentifier()
        {
            identifiers = new List<IStateIdentifier>();
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the config document are not
            // fetched.
            doc.XmlResolver = null;
            try
            {
                // Load XML file
                string fpath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName + Path.DirectorySeparatorChar + "EngineeringData.config";
                if (!File.Exists(fpath))
                {
                    return false;
                }
                doc.Load(fpath);
            }
            catch (Exception)
            {
                return false;
            }

            // Retrive root element, report error for invalid root element
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != "EngineeringData")
            {
                return false;
            }

            // get StateCheck node
            XmlNode stateCheck = root.SelectSingleNode("StateCheck");

            // no state check XML node
            if (stateCheck == null)
            {
                return false;
            }

            // load state identifier
            XmlNodeList identifierNodes = stateCheck.SelectNodes("StateIdentifier[@enabled=\"true\"]");
            // Only StateIdentifier children whose enabled attribute is exactly "true" are
            // selected, in document order. That order sets which identifier's answer GetState
            // reports first.
            foreach (XmlNode identifierNode in identifierNodes)
            {
                if (identifierNode.Attributes["assembly"] == null || identifierNode.Attributes["class"] == null)
                {
                    continue;
                }

                string fpath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName + Path.DirectorySeparatorChar + identifierNode.Attributes["assembly"].Value;
                // The assembly path is relative to this assembly's folder. A missing file is
                // skipped, like an unknown class name.
                if (!File.Exists(fpath))
                {
                    continue;
                }
                Assembly assembly = Assembly.LoadFrom(fpath);
                if (assembly == null)
                {
                    continue;
                }
                try
                {
                    // CreateInstance yields null for an unknown class name, and "as" gives null
                    // for a type that is not an IStateIdentifier. Exceptions from the constructor
                    // are swallowed by the empty catch.
                    IStateIdentifier identifer = assembly.CreateInstance(identifierNode.Attributes["class"].Value) as IStateIdentifier;
                    if (identifer != null)
                    {
                        identifiers.Add(identifer);
                    }
                }
                catch (Exception)
                {
                }
             }

           // Returns true even when no identifier was added, in which case GetState reports OK for
           // every object.
           return true;
        } //InitializeIdentifier
    } //StateCheck
}
