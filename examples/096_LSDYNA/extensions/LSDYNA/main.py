# The LSDYNA extension's script scope: the reader classes the solver's attributes name ("reader", "binoutreader"),
# which 096 creates by name from this scope.
import clr
clr.AddReference("ACTLSDynaReader")
from ACTLSDynaReader import DynaReaderWrapperClass, BinoutReaderWrapper

# The editor asks it before a dynamic relaxation is inserted in an analysis (the object's canadd): 096's hook allows
# one an analysis of its solvers, and only with a solver licence.
clr.AddReference("LSDynaSolverExtension")
from LSDynaSolverExtension import DynamicRelaxationController

def canAddDynamicRelaxation(analysis, name):
    return DynamicRelaxationController.CanAdd(analysis, name)
