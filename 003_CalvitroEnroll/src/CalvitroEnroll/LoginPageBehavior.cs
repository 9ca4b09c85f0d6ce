/*
 * Drives the login page that collects a username, a password and preparer company details. The
 * table maps each control to a formatter, a validator and an enrollment value name, but the
 * username and password boxes have no validator there and are checked separately. Their LostFocus
 * handlers show or hide error labels as the user leaves each box. ValidateInternal repeats those
 * checks when the whole page is validated and adds a server uniqueness check for the username.
 * Checks report problems by throwing exceptions whose messages are the error text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Bratalin.Calvitro.Cloud.Website;

namespace CalvitroEnroll
{
    public class LoginPageBehavior : BehaviorBase
    {
        private static readonly string usernameTextBox = nameof(usernameTextBox);
        private static readonly string passwordTextBox = nameof(passwordTextBox);
        private static readonly string passwordVerifyTextBox = nameof(passwordVerifyTextBox);

        private static readonly string companyNameTextBox = nameof(companyNameTextBox);
        private static readonly string address1TextBox = nameof(address1TextBox);
        private static readonly string address2TextBox = nameof(address2TextBox);
        private static readonly string cityTextBox = nameof(cityTextBox);
        private static readonly string stateComboBox = nameof(stateComboBox);
        private static readonly string zipTextBox = nameof(zipTextBox);
        private static readonly string contactNameTextBox = nameof(contactNameTextBox);
        private static readonly string phoneNumberTextBox = nameof(phoneNumberTextBox);
        private static readonly string emailTextBox = nameof(emailTextBox);
        private static readonly string einLabel = nameof(einLabel);
        private static readonly string usernameErrorLabel = nameof(usernameErrorLabel);
        private static readonly string passwordErrorLabel = nameof(passwordErrorLabel);

        /// <summary>
        /// Username and password carry value names but no validator, so the loop in
        /// ValidateInternal skips them. The verify box and the two error labels have an empty value
        /// name.
        /// </summary>
        protected override void SetUpControlInfos(out Dictionary<string, ControlInfo> controlInfos)
        {
            controlInfos = new Dictionary<string, ControlInfo>()
            {
                { usernameTextBox, new ControlInfo(null, null, EnrollmentValueNames.Username) },
                { passwordTextBox, new ControlInfo(null, null, EnrollmentValueNames.Password) },
                { passwordVerifyTextBox, new ControlInfo(null, null, "") },

                {
                    companyNameTextBox, new ControlInfo(HandleFormatCapitalize, Validator.ValidateCompanyName,
                        EnrollmentValueNames.PreparerCompanyName)
                },

                { address1TextBox, new ControlInfo(HandleFormatCapitalize, Validator.ValidateAddress1,
                EnrollmentValueNames.PreparerAddress1) },

                { address2TextBox, new ControlInfo(HandleFormatCapitalize, Validator.ValidateAddress2,
                EnrollmentValueNames.PreparerAddress2) },

                { cityTextBox, new ControlInfo(HandleFormatCapitalize, Validator.ValidateCity,
                EnrollmentValueNames.PreparerCity) },

                { stateComboBox,
                    new ControlInfo(null, Validator.ValidateState, EnrollmentValueNames.PreparerState)
                },

                { zipTextBox, new ControlInfo(HandleFormatZip, Validator.ValidateZip,
                EnrollmentValueNames.PreparerZip) },

                { contactNameTextBox, new ControlInfo(HandleFormatCapitalize, Validator.ValidateContactName,
                EnrollmentValueNames.PreparerContactName) },

                { phoneNumberTextBox, new ControlInfo(HandleFormatPhoneNumber, Validator.ValidatePhone, EnrollmentValueNames.PreparerPhone) },

                {
                    emailTextBox, new ControlInfo(null, Validator.ValidateEmail,
                        EnrollmentValueNames.PreparerEmail)
                },

                { einLabel, new ControlInfo(null, null, EnrollmentValueNames.PreparerEin) },

                { usernameErrorLabel, new ControlInfo(null, null, "") },
                { passwordErrorLabel, new ControlInfo(null, null, "") }
            };
        }

        /// <summary>
        /// These handlers give feedback as soon as a box loses focus; they only update labels and
        /// do not stop the user leaving the box.
        /// </summary>
        protected override void AddSpecialHandlers()
        {
            FindControl<TextBox>(usernameTextBox).LostFocus += usernameTextBox_LostFocus;
            FindControl<TextBox>(passwordTextBox).LostFocus += passwordTextBox_LostFocus;
            FindControl<TextBox>(passwordVerifyTextBox).LostFocus += passwordVerifyTextBox_LostFocus;
        }

        /// <summary>
        /// Each AddError call is given a lambda for one check on one control. Separate checks on
        /// the same control, such as the format and uniqueness tests on the username, are each
        /// passed in their own call.
        /// </summary>
        protected override void ValidateInternal(List<ControlErrors> errors)
        {
            AddError(usernameTextBox, errors, () => validateUsername());
            AddError(usernameTextBox, errors, () => ensureUsernameUnique());
            // Full validation uses Validator.ValidatePassword here, while the LostFocus handler
            // uses getPasswordError below.
            AddError(passwordTextBox, errors, () => ValidateValue(passwordTextBox, Validator.ValidatePassword));
            AddError(passwordTextBox, errors, () => ensurePasswordsMatch());

            foreach (var keyValue in m_controlInfos)
            {
                if (keyValue.Value.ValidationHandler == null) continue;
                // Since C# 5 each foreach iteration has its own keyValue, so each lambda sees its
                // own entry even if it runs after the loop moves on.
                AddError(keyValue.Key, errors, () => ValidateValue(keyValue.Key, keyValue.Value.ValidationHandler));
            }
        }

        private void ensureUsernameUnique()
        {
            // The call returns nothing, so a duplicate can only be signalled by the service call
            // throwing.
            EnrollmentWebService.VerifyUsername(GetControlValue(usernameTextBox));
        }

        private void validateUsername()
        {
            var error = getUsernameError();
            if (!String.IsNullOrEmpty(error)) throw new Exception(error);
        }

        private void passwordVerifyTextBox_LostFocus(object sender, EventArgs e)
        {
            // If the password itself is invalid, its message stays on the shared label instead of
            // being replaced by a match result.
            if (getPasswordError() != "") return;
            var passwordValue = GetControlValue(passwordTextBox);
            if (((TextBox)sender).Text.Trim() != passwordValue) showPasswordError("Passwords do not match.");
            else showPasswordError("");
        }

        private void ensurePasswordsMatch()
        {
            var passwordValue = GetControlValue(passwordTextBox);
            var verificationValue = GetControlValue(passwordVerifyTextBox);
            // The comparison is exact, so any difference in letter case fails; both values come
            // through GetControlValue.
            if (passwordValue != verificationValue) throw new Exception("Passwords do not match.");
        }

        private void passwordTextBox_LostFocus(object sender, EventArgs e)
        {
            var error = getPasswordError();
            showPasswordError(error);
        }

        /// <summary>
        /// Returns the first failing rule's message, or an empty string when all rules pass. Length
        /// must be 8 to 50 characters inclusive, with at least one uppercase letter, one lowercase
        /// letter and one digit.
        /// </summary>
        private string getPasswordError()
        {
            var value = GetControlValue(passwordTextBox);
            if (String.IsNullOrEmpty(value)) return "Password must be set.";
            if (value.Length < 8) return "Password must be at least eight characters";
            if (value.Length > 50) return "Password must be less than fifty characters";
            if (!value.Any(Char.IsUpper)) return "Password must contain at least one uppercase character";
            if (!value.Any(Char.IsLower)) return "Password must contain at least one lowercase character";
            if (!value.Any(Char.IsNumber)) return "Password must contain at least one number";
            // The class lists the accepted special characters. Apostrophe, less-than and
            // greater-than are not among them and are rejected outright below. Example: Abcdefg1!
            // passes every rule, while Abcdefg12 fails here.
            var regex = new Regex("[!\"#$%&()*+,\\-./:;=?@[|\\]^_`{}~]");
            if (!regex.IsMatch(value)) return "Password must contain at least one special character";
            if (value.Contains("'") || value.Contains(">") || value.Contains("<")) return "Password has invalid characters";
            return "";
        }

        /// <summary>
        /// A null or empty error hides the label and clears it. This one label is shared by both
        /// password boxes.
        /// </summary>
        private void showPasswordError(string error)
        {
            var label = FindControl<Label>(passwordErrorLabel);
            if (!String.IsNullOrEmpty(error))
            {
                label.Visible = true;
                label.Text = error;
            }
            else
            {
                label.Visible = false;
                label.Text = "";
            }
        }

        /// <summary>
        /// The value must be non-empty, at least eight characters long and free of apostrophes;
        /// those are the only username rules checked here. An empty string means the username is
        /// valid.
        /// </summary>
        private string getUsernameError()
        {
            var value = GetControlValue(usernameTextBox);
            if (String.IsNullOrEmpty(value)) return "Username must be set.";
            if (value.Contains("'") || value.Length < 8)
                return
                    "Username must be at least eight characters, and must consist only of letters, numbers, and allowed characters.";
            return "";
        }

        private void usernameTextBox_LostFocus(object sender, EventArgs e)
        {
            var error = getUsernameError();
            showUsernameError(error);
        }

        /// <summary>
        /// Same show-or-hide pattern as showPasswordError, for the username label.
        /// </summary>
        private void showUsernameError(string error)
        {
            var label = FindControl<Label>(usernameErrorLabel);
            if (!String.IsNullOrEmpty(error))
            {
                label.Visible = true;
                label.Text = error;
            }
            else
            {
                label.Visible = false;
                label.Text = "";
            }
        }
    }
}
