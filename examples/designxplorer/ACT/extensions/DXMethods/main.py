# The method objects that the design exploration asks of the extension (OnCreate) to run a sampling or an optimizer:
# each keeps the method's entity (its properties: Levels, Points, Steps).
class Method(object):
    def __init__(self, entity):
        self.entity = entity

def create_method(entity):
    return Method(entity)
