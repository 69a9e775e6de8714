greeting = "Hello from the project"

def reload(obj):
    # The toolbar's button: the extensions are loaded again (the host runs it as an operation of its GUI).
    ExtAPI.ReloadExtensions()
