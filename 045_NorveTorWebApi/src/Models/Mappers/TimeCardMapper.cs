/*
 * Converts time cards both ways between the TimeCard domain object and the TimeCardModel used by
 * the API, assigning each listed property by name. ToModel and FromModel list the same properties
 * in the same order. A field added to either class must be added to both methods, or it is not
 * carried on that leg of the round trip. Both methods reject null with ArgumentNullException
 * rather than returning null.
 */
using NorveTor.WebApi.Core.Domain;
using System;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class TimeCardMapper
    {
        public static TimeCardModel ToModel(this TimeCard timeCard)
        {
            // Callers that need to pass a missing card through must check for null first, as the
            // certification endpoint does for its own record.
            if (timeCard == null)
            {
                throw new ArgumentNullException("timeCard");
            }

            // Values are assigned directly with no conversion or defaulting, so whatever the
            // domain object holds, nulls included, reaches the model unchanged.
            return new TimeCardModel
            {
                CompanyId = timeCard.CompanyId,
                CombGUID = timeCard.CombGUID,
                Id = timeCard.Id,
                Date = timeCard.Date,
                EmployeeId = timeCard.EmployeeId,
                EmployeeFirstName = timeCard.EmployeeFirstName,
                EmployeeLastName = timeCard.EmployeeLastName,
                EmployeeMiddleInitial = timeCard.EmployeeMiddleInitial,
                EmployeeCompositeName = timeCard.EmployeeCompositeName,
                JobId = timeCard.JobId,
                JobName = timeCard.JobName,
                PhaseId = timeCard.PhaseId,
                PhaseName = timeCard.PhaseName,
                CostCodeId = timeCard.CostCodeId,
                CostCodeName = timeCard.CostCodeName,
                EquipmentId = timeCard.EquipmentId,
                EquipmentName = timeCard.EquipmentName,
                TotalHours = timeCard.TotalHours,
                OverTimeHours = timeCard.OverTimeHours,
                PremiumHours = timeCard.PremiumHours,
                SubmittedDate = timeCard.SubmittedDate,
                SubmittedBy = timeCard.SubmittedBy,
                Status = timeCard.Status,
                StatusDescription = timeCard.StatusDescription,
                RejectedReason = timeCard.RejectedReason,
                ApprovalDate = timeCard.ApprovalDate,
                ApprovedBy = timeCard.ApprovedBy,
                Notes = timeCard.Notes,
                CertificationNumber = timeCard.CertificationNumber,
                CertificationNotes = timeCard.CertificationNotes,
                ReviewedBy = timeCard.ReviewedBy,
                SickHours = timeCard.SickHours,
                VacationHours = timeCard.VacationHours,
                HolidayHours = timeCard.HolidayHours
            };
        }

        /// <summary>
        /// Reverse of ToModel. Every field comes from the model as given, including
        /// StatusDescription, ApprovedBy and ReviewedBy, with nothing recomputed or checked here.
        /// </summary>
        public static TimeCard FromModel(this TimeCardModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // Because the two property lists mirror each other, ToModel followed by FromModel
            // gives a TimeCard with the same values for every field listed.
            return new TimeCard
            {
                CompanyId = model.CompanyId,
                CombGUID = model.CombGUID,
                Id = model.Id,
                Date = model.Date,
                EmployeeId = model.EmployeeId,
                EmployeeFirstName = model.EmployeeFirstName,
                EmployeeLastName = model.EmployeeLastName,
                EmployeeMiddleInitial = model.EmployeeMiddleInitial,
                EmployeeCompositeName = model.EmployeeCompositeName,
                JobId = model.JobId,
                JobName = model.JobName,
                PhaseId = model.PhaseId,
                PhaseName = model.PhaseName,
                CostCodeId = model.CostCodeId,
                CostCodeName = model.CostCodeName,
                EquipmentId = model.EquipmentId,
                EquipmentName = model.EquipmentName,
                TotalHours = model.TotalHours,
                OverTimeHours = model.OverTimeHours,
                PremiumHours = model.PremiumHours,
                SubmittedDate = model.SubmittedDate,
                SubmittedBy = model.SubmittedBy,
                Status = model.Status,
                StatusDescription = model.StatusDescription,
                RejectedReason = model.RejectedReason,
                ApprovalDate = model.ApprovalDate,
                ApprovedBy = model.ApprovedBy,
                Notes = model.Notes,
                CertificationNumber = model.CertificationNumber,
                CertificationNotes = model.CertificationNotes,
                ReviewedBy = model.ReviewedBy,
                SickHours = model.SickHours,
                VacationHours = model.VacationHours,
                HolidayHours = model.HolidayHours
            };
        }
    }
}
