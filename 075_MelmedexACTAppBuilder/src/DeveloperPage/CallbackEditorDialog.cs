/*
 * Edits the body of one callback's function in a dialog. SetCallback stores the callback and code
 * modifiers; Show then loads the function's code and declaration line into the editor. The Apply
 * button checks the syntax and either applies at once or asks for confirmation through a second
 * dialog. ApplyChanges writes the code back into the existing function, or adds a new function to
 * the first file, creating that file and its script tag when none exists. The validity flag and
 * the function modifier found while loading are shared between these steps.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Panels;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.AppBuilder.DeveloperPage
{
    internal class CallbackEditorDialog
    {
        private readonly DialogComponentRenderer _dialog;
        private readonly OkCancelDialog _codeWithErrorDialog;
        private readonly EditorComponentRenderer _editorComponent;
        private readonly HtmlComponentRenderer _functionDeclComp;
        private readonly CoreDeveloperPagePanel _parent;

        private CallbackBase _callbackBase;
        private Extension _extensionDataModel;
        private ExtensionCodeModifier _extensionCodeModifier;
        /// <summary>
        /// Set by UpdateData only when an existing callback names a function that the extension
        /// modifier can find. ApplyChanges uses it to choose between replacing that function's code
        /// and adding a new function.
        /// </summary>
        private FunctionCodeModifier _currentFunctionCodeModifier;

        /// <summary>
        /// Result of the last syntax check. It is refreshed when code is loaded and whenever the
        /// editor loses focus.
        /// </summary>
        private bool _codeIsValid;
        private bool _newCallback;
        /// <summary>
        /// For a new callback this holds the generated unique name, which ApplyChanges copies into
        /// the callback.
        /// </summary>
        private string _functionName;

        public CallbackEditorDialog(CoreDeveloperPagePanel parent)
        {
            _parent = parent;
            _dialog = parent.CreateDialog("CallbackEditorDialog", Message.Format("Callback Editor"), 800, 800);
            _dialog.SetLayout(UIFactories.GetLayoutDefinitionByName("DefaultCallbackEditorLayout"));

            _editorComponent = (EditorComponentRenderer)_dialog.GetComponent("CodeEditor");
            _editorComponent.SetDefaultScope();
            _editorComponent.ShowLineNumbers = true;
            // Rechecks the syntax on every loss of focus, so the validity flag follows the user's
            // edits.
            _editorComponent.OnLostFocus += (s, e) => { UpdateCodeIsValid(); };

            _functionDeclComp = (HtmlComponentRenderer)_dialog.GetComponent("FunctionDecl");

            _codeWithErrorDialog = new OkCancelDialog(parent, "CodeWithErrorDialog", Message.Format("Code Errors"), 300);
            _codeWithErrorDialog.SetOkButton(Message.Format("Apply"));
            _codeWithErrorDialog.SetCancelButton(Message.Format("Cancel"));
            _codeWithErrorDialog.SetType(OkCancelDialog.TypeOkCancelDialog.AttentionRequired);
            // Only the ok button applies the changes; either button closes the confirmation
            // dialog.
            _codeWithErrorDialog.SetCallback((s, e) =>
            {
                if (e.ButtonName == "ok")
                    ApplyChanges();

                _codeWithErrorDialog.Hide();
            });

            ButtonsComponentRenderer buttons = (ButtonsComponentRenderer)_dialog.GetComponent("CallbacksEditorButtons");
            buttons.AddButton("Apply", Message.Format("Apply"), ButtonPositionType.Center, true, false);
            buttons.AddButton("Cancel", Message.Format("Cancel"), ButtonPositionType.Center, true, false);
            buttons.ButtonClicked += ButtonsOnButtonClicked;
        }

        /// <summary>
        /// Only stores the targets and loads nothing. It must run before Show, because UpdateData
        /// reads all three values.
        /// </summary>
        public void SetCallback(CallbackBase callbackObj, ExtensionCodeModifier pythonFilesModifier, Extension extensionDataModel)
        {
            _callbackBase = callbackObj;
            _extensionDataModel = extensionDataModel;
            _extensionCodeModifier = pythonFilesModifier;
        }

        /// <summary>
        /// Resets the state, then takes the name from the generator for a new callback, or looks up
        /// the named function for an existing one. If no code was found (new callback, empty name,
        /// unknown function or empty body), the parameters and body are generated from the
        /// callback. The declaration line is always rebuilt from the final name and parameters.
        /// </summary>
        private void UpdateData()
        {
            _functionName = "";
            string functionCode = "";
            _currentFunctionCodeModifier = null;
            IEnumerable<string> parameters = new List<string>();

            if (_newCallback)
            {
                _functionName = CallbackEditorUtils.GenerateUniqueFunctionName(_callbackBase, _extensionCodeModifier);
            }
            else
            {
                _functionName = _callbackBase.FunctionName;

                if (!string.IsNullOrEmpty(_functionName))
                {
                    //if we can find the function using the function name
                    _currentFunctionCodeModifier = _extensionCodeModifier.GetFunction(_functionName);
                    if (_currentFunctionCodeModifier != null)
                    {
                        functionCode = _currentFunctionCodeModifier.Code;
                        parameters = _currentFunctionCodeModifier.GetParameters();
                    }
                }


            }
            //updates if there is no function
            if (string.IsNullOrEmpty(functionCode))
            {

                parameters = CallbackEditorUtils.GenerateParams(_callbackBase);
                functionCode = CallbackEditorUtils.GenerateNewFunctionCode(_callbackBase);

            }


            SetFunctionCode(functionCode);
            _functionDeclComp.SetHtmlContent(CallbackEditorUtils.GenerateDeclLine(_functionName, parameters));
        }

        private void SetFunctionCode(string functionCode)
        {
            _editorComponent.Content = functionCode;
            UpdateCodeIsValid();
        }


        /// <summary>
        /// The flag chooses between generating a name and loading the existing function. It stays
        /// set so that ApplyChanges can read it later.
        /// </summary>
        public void Show(bool newCallback = false)
        {
            _newCallback = newCallback;
            UpdateData();
            _dialog.Show();
        }

        private void UpdateCodeIsValid()
        {
            // The body is wrapped in a dummy def and passed through AddTabulationToCode with four
            // spaces, so a bare function body can be checked as Python.
            string content = _editorComponent.Content;

            //add a fake function around for syntax checking
            string editorValue = "def func():" + System.Environment.NewLine + CallbackEditorUtils.AddTabulationToCode(content, "    ");

            // The outcome is kept for the Apply button, and errors are reported through a listener
            // bound to the editor component.
            ErrorListenerForEditorComponent errorsListener = new ErrorListenerForEditorComponent(_editorComponent);
            _codeIsValid = PythonSyntaxValidator.CodeIsValid(editorValue, errorsListener);
        }

        /// <summary>
        /// Apply with invalid code opens the confirmation dialog instead of saving. Any other
        /// button, including Cancel, only hides the dialog.
        /// </summary>
        private void ButtonsOnButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs buttonClickedEventArgs)
        {
            string buttonName = buttonClickedEventArgs.ButtonName;

            switch (buttonName)
            {
                case "Apply":
                    // The message stays empty when the code is valid, and that sends Apply
                    // straight to ApplyChanges.
                    string errorMessage = "";
                    if (!_codeIsValid)
                    {
                        errorMessage += Message.Format("Your code contains error(s).") + "<br/>";
                    }
                    
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        _codeWithErrorDialog.SetMessage(errorMessage + Message.Format("Apply anyway ?"));
                        _codeWithErrorDialog.Show();
                    }
                    else
                    {
                        ApplyChanges();
                    }
                    break;

                default:
                    _dialog.Hide();
                    break;
            }
        }

        private void ApplyChanges()
        {

            //sets the name
            if (_newCallback)
            {
                // Only a new callback receives the generated name. An existing callback keeps its
                // FunctionName, even when that name is empty.
                _callbackBase.FunctionName = _functionName;
                _parent.IsModified = true;
            }

            string functionName = _callbackBase.FunctionName;



            string newContent = _editorComponent.Content;

            // An existing function has its code replaced in place. Otherwise a new function is
            // added, with parameters generated from the callback.
            if (_currentFunctionCodeModifier != null)   //if there is already a function
            {
                _currentFunctionCodeModifier.Code = newContent;
            }
            else     //if not, adds it to the first file
            {
                // FirstOrDefault takes whichever file the dictionary enumerates first, or null
                // when there are no files.
                FileCodeModifier fileOfFileCodeModifiers = _extensionCodeModifier.GetFiles().Values.FirstOrDefault();

                // With no file at all, a script tag naming the generated file is added under the
                // callback's parent Extension, and a new file is created with a header comment.
                if (fileOfFileCodeModifiers == null)
                {
                    string fileName = Entities.CallbackEntity.GeneratedPythonFileName;

                    //creation of the <script> tag
                    Script scriptTag = TagsInfos.CreateTagOfType<Script>();
                    scriptTag.AddToTagAsChildren(_callbackBase.GetParentOfType<Extension>());


                    fileOfFileCodeModifiers = _extensionCodeModifier.AddFile(fileName, "# autogenerated file");

                    scriptTag.Filename = fileName;
                }


                string[] callbackParams = CallbackEditorUtils.GenerateParams(_callbackBase);
                fileOfFileCodeModifiers.AddFunction(functionName, callbackParams.ToArray(), newContent + System.Environment.NewLine);
            }

            // The parent's attributes are refreshed, the dialog is hidden and the page is marked
            // as modified on every apply.
            _parent.UpdateAttributes();

            _dialog.Hide();

            _parent.IsModified = true;
        }
    }
}
