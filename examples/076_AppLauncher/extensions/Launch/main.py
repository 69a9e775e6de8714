import clr
clr.AddReference('Melmedex.ACT.AppLauncher')
from Melmedex.ACT.AppLauncher import UserDefineVariables
from System import Console

class Greeter:
    def __init__(self, api, app):
        self.api = api

    def onapplicationstarted(self, app):
        Console.WriteLine('Hello, ' + str(UserDefineVariables.GetValue('who')) + '!')
        app.Exit()
