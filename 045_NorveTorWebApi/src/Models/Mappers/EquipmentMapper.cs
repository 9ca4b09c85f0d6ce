/*
 * Maps an Equipment domain object to an EquipmentModel carrying only Id and Name; a null argument
 * throws ArgumentNullException.
 */
using NorveTor.WebApi.Core.Domain;
using System;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class EquipmentMapper
    {
        public static EquipmentModel ToModel(this Equipment equipment)
        {
            if (equipment == null)
            {
                throw new ArgumentNullException("equipment");
            }

            return new EquipmentModel
            {
                Id = equipment.Id,
                Name = equipment.Name
            };
        }
    }
}
