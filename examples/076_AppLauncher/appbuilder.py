# Run by the launcher with -ide -project <project>.actpj (the App Builder, part 075): edits the project
# through the App Builder's pages as a user does (the products, the Workbench features, a wizard and its
# step, properties and callback, a layout, a resource file, an attribute in the XML builder), saves it
# and builds it as a binary extension (.wbex) next to the project.
import clr
clr.AddReference('Melmedex.ACT.Core')
from System import Console
from System.Collections.Generic import List
from System.Reflection import BindingFlags
from Melmedex.ACT.Core.UI.HTMLRenderer import CallbackWebObject, CallWebObject
from System.IO import Path
panel = IDEApp.Panel
folder = Path.GetDirectoryName(IDEApp.CurrentProject.FilePath)

def field(obj, name, type=None):
    t = type or obj.GetType()
    while t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static) is None:
        t = t.BaseType
    return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(obj)

def call(callback, *args):
    # What the page sends when the user acts on a control.
    web = CallWebObject()
    web.Args = List[object](args)
    CallbackWebObject.OnCallbackCalled(callback.Id, web)

def create(editor, tool, **values):
    info = [t for t in editor.Tools if t.Name == tool][0]
    properties = info.GetProperties() if info.HaveToolProperties() else None
    for name in values:
        properties.Get(name).Value = values[name]
    return editor.CreateEntity(info, properties)

def enter(entity):
    panel.GoToNewEntity(entity)
    return panel.CurrentEditor

# The project's products, then the Workbench features: a layout and a wizard.
features = enter([e for e in panel.CurrentEditor.Entities if e.Name == 'Workbench'][0])
create(features, 'Add Layout', name='PumpLayout', Template='DefaultWizardLayout')
wizard = create(features, 'New Wizard', name='Pump', caption='Pump sizing')
step = create(enter(wizard), 'New Step', name='Inputs')
properties = enter(step.PropertiesEntity)
create(properties, 'Add Float Property', name='flow')
create(properties, 'Add Text Property', name='fluid')
update = [c for c in enter(step.CallbacksEntity).Entities if c.Name == 'Update'][0]
update.Code = 'ExtAPI.Log.WriteMessage("flow set")'

# A resource file, through the resource manager.
panel.ShowResourceManager()
manager = field(panel, '_resourceEditorManager')
create(manager.GetType().GetMethod('GetCurrentEditor').Invoke(manager, None), 'Add New File', Name='help.html')
panel.ShowAppBuilderView()

# Raw XML: the wizard's caption changed in the XML builder's attribute list.
panel.ShowXmlBuilder(wizard)
callbacks = field(None, '_callbacks', clr.GetClrType(CallbackWebObject))
for item in callbacks.Values:
    cb = item.Target
    if cb is not None and cb.Name == 'ValueChanged' and cb.Tag is not None and cb.Tag.Name == 'Caption':
        call(cb, 'Pump sizing tool')
panel.ShowAppBuilderView()

Console.WriteLine('saved %s' % panel.SaveCurrentExtension())
# Build: the toolbar's button opens the build dialog, whose Build writes the binary extension.
toolbar = field(panel, '_toolbar')
call(field(field(toolbar, '_buildButton'), '_data').Clicked, 0, 0, 28, 28)
call(field(field(toolbar, '_buildComponent'), '_data').BuildClicked, folder, 'cancopy')
