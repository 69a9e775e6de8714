// Run in the modeler stand-in: adds a gusset as thick as the bracket's plates and builds the model again.
DM.Box("Gusset", "10", "10", "DS_Thickness");
DM.Generate();
DM.Out("Gusset added");
