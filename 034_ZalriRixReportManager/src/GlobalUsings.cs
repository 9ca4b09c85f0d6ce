// The files name NorveTor by its other root name as well.
global using RENBEREN = NorveTor;
