// Finer mesh customization script of the example (its text is not read by what the journal runs).
