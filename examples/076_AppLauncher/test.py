# Run by the launcher's -script_test in its default scope.
from System import Console
Console.WriteLine('6 * 7 = ' + str(6 * 7))
