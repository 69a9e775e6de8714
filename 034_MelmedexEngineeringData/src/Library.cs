using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData
{
    [System.Runtime.InteropServices.GuidAttribute("5DA04A16-60AB-444f-B314-01995F6C2090")]
    public class Library : ILibrary, IDisposable
    {
        private bool _disposed;

        #region Constructor
        public Library()
        {
            // Child watching stays on until Dispose turns it off.
            _materials = new MaterialCollClass();
            ((EDBaseClass)_materials).WatchChildren = true;
        }
        #endregion

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // After the first call, later Dispose calls do nothing.
            if (!_disposed)
            {
                if (disposing)
                {
                    ((EDBaseClass)_materials).Dispose();
                }
                ((EDBaseClass)_materials).WatchChildren = false;
            }
            _disposed = true;
        }
        #endregion

        /// <summary>
        /// The new material is not added to this library.
        /// </summary>
        public IMaterial NewMaterial()
        {
            return new MaterialClass();
        }

        public string GetInternalName()
        {
            return "Default";
        }

        #region protected data
        protected MaterialCollClass _materials;
        #endregion protected data

        #region COM visible methods

        #region ILibrary Members
        public IMaterialColl GetMaterials()
        {
            return _materials;
        }

        public IEnumerable<IMaterial> Materials
        {
            get
            {
                // for backwards compatibility, lazily evaluate this property
                foreach (IMaterial currMat in _materials)
                {
                    yield return currMat;
                }
            }
        }

        public void SetInternalName(string name)
        {

        }

        //perform a look up on material name, Id and alias
        public IMaterial GetMaterialByName(string nameOfMaterial)
        {
            Melmedex.EngineeringData.Material.IMaterial materialFound;
            // start with perfect match
            foreach (Melmedex.EngineeringData.Material.IMaterial currMat in _materials)
            {
                materialFound = currMat;
                // Lookups run in a fixed order: exact display name, then transfer id, then
                // glossary tag, then toolbox key. Within each step the first material in
                // collection order wins.
                if (materialFound.DisplayName == nameOfMaterial)
                {
                    return materialFound;
                }
            }
            // in case of single material selection during scripting
            // CAE sends the Id of the material. It may happen that matched with
            // DisplayName or without DisplayName or may not match at all       

            if (nameOfMaterial.Length == System.Guid.Empty.ToString().Length)
            {
                // Transfer ids are compared only when the name is exactly as long as a GUID's
                // string form. Names of any other length skip this loop.
                foreach (Melmedex.EngineeringData.Material.IMaterial currMat in _materials)
                {
                    materialFound = currMat;
                    if (materialFound.DataTransferID == nameOfMaterial)
                    {
                        return materialFound;
                    }
                }
            }
            // if still does not match then if it is a mat register material
            foreach (Melmedex.EngineeringData.Material.IMaterial currMat in _materials)
            {
                // using Glossary value, as it will have glossary value set always
                materialFound = currMat;
                // The angle brackets make the name match a whole tag, so "Steel" finds "<<Steel>>"
                // but not "<<Steel 2>>".
                if (materialFound.Glossary.Contains("<<" + nameOfMaterial + ">>"))
                {
                    return materialFound;
                }
            }

            // if still not found then it can be from the Toolbox of Add/Modify source 
            // as we need label, source name and toolkit name the string should have 
            // this in following format:
            // LABEL::SOURCE_NAME::TOOLKIT_NAME
            var strArry = nameOfMaterial.Split(new string[] { "::" }, StringSplitOptions.None);
            // StringSplitOptions.None keeps empty parts, so "A::::C" still gives three parts with
            // an empty source name. Any other part count skips the toolbox lookup.
            if (strArry.Count() == 3)
            {
                IMaterial tempMaterial = _materials.GetByLookUp(strArry[0], strArry[1], strArry[2]);
                if (tempMaterial != null)
                {
                    return tempMaterial;
                }
            }

            return null;
        }

        // Typical use case for this is to find if an imported material is already present
        // (but not with identical DisplayName)
        public IMaterial GetSimilarMaterial(IMaterial inputMaterial)
        {
            string stemp, s1, s2;
            foreach (Melmedex.EngineeringData.Material.IMaterial materialFound in _materials)
            {
                stemp = "";
                // Both names go through the same trimming before comparison. A match also needs
                // EqualsTo to hold, so a shared name alone is not enough.
                s1 = Util.GetTrimmedString(inputMaterial.DisplayName, " #", out stemp);
                s2 = Util.GetTrimmedString(materialFound.DisplayName, " #", out stemp);
                if ((s1 == s2) && materialFound.EqualsTo(inputMaterial))
                {
                    return materialFound;
                }
            }
            return null;
        }

        public string AddUniqueMaterial(IMaterial inputMaterial)
        {
            // The caller's object is renamed before it is added, and the returned name may differ
            // from the one passed in.
            inputMaterial.DisplayName = _materials.GetUniqueName(inputMaterial.DisplayName);
            ((GenericCollectionImpl<IMaterial>)_materials).Add(inputMaterial);
            return inputMaterial.DisplayName;
        }
        #endregion ILibrary Members
        #endregion COM visible methods
    }
}
