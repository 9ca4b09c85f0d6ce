/*
 * Turns a FieldReportHeader domain object into the API's FieldReportHeaderModel by copying each
 * field one to one; a null header throws ArgumentNullException instead of giving a null model.
 */
using NorveTor.WebApi.Core.Domain;
using System;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class FieldReportHeaderMapper
    {
        /// <summary>
        /// Copies every field of the header.
        /// </summary>
        public static FieldReportHeaderModel ToModel(this FieldReportHeader header)
        {
            if (header == null)
            {
                throw new ArgumentNullException("header");
            }

            // Only these six properties are set; anything else on the model keeps its default
            // value.
            return new FieldReportHeaderModel
            {
                RecordNumber = header.RecordNumber,
                Description = header.Description,
                Job = header.Job,
                Phase = header.Phase,
                ReportedBy = header.ReportedBy,
                Date = header.Date
            };
        }
    }
}
