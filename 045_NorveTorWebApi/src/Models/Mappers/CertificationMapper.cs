using NorveTor.WebApi.Core.Domain;
using System;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class CertificationMapper
    {
        /// <summary>
        /// Copies the statement's number, text and whether it takes a note.
        /// </summary>
        public static CertificationModel ToModel(this Certification certification)
        {
            if (certification == null)
            {
                throw new ArgumentNullException("certification");
            }

            return new CertificationModel
            {
                Number = certification.Number,
                Text = certification.Text,
                HasNote = certification.HasNote
            };
        }
    }
}
