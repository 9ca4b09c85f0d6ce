// mbMsgBox, ScrollableMessage and WaitCursor are used in most files of the program, many of which
// name them without a using line for their namespace.
global using ZalriRix.Messaging;
// SortableBindingList, which the program's grids and 019's tool box share.
global using Sage.InProductMessaging.Common;
