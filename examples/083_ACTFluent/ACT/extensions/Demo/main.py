# A toolbar button's callback: two Scheme commands and a TUI command sent to the solver, then a malformed one.
def send(obj):
    scheme = ExtAPI.Application.ScriptByName("Scheme")
    tui = ExtAPI.Application.ScriptByName("TUI")
    answers = [scheme.SendCommand("(+ 1 2 3.5)", False),
               list(scheme.SendCommand('(list "inlet" 2 #t)', False).ToList()),
               tui.SendCommand("define/models/energy? yes", True),
               scheme.SendCommand("(rpgetvar 'models/energy?)", False)]
    try:
        answers.append(scheme.SendCommand("(+ 1 2", True))
    except Exception as e:
        answers.append(str(e))
    for answer in answers:
        ExtAPI.Application.LogInfo("Demo: %r\n" % (answer,))

# A count the extension keeps in an rp variable of its own, saved with the case.
def count(obj):
    scheme = ExtAPI.Application.ScriptByName("Scheme")
    scheme.SendCommand("(rp-var-define 'demo/count 0 'integer #f)", False)
    scheme.SendCommand("(rpsetvar 'demo/count (+ (rpgetvar 'demo/count) 1))", False)
    ExtAPI.Application.LogInfo("Demo: count %r\n" % (scheme.SendCommand("(rpgetvar 'demo/count)", False),))

# The solver's file and folder dialogs: a mesh to open, a case to save, a folder.
def files(obj):
    renderer = ExtAPI.UserInterface.UIRenderer
    answers = [renderer.ShowFileOpenDialog("Meshes|*.msh", ""), renderer.ShowSaveDialog("Cases|*.cas", ""),
               renderer.ShowFolderOpenDialog("")]
    ExtAPI.Application.LogInfo("Demo: %r\n" % (answers,))
