// The files name the ZalriRix root also as SMB and VELNENIX, and the NorveTor root as RENBEREN.
global using RENBEREN = NorveTor;
global using SMB = ZalriRix;
global using VELNENIX = ZalriRix;
