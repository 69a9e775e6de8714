# The LSDYNA extension's script scope: the reader classes the solver's attributes name ("reader", "binoutreader"),
# which 096 creates by name from this scope.
import clr
clr.AddReference("ACTLSDynaReader")
from ACTLSDynaReader import DynaReaderWrapperClass, BinoutReaderWrapper
