/*
 * Checks that the documentation extractor finds a member's XML documentation and falls back
 * through overridden and interface declarations. DocumentedAssembly compiles a small source into
 * Docs.dll in a fresh temporary folder. That source has an interface, an abstract class, a
 * subclass and a generic Box<T>. It writes a Docs.xml beside the DLL using the compiler's
 * member-ID format and loads the assembly from that path. xUnit builds it once for the class and
 * passes it to the DocumentationTests constructor. The tests find members by reflection, often on
 * closed generic types, and compare what GetDocumentation returns.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.DocumentationExtractor;
using Microsoft.CSharp;
using Xunit;

namespace Melmedex.Tests.P081
{
    /// <summary>
    /// Compiles a small assembly, writes its XML documentation file beside it in the layout the
    /// C# compiler gives it, once for the class, and loads the assembly.
    /// </summary>
    public class DocumentedAssembly
    {
        /// <summary>
        /// Circle's members and Shape's Area and Scale have no entries in the XML below, so looking
        /// them up must fall back to the declarations they override or implement.
        /// </summary>
        private const string Source = @"
namespace Docs
{
    public interface IShape
    {
        double Area { get; }
        void Scale(double factor);
    }

    public abstract class Shape : IShape
    {
        public virtual string Name(int language) { return """"; }
        public abstract double Area { get; }
        public abstract void Scale(double factor);
    }

    public class Circle : Shape
    {
        public override string Name(int language) { return ""circle""; }
        public override double Area { get { return 3.14; } }
        public override void Scale(double factor) { }
    }

    public class Box<T>
    {
        public int Put(T item, int count) { return count; }
        public int Put(T[] items) { return items.Length; }
        public U[] Convert<U>(System.Func<T, U> converter) { return new U[0]; }
    }
}";

        /// <summary>
        /// Member IDs follow the compiler's encoding: `1 marks a type with one type parameter and
        /// `0 its first parameter; ``1 marks a method with one type parameter and ``0 that
        /// parameter; {…} holds Func's type arguments.
        /// </summary>
        private const string Documentation = @"<?xml version=""1.0""?>
<doc>
    <assembly>
        <name>Docs</name>
    </assembly>
    <members>
        <member name=""T:Docs.IShape"">
            <summary>A shape.</summary>
        </member>
        <member name=""P:Docs.IShape.Area"">
            <summary>Area of the shape.</summary>
        </member>
        <member name=""M:Docs.IShape.Scale(System.Double)"">
            <summary>Scales the shape.</summary>
            <param name=""factor"">Scale factor.</param>
        </member>
        <member name=""M:Docs.Shape.Name(System.Int32)"">
            <summary>Name shown to the user.</summary>
        </member>
        <member name=""M:Docs.Box`1.Put(`0,System.Int32)"">
            <summary>
            Puts the item
            in the box.
            </summary>
            <param name=""item"">The item.</param>
            <param name=""count"">How many.</param>
            <returns>The number of items held.</returns>
            <remarks>Never fails.</remarks>
        </member>
        <member name=""M:Docs.Box`1.Put(`0[])"">
            <summary>Puts several items.</summary>
        </member>
        <member name=""M:Docs.Box`1.Convert``1(System.Func{`0,``0})"">
            <summary>Converts the items.</summary>
        </member>
    </members>
</doc>
";

        public Assembly Assembly { get; }

        public DocumentedAssembly()
        {
            string folder = Path.Combine(Path.GetTempPath(), "p081-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var parameters = new CompilerParameters
            {
                OutputAssembly = Path.Combine(folder, "Docs.dll")
            };
            parameters.ReferencedAssemblies.Add("System.Core.dll");
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, Source);
            // A compile error fails the fixture here, with all compiler errors joined into the
            // message.
            Assert.False(results.Errors.HasErrors, string.Join("\n", results.Errors.Cast<CompilerError>()));
            // The XML goes beside the DLL under the same base name, Docs.xml.
            File.WriteAllText(Path.Combine(folder, "Docs.xml"), Documentation);
            // LoadFrom keeps the assembly's location in the folder that also holds Docs.xml.
            Assembly = Assembly.LoadFrom(parameters.OutputAssembly);
        }

        public Type Type(string name)
        {
            // Callers pass names without the namespace; a generic type needs its arity suffix, as
            // in "Box`1".
            return Assembly.GetType("Docs." + name);
        }
    }

    public class DocumentationTests : IClassFixture<DocumentedAssembly>
    {
        private readonly DocumentedAssembly _docs;

        public DocumentationTests(DocumentedAssembly docs)
        {
            _docs = docs;
        }

        [Fact]
        public void ExtractsTheDocumentationOfAMemberFromTheCompilersXmlFile()
        {
            // Closed over string, Put(T, int) becomes Put(string, int), yet its entry is the open
            // one written with `0.
            MethodInfo put = _docs.Type("Box`1").MakeGenericType(typeof(string)).GetMethod("Put", new[] { typeof(string), typeof(int) });

            MemberDocumentation doc = AssembliesDocumentation.GetDocumentation(put);

            // Each summary line comes back without its XML indentation and followed by a newline,
            // the last line included.
            Assert.Equal("Puts the item" + Environment.NewLine + "in the box." + Environment.NewLine, doc.Summaries.Single());
            Assert.Equal("The item.", doc.Parameters["item"]);
            Assert.Equal("How many.", doc.Parameters["count"]);
            Assert.Equal("The number of items held.", doc.Returns.Single());
            Assert.Equal("Never fails.", doc.Remarks.Single());
            Assert.Empty(doc.Examples);
        }

        [Fact]
        public void TellsOverloadsAndGenericMethodsApartByTheirSignature()
        {
            Type box = _docs.Type("Box`1").MakeGenericType(typeof(int));

            var overload = AssembliesDocumentation.GetDocumentation(box.GetMethod("Put", new[] { typeof(int[]) }));
            // Convert is closed over string and must still match the ``1 entry.
            var generic = AssembliesDocumentation.GetDocumentation(box.GetMethod("Convert").MakeGenericMethod(typeof(string)));

            Assert.Equal("Puts several items.", overload.Summaries.Single());
            // Put(T[]) has no param elements, and Parameters is then null rather than an empty
            // collection.
            Assert.Null(overload.Parameters);
            Assert.Equal("Converts the items.", generic.Summaries.Single());
        }

        [Fact]
        public void FallsBackOnTheOverriddenAndTheInterfaceDeclaration()
        {
            Type circle = _docs.Type("Circle");

            // Circle.Name has no entry of its own and takes the summary of Shape.Name, which it
            // overrides.
            Assert.Equal("Name shown to the user.", AssembliesDocumentation.GetDocumentation(circle.GetMethod("Name")).Summaries.Single());
            // Circle.Area overrides the undocumented Shape.Area, which implements IShape.Area.
            Assert.Equal("Area of the shape.", AssembliesDocumentation.GetDocumentation(circle.GetProperty("Area")).Summaries.Single());
            // Shape.Scale is abstract and has no entry, so its parameter text comes from
            // IShape.Scale.
            Assert.Equal("Scale factor.", AssembliesDocumentation.GetDocumentation(_docs.Type("Shape").GetMethod("Scale")).Parameters["factor"]);
        }

        [Fact]
        public void AnAssemblyWithoutDocumentationFileGivesNoDocumentation()
        {
            // Looks up this test's own method, whose assembly the test expects to have no
            // documentation file beside it.
            Assert.Null(AssembliesDocumentation.GetDocumentation(GetType().GetMethod(nameof(AnAssemblyWithoutDocumentationFileGivesNoDocumentation))));
        }
    }
}
