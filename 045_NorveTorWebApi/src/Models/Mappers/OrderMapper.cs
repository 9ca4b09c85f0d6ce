/*
 * Turns an Order domain object into the API's OrderModel by copying each field one to one; a null
 * order throws ArgumentNullException instead of giving a null model.
 */
using NorveTor.WebApi.Core.Domain;
using System;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class OrderMapper
    {
        /// <summary>
        /// Copies every field of the order.
        /// </summary>
        public static OrderModel ToModel(this Order order)
        {
            if (order == null)
            {
                throw new ArgumentNullException("order");
            }

            // Only these six properties are set; anything else on the model keeps its default
            // value.
            return new OrderModel
            {
                OrderNumber = order.OrderNumber,
                Description = order.Description,
                OrderType = order.OrderType,
                UserDefined = order.UserDefined,
                Notes = order.Notes,
                RecordNumber = order.RecordNumber
            };
        }
    }
}
