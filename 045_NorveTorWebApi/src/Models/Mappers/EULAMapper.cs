/*
 * Turns a domain EULA into a new EULAModel holding only its checksum and contents.
 */
using System;
using NorveTor.WebApi.Core.Domain;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class EULAMapper
    {
        public static EULAModel ToModel(this EULA item)
        {
            if (item == null)
            {
                // A null source fails here with the parameter name, rather than on the first
                // property read.
                throw new ArgumentNullException("item");
            }
            return new EULAModel
                {
                    Checksum = item.Checksum,
                    Contents = item.Contents
                };
        }
    }
}
