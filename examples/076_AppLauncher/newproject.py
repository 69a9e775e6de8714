# Run by the launcher's -script_test: a new App Builder project, Pump.actpj, in the user folder.
import clr
clr.AddReference('Melmedex.ACT.AppBuilder')
from Melmedex.ACT.AppBuilder import IDEProjectFile
from System import Environment
IDEProjectFile(Environment.GetEnvironmentVariable('MELMEDEX_USERDATA'), 'Pump').Save()
