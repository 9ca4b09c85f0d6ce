using NorveTor.WebApi.Core.Domain;
using System;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class LogMapper
    {
        /// <summary>
        /// A client's log entry as the logger takes it.
        /// </summary>
        public static Log FromModel(this LogModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            return new Log(model.When, model.Type, model.Data);
        }
    }
}
