// The files name NorveTor and ZalriRix by their other root names as well.
global using RENBEREN = NorveTor;
global using SMB = ZalriRix;
