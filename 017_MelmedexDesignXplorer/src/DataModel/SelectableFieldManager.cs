/*
 * Builds SelectableField data objects from a ROM info file and copies them between containers.
 * CreateSelectableFields does nothing unless the file exists; otherwise it clears the container's
 * SelectableField objects and creates one per extracted field. The DesignXplorer.RomApi feature
 * flag picks the extraction. With it on, the setup file is loaded through Setup and each result
 * becomes a field with its component ids. With it off, the first line of a legacy text file is
 * split into names, and X/Y/Z-prefixed names sharing a field name are merged into one field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using System.IO;
using Melmedex.Rom.Data;
using Melmedex.DesignXplorer.ParameterManager;
using System.Text.RegularExpressions;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    public class SelectableFieldManager
    {
        /// <summary>
        /// Path of the info file; it is read on each CreateSelectableFields call, not at
        /// construction.
        /// </summary>
        private string _infoFile;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="infoFile"></param>
        public SelectableFieldManager(string infoFile)
        {
            _infoFile = infoFile;
        }

        /// <summary>
        /// Update the selectable fields list in the parameter table
        /// </summary>
        public void CreateSelectableFields(DataObjectContainer owningContainer)
        {
            if (File.Exists(_infoFile))
            {
                owningContainer.DeleteDataObjectsByType("SelectableField");

                List<FieldInformation> FieldInfos = ExtractFields(owningContainer);

                foreach (FieldInformation FieldInfo in FieldInfos)
                {
                    SelectableFieldDataObject selectable = new SelectableFieldDataObject("SelectableField", owningContainer, FieldInfo);
                }
            }
        }

        public static void DuplicateSelectableFields(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataObjects.DataObjectContainer fromContainer, Melmedex.Core.DataModel.DataObjects.DataObjectContainer toContainer)
        {
            System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataObjects.DataObject> list = null;
            // The list is read under a read lock on the source and the copies are made under a
            // write lock on the target; the two locks are taken one after the other, never both at
            // once.
            using (((Melmedex.Core.Commands.IReadLockContainer)context).ContainerReadLock(fromContainer.ContainerReference))
            {
                list = fromContainer.GetDataObjectsByType("SelectableField");
            }
            using (((Melmedex.Core.Commands.IWriteLockContainer)context).ContainerWriteLock(toContainer.ContainerReference))
            {
                // Existing selectable fields in the target are replaced, not merged.
                toContainer.DeleteDataObjectsByType("SelectableField");
                foreach (SelectableFieldDataObject selField in list)
                {
                    new SelectableFieldDataObject(selField, toContainer);
                }
            }
        }


        private List<FieldInformation> ExtractFields(DataObjectContainer owningContainer)
        {
            if (Features.Current.GetFeatureState("DesignXplorer.RomApi").IsEnabled)
            {
                return ExtractFieldsFromROMSetupFile(owningContainer);
            }
            else
            {
                return ExtractFieldsForFluentUdfPrototype(owningContainer);
            }
        }

        /// <summary>
        /// Return the list of field for Melmedex.Rom format
        /// </summary>
        private List<FieldInformation> ExtractFieldsFromROMSetupFile(DataObjectContainer owningContainer)
        {

            Setup setup = new Setup();
            setup.LoadSetupConfiguration(_infoFile);

            List<FieldInformation> FieldInfos = new List<FieldInformation>();
            foreach (Result result in setup.Results)
            {
                FieldInfos.Add(new FieldInformation(result.Identifier.Id, result.Components.Select(comp => comp.Identifier.Id).ToList()));
            }
            return FieldInfos;
        }

        /// <summary>
        /// Return the list of field for the prototype format
        /// </summary>
        private List<FieldInformation> ExtractFieldsForFluentUdfPrototype(DataObjectContainer owningContainer)
        {
            // Only the first line is used; an empty file makes allLines[0] throw
            // IndexOutOfRangeException.
            string[] allLines = File.ReadAllLines(_infoFile);

            String FirstLine = allLines[0];
            string[] tab = FirstLine.Split(' ');

            List<string> arrayNames = tab.ToList();
            // The loop removes every "yes" token; "no" is removed only once.
            while (arrayNames.Remove("yes")) { }
            arrayNames.Remove("no");

            // check syntax for prototype name : xx-xxxxx
            Regex regexPrototypeName = new Regex("^[XYZ]{1,2}-.+");

            List<FieldInformation> FieldInfos = new List<FieldInformation>();

            // Names are taken from the front, and names merged into a group are removed as well,
            // so each name ends up in exactly one field.
            while (arrayNames.Count > 0)
            {
                // Use the first string in the list
                string arrayName = arrayNames.First();
                arrayNames.Remove(arrayName);

                // Prototype names have one or two of X, Y, Z before a dash, e.g. "XY-v".
                if (regexPrototypeName.Match(arrayName).Success)
                {
                    // For prototype, we have to look for other correspond acoording to the prefix and the field name
                    // example X-v and Y-v => V-v
                    int prefixPos = arrayName.IndexOf("-", System.StringComparison.InvariantCulture);
                    // For "X-v", prefix is "X" and fieldName is "v", and the group's first entry
                    // is written "X v".
                    string prefix = arrayName.Substring(0, prefixPos);
                    string fieldName = arrayName.Substring(prefixPos + 1);


                    List<string> fieldGrp = new List<string> { prefix + ' ' + fieldName };

                    // The field name is inserted into the pattern escaped and anchored at the
                    // end, so "X-v" gathers "Y-v" but not "Y-vel".
                    Regex searchOtherInPrototype = new Regex("^[XYZ]{1,2}-" + Regex.Escape(fieldName) + "$");
                    List<string> others = arrayNames.Where(f => searchOtherInPrototype.Match(f).Success).ToList();

                    foreach (string field in others)
                    {
                        // Each matched name keeps its own prefix with the dash turned into a
                        // space. So "Y-v" becomes "Y v", giving field "v" the components ["X v",
                        // "Y v"].
                        fieldGrp.Add(field.Replace('-', ' '));
                        arrayNames.Remove(field);
                    }

                    FieldInformation singleFieldInfo = new FieldInformation(fieldName, fieldGrp);
                    FieldInfos.Add(singleFieldInfo);
                }
                else
                {
                    // Any other name forms a field of its own, with every dash replaced by a
                    // space.
                    FieldInformation singleFieldInfo = new FieldInformation(arrayName.Replace('-', ' '));
                    FieldInfos.Add(singleFieldInfo);
                }
            }
            return FieldInfos;
        }
    }
}
