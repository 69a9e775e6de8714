# A script for the Simulation editor (run by Mechanical.RunScript); the unlicensed editor refuses to run it.
ExtAPI.Log.WriteMessage('publish')
