# Run by the launcher with -application ROMViewer -romfolder rom (the ROM viewer, part 090, on the ROM folder beside
# this script: inputs length 0-2 m and load 0-100 N, the temperature of the two cells of its mesh, blocks.cas, at the
# four corners of that range). Plays the user on the viewer's page as the page sends it: sets the two inputs,
# evaluates the field (shown on the mesh), evaluates again at other inputs, shows the first result again from the
# history, evaluates once at a length out of its range, and closes the viewer.
import clr
clr.AddReference('Melmedex.ACT.Core')
clr.AddReference('Melviren.SceneGraph')
from System import Console
from System.Collections.Generic import List
from System.Reflection import BindingFlags
from System.Threading import Thread
from Melmedex.ACT.Core import ApplicationRepository
from Melmedex.ACT.Core.UI.HTMLRenderer import CallbackWebObject, CallWebObject
from Melviren.SceneGraph.Nodes import SurfacePlot

def call(callback, *args):
    # What the page sends when the user acts on a control.
    web = CallWebObject()
    web.Args = List[object](args)
    CallbackWebObject.OnCallbackCalled(callback.Id, web)

def line(group, name):
    for item in group.Properties:
        found = item if item.Name == name else line(item, name) if item.Properties is not None else None
        if found is not None:
            return found

def enter(name, value):
    # The user types into (or picks from) that property's line of the analysis panel, as the page shows it.
    component = panel.AnalysisPanelController.Component
    data = component.GetType().BaseType.GetField('_data', BindingFlags.NonPublic | BindingFlags.Instance).GetValue(component)
    call(line(data.RootProperty, name).ValueChanged, value)

def plots(node):
    found = [node] if isinstance(node, SurfacePlot) else []
    for child in node.Children:
        found += plots(child)
    return found

def shown():
    # What the scene was given: the result's values (the ROM API's, a cell each) and the values drawn on the mesh.
    entry = panel.SceneGraphController.DisplayedResult
    drawn = ' '.join('%g' % r for plot in plots(entry.View.RootNode) for r in plot.FrontResults)
    Console.WriteLine('shown %s: ROM values %s; on the mesh faces %s' % (entry.Caption, ' '.join('%g' % v for v in entry.Result.Result.Values), drawn))

applications = ApplicationRepository.GetApplication('AppLauncher').ApplicationContext.ApplicationsManager
while applications.CurrentApplication is None or applications.CurrentApplication.Controller is None \
        or applications.CurrentApplication.Controller.MainPanelController is None \
        or applications.CurrentApplication.Controller.MainPanelController.MainToolbarController is None \
        or applications.CurrentApplication.Controller.MainPanelController.MainToolbarController.HistoryList is None:
    Thread.Sleep(100)
viewer = applications.CurrentApplication.Controller
panel = viewer.MainPanelController
analysis = viewer.DataModelController.AnalysisController
Console.WriteLine('ROM %s, inputs %s, mesh %s' % (analysis.RomProjectPath, ', '.join(p.ParameterShortId for p in analysis.InputParameters), analysis.Mesh.Path))

enter('length', '2')
enter('load', '0')
enter('FieldList', 'temperature')
shown()
enter('length', '1')
enter('load', '50')
enter('FieldList', 'temperature')
shown()
history = panel.MainToolbarController.HistoryList
Console.WriteLine('history: %s' % '; '.join(history.Items))
call(history.Selected, 0)
shown()

enter('length', '3')
length = analysis.InputParameters[0].Property
Console.WriteLine('length 3: valid %s' % length.IsValid)
enter('FieldList', 'temperature')
shown()
applications.CurrentApplication.Exit()
