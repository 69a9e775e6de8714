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
