using System;

namespace NorveTor.ApiInterface.ValidationAttributes
{
    /// <summary>
    /// Serves as a contract for other classes that provide validation logic.
    /// </summary>
    public abstract class ApiValidationAttribute : Attribute
    {
        /// <summary>
        /// Validates the propery this attribute is attached to
        /// </summary>
        /// <param name="value"> The property being validated </param>
        /// 
        /// <exception cref="NorveTor.ApiInterface.Exceptions.ApiValidationException">
        /// Thrown when the field does not meet the validation criteria.
        /// </exception>
        public virtual void Validate(object value)
        {
            // The type check comes first, so subclass rules only run on values of the expected
            // type.
            this.ValidateType(value);
        }

        /// <summary>
        /// Accepts any value by default.
        /// </summary>
        protected virtual void ValidateType(object value)
        {

        }
    }
}
