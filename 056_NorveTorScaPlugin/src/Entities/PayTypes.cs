/*
 * Returns a fixed list of six pay types without any database access: ids 1 to 6, each with the
 * same text as name and description and an empty fourth argument.
 */
using System;
using System.Collections.Generic;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin.Entities
{
    internal class PayTypes
    {
        internal static PayType[] GetPayTypes()
        {
            return new List<PayType>
            {
                new PayType("1","Regular", "Regular", String.Empty),
                new PayType("2","Overtime", "Overtime", String.Empty),
                new PayType("3","Premium", "Premium", String.Empty),
                new PayType("4","Sick", "Sick", String.Empty),
                new PayType("5","Vacation", "Vacation", String.Empty),
                new PayType("6","Holiday", "Holiday", String.Empty)
            }.ToArray();
        }
    }
}
