import math
answer = int(math.sqrt(1764))
