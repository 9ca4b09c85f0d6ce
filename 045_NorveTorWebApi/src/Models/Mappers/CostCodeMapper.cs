/*
 * Maps a CostCode domain object to the CostCodeModel returned by the API, copying Id and Name; a
 * null input throws ArgumentNullException.
 */
using NorveTor.WebApi.Core.Domain;
using System;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class CostCodeMapper
    {
        public static CostCodeModel ToModel(this CostCode costCode)
        {
            if (costCode == null)
            {
                throw new ArgumentNullException("costCode");
            }

            return new CostCodeModel
            {
                Id = costCode.Id,
                Name = costCode.Name
            };
        }
    }
}
