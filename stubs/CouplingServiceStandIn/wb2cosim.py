# Stand-in of the coupling service's start-up script (see README): the service stand-in reads the coupling
# input file it names and runs the coupled analysis.
coupling.read_input("scInput.sci")
coupling.solve()
