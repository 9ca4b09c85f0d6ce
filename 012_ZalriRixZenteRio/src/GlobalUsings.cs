// Alternative root name used in this part: RENBEREN is NorveTor.
global using RENBEREN = NorveTor;
