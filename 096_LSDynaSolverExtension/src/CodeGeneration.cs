/*
 * Writes C# source text into file.cs by reflecting over the executing assembly. Each concrete
 * class that implements an interface named IKeyWordSubset is created through its parameterless
 * constructor and asked for GetDefinition, and the result becomes a GetDefinition2 method listing
 * one Tuple.Create entry per returned tuple. An exception from one class is printed to the console
 * and that class is skipped, so later classes are still written.
 */
using System;
using System.IO;
using System.Reflection;

namespace LSDynaSolverExtension
{
    public static class CodeGeneration
    {
        public static void Generate()
        {
            var activeAssembly = Assembly.GetExecutingAssembly();
            var types = activeAssembly.GetTypes();
            // The path is relative, so the file lands in the current working directory, and this
            // constructor overwrites any file already there.
            StreamWriter outputFile = new StreamWriter("file.cs");

            foreach (var classType in types)
            {
                if (classType.IsClass && !classType.IsAbstract)
                {
                    var interfaceType = classType.GetInterface("IKeyWordSubset");
                    if (interfaceType != null)
                    {
                        try
                        {
                            var instance = activeAssembly.CreateInstance(classType.FullName);

                            var keyWordAssignmentFunction = (IKeyWordSubset)instance;

                            // CreateInstance returns null when no type of that name is found; the
                            // cast then yields null and the class is skipped.
                            if (keyWordAssignmentFunction != null)
                            {
                                var tuplesList = keyWordAssignmentFunction.GetDefinition();

                                outputFile.WriteLine("//"+ keyWordAssignmentFunction.GetType());
                                outputFile.WriteLine("public List<Tuple<Func<object>, string,int>> GetDefinition2()");
                                outputFile.WriteLine("{");
                                outputFile.WriteLine("return new List<Tuple<Func<object>, string, int>>");
                                outputFile.WriteLine("{");

                                foreach (var tuple in tuplesList)
                                {
                                    // Item2 fills both the lambda body and the quoted string, and
                                    // Item3 is written as the int.
                                    outputFile.WriteLine("Tuple.Create<Func<object>,string, int>(() =>" + tuple.Item2 + ",\"" + tuple.Item2 + "\"," + tuple.Item3 + "),");
                                }
                                outputFile.WriteLine("};");
                                outputFile.WriteLine("}");
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                    }
                }
            }

            
            // Closing flushes the buffered text; without it the end of the output may never reach
            // the file.
            outputFile.Close();
        }
    }
}
