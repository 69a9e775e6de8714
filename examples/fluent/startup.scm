(display "pipe startup")
