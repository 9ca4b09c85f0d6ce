/*
 * Drives the wizard's login page through its behavior object, and reads an input file with the
 * parser. Attach has to come first, since it copies the dictionary's values onto the page.
 * Validate then reports errors per control, and CollectValues writes the formatted values back
 * into the same dictionary. The second test checks that a line is split at its first equals sign
 * only.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalvitroEnroll;
using Xunit;

namespace Parts.Tests
{
    /// <summary>
    /// The enrollment wizard's login page as its behavior handles it: values from the input file
    /// shown, typed values formatted, the page's errors listed, the values collected.
    /// </summary>
    public class CalvitroEnrollTests
    {
        [Fact]
        public void LoginPageFormatsChecksAndCollectsItsValues()
        {
            // Only the preparer EIN is given; Attach shows it in the label found below.
            var values = new Dictionary<string, string> { { "PreparerEin", "12-3456789" } };
            using (var page = new LoginPage())
            {
                BehaviorBase behavior = page.CreateBehavior();
                behavior.Attach(page, values);
                Assert.Equal("12-3456789", page.Controls.Find("einLabel", true)[0].Text);

                // Controls.Find searches child containers too because of the true argument, so
                // nested text boxes are reached by name.
                void Set(string name, string text) => page.Controls.Find(name, true)[0].Text = text;
                // Every field is valid except the username, five characters against a minimum of
                // eight, so Validate must list exactly one control.
                Set("usernameTextBox", "short");
                Set("passwordTextBox", "Secret#2026");
                Set("passwordVerifyTextBox", "Secret#2026");
                Set("companyNameTextBox", " contoso construction ");
                Set("address1TextBox", "1 main st");
                Set("cityTextBox", "springfield");
                ((ComboBox)page.Controls.Find("stateComboBox", true)[0]).SelectedItem = "IL";
                Set("zipTextBox", "627011234");
                Set("contactNameTextBox", "pat lee");
                Set("phoneNumberTextBox", "555.123.4567");
                Set("emailTextBox", "pat@contoso.example");

                List<ControlErrors> errors = behavior.Validate();
                Assert.Equal(new[] { "usernameTextBox" }, errors.Select(e => e.ControlName).ToArray());
                Assert.StartsWith("Username must be at least eight characters", errors[0].Errors[0]);

                // Collected values are normalized. The company name is trimmed and upper-cased,
                // 555.123.4567 becomes (555) 123-4567, and the nine ZIP digits 627011234 are split
                // 5-4 into 62701-1234.
                behavior.CollectValues(values);
                Assert.Equal("CONTOSO CONSTRUCTION", values["PreparerCompanyName"]);
                Assert.Equal("(555) 123-4567", values["PreparerPhone"]);
                Assert.Equal("62701-1234", values["PreparerZip"]);
                Assert.Equal("IL", values["PreparerState"]);
            }
        }

        [Fact]
        public void InputFileValueKeepsItsEqualsSigns()
        {
            var file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(file, new[] { "PreparerPassword=Secret=2026" });
            // Three of the four outputs are discarded; only the key/value dictionary is checked.
            InputFileReader.ReadInputFile(file, out _, out _, out var values, out _);
            // The file is deleted before the assertion, so a failing check leaves nothing behind.
            System.IO.File.Delete(file);
            Assert.Equal("Secret=2026", values["PreparerPassword"]);
        }
    }
}
