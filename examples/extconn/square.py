# Squares the length in input.txt into output.txt (run by the external connection's update
# instruction, in the system's working directory, where the configuration's files are copied).
from System.IO import File
folder = 'examples/extconn/'
for line in File.ReadAllLines(folder + 'input.txt'):
    if line.startswith('length ='):
        length = float(line.split()[2])
File.WriteAllText(folder + 'output.txt', 'area = %s\n' % (length * length))
