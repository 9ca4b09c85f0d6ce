/*
 * Holds a fixed table of eight FormsListEntry records, four for BSeries and four for CSeries,
 * built in code rather than read from a file. Forms is a public instance field, so each new
 * FormsList gets its own list, and callers can change it without affecting other instances. In
 * each series, one Federal Summary entry points at the 1094 form file and input. Three Form
 * entries, for Federal, Employee and Employer, all point at the same 1095 form file and input
 * file.
 */
using System.Collections.Generic;

namespace AuditFileDLL
{
    /// <summary>
    /// This class manages a static list of the forms potentially involved when running Form 1094-B/C.
    /// This could be loaded from an external file, but for now, we will just hard-wire the values
    /// into the class to avoid any distribution issues.
    /// </summary>
    class FormsList
    {
        // An instance of the list of forms.
        public List<FormsListEntry> Forms = new List<FormsListEntry>() {
            new FormsListEntry() {
                // Series, Type and FormType together pick out exactly one entry. FormFile or
                // InputFile alone does not, because the three 1095 entries in a series share them.
                // For example, BSeries with Employee and Form gives 1095-B_FORM and 1095B.xml, the
                // same files as the Federal and Employer 1095-B entries.
                Series = AcaDecisionTree.FormSeriesEnum.BSeries,
                Type = AcaDecisionTree.FilingTypeEnum.Federal,
                FormType = AcaDecisionTree.FormTypeEnum.Summary,
                FormFile = "1094-B_FORM",
                InputFile = "1094B.xml",
                Description = "Federal 1094-B"
            },
            new FormsListEntry() {
                Series = AcaDecisionTree.FormSeriesEnum.BSeries,
                Type = AcaDecisionTree.FilingTypeEnum.Federal,
                FormType = AcaDecisionTree.FormTypeEnum.Form,
                FormFile = "1095-B_FORM",
                InputFile = "1095B.xml",
                Description = "Federal 1095-B"
            },
            new FormsListEntry() {
                Series = AcaDecisionTree.FormSeriesEnum.BSeries,
                Type = AcaDecisionTree.FilingTypeEnum.Employee,
                FormType = AcaDecisionTree.FormTypeEnum.Form,
                FormFile = "1095-B_FORM",
                InputFile = "1095B.xml",
                Description = "Employee 1095-B"
            },
            new FormsListEntry() {
                Series = AcaDecisionTree.FormSeriesEnum.BSeries,
                Type = AcaDecisionTree.FilingTypeEnum.Employer,
                FormType = AcaDecisionTree.FormTypeEnum.Form,
                FormFile = "1095-B_FORM",
                InputFile = "1095B.xml",
                Description = "Employer 1095-B"
            },
            new FormsListEntry() {
                Series = AcaDecisionTree.FormSeriesEnum.CSeries,
                Type = AcaDecisionTree.FilingTypeEnum.Federal,
                FormType = AcaDecisionTree.FormTypeEnum.Summary,
                FormFile = "1094-C_FORM",
                InputFile = "1094C.xml",
                Description = "Federal 1094-C"
            },
            new FormsListEntry() {
                Series = AcaDecisionTree.FormSeriesEnum.CSeries,
                Type = AcaDecisionTree.FilingTypeEnum.Federal,
                FormType = AcaDecisionTree.FormTypeEnum.Form,
                FormFile = "1095-C_FORM",
                InputFile = "1095C.xml",
                Description = "Federal 1095-C"
            },
            new FormsListEntry() {
                Series = AcaDecisionTree.FormSeriesEnum.CSeries,
                Type = AcaDecisionTree.FilingTypeEnum.Employee,
                FormType = AcaDecisionTree.FormTypeEnum.Form,
                FormFile = "1095-C_FORM",
                InputFile = "1095C.xml",
                Description = "Employee 1095-C"
            },
            new FormsListEntry() {
                Series = AcaDecisionTree.FormSeriesEnum.CSeries,
                Type = AcaDecisionTree.FilingTypeEnum.Employer,
                FormType = AcaDecisionTree.FormTypeEnum.Form,
                FormFile = "1095-C_FORM",
                InputFile = "1095C.xml",
                Description = "Employer 1095-C"
            } };
    }
}
