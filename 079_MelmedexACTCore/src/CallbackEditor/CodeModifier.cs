using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Core.CallbackEditor
{
	/// <summary>
	/// Stores and allows modification of code containing multiple files.
	/// </summary>
	public class ExtensionCodeModifier
	{
		#region Fields
		private readonly Dictionary<string , FileCodeModifier> _fileCodeModifiers;

		#endregion
	
		#region Constructors
		/// <summary>
		/// Creates a new ExtensionCodeModifier.
		/// </summary>
		public ExtensionCodeModifier()
		{
			_fileCodeModifiers = new Dictionary<string , FileCodeModifier>();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns a IEnumerable containing all file names.
		/// </summary>
		/// <returns>A IEnumerable containing all file names.</returns>
		public IEnumerable<string> GetFileNames()
		{
			return _fileCodeModifiers.Select(kv => kv.Key);
		}

		/// <summary>
		/// Returns an Melmedex.Utilities.Collections.ReadOnlyDictionary containing all the FileCodeModifier in the ExtensionCodeModifier.
		/// </summary>
		/// <returns>An Melmedex.Utilities.Collections.ReadOnlyDictionary containing all the FileCodeModifier in the ExtensionCodeModifier.</returns>
		public Melmedex.Utilities.Collections.ReadOnlyDictionary<string , FileCodeModifier> GetFiles()
		{
			return new Melmedex.Utilities.Collections.ReadOnlyDictionary<string , FileCodeModifier>(_fileCodeModifiers);
		}

		/// <summary>
		/// Returns true if this ExtensionCodeModifier contains the file with the given filename.
		/// </summary>
		/// <param name="filename">The given filename.</param>
		/// <returns>True if this ExtensionCodeModifier contains the file with the given filename, False otherwise.</returns>
		public bool ContainFile(string filename)
		{
			return _fileCodeModifiers != null
				&& _fileCodeModifiers.ContainsKey(filename);
		}

		/// <summary>
		/// Returns the FileCodeModifier with the given filename.
		/// </summary>
		/// <param name="filename">The given filename.</param>
		/// <returns>The FileCodeModifier with the given filename.</returns>
		public FileCodeModifier GetFile(string filename)
		{
			if (!_fileCodeModifiers.ContainsKey(filename))
			{
				// An unknown filename is never an error here: a new empty file is created and
				// registered under that name, so a lookup also adds an entry.
				AddFile(filename , "");
			}

			return _fileCodeModifiers[filename];
		}


		/// <summary>
		/// Searches in the different files the FileCodeModifier containing the given function.
		/// </summary>
		/// <param name="funcName">The name of the function to found.</param>
		/// <returns>The FunctionCodeModifier function.</returns>
		public FunctionCodeModifier GetFunction(string funcName)
		{
			var file = _fileCodeModifiers.Select(kv => kv.Value).FirstOrDefault( v => v.GotFunction(funcName));

			if (file != null && file.GotFunction(funcName))
			{
				return file.GetFunction(funcName);
			}
			return null;
		}

		public IEnumerable<string> GetAllFunctionsNames()
		{
			return _fileCodeModifiers.SelectMany(pythonCodeFunctionModifier => pythonCodeFunctionModifier.Value.GetFunctionsNames());
		}

		/// <summary>
		/// Creates a new FileCodeModifier containing the given code and adds it to the ExtensionCodeModifier.
		/// </summary>
		/// <param name="name">The name of the FileCodeModifier.</param>
		/// <param name="code">The code of the FileCodeModifier.</param>
		/// <returns>The FileCodeModifier with the given name.</returns>
		public FileCodeModifier AddFile(string name , string code)
		{
			var pythonCode = new FileCodeModifier(this, name , code);
			_fileCodeModifiers.Add(name , pythonCode );
			return pythonCode;
		}

		/// <summary>
		/// Removes an existing FileCodeModifier with a given name.
		/// </summary>
		/// <param name="name">The name of the FileCodeModifier to remove.</param>
		public void RemoveFile(string name)
		{
			_fileCodeModifiers.Remove(name);
		}

		/// <summary>
		/// Returns all the code stored in this ExtensionCodeModifier.
		/// </summary>
		/// <returns>All the code stored in this ExtensionCodeModifier.</returns>
		public string GetCode()
		{
			string fullCode = "";

			foreach (var pythonFileCode in _fileCodeModifiers.Select(kv => kv.Value))
			{
				fullCode += pythonFileCode.GetCode() + System.Environment.NewLine;
			}

			return fullCode;
		}
		#endregion
	}

	/// <summary>
	/// Exception thrown when a function doesnt exist in a FileCodeModifier.
	/// </summary>
	public class PythonFunctionDoesntExistException : Exception
	{

	}

	/// <summary>
	/// Exception thrown when a function with the same name as another already exists.
	/// </summary>
	public class PythonFunctionAlreadyExist : Exception
	{
		/// <summary>
		/// Constructor taking the function name as parameter that already exists.
		/// </summary>
		/// <param name="funcName"></param>
		public PythonFunctionAlreadyExist(string funcName) : base("Function : <" + funcName + "> already exist ")
		{
			FunctioName = funcName;
		}

		public string FunctioName
		{
			get;
			private set;
		}
	}

	/// <summary>
	/// Stores python code and allows the write of code inside. Also stores function contained in this PythonCode.
	/// </summary>
	public class FileCodeModifier
	{
		#region Fields
		private string _code;
		#endregion

		#region Properties

		public ExtensionCodeModifier ExtensionCodeModifier
		{
			get; private set;
		}

		public string Name
		{
			get; private set;
		}

		#endregion

		#region Constructors
		public FileCodeModifier(string code) : this(null, null , code)
		{

		}

		public FileCodeModifier(ExtensionCodeModifier extensionCodeModifier, string name , string code)
		{
			ExtensionCodeModifier = extensionCodeModifier;
			Name = name;
			_code = code;

			FillDictionary();
		}
		#endregion

		#region Methods
		#region FunctionFIndAndModificationMethods

		readonly Dictionary<string, FunctionCodeModifier> _functions = new Dictionary<string, FunctionCodeModifier>();

		public FunctionCodeModifier GetFunction(string functionName)
		{
			if (!_functions.ContainsKey(functionName))
				throw new PythonFunctionDoesntExistException();

			return _functions[functionName];
		}

		internal void AddFunctionToDictionary(string functionName, FunctionCodeModifier functionCodeInfo)
		{
			if (_functions.ContainsKey(functionName))
			{
				throw new PythonFunctionAlreadyExist(functionName);
			}
			_functions.Add(functionName, functionCodeInfo);
		}

		internal void RemoveFunctionOfDictionary(string functionName)
		{
			if (!_functions.ContainsKey(functionName))
			{
				throw new PythonFunctionDoesntExistException();
			}

			_functions.Remove(functionName);
		}

		public IEnumerable<string> GetFunctionsNames()
		{
			return _functions.Select(function => function.Key);
		}

		public bool GotFunction(string functionName)
		{
			return functionName != null
				&& _functions.ContainsKey(functionName);
		}
		#endregion

		#region CodeEditionMethods

		private string SetGoodNumberOfNewLinesAtTheEndOfCode(string code)
		{
			string intermediaryCodeSetp = "";
			// Counts trailing newlines one at a time, so with "\r\n" as NewLine, "x\r\n\r\n\r\n"
			// strips to "x"; the result always ends with exactly two newlines, and code that is
			// empty after stripping becomes "".
			while (code.EndsWith(intermediaryCodeSetp + Environment.NewLine))
			{
				intermediaryCodeSetp += Environment.NewLine;
			}
			if (intermediaryCodeSetp.Length > 0)
			{
				code = code.Substring(0, code.Length - intermediaryCodeSetp.Length);
			}
			if (string.IsNullOrEmpty(code))
			{
				return "";
			}

			code = code + Environment.NewLine + Environment.NewLine;

			return code;
		}

		public void WriteCode(FunctionCodeModifier functionCodeInfo)
		{
			// The old span is removed and the rebuilt text is inserted at the same start, so
			// CodeStart stays valid while CodeLength must be updated afterwards.
			_code = _code.Remove(functionCodeInfo.CodeStart, functionCodeInfo.CodeLength);
			var functionCode = CallbackEditorUtils.AddTabulationToCode(functionCodeInfo.Code, functionCodeInfo.TabulationInfo.GetOneTabulation());
			var functionDecl = CallbackEditorUtils.GenerateDeclLine(functionCodeInfo.Name, functionCodeInfo.GetParameters());
			string complete = functionDecl + Environment.NewLine + functionCode;

			_code = _code.Insert(functionCodeInfo.CodeStart, complete);

			foreach (var fun in _functions.Select(kv => kv.Value))
			{
				// Only functions located after the edited one move; a span growing from 40 to 55
				// characters shifts each later CodeStart by 15.
				if (fun != functionCodeInfo && fun.CodeStart > functionCodeInfo.CodeStart)
				{
					fun.CodeStart += complete.Length - functionCodeInfo.CodeLength;
				}
			}

			functionCodeInfo.CodeLength = complete.Length;
		}

		public FunctionCodeModifier AddFunction(FunctionCodeModifier function)
		{
			var tabulationInfo = new TabulationInfo(function.Code);
			var functionDecl = CallbackEditorUtils.GenerateDeclLine(function.Name, function.GetParameters());
			var functionCode = CallbackEditorUtils.AddTabulationToCode(function.Code, tabulationInfo.GetOneTabulation());
			var complete = functionDecl + Environment.NewLine + functionCode;

			// Trailing newlines are normalized before the append so that two newlines separate the
			// new function from the previous code.
			if (string.IsNullOrEmpty(_code) == false)
			{
				_code = SetGoodNumberOfNewLinesAtTheEndOfCode(_code);
			}
			var CodeIndex = _code.Length;
			_code += complete;
			// The function is registered in this file before File is set, so the File setter
			// finds it here and does not append it a second time.
			function.CodeStart = CodeIndex;
			function.CodeLength = complete.Length;

			AddFunctionToDictionary(function.Name, function);
			function.File = this;
			return function;
		}

		public FunctionCodeModifier AddFunction(string functionName, string[] parametersName, string functionCode)
		{
			int codeIndexStart = -1;
			int codeLength = -1;
			var function = new FunctionCodeModifier(this, functionName, parametersName, codeIndexStart, codeLength, functionCode);

			return AddFunction(function);
		}

		public void RemoveFunction(string funcName)
		{
			var function = GetFunction(funcName);
			// Removal shifts later functions back by the removed length; the file text is changed
			// before the dictionary entry is dropped.
			_code = _code.Remove(function.CodeStart, function.CodeLength);

			foreach (var fun in _functions.Select(kv => kv.Value))
			{
				if (fun != function && fun.CodeStart > function.CodeStart)
				{
					fun.CodeStart -= function.CodeLength;
				}
			}

			RemoveFunctionOfDictionary(funcName);
		}

		public string GetCode()
		{
			return SetGoodNumberOfNewLinesAtTheEndOfCode(_code);
		}
		#endregion

		#region DictionnaryFillingMethods
		private void FillDictionary()
		{
			var engine = IronPython.Hosting.Python.CreateEngine();
			var code = engine.CreateScriptSourceFromString(_code, Microsoft.Scripting.SourceCodeKind.File);
			var source = Microsoft.Scripting.Hosting.Providers.HostingHelpers.GetSourceUnit(code);
			var languageContext = Microsoft.Scripting.Hosting.Providers.HostingHelpers.GetLanguageContext(engine);
			var context = new Microsoft.Scripting.Runtime.CompilerContext(source, languageContext.GetCompilerOptions(), Microsoft.Scripting.ErrorSink.Default);

			var parser = IronPython.Compiler.Parser.CreateParser(context, new IronPython.Runtime.PythonOptions());
			var pythonAst = parser.ParseFile(true);

			var walker = new MyPythonWalker();

			pythonAst.Walk(walker);
			foreach (var func in walker.Functions)
			{
				var functionName = func.Name;
				var functionCodeIndexStart = func.StartIndex;
				// The stored span covers the whole definition, declaration included, which is why
				// WriteCode replaces it with a regenerated declaration line plus the body.
				var functionCodeLength = func.EndIndex - functionCodeIndexStart;

				var functionStart = func.Body.StartIndex;
				// Steps back from the body start to the preceding newline so the extracted body
				// keeps its first line's indentation; a body on the same line as the def has no
				// newline after the declaration start and is taken from its own start.
				while (functionStart > func.StartIndex && _code.ElementAt(functionStart) != '\n')
				{
					functionStart--;
				}
				functionStart = functionStart > func.StartIndex ? functionStart + 1 : func.Body.StartIndex;
				var functionEnd = func.Body.EndIndex;

				var functionLength = functionEnd - functionStart;

				var bodyAllCode = _code.Substring(functionStart, functionLength);
				bodyAllCode = CallbackEditorUtils.RemoveFirstTabulationFromFunctionCode(bodyAllCode, 0);
				var parametersNames = func.Parameters.Select(pa => pa.Name).ToArray();
				var functionCodeModifier = new FunctionCodeModifier(this, functionName, parametersNames, functionCodeIndexStart, functionCodeLength, bodyAllCode);

				AddFunctionToDictionary(functionName, functionCodeModifier);

			}
		}
		#endregion

		#endregion
	}

	/// <summary>
	/// Contains a function and methods helping for edition.
	/// </summary>
	public class FunctionCodeModifier
	{
		#region Fields
		private FileCodeModifier _file;

		private string _name;
		private string[] _parameters;
		private string _code;
		#endregion

		#region Properties
		/// <summary>
		/// The file code manager containing this function.
		/// </summary>
		public FileCodeModifier File
		{
			get { return _file; }
			set
			{
				if (_file == value)
					return;

				if (_file != null)
				{
					_file.RemoveFunction(Name);
				}

				_file = value;
				// Compares the registered entry with this instance so that a function already in
				// the file is not appended a second time.
				if (_file != null && (!_file.GotFunction(Name) || _file.GetFunction(Name) != this))
				{
					_file.AddFunction(this);
				}
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				// The dictionary key is moved to the new name before the file text is rewritten,
				// so both always reference the same name.
				if (File != null && File.GetFunction(_name) == this)
				{
					File.RemoveFunctionOfDictionary(_name);
					File.AddFunctionToDictionary(value, this);
				}
				_name = value;

				if (File != null)
				{
					File.WriteCode(this);
				}
			}
		}

		/// <summary>
		/// The index at which the function code start in the file.
		/// </summary>
		public int CodeStart
		{
			get; internal set;
		}

		/// <summary>
		/// The length of the function code in the file.
		/// </summary>
		public int CodeLength
		{
			get; internal set;
		}
		/// <summary>
		/// The function code.
		/// </summary>
		public string Code
		{
			get { return _code; }
			set
			{
				if (TabulationInfo == null)
				{
					TabulationInfo = new TabulationInfo(value);
				}
				else
				{
					TabulationInfo.UpdateWithTabulationUseIn(value);
				}
				// The tabulation is measured again here even just after a new TabulationInfo was
				// built from the same value.
				TabulationInfo.UpdateWithTabulationUseIn(value);
				_code = CallbackEditorUtils.RemoveFirstTabulationFromFunctionCode(value, 0);

				if (File != null)
				{
					File.WriteCode(this);
				}
			}
		}
		/// <summary>
		/// The tabulation information of this function.
		/// </summary>
		public TabulationInfo TabulationInfo
		{
			get; private set;
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor of a function of a FileCodeModifier.
		/// </summary>
		/// <param name="file">The code file containing this function.</param>
		/// <param name="name">The name of this function.</param>
		/// <param name="parameters">The parameters of this function.</param>
		/// <param name="codeIndexStart">The index at which the function code start in the file.</param>
		/// <param name="codeLength">The length of the function code in the file.</param>
		/// <param name="code">The function code.</param>
		public FunctionCodeModifier(FileCodeModifier file, string name, string[] parameters, int codeIndexStart, int codeLength, string code)
		{
			// Assigning Name and Code through their setters while _file is still null keeps them
			// from writing into the file; _file is set last for that reason.
			Name = name;
			_parameters = parameters;
			CodeStart = codeIndexStart;
			CodeLength = codeLength;
			Code = code;
			_file = file;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns the declaration of this function.
		/// </summary>
		/// <returns>The declaration of this function.</returns>
		public string GetDeclarationLine()
		{
			return CallbackEditorUtils.GenerateDeclLine(Name, _parameters);
		}


		#region Parameters
		/// <summary>
		/// Returns the parameter at the given index.
		/// </summary>
		/// <param name="index">The given index.</param>
		/// <returns>The parameter at the given index.</returns>
		public string GetParameter(int index)
		{
			return _parameters[index];
		}

		/// <summary>
		/// Returns the number of parameters of this function.
		/// </summary>
		/// <returns>The number of parameters of this function.</returns>
		public int GetParameterCount()
		{
			return _parameters.Count();
		}

		/// <summary>
		/// Sets the parameter at a given index with a given name.
		/// </summary>
		/// <param name="index">The index of the parameter to set.</param>
		/// <param name="name">The new name of the parameter.</param>
		public void SetParameter(int index, string name)
		{
			_parameters[index] = name;

			if (File != null)
			{
				File.WriteCode(this);
			}
		}

		/// <summary>
		/// Sets all parameter of this function.
		/// </summary>
		/// <param name="parameters">The new parameters names of this function.</param>
		public void SetParameters(string[] parameters)
		{
			_parameters = parameters;

			if (File != null)
			{
				File.WriteCode(this);
			}
		}

		/// <summary>
		/// Returns all parameters of this function.
		/// </summary>
		/// <returns>All parameters of this function.</returns>
		public IEnumerable<string> GetParameters()
		{
			return _parameters;
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// Collects the top-level function definitions and the class definitions of a python syntax tree.
	/// </summary>
	internal class MyPythonWalker : IronPython.Compiler.Ast.PythonWalker
	{
		#region Properties
		public List<IronPython.Compiler.Ast.FunctionDefinition> Functions
		{
			get;
			private set;
		}
		public List<IronPython.Compiler.Ast.ClassDefinition> Classes
		{
			get;
			private set;
		}
		#endregion

		#region Constructors
		public MyPythonWalker()
		{
			Functions = new List<IronPython.Compiler.Ast.FunctionDefinition>();
			// Functions defined inside a class are skipped through this flag; it stays set until
			// the outermost open class is left.
			_inClass = false;
			Classes = new List<IronPython.Compiler.Ast.ClassDefinition>();
		}
		#endregion

		#region Methods
		private bool _inClass;
		private int _classDepth;
		private int _functionDepth;

		public override bool Walk(IronPython.Compiler.Ast.FunctionDefinition node)
		{
			_functionDepth++;
			return base.Walk(node);
		}

		public override void PostWalk(IronPython.Compiler.Ast.FunctionDefinition node)
		{
			_functionDepth--;
			// Lambdas and generator functions are not collected, so they are never editable as
			// functions.
			if (node.IsLambda || node.IsGenerator || _inClass || _functionDepth > 0)
			{
				return;
			}
			Functions.Add(node);
		}

		public override bool Walk(IronPython.Compiler.Ast.ClassDefinition classDefinition)
		{
			_classDepth++;
			_inClass = true;
			Classes.Add(classDefinition);
			return base.Walk(classDefinition);
		}

		public override void PostWalk(IronPython.Compiler.Ast.ClassDefinition node)
		{
			base.PostWalk(node);
			_classDepth--;
			_inClass = _classDepth > 0;
		}
		#endregion
	}

	public class DefaultErrorListener : Microsoft.Scripting.Hosting.ErrorListener
	{
		public DefaultErrorListener()
		{
			Outputs = "";
		}

		public override void ErrorReported(Microsoft.Scripting.Hosting.ScriptSource source, string message, Microsoft.Scripting.SourceSpan span, int errorCode, Microsoft.Scripting.Severity severity)
		{
			if (!string.IsNullOrEmpty(Outputs))
			{
				Outputs += Environment.NewLine;
			}
			Outputs += severity + " code " + errorCode + " : " + message + " at line : " + span.Start + ", " + span.End;
		}

		public string Outputs
		{
			get; private set;
		}
	}
	/// <summary>
	/// Helping class allowing to know if a code is valid on leading to compilation error.
	/// </summary>
	public static class PythonSyntaxValidator
	{
		#region Field

		private static readonly Microsoft.Scripting.Hosting.ScriptEngine _engine;

		#endregion

		#region Constructor
		static PythonSyntaxValidator()
		{
			_engine = IronPython.Hosting.Python.CreateEngine();
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Returns true if the given code isvalid, catch syntax error with the given listener.
		/// </summary>
		/// <param name="code">The code the verify the validy.</param>
		/// <param name="listener">The listener encoutering errors.</param>
		/// <returns>True if the goven code is valid.</returns>
		public static bool CodeIsValid(string code , Microsoft.Scripting.Hosting.ErrorListener listener)
		{
			var scriptSourceFromString = _engine.CreateScriptSourceFromString(code, Microsoft.Scripting.SourceCodeKind.File);
			var compile = scriptSourceFromString.Compile(listener);

			// Compile returns null when the listener reports syntax errors, which the method reads
			// as invalid.
			return compile != null;
		}
		#endregion
	}

	/// <summary>
	/// Stores information about the tabulation convention use in code.
	/// </summary>
	public class TabulationInfo
	{
		#region Fields
		private char _charUse;
		private int _size;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor taking as parameter a code to check the tabulation use in this code.
		/// </summary>
		/// <param name="code">The code to check.</param>
		public TabulationInfo(string code)
		{
			_charUse = ' ';
			_size = 4;
			UpdateWithTabulationUseIn(code);
		}
		#endregion

		#region OtherMethods
		/// <summary>
		/// Modifes these information with the tabulation contain in the given code.
		/// </summary>
		/// <param name="code">The code to verify.</param>
		public void UpdateWithTabulationUseIn(string code)
		{
			int tabSize = 0;
			char tabCharUse = ' ';

			var codeSplitAtEachNewLine = CallbackEditorUtils.DivideCodeByLines(code);

			foreach (var codeLine in codeSplitAtEachNewLine)
			{
				// Only the first non-blank, uncommented line that starts with indentation sets the
				// convention; with none found the defaults of four spaces remain.
				if (!string.IsNullOrEmpty(codeLine)
					&& (codeLine.TakeWhile(CallbackEditorUtils.IsTabulationChar).Count() != codeLine.Count())
					&& !CallbackEditorUtils.IsCommented(codeLine))
				{
					for (int i = 0; i < codeLine.Count(); i++)
					{
						var localChar = codeLine[i];
						if (!CallbackEditorUtils.IsTabulationChar(localChar))
							break;
						// The last indentation character of the line is the one kept, so mixed
						// tabs and spaces take the final character.
						tabCharUse = localChar;
						tabSize++;
					}

					if (tabSize != 0)
					{
						_size = tabSize;
						_charUse = tabCharUse;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns a string composed of one tabulation (the size of the tabulation depends on the code verified).
		/// </summary>
		/// <returns>A string composed of one tabulation.</returns>
		public string GetOneTabulation()
		{
			string tabulation = "";
			for (int i = 0; i < _size; i++)
			{
				tabulation += _charUse;
			}
			return tabulation;
		}
		#endregion
	}
}
