# Run by the App Builder (-ide) that a product opened (stubs/ACTProductStandIn): records the code of the Pump
# wizard's first step callback from the product's journal, saves the project and reloads the extension in the
# product (the toolbar's Reload).
import clr
clr.AddReference('Melmedex.ACT.Core')
import time
from System import Console
from System.Collections.Generic import List
from System.Reflection import BindingFlags
from Melmedex.ACT.AppBuilder.Utils import ProductEnum
from Melmedex.ACT.Core.UI.HTMLRenderer import CallbackWebObject, CallWebObject
panel = IDEApp.Panel

def field(obj, name):
    t = obj.GetType()
    while t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) is None:
        t = t.BaseType
    return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj)

def invoke(obj, name):
    return obj.GetType().GetMethod(name).Invoke(obj, None)

def enter(entity):
    panel.GoToNewEntity(entity)
    return panel.CurrentEditor

Console.WriteLine('connected to %s' % IDEApp.Connections.GetValidClient(ProductEnum.Workbench).Product)
wizard = [e for e in enter([e for e in panel.CurrentEditor.Entities if e.Name == 'Workbench'][0]).Entities if e.Name == 'Pump'][0]
callbacks = enter(list(enter(wizard).Entities)[0].CallbacksEntity)
# The callbacks page's record tab: its editor records from the product.
record = invoke(field(field(field(panel, '_editorManagerPanel'), '_editorPanel'), '_recordEditorManager'), 'GetCurrentEditor')
invoke(record, 'StartRecording')
Console.WriteLine('recording')
end = time.time() + 30
while len(list(record.Entities)) < 2 and time.time() < end:
    time.sleep(0.1)
invoke(record, 'StopRecording')
Console.WriteLine('recorded: ' + list(callbacks.Entities)[0].Code)
Console.WriteLine('saved %s' % panel.SaveCurrentExtension())
web = CallWebObject()
web.Args = List[object]([0, 0, 28, 28])
CallbackWebObject.OnCallbackCalled(field(field(field(panel, '_toolbar'), '_reloadButton'), '_data').Clicked.Id, web)
