/*
 * Builds a sequential GUID through the Windows rpcrt4 UuidCreateSequential call. It then reverses
 * the byte order of the first three groups, of 4, 2 and 2 bytes, before rebuilding the Guid.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace NorveTor.WebApi.Core.Helpers {

  public static class CombGuid {

    [DllImport("rpcrt4.dll", SetLastError = true)]
    static extern int UuidCreateSequential(out Guid guid);

    public static Guid NewCombGuid() {
      UuidCreateSequential(out Guid guid);

      byte[] guidArray = guid.ToByteArray();
      Array.Reverse(guidArray, 0, 4);
      Array.Reverse(guidArray, 4, 2);
      Array.Reverse(guidArray, 6, 2);

      return new Guid(guidArray);
    }
  }
}
