// Settings.Application is Sage.Settings.Application; Shortcut is the shell link (linked from 078),
// not the Windows Forms key enum.
global using Settings = Sage.Settings;
global using Shortcut = Sage.SupportConsole.Shortcut;
