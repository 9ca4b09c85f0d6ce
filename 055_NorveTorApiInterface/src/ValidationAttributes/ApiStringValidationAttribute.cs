using System;
using NorveTor.ApiInterface.Exceptions;

namespace NorveTor.ApiInterface.ValidationAttributes
{
    /// <summary>
    /// Validates a value that is a string
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ApiStringValidationAttribute : ApiValidationAttribute
    {
        #region Member Variables

        private int _minimumLength;
        private int _maximumLength;
        private bool _required;
        private string _userFriendlyFieldName;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a new instance of the ApiStringValidationAttribute class.
        /// </summary>
        /// <param name="userFriendlyFieldName">
        /// The display name of the field, which is used in exception messages.
        /// </param>
        /// <param name="maximumLength">
        /// The length of the longest string that this property can have.
        /// </param>
        public ApiStringValidationAttribute(string userFriendlyFieldName, int maximumLength)
        {
            // Minimum length starts at 0 and Required at false; named arguments on the attribute
            // can change either.
            this.UserFriendlyFieldName = userFriendlyFieldName;
            this.MaximumLength = maximumLength;
            this.MinimumLength = 0;
            this.Required = false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The minimum length of the string that this property can have.
        /// </summary>
        public int MinimumLength
        {
            get { return this._minimumLength; }
            set { this._minimumLength = value; }
        }

        /// <summary>
        /// The maximum length this string property can have.
        /// </summary>
        public int MaximumLength
        {
            get { return this._maximumLength; }
            set { this._maximumLength = value; }
        }

        public bool Required
        {
            get { return this._required; }
            set { this._required = value; }
        }

        /// <summary>
        /// The display name of the property, which is used in exception messages.
        /// </summary>
        public string UserFriendlyFieldName
        {
            get { return this._userFriendlyFieldName; }
            set { this._userFriendlyFieldName = value; }
        }

        /// <summary>
        /// Validates that the property this attribute is attached to is a valid string
        /// </summary>
        /// <param name="value">The property being tested as a valid string</param>
        /// 
        /// <exception cref="NorveTor.ApiInterface.Exceptions.ApiValidationException">
        /// Thrown when the value is not a valid string.
        /// </exception>
        public override void Validate(object value)
        {
            // The base check rejects non-string values but allows null.
            base.Validate(value);

            // Null is treated as an empty string, so its length is 0.
            string stringValue = value == null ? string.Empty : value.ToString();

            // A required field fails on null or an empty string; whitespace alone still counts as
            // a value.
            if (this.Required && string.IsNullOrEmpty(stringValue))
            {
                string message = string.Format(
                    StringsCustomerFacing.FieldValueRequired_Message,
                    this.UserFriendlyFieldName);

                throw new Exceptions.ApiValidationException(message);
            }

            // Both bounds are inclusive: with a maximum of 30, a 30-character string passes and a
            // 31-character string fails.
            if (stringValue.Length < this.MinimumLength || stringValue.Length > this.MaximumLength)
            {
                // The message quotes the value, then the field name, the minimum and the maximum.
                string message = string.Format(
                    StringsCustomerFacing.EntityStringInvalidRange_Message,
                    stringValue,
                    this.UserFriendlyFieldName,
                    this.MinimumLength,
                    this.MaximumLength);

                throw new Exceptions.ApiValidationException(message);
            }
        }

        protected override void ValidateType(object value)
        {
            // Null passes this check, so an optional field may be left unset.
            if (value != null && value.GetType() != typeof(string))
            {
                throw new NorveTor.ApiInterface.Exceptions.ApiValidationException(StringsInternal.ApiStringValidationAttribute_AttributeInappropriateUsage_Message);
            }
        }

        #endregion
    }
}
