// mbMsgBox, ScrollableMessage and WaitCursor are used in most files of the program, many of which
// name them without a using line for their namespace.
global using ZalriRix.Messaging;
