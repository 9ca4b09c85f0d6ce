using System;
using NorveTor.ApiInterface.Exceptions;

namespace NorveTor.ApiInterface.ValidationAttributes
{
    /// <summary>
    /// Validates the property is within a specified int range
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ApiRangeValidationAttribute : ApiValidationAttribute
    {
        private int _minimumValue;
        private int _maximumValue;
        private string _userFriendlyFieldName;

        /// <summary>
        /// Instantiates a new instance of the ApiRangeValidationAttribute class
        /// </summary>
        /// <param name="userFriendlyFieldName">
        /// The display name of the field, which is used in exception messages.
        /// </param>
        /// <param name="minimumValue">
        /// The minimum value that this property can have.
        /// </param>
        /// <param name="maximumValue">
        /// The maximum value this property can have.
        /// </param>
        public ApiRangeValidationAttribute(string userFriendlyFieldName, int minimumValue, int maximumValue)
        {
            this.UserFriendlyFieldName = userFriendlyFieldName;
            this.MaximumValue = maximumValue;
            this.MinimumValue = minimumValue;
        }

        //Contains the minimum value that this property can have.
        public int MinimumValue
        {
            get { return this._minimumValue; }
            set { this._minimumValue = value; }
        }

        //Sets or retrieves the maximum value that this property can have
        public int MaximumValue
        {
            get { return this._maximumValue; }
            set { this._maximumValue = value; }
        }

        //The display name of the property, which is used in exception messages.
        public string UserFriendlyFieldName
        {
            get { return this._userFriendlyFieldName; }
            set { this._userFriendlyFieldName = value; }
        }

        /// <summary>
        /// Validates that the property this attribute is attached to is 
        /// within an int range.
        /// </summary>
        /// <param name="value">The property being validated.</param>
        /// 
        /// <exception cref="NorveTor.ApiInterface.Exceptions.ApiValidationException">
        /// Thrown when the property is not within range
        /// </exception>
        public override void Validate(object value)
        {
            // Runs the type check first; a boxed value that is not an int is rejected before the
            // cast.
            base.Validate(value);

            // A null value would throw NullReferenceException in ValidateType before this cast.
            int intValue = (int)value;

            // Both bounds are inclusive: with a range of 1 to 10, the values 1 and 10 pass and 0
            // and 11 fail.
            if (intValue < this.MinimumValue || intValue > this.MaximumValue)
            {
                // The message arguments are, in order: the value, the field name, the minimum and
                // the maximum.
                string message = string.Format(
                    StringsCustomerFacing.EntityInvalidRange_Message,
                    value,
                    this.UserFriendlyFieldName,
                    this.MinimumValue,
                    this.MaximumValue);

                    throw new Exceptions.ApiValidationException(message);
            }
        }

        /// <summary>
        /// Matches only an exact int; a long or short value also fails here.
        /// </summary>
        protected override void ValidateType(object value)
        {
            // Calls GetType on the value, so null throws NullReferenceException instead of a
            // validation error.
            if (value.GetType() != typeof(int))
            {
                throw new NorveTor.ApiInterface.Exceptions.ApiValidationException(StringsInternal.ApiRangeValidationAttribute_AttributeInappropriateUsage_Message);
            }
        }
    }

}
