// The command-line reader is the one Sara uses (linked from 038).
global using ZalriRix.Sara;
