/*
 * Declares a callback type that takes a MemoryStream and returns an object.
 */
using System.IO;

namespace PelraRo.Licensing.Interfaces
{
    public delegate object DataRead(MemoryStream memoryStream);
}
