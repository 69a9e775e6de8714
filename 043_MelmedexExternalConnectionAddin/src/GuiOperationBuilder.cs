using Microsoft.CSharp;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// This class generates and compiles Gui operations given the inputs
    /// from a script snippet. It records all the gui operations it builds
    /// as a dictionary maintained by the project with all the gui operations
    /// and the resp. data container references. This is used to display only the
    /// gui operations of the container that is being executed, from the toolbox.
    /// </summary>
    public class GuiOperationBuilder
    {
        #region Gui Operation Attribute Parameters
        // Name of the operation
        private string _name = "GuiOperation";
        // Weight of the operation
        private float _weight = 2.0f;
        // Which language are the commands in?
        [Flags]
        private enum CodeType { CSharp = 0, Python = 1 }
        // USeful in the context scenarios. Choice of two options - ContextMenuEntry or Toolbar
        private String _operationType = "ContextMenuEntry";
        // Would be the tooltip displayed 
        private string _tooltip = "GUI Operation";
        // The text that gets displayed
        private string _entryName = "_name";
        // Image to be displayed for the button or menu entry
        private string _image;
        // The class variable representing the commands that need to be executed 
        // with every invocation of the gui operation
        private string _invokeCommands;
        // A C#/Ironpython script
        private  CodeType _codeType;
        #endregion

        #region Code to be executed for callback
        // This snippet contains code that is generally used for a callback operation. This means 
        // the check to see if the item needs to be displayed or invoked. This code checks if
        // a container is selected and if the type of the container is "ExternalConnectionAddin...".
        // If not the entry is not displayed - this becomes relevant in the context scenario, the 
        // entry is not displayed in the context menu of any other container.
        private const string callBackCodex = @"            
            guiInformation.Visible = false;
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference selectedContainer = guiInformation.View.GetSingleUISelection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            if (selectedContainer != null && guiInformation.QueryContext.Project.GetContainerType(selectedContainer) == ""Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer"")
            {
                guiInformation.Visible = true;
            }
        ";

        // Simpler alternative to above snippet. Simply shows the operation in the view that
        // it is registered for
        private const string callBackCode = "guiInformation.Visible = true;";

        #endregion

        #region Code executed during invocation
        // The code specified by the user is added as a file and executed upon
        // operation invocation
        private const string interpCode = @"
            string scriptString = @""{0}"";
            Melmedex.Core.Scripting.IScriptingEngine scriptEngine = Melmedex.Core.Scripting.ScriptingEngineFactory.GetScriptingEngine();
            scriptEngine.Execute(scriptString);
        ";
        
        // This block of code is used to execute an Invoke operation. It assumes that
        // the "invokeCommands" Class member variable contains the code to be executed.
        private const string executeCommand = @"                     
            string guiOperationName = @""{0}"";            
            IProgressMonitor progressMonitor = new Melmedex.UI.ProgressMonitor ();
            DataContainerReference selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();                 
            Melmedex.ExternalConnectionAddin.ExecuteOperationCommand.InvokeAndWait(context.CommandContext, progressMonitor, selectedContainer, guiOperationName);";

        // This block of code is used to execute an Invoke operation for a toolbar button . It assumes that
        // the "invokeCommands" Class member variable contains the code to be executed.
        private const string executeCommandForToolBar = @"                     
            string guiOperationName = @""{0}"";
            DataContainerReference toolbarCRef = Melmedex.ExternalConnectionAddin.GetToolbarContainerQuery.InvokeAndWait(context.CommandContext);
            IProgressMonitor progressMonitor = new Melmedex.UI.ProgressMonitor ();                 
            Melmedex.ExternalConnectionAddin.ExecuteOperationCommand.InvokeAndWait(context.CommandContext, progressMonitor, toolbarCRef, guiOperationName);";
        #endregion
        /// <summary>
        /// Constructor called by the Gui operation builder script.
        /// </summary>
        /// <param name="name">Unique name used to identify a Gui Operation</param>
        /// <param name="source">The code executed during invocation, Python/C#</param>
        /// <param name="codetype">The language specified by the user</param>
        /// <param name="tooltip">The tooltip text for a button</param>
        public GuiOperationBuilder(string name, float priority, string source, string codetype, string image, string tooltip)
        {
            _name = name;
            _weight = priority;
            _invokeCommands = source;
            try
            {
                // Enum.Parse accepts the member names "CSharp" and "Python", case-sensitively, or
                // their numeric values. Any other input, including null, is reported as an
                // unsupported language.
                _codeType = (CodeType)Enum.Parse(typeof(CodeType), codetype);
            }
            catch
            {
                throw new NotSupportedException("The language specified is not supported");
            }
            _image = image;
            // A null tooltip falls back to the operation name. This constructor keeps the default
            // context menu type and the "_name" entry marker.
            _tooltip = (tooltip == null ? name : tooltip);
        }

        /// <summary>
        /// Constructor called by the Gui operation builder script.
        /// </summary>
        /// <param name="name">Unique name used to identify a Gui Operation</param>
        /// <param name="entry">The text that appears in the entry(only for context)</param>
        /// <param name="source">The code executed during invocation, Python/C#</param>
        /// <param name="codetype">The language specified by the user</param>
        /// <param name="operationType">Display type - Context or Toolbar</param>
        /// <param name="tooltip">The tooltip text for a button</param>
        public GuiOperationBuilder(string name, string entry, float priority, string source, string codetype, string operationType, string image, string tooltip)
        {
            _name = name;
            _weight = priority;
            _invokeCommands = source;
            // An empty entry text falls back to the operation name. A null entry text is stored as
            // null.
            _entryName = (entry == "" ? name : entry);
            _tooltip = (tooltip == null ? name : tooltip);
            try
            {
                _codeType = (CodeType)Enum.Parse(typeof(CodeType), codetype);
            }
            catch
            {
                throw new NotSupportedException("The language specified is not supported");
            }

            _operationType = operationType;
            _image = image;
        }

        /// <summary>
        /// Main method - it tries to compile the generated Gui operation into an object instance 
        /// Snippet that shows how to dynamically create and compile a gui operation:
        /// http://msdn2.microsoft.com/en-us/library/ms172078.aspx
        /// </summary>
        public GuiOperation CreateCode(DataContainerReference container)
        {
            CSharpCodeProvider provider = new CSharpCodeProvider();
            CodeDomProvider compiler = CodeDomProvider.CreateProvider("CSharp");

            // Create a code compilation unit 
            CodeCompileUnit compileUnit = new CodeCompileUnit();
            
            // The assemblies required for any dynamically generated code need to reference System.Dll 
            // and this executing assembly, at a minimum.  In this example, we will add the entire 
            // shipping directory of the product 

            // Imports referenced - some part of the workbench assemblies are referenced since different
            // assemblies contain classes that need to be inheritted for a gui operation.
            foreach (Assembly assem in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    // References only non-GAC assemblies loaded from the workbench install
                    // directory whose names do not contain "Microsoft". Assemblies whose Location
                    // cannot be read are skipped by the empty catch.
                    if (assem.GlobalAssemblyCache == false && assem.Location.StartsWith(Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath) && !(assem.FullName.Contains("Microsoft")))
                    // Add all the assemblies in the install directory and not the gac
                    {
                        compileUnit.ReferencedAssemblies.Add(assem.Location);
                    }                    
                }
                catch { }
            }

            CodeNamespace nameSpace = new CodeNamespace(this.GetType().Namespace);
            nameSpace.Imports.Add(new CodeNamespaceImport("System"));
            nameSpace.Imports.Add(new CodeNamespaceImport("System.Collections.Generic"));
            nameSpace.Imports.Add(new CodeNamespaceImport("System.Diagnostics"));
            nameSpace.Imports.Add(new CodeNamespaceImport("System.IO"));
            nameSpace.Imports.Add(new CodeNamespaceImport("System.Text"));
            nameSpace.Imports.Add(new CodeNamespaceImport("Melmedex.UI.Interfaces"));
            nameSpace.Imports.Add(new CodeNamespaceImport("Melmedex.UI.Attributes"));
            nameSpace.Imports.Add(new CodeNamespaceImport("Melmedex.UI.Toolkit"));
            nameSpace.Imports.Add(new CodeNamespaceImport("Melmedex.Core.DataModel"));
            nameSpace.Imports.Add(new CodeNamespaceImport("Melmedex.Core.DataModel.DataObjects"));
            nameSpace.Imports.Add(new CodeNamespaceImport("Melmedex.Core.DataModel.ProjectSystem"));
            nameSpace.Imports.Add(new CodeNamespaceImport("Melmedex.Core.ProgressMonitoring"));
            nameSpace.Imports.Add(new CodeNamespaceImport(this.GetType().Namespace));

            compileUnit.Namespaces.Add(nameSpace);

            // create a class that is under that namespace
            string anyNameToStartWithAOrSome = "C";
            // The class name is "C" followed by the name's hash with any minus sign removed. For
            // example, a hash of -12345 gives "C12345". The letter prefix is needed because an
            // identifier cannot start with a digit. Names with equal hashes produce the same class
            // name.
            int hash = this._name.GetHashCode();
            CodeTypeDeclaration dynamicallyBuiltClass = new CodeTypeDeclaration(anyNameToStartWithAOrSome + hash.ToString().Replace("-", ""));
            dynamicallyBuiltClass.Attributes = MemberAttributes.Public;
            // GuiOperation inheritence for callback purposes
            dynamicallyBuiltClass.BaseTypes.Add(new CodeTypeReference(typeof(GuiOperation)));

            // Add this class to the namespace to get it included in the compiled unit
            nameSpace.Types.Add(dynamicallyBuiltClass);

            #region Gui Operation Attributes
            CodeTypeReference guiOperationAttributes = new CodeTypeReference("GuiOperation");
            CodeAttributeArgument nameArg = new CodeAttributeArgument(new CodePrimitiveExpression(this._name));
            CodeAttributeArgument nestedOperations = new CodeAttributeArgument(new CodeSnippetExpression("AllowNestedOperations=true"));
            CodeAttributeDeclaration customAttribute;
            if(this._image == null)
                customAttribute = new CodeAttributeDeclaration(guiOperationAttributes, nameArg, nestedOperations);
            else
            {
                // The image and tooltip text are placed inside quoted snippet text without
                // escaping, so a value containing a double quote changes the generated source.
                CodeAttributeArgument imageArg = new CodeAttributeArgument(new CodeSnippetExpression(string.Format("ImageName=\"{0}\"", this._image)));
                customAttribute = new CodeAttributeDeclaration(guiOperationAttributes, nameArg, imageArg, nestedOperations);
            }
            dynamicallyBuiltClass.CustomAttributes.Add(customAttribute);

            switch(this._operationType)
            {
                case "ContextMenuEntry":
                    CodeTypeReference contextMenuType = new CodeTypeReference("ContextMenuEntry");
                    CodeAttributeArgument weightArg = new CodeAttributeArgument(new CodeSnippetExpression(string.Format("Priority={0}", this._weight)));
                    CodeAttributeDeclaration ContextMenuEntryAttribute = new CodeAttributeDeclaration(contextMenuType, weightArg);
                    dynamicallyBuiltClass.CustomAttributes.Add(ContextMenuEntryAttribute);
                    break;
                // Both spellings are accepted and produce the same ToolbarButton attribute.
                case "ToolBarButton":
                case "ToolbarButton":
                    CodeTypeReference toolBarButtonType = new CodeTypeReference("ToolbarButton");
                    // "_name" is the field's initial value and acts as a marker that no entry text
                    // was given. The name argument is emitted only when the entry text differs
                    // both from that marker and from the operation name.
                    bool includeMenuEntryName = !_entryName.Equals(_name) && !_entryName.Equals("_name");
                    CodeAttributeArgument NameArg = new CodeAttributeArgument(new CodePrimitiveExpression(this._entryName));
                    CodeAttributeArgument TWeightArg = new CodeAttributeArgument(new CodeSnippetExpression(string.Format("Priority={0}", this._weight)));
                    CodeAttributeArgument TooltipArg = new CodeAttributeArgument(new CodeSnippetExpression(string.Format("ToolTipText=\"{0}\"", this._tooltip)));
                    CodeAttributeDeclaration ToolBarButtonAttribute;
                    if (!includeMenuEntryName)
                    {
                        CodeAttributeArgument[] args = new CodeAttributeArgument[] { TWeightArg, TooltipArg };
                        ToolBarButtonAttribute = new CodeAttributeDeclaration(toolBarButtonType, args);
                    }
                    else
                    {
                        CodeAttributeArgument[] args = new CodeAttributeArgument[] { NameArg, TWeightArg, TooltipArg };
                        ToolBarButtonAttribute = new CodeAttributeDeclaration(toolBarButtonType, args);
                    }
                    dynamicallyBuiltClass.CustomAttributes.Add(ToolBarButtonAttribute);
                    break;
                case "MenuEntry":
                    CodeTypeReference menuEntryType = new CodeTypeReference("MenuEntry");
                    CodeAttributeArgument MNameArg = new CodeAttributeArgument(new CodePrimitiveExpression(this._entryName));
                    CodeAttributeArgument MWeightArg = new CodeAttributeArgument(new CodeSnippetExpression(string.Format("Priority={0}", this._weight)));
                    CodeAttributeDeclaration MenuEntryAttribute = new CodeAttributeDeclaration(menuEntryType, MNameArg, MWeightArg);
                    dynamicallyBuiltClass.CustomAttributes.Add(MenuEntryAttribute);
                    break;
                // Any operation type other than the three listed stops generation before anything
                // is compiled.
                default:
                    throw new Exception("Invalid type specified for GUI Operation type");
            }

            CodeTypeReference visibilityAttributes = new CodeTypeReference("Visibility");
            CodeAttributeArgument callBackArg = new CodeAttributeArgument(new CodeSnippetExpression("AttributeOptions.InitialVisibilityOn | AttributeOptions.InitialEnablingOn | AttributeOptions.UseCallback"));
            CodeAttributeDeclaration customCallAttribute = new CodeAttributeDeclaration(visibilityAttributes, callBackArg);
            dynamicallyBuiltClass.CustomAttributes.Add(customCallAttribute);
            #endregion

            #region Gui Operation Methods

            // add an invoke method of our own
            CodeMemberMethod invokeMethod = new CodeMemberMethod();
            invokeMethod.Name = "Invoke";
            invokeMethod.Attributes = (MemberAttributes)(MemberAttributes.Public | MemberAttributes.Override);
            invokeMethod.ReturnType = new CodeTypeReference(typeof(void));
            invokeMethod.Parameters.Add(new CodeParameterDeclarationExpression(typeof(GuiOperationContext), "context"));
            // How do we execute the current user code?
            switch (this._codeType)
            {
                // Python code is not compiled. The generated method passes only the operation name
                // to ExecuteOperationCommand, together with the selected container for context
                // menu entries or the toolbar container for the other types. The second format
                // argument has no placeholder and is ignored.
                case CodeType.Python:
                    if(_operationType == "ContextMenuEntry")
                        invokeMethod.Statements.Add(new CodeSnippetStatement(string.Format(executeCommand, this._name, Addin.toolbarCRef)));
                    else
                        invokeMethod.Statements.Add(new CodeSnippetStatement(string.Format(executeCommandForToolBar, this._name,Addin.toolbarCRef)));
                    break;
                case CodeType.CSharp:
                    // C# source is inserted verbatim as the body of Invoke, so it must be valid
                    // statements that use the parameter name "context".
                    invokeMethod.Statements.Add(new CodeSnippetStatement(this._invokeCommands));
                    break;
            }

            dynamicallyBuiltClass.Members.Add(invokeMethod);

            // Add a callback method for displaying gui operation
            CodeMemberMethod callBackMethod = new CodeMemberMethod();
            callBackMethod.Name = "GuiItemCallBack";
            callBackMethod.Attributes = (MemberAttributes)(MemberAttributes.Public | MemberAttributes.Override);
            callBackMethod.ReturnType = new CodeTypeReference(typeof(void));
            callBackMethod.Parameters.Add(new CodeParameterDeclarationExpression(typeof(GuiInformationContext), "guiInformation"));
            // The generated callback always makes the entry visible in the view it is registered
            // for.
            callBackMethod.Statements.Add(new CodeSnippetStatement(callBackCode));// We use the callback argument.

            dynamicallyBuiltClass.Members.Add(callBackMethod);
            #endregion

            #region Evaluation of gui operation script 
            CompilerParameters compilerParams = new CompilerParameters();
            compilerParams.GenerateInMemory = true;

            CompilerResults results = provider.CompileAssemblyFromDom(compilerParams, compileUnit);
            if (results.Errors.HasErrors)
            {
                
                // Compiler line numbers refer to the whole generated file, so the offset of the
                // user snippet is subtracted to report positions relative to the user's own code.
                int erroffset = GetCodeOffset(provider, compileUnit);
                StringBuilder message = new StringBuilder();
                foreach (CompilerError ce in results.Errors)
                {
                    // Warnings are left out of the message; only errors are listed.
                    if (!ce.IsWarning)
                        message.AppendLine(String.Format("({0},{1}) error {2}: {3}",
                                                                        ce.Line - erroffset,
                                                                        ce.Column,
                                                                        ce.ErrorNumber,
                                                                        ce.ErrorText));
                }

                StandardErrorEvent sevent = new StandardErrorEvent("Failed to generate gui operation",
                                                                    "ExternalConnectionAddin",
                                                                    String.Format("Creation of GuiOperation, '{0}' failed", this._name), 
                                                                    null, 
                                                                    message.ToString());
                // A compile failure is published as an error event and returns null instead of
                // throwing, so callers must handle a null result.
                EventManager.FrameworkInstance.PublishAndWait(sevent);

                return null;
            }
            #endregion
            // An occurance of gui operation has been created
            GuiOperation _guiOperation = null;
            // Go through and register the gui operation constructed
            foreach (Type t in results.CompiledAssembly.GetTypes())
            {
                // Only types that are GuiOperation subclasses are instantiated and registered. The
                // method returns the instance created for the last type in the assembly, which can
                // be null.
                _guiOperation = Activator.CreateInstance(t) as GuiOperation;

                if (_guiOperation != null)
                {
                    bool inDictionary = false;
                    foreach (KeyValuePair<GuiOperation, DataContainerReference> pair in BuiltOperations)
                    {
                        // An operation is recorded once for each pair of attribute entry name and
                        // container; a rebuilt operation with the same name for the same container
                        // is not added again.
                        if (GetName(pair.Key) == GetName(_guiOperation) && container == pair.Value)
                            inDictionary = true;

                    }
                    if (!inDictionary)
                        BuiltOperations.Add(_guiOperation, container);
                }
            }
            return _guiOperation;
        }

        /// <summary>
        /// A helper function to get the name of the Gui Operation. This is matched against 
        /// with the name of the Operation for which creation was attempted to compare and
        /// check if it exists in the Dictionary of gui Op containing all the GuiOps.
        /// </summary>
        /// <param name="operation"></param>
        /// <returns></returns>
        private string GetName(GuiOperation operation)
        {
            foreach (object c in operation.GetType().GetCustomAttributes(false))
            {
                // The exact type is compared, so a subclass of GuiOperationAttribute is not
                // matched; an empty string is returned when no match is found.
                if (c.GetType() == typeof(GuiOperationAttribute))
                {
                    GuiOperationAttribute guiOp = c as GuiOperationAttribute;
                    return guiOp.EntryName;
                }
            }

            return "";
        }

        /// <summary>
        /// This is pure debugging utility. It gets relevant to us if the compilation
        /// of a gui operation failed - we need to return the correct line number where
        /// the error occured.
        /// </summary>
        /// <param name="codeProvider"></param>
        /// <param name="compUnit"></param>
        /// <returns></returns>
        private int GetCodeOffset(CodeDomProvider codeProvider, CodeCompileUnit compUnit)
        {
            MemoryStream code = new MemoryStream();
            StreamWriter sr = new StreamWriter(code);
            codeProvider.GenerateCodeFromCompileUnit(compUnit, sr, new CodeGeneratorOptions());
            sr.Flush();

            code.Seek(0, SeekOrigin.Begin);
            StreamReader inread = new StreamReader(code);

            int offset = 0;
            string temp;
            // The first line of the user source, with any trailing carriage return removed, marks
            // where the user code starts in the generated file.
            string breakLine = _invokeCommands.TrimStart(new char[0]).Split('\n')[0].TrimEnd('\r');
            // Counts the generated lines that come before the first line containing the user's
            // first line. For example, if that line is line 40 of the generated source, the offset
            // is 39, and a compiler error reported on line 42 is shown as line 3. If no line
            // matches, the offset is the total line count.
            while ((temp = inread.ReadLine()) != null)
            {
                if (temp.Contains(breakLine))
                    break;
                else
                    offset++;
            }
            sr.Close();
            inread.Close();
            code.Close();

            return offset;
        }

        /// <summary>
        /// Register gui Operation with the view
        /// </summary>
        /// <param name="type"></param>
        public void RegisterType(Type type)
        {
            // Obtains the define context through a non-public instance method found by reflection,
            // so a change to that method's name or signature makes methodInfo null.
            MethodInfo methodInfo = UIManager.Instance.GetType().GetMethod("GuiDefineContext", BindingFlags.Instance | BindingFlags.NonPublic);
            GuiDefineContext _guiContext = methodInfo.Invoke(UIManager.Instance, null) as GuiDefineContext;
            _guiContext.RegisterOperation(type);
        }

        /// <summary>
        /// This contains all the Gui operations that have been built along with
        /// the container for which they have been created.
        /// </summary>
        public static Dictionary<GuiOperation, DataContainerReference> BuiltOperations = new Dictionary<GuiOperation, DataContainerReference>();
    }
}
