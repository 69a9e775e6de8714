using System;
using System.Collections.Generic;

using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.AUTODYNUtils;

namespace Melmedex.EngineeringData.AutoDynReader
{
    #region IFactory

    /// <summary>
    /// Lets the factory hold creators for different model types in one dictionary.
    /// </summary>
    internal interface IFactoryItem
    {
        AUTODYNModel New();
    }

    class FactoryItem<T> : IFactoryItem where T : AUTODYNModel, new()
    {
        public AUTODYNModel New()
        {
            return new T();
        }
    }

    // KeyType by value
    internal class Factory<K, T> : IFactory<K, T> where K : IComparable where T : AUTODYNModel, new()
    {
        public void Add<V>(K key) where V : T, new()
        {
            elements.Add(key, new FactoryItem<V>());
        }

        /// <summary>
        /// An unknown key returns a plain T instead of null, so callers always get a model and the
        /// null check never catches an unregistered name.
        /// </summary>
        public T Create(K key)
        {
            if (elements.ContainsKey(key))
            {
                return (T)elements[key].New();
            }
            else
            {
                return new T();  // problem...
            }
        }
        private Dictionary<K, IFactoryItem> elements = new Dictionary<K, IFactoryItem>();
    }
    
    #endregion

    // The reader factory provides instances of AUTODYNModels. Each model class reads a different part of the XML file.
    // The models can be accessed by passing the model's key
    public class ReaderFactory
    {
        private ReaderFactory()
        {
        }

        /// <summary>
        /// Lazy and not thread-safe; the registry is built only once, on the first call.
        /// </summary>
        public static ReaderFactory getInstance()
        {
            #region objects
            if (_instance == null)
            {
                _instance = new ReaderFactory();

                _factoryMap = new Factory<string, AUTODYNModel>();

                // IMPORTANT note for models!!! These models are required so that the XML data is transferred properly to the Models
                // that wants to use the data but if these models are to be used in the AutoDYNModel class below, then you
                // need to make sure that there is a corresponding 1.2 property in the AutoDYN.Material.XML file.
                _factoryMap.Add<CompactionEOSModel>("Compaction EOS");
                _factoryMap.Add<PolynomialEOSModel>("Polynomial EOS");
                _factoryMap.Add<PorousEOSModel>("Porous EOS");
                _factoryMap.Add<ShockEOSModel>("Shock EOS");

                _factoryMap.Add<CowperSymondsModel>("Cowper Symonds Strength");
                _factoryMap.Add<CrackSofteningFailureModel>("Crack Softening Failure");
                _factoryMap.Add<JohnsonCookFailureModel>("Johnson Cook Failure");
                _factoryMap.Add<JohnsonCookStrengthModel>("Johnson Cook Strength");
                _factoryMap.Add<JohnsonHolmquistModel>("Johnson-Holmquist Strength");
                _factoryMap.Add<MOGranularModel>("MO Granular");
                _factoryMap.Add<RHTConcreteModel>("RHT Concrete Strength");
                // Reads the geological form of Drucker-Prager from the XML.
                _factoryMap.Add<DruckerPragerModel>("Drucker-Prager Strength");                // This class is exclusively based on reading the geological part of the XML
                                                                                               // You can see in the material XML, it will read DruckerPrager1.2 and not DruckerPrager1.3

                _factoryMap.Add<VonMisesModel>("Bilinear Isotropic Hardening");
                _factoryMap.Add<PiecewiseJohnsonCookModel>("Multilinear Isotropic Hardening");
                _factoryMap.Add<HyperElasticModel>("Hyperelastic Strength");
                _factoryMap.Add<PlasticStrainFailureModel>("Plastic Strain Failure");
                _factoryMap.Add<PrincipalStrainFailureModel>("Principal Strain Failure");
                _factoryMap.Add<PrincipalStressFailureModel>("Principal Stress Failure");
                _factoryMap.Add<StochasticFailureModel>("Stochastic Failure");
                _factoryMap.Add<ZerilliArmstrongModel>("Zerilli Armstrong Strength");
                _factoryMap.Add<SteinbergGuinanStrengthModel>("Steinberg Guinan Strength");
                _factoryMap.Add<TensilePressureFailureModel>("Tensile Pressure Failure");
                _factoryMap.Add<PAlphaModel>("P-alpha EOS");
            }
            #endregion
            return _instance;
        }

        public AUTODYNModel GetAUTODYNModel(string sPropertyName)
        {
            AUTODYNModel pAutoDynModel = null;
            if (sPropertyName != null)
            {
                // The model's own Name, when set, is used in place of the requested key to look up
                // the property template.
                pAutoDynModel = _factoryMap.Create(sPropertyName);
                if (pAutoDynModel != null)
                {
                    IMaterialProperty pMaterialProperty = new Melmedex.EngineeringData.Material.MaterialPropertyClass();
                    if(pAutoDynModel.Name != null )
                    {
                        sPropertyName = pAutoDynModel.Name;
                    }
                    
                    IMaterialProperty pProperty = Utils.MasterMaterial120.GetPropertyByType(sPropertyName);

                    if (pProperty == null)
                    {
                        pProperty = Utils.MasterMaterial.GetPropertyByType(sPropertyName);
                    }

                    if (pProperty != null)
                    {
                        // The model gets a cloned copy, so filling data does not change the shared
                        // metadata. If no template is found, the model gets an empty property.
                        pMaterialProperty.Clone(pProperty);
                    }

                    // set property to fill data into (could not find an outside-in interface to do so, so I
                    // used a setter here)
                    pAutoDynModel.Property = pMaterialProperty;
                }
            }
            return pAutoDynModel;
        }

        static private ReaderFactory _instance;
        static private Factory<string, AUTODYNModel> _factoryMap;       // key is a string
    }
}
