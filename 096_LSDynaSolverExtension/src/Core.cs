/*
 * Builds the material, thermal material and EOS registries once, in the static constructor, by
 * scanning the calling assembly for concrete classes that implement interfaces named
 * IMaterialKeyWord, IThermalMaterialKeyWord or IEosKeyWord. Each match is instantiated, keyed by
 * the first entry of its Names, and stored both as an instance and as a Create delegate bound to
 * that instance. The finished dictionaries then replace whatever MaterialFactory and EosFactory
 * held. Initialize has an empty body; calling it makes the runtime run the static constructor, so
 * the factories are filled before use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace LSDynaSolverExtension
{
    public static class Core
    {
        static Core()
        {
            var activeAssembly = Assembly.GetCallingAssembly();
            var types = activeAssembly.GetTypes();
            var materialDictionary = new Dictionary<string, IMaterialKeyWord>();
            var materialFactory = new Dictionary<string, MaterialDelegate>();
            var thermalMaterialDictionary = new Dictionary<string, IThermalMaterialKeyWord>();
            var thermalFactory = new Dictionary<string, ThermalMaterialDelegate>();
            var eosDictionary = new Dictionary<string, IEosKeyWord>();
            var eosFactory = new Dictionary<string, EosDelegate>();

            foreach (var type in types)
            {
                // The three interface checks are independent, so a class implementing two of them
                // is instantiated once per interface and registered in both registries.
                if (type.IsClass && !type.IsAbstract)
                {
                    var interfaceType = type.GetInterface("IMaterialKeyWord");
                    var thermalinterfaceType = type.GetInterface("IThermalMaterialKeyWord");
                    var eosinterfaceType = type.GetInterface("IEosKeyWord");
                    if (interfaceType != null)
                    {
                        // An exception thrown while creating any instance escapes the static
                        // constructor as a TypeInitializationException, and none of the factory
                        // properties are assigned.
                        var instance = activeAssembly.CreateInstance(type.FullName);
                        if (instance != null)
                        {
                            var materialKeyWord = (IMaterialKeyWord)instance;

                            // Types whose Names list is empty all share the empty key. Keys are
                            // written through the indexer, so a later type with the same key
                            // replaces an earlier one, and GetTypes guarantees no order.
                            var dictKey = "";
                            if (materialKeyWord.Names.Count > 0)
                                dictKey = materialKeyWord.Names.First();
                            materialDictionary[dictKey] = materialKeyWord;
                            // The delegate is bound to the same instance stored in the dictionary
                            // above, so both maps point to one object per key.
                            materialFactory[dictKey] = materialKeyWord.Create;
                        }
                    }

                    if (thermalinterfaceType != null)
                    {
                        var instance = activeAssembly.CreateInstance(type.FullName);
                        if (instance != null)
                        {
                            var materialKeyWord = (IThermalMaterialKeyWord)instance;

                            var dictKey = "";
                            if (materialKeyWord.Names.Count > 0)
                                dictKey = materialKeyWord.Names.First();
                            thermalMaterialDictionary[dictKey] = materialKeyWord;
                            thermalFactory[dictKey] = materialKeyWord.Create;
                        }
                    }

                    if (eosinterfaceType != null)
                    {
                        var instance = activeAssembly.CreateInstance(type.FullName);
                        if (instance != null)
                        {
                            var materialKeyWord = (IEosKeyWord)instance;

                            var dictKey = "";
                            if (materialKeyWord.Names.Count > 0)
                                dictKey = materialKeyWord.Names.First();
                            eosDictionary[dictKey] = materialKeyWord;
                            eosFactory[dictKey] = materialKeyWord.Create;
                        }
                    }
                }
            }

            MaterialFactory.MaterialDictionary = materialDictionary;
            MaterialFactory.Factory = materialFactory;
            MaterialFactory.ThermalMaterialDictionary = thermalMaterialDictionary;
            MaterialFactory.ThermalFactory = thermalFactory;
            EosFactory.EosDictionary = eosDictionary;
            EosFactory.Factory = eosFactory;
        }

        public static void Initialize()
        {
        }


    }
}
