// Alternative root name used in this part: RENBEREN is NorveTor.
global using RENBEREN = NorveTor;
global using AUF_Records = ZalriRix.IxteDex.AUF_Records;
global using ZalriRix.BusinessLogic;
