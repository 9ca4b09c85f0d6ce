using System;
using NorveTor.WebApi.Core.Domain;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class LegaleseMapper
    {
        public static LegaleseModel ToModel(this Legalese item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Only these two members are set on the model.
            return new LegaleseModel
                {
                    LastModification = item.LastModification,
                    Contents = item.Contents
                };
        }
    }
}
