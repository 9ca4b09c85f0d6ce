using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Sage.Diagnostics;
using NorveTor.SQL;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
    internal static class Utilities
    {
        internal static string DefaultPriorityForServiceInvoices = String.Empty;

        internal static bool HasUserCancelled { get; set; }

        internal static Guid NewSequentialGuid()
        {
            return Server.NewSequentialGuid();
        }

        /// <summary>
        /// Appends one ",value" SQL literal for field fieldNumber of the current record to
        /// sqlCmdBuilder. FldDta is offset by one from fields and allFieldProps, so field n is read
        /// from FldDta[n + 1]; index 0 of FldDta is never read here as a field value. FldDta may be
        /// changed in place, so a repair made while handling one field is seen by later fields of
        /// the same record.
        /// </summary>
        internal static void SetFieldValue(int fieldNumber, string[] fields, string[] FldDta, List<FieldProps.Props> allFieldProps, Dictionary<int, int> jobParentFields, Dictionary<int, int> accountParentFields, Dictionary<int, int> clientParentFields, ref StringBuilder sqlCmdBuilder, Connection connection)
        {
            string fieldValue = FldDta[fieldNumber + 1];
            FieldProps.Props fieldProp = allFieldProps[fieldNumber];

            // Record numbers for these tables are assigned during migration, so nothing at all is
            // appended for their recnum field, not even a NULL. The column list built elsewhere
            // has to leave this column out as well, or the values will shift by one.
            if (IsMigrationAssigningNewRecordNumbersForTable(fields[fieldNumber]))
            {
                return;
            }

            if (fieldProp.Type == "N")  // Numeric fields
            {
                // Cleanup runs before any relation check, so a replacement value such as a created
                // status or task type number is what gets validated and written.
                fieldValue = CleanupNumericFieldDataProblems(fields[fieldNumber], fieldValue, fieldNumber, FldDta, connection);

                if (fieldProp.Relation.Length > 0)
                {
                    switch (fieldProp.Relation)
                    {
                        case "jobphs.phsnum":
                        case "biditm.itmnum":
                            // Assumes every field with this relation has a parent entry in
                            // jobParentFields; the indexer throws KeyNotFoundException if
                            // GetParentFieldsForCompoundRelations found no preceding parent field.
                            if ((jobParentFields != null) && (jobParentFields.Count > 0))
                            {
                                var parentFieldNumber = jobParentFields[fieldNumber];
                                // For fields with a compound relationship ... see if the first part of the key is zero and set it to zero if it is not filled.
                                if ((fieldValue.Length > 0) && (FldDta[parentFieldNumber + 1].Length == 0))
                                {
                                    // The parent field comes earlier and is already written; the
                                    // "0" is the job part of the compound check below.
                                    FldDta[parentFieldNumber + 1] = "0";
                                }
                                // For fields with a compound relationship...see if the first part of the key references  a zero record and the second part of the key is not zero
                                if ((fieldValue.Length == 0) && (FldDta[parentFieldNumber + 1].Length > 0) && (IsFieldRequiredInSql(fields[parentFieldNumber], connection)))
                                {
                                    fieldValue = "0";
                                }
                                // The compound key is checked as "parent<TAB>child", for example
                                // "1200\t3" for parent 1200 and phase 3. A failed check clears
                                // only the child value, so the parent keeps its value.
                                if ((fieldValue.Length > 0) && (ForeignKeyManager.IsInvalidRelation(fieldProp, FldDta[parentFieldNumber + 1] + "\t" + fieldValue, allFieldProps[parentFieldNumber].IsRequired, connection) == true))
                                    fieldValue = String.Empty;
                            }
                            break;

                        case "lgrsub.recnum":
                            // Unlike the job case, an empty value skips the lookup entirely, so an
                            // empty sub-account never forces its account to "0".
                            if (fieldValue.Length > 0 && accountParentFields != null && accountParentFields.Count > 0)
                            {
                                var parentFieldNumber = accountParentFields[fieldNumber];
                                // For fields with a compound relationship ... see if the first part of the key is zero and set it to zero if it is not filled.
                                if ((fieldValue.Length > 0) && (FldDta[parentFieldNumber + 1].Length == 0))
                                {
                                    FldDta[parentFieldNumber + 1] = "0";
                                }

                                if ((fieldValue.Length > 0) && (ForeignKeyManager.IsInvalidRelation(fieldProp, FldDta[parentFieldNumber + 1] + "\t" + fieldValue, allFieldProps[parentFieldNumber].IsRequired, connection) == true))
                                    fieldValue = String.Empty;
                            }
                            break;

                        // This case is chosen by field name, not by relation, and must come before
                        // the default case. long.Parse throws if the value is not an integer.
                        case string _ when fields[fieldNumber] == "lgrsub.ctract":
                            // The FldDta.Length check keeps indexes 5 to 7 in range. When all
                            // three are blank and the account was not migrated, the value is
                            // cleared without a relation check.
                            if (fieldValue.Length > 0 && !ForeignKeyManager.MigratedAccounts.Contains(long.Parse(fieldValue)) && FldDta.Length >= 8 && FldDta[5] == "" && FldDta[6] == "" && FldDta[7] == "")
                            {
                                //This is a migrated Vendor which has a contract. Set the values of lgrsub.ctract to empty string
                                fieldValue = String.Empty;
                            }
                            else if (ForeignKeyManager.IsInvalidRelation(fieldProp, fieldValue, false, connection) == true)
                            {
                                fieldValue = String.Empty;
                            }
                            break;

                        case "srvloc.locnum":
                            if ((clientParentFields != null) && (clientParentFields.Count > 0))
                            {
                                var parentFieldNumber = clientParentFields[fieldNumber];
                                // For fields with a compound relationship ... see if the first part of the key is zero and set it to zero if it is not filled.
                                if ((fieldValue.Length > 0) && (FldDta[parentFieldNumber + 1].Length == 0))
                                {
                                    FldDta[parentFieldNumber + 1] = "0";
                                }
                                if ((fieldValue.Length > 0) && (ForeignKeyManager.IsInvalidRelation(fieldProp, FldDta[parentFieldNumber + 1] + "\t" + fieldValue, allFieldProps[parentFieldNumber].IsRequired, connection) == true))
                                    fieldValue = String.Empty;
                            }
                            break;

                        case "assemb.recnum":
                            if (fieldValue.Length > 0)
                            {
                                if ((fields[fieldNumber] == "tkflin.asmnum") || (fields[fieldNumber] == "srvlin.asmnum"))
                                {
                                    // Some takeoff or service lines reference an assembly that was deleted.
                                    // Invoices allow references to deleted items, but they must point to something.
                                    // When running the migration (v3 to V4, as opposed to just merging 
                                    // data from V3 to V4), if we find an assembly number that is not in
                                    // the migrated data, we will create a new assembly record that says
                                    // the assembly was deleted.
                                    // We need a valid recnum for this record, so we start with a very high
                                    // number and count down until we find one that is not in use.
                                    // We only need one of these, even if there are multiple bad references
                                    // to deleted assemblies. So we need to create it only the first time, then
                                    // reuse it for subsequent bad references.
                                    // We save it under ErrorHandler for lack of a better common location.
                                    if (!ForeignKeyManager.MigratedAssemblies.Contains(long.Parse(fieldValue)))
                                    {
                                        //An assembly is referenced but not in the migratedAssemblies list due to
                                        //the assembly being deleted, we need to either create a new assembly
                                        // or if we have created one before for the first deleted assembly, we use that one.
                                        if (ErrorHandler.deletedAssemblyReplacementValue == 0)
                                        {
                                            // Counts down from 9999999999 to the first recnum not
                                            // used by a migrated assembly. The replacement is
                                            // created only once, and every later bad reference
                                            // reuses it.
                                            long tryThisValue = 9999999999;
                                            //The following loop will find a valid, unused recnum value for use in a new record for the "Assembly accidentally deleted" assembly.
                                            while (ForeignKeyManager.MigratedAssemblies.Contains(tryThisValue))
                                            {
                                                tryThisValue--; // Try the next recnum to see if it is free for use
                                            }
                                            // If no free number is found,
                                            // deletedAssemblyReplacementValue stays 0, and "0" is
                                            // written below.
                                            if (tryThisValue > 0) // If we ran out of numbers, we have a problem.
                                            {
                                                ErrorHandler.deletedAssemblyReplacementValue = tryThisValue;
                                                Migrator.CreateMissingReference(tableDotField: "assemb.recnum", fieldValue: tryThisValue.ToString(), connection: connection);
                                            }
                                        }
                                        // Runs even when creation was skipped, so the reference
                                        // then becomes 0 or the value cached earlier.
                                        fieldValue = ErrorHandler.deletedAssemblyReplacementValue.ToString();
                                        if (fields[fieldNumber] == "tkflin.asmnum")
                                        {
                                            // A blank part number or revision is reported as "0",
                                            // the same as in the negative-price report for takeoff
                                            // lines.
                                            var partNumber = FldDta[2].Length == 0 ? "0" : FldDta[2];
                                            var revision = FldDta[3].Length == 0 ? "0" : FldDta[3];
                                            ErrorHandler.takeoffLinesWithDeletedAssembly.Add($"{FldDta[1]},{partNumber},{revision},{FldDta[4]}");
                                        }
                                        else
                                            ErrorHandler.serviceInvoiceLinesWithDeletedAssembly.Add($"{FldDta[1]},{FldDta[2]}");
                                    }
                                    //Don't treat the missing assembly case as an invalid relation because we are going to use it.
                                }
                            }
                            break;
                        default:
                            // An invalid single-column reference is written as NULL instead of
                            // failing the insert.
                            if (ForeignKeyManager.IsInvalidRelation(fieldProp, fieldValue, false, connection) == true)
                                fieldValue = String.Empty;
                            break;
                    }

                    if (fieldValue.Length == 0)
                        sqlCmdBuilder.Append(",NULL");
                    else
                        sqlCmdBuilder.Append("," + NumericLiteral(fieldValue));
                }
                else
                {
                    // This field has no relation in its properties, so a missing employee or
                    // vendor is created here rather than cleared. Int64.Parse throws on an empty
                    // value.
                    if (fields[fieldNumber] == "dsptch.empnum")
                    {
                        // dsptch.emprcd determines whether this field is a reference to employ or actpay.
                        if (FldDta[2].ToUpper() == "V")
                        {
                            if (ForeignKeyManager.MigratedVendors.Contains(Int64.Parse(fieldValue)) == false)
                                Migrator.CreateMissingReference(tableDotField: "actpay.recnum", fieldValue: fieldValue, connection: connection);
                        }
                        else
                        {
                            if (ForeignKeyManager.MigratedEmployees.Contains(Int64.Parse(fieldValue)) == false)
                                Migrator.CreateMissingReference(tableDotField: "employ.recnum", fieldValue: fieldValue, connection: connection);
                        }
                        sqlCmdBuilder.Append("," + NumericLiteral(fieldValue));
                    }
                    else if (fieldValue.Length == 0)
                    {
                        // A non-relation numeric that is blank becomes 0, not NULL.
                        sqlCmdBuilder.Append(",0");
                    }
                    else
                        sqlCmdBuilder.Append("," + NumericLiteral(fieldValue.Replace(",", "")));
                }
            }
            else if (fieldProp.Type == "D") // Date Fields
            {
                // Data formatted as yyyy-mm-dd will be parsed out to get Monthvalue, Dayvalue and Yearvalue...then reformatted as mm/dd/yyyy
                if (fieldValue.Length > 0)
                {
                    int year = ZalriRix.DateUtilities.MBDate.GetYearValue(fieldValue);
                    int month = ZalriRix.DateUtilities.MBDate.GetMonthValue(fieldValue);
                    int day = ZalriRix.DateUtilities.MBDate.GetDayValue(fieldValue);
                    // A part that fails to parse gives 0 or less, so a partial date such as one
                    // with no day becomes NULL instead of an error.
                    if ((year > 0) && (month > 0) && (day > 0))
                    {
                        DateTime dt = ZalriRix.DateUtilities.MBDate.CreateNewDateTime(year, month, day);
                        // ISO yyyy-MM-dd is read by SQL Server the same way whatever the session's
                        // date format.
                        sqlCmdBuilder.Append(",N'" + dt.ToString("yyyy-MM-dd") + "'");
                    }
                    //For fields with a valid date ... test the year, month and day individually.
                    // If the year, month, or day are invalid ... just make the field NULL ...let the users sort it out post migration.
                    else
                        sqlCmdBuilder.Append(",NULL");
                }
                else
                    sqlCmdBuilder.Append(",NULL");
            }
            else if (fieldProp.Type == "T") // Time Fields
            {
                double hourvalue = 0;
                double minutevalue = 0;
                if (fieldValue.Length > 0)
                {
                    // Accept any format that indicates 24-hour clock with leading zeroes.
                    Regex parseTime = new Regex(@"^\d\d\:\d\d\:\d\d$");
                    // A value that is already HH:MM:SS is passed through unchanged, without any
                    // range check.
                    if (parseTime.IsMatch(fieldValue))
                    {
                        sqlCmdBuilder.Append(",N'" + fieldValue + "'");
                        return;
                    }
                    if ((fieldValue.ToUpper().EndsWith("AM")))
                    {
                        // Only the first five characters are split, so "9:30 AM" gives hour 9 and
                        // minute " " plus the next digit fragment, and "09:30AM" gives hour 9 and
                        // minute 30. A value without a colon becomes NULL.
                        if ((fieldValue.Length > 5) && (fieldValue.Contains(":")))
                        {
                            string[] timeArray = fieldValue.Substring(0, 5).Split(':');
                            if (!double.TryParse(timeArray[0], out hourvalue) || !double.TryParse(timeArray[1], out minutevalue))
                                fieldValue = String.Empty;
                            else if (hourvalue == 12)
                                hourvalue = 0;

                        }
                        else
                            fieldValue = String.Empty;
                    }
                    else if ((fieldValue.ToUpper().EndsWith("PM")))
                    {
                        if ((fieldValue.Length > 5) && (fieldValue.Contains(":")))
                        {
                            string[] timeArray = fieldValue.Substring(0, 5).Split(':');
                            if (!double.TryParse(timeArray[0], out hourvalue) || !double.TryParse(timeArray[1], out minutevalue))
                                fieldValue = String.Empty;
                            // Add 12 to hourvalue to convert to military time
                            else if (hourvalue < 12)
                                hourvalue += 12;
                        }
                        else
                            fieldValue = String.Empty;
                    }
                    else if (fieldValue.Contains("."))
                    {
                        // Fractional-hour form: "8.25" gives 8 and 25, and 25 / 100 * 60 = 15
                        // minutes, so 8:15. "8.5" gives minute 5, and 5 / 10 * 60 = 30 minutes.
                        string[] timeArray = fieldValue.Split('.');
                        if (!Double.TryParse(timeArray[0], out hourvalue) || !Double.TryParse(timeArray[1], out minutevalue))
                            fieldValue = String.Empty;
                        // .25 is equivalent to 15 minutes because the decimal part of an hour is one hundred minutes in some systems.
                        else if (minutevalue > 0)
                            minutevalue = System.Math.Round(minutevalue / System.Math.Pow(10, timeArray[1].Length) * 60, 0);
                    }
                    else
                    {
                        // A bare number is taken as whole hours; "14" becomes 14:0:00.
                        if (!double.TryParse(fieldValue, out hourvalue))
                            fieldValue = String.Empty;
                    }
                    // Hours and minutes are written without padding, so 9:05 comes out as
                    // "9:5:00". Values outside 0 to 23 or 0 to 59 become NULL.
                    if (fieldValue.Length > 0 && hourvalue >= 0 && hourvalue <= 23 && minutevalue >= 0 && minutevalue <= 59)
                    {
                        //24-hour format without fractional seconds and without AM or PM
                        sqlCmdBuilder.Append(",N'" + hourvalue.ToString() + ":" + minutevalue.ToString() + ":" + "00" + "'");
                    }
                    else
                        sqlCmdBuilder.Append(",NULL");
                }
                else
                    sqlCmdBuilder.Append(",NULL");
            }
            else if (fieldProp.Type == "Y") // Yes or No Fields
            {
                // Anything but Y or N is written as an empty string, never NULL.
                fieldValue = CleanupYesNoFields(fields[fieldNumber], fieldValue);
                sqlCmdBuilder.Append(",N'" + fieldValue + "'");
            }
            else if (fieldProp.Type == "M") // Memo Fields
            {
                ZalriRix.StringUtilities.MBString.Str_Fmt_Mem(ref fieldValue);
                // Quotes are doubled after memo formatting so that the memo stays inside the
                // N'...' literal.
                fieldValue = fieldValue.Replace("'", "''");
                sqlCmdBuilder.Append(",N'" + fieldValue + "'");
            }
            else
            {
                fieldValue = CleanupStringFieldDataProblems(fields[fieldNumber], fieldValue);
                // Encryption runs after cleanup, so cleanup rules see plaintext. The result is
                // still quote-escaped below.
                fieldValue = EncryptionHandler(fields[fieldNumber], fieldValue);
                String tableName = fields[0].Substring(0, 6);
                // A required text field of length 5 or more that ends up empty is written as
                // "blank" only when a len() check constraint is found on it; otherwise it stays
                // empty.
                if (fieldValue == "" && fieldProp.IsRequired && fieldProp.Length >= 5)
                {
                    fieldValue = EmptyStringHandler(fields[fieldNumber], allFieldProps, FldDta, connection);
                }
                sqlCmdBuilder.Append(",N'" + fieldValue.Replace("'", "''") + "'");
            }
        }

        /// <summary>
        /// Writes the value unquoted only when it parses as an invariant-culture decimal with
        /// optional sign, point and surrounding spaces. Exponents and thousands separators do not
        /// qualify.
        /// </summary>
        private static string NumericLiteral(string fieldValue)
        {
            decimal parsed;
            const NumberStyles style = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            if (decimal.TryParse(fieldValue, style, CultureInfo.InvariantCulture, out parsed))
                return fieldValue.Trim();
            // Not a plain number: pass it as a quoted string so the server's conversion rejects it.
            return "N'" + fieldValue.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Repairs known bad numeric data for tableDotField and returns the value to write. Several
        /// cases also rewrite other slots of FldDta, which affects fields handled later in the same
        /// record.
        /// </summary>
        internal static string CleanupNumericFieldDataProblems(string tableDotField, string fieldValue, int fieldNumber, string[] FldDta, Connection connection)
        {
            switch (tableDotField)
            {
                // The values in these fields are no longer calculated with hold amounts and taxes in the US version
                // so we need to clear them out just in case they are set to something.
                case "apivln.hldamt":
                case "apivln.taxcde":
                case "apivln.gstamt":
                case "apivln.pstamt":
                case "apivln.hstamt":
                case "arivln.hldrte":
                case "arivln.hldamt":
                case "arivln.gstamt":
                case "arivln.pstamt":
                case "arivln.hstamt":
                case "srvlin.gstamt":
                case "srvlin.pstamt":
                case "srvlin.hstamt":
                    if (DatabaseProps.ProductEdition == DatabaseProps.Products.UnitedStates)
                        fieldValue = string.Empty;
                    break;

                case "apivln.linqty":
                    //AP invoice lines with an extended amount (linqty) that has a value of zero is somehow getting stored with a negative value.
                    //The quantity (linpri) is being saved as a positive value by the encryption.
                    //We need to swap the values back to the way they were in v3.
                    if (FldDta[fieldNumber + 2].StartsWith("-"))
                    {
                        FixLinesWithNegativePrice(ref FldDta, fieldNumber + 1);
                        ErrorHandler.payableInvoiceLinesWithNegativePrice.Add(FldDta[1] + ',' + FldDta[2]);
                        // The quantity is re-read after the fix because the fix rewrote it in
                        // FldDta.
                        fieldValue = FldDta[fieldNumber + 1];
                    }
                    break;

                case "arivln.linqty":
                    //AR invoice lines with an extended amount (linqty) that has a value of zero is somehow getting stored with a negative value.
                    //The quantity (linpri) is being saved as a positive value by the encryption.
                    //We need to swap the values back to the way they were in v3.
                    if (FldDta[fieldNumber + 2].StartsWith("-"))
                    {
                        FixLinesWithNegativePrice(ref FldDta, fieldNumber + 1);
                        ErrorHandler.receivableInvoiceLinesWithNegativePrice.Add(FldDta[1] + ',' + FldDta[2]);
                        fieldValue = FldDta[fieldNumber + 1];
                    }
                    break;

                case "invtln.invqty":
                    //Inventory allocation lines with an extended amount (linqty) that has a value of zero is somehow getting stored with a negative value.
                    //The quantity (linpri) is being saved as a positive value by the encryption.
                    //We need to swap the values back to the way they were in v3.
                    if (FldDta[fieldNumber + 2].StartsWith("-"))
                    {
                        FixLinesWithNegativePrice(ref FldDta, fieldNumber + 1);
                        ErrorHandler.inventoryAllocationLinesWithNegativeCost.Add(FldDta[1] + ',' + FldDta[2]);
                        fieldValue = FldDta[fieldNumber + 1];
                    }
                    break;

                case "pcorln.linqty":
                    //PO lines with an extended amount (linqty) that has a value of zero is somehow getting stored with a negative value.
                    //The quantity (linpri) and Return received (rcvqty) are being saved as a positive value by the encryption.
                    //We need to swap the values back to the way they were in v3.
                    if (FldDta[fieldNumber + 2].StartsWith("-"))
                    {
                        // The second quantity sits at offset +4 here, but at +3 for srvlin and +5
                        // for tkflin; each offset matches that table's field layout.
                        FixLinesWithNegativePriceWithSecondQuantity(ref FldDta, fieldNumber + 1, fieldNumber + 4);
                        ErrorHandler.purchaseOrderLinesWithNegativePrice.Add(FldDta[1] + ',' + FldDta[2]);
                        fieldValue = FldDta[fieldNumber + 1];
                    }
                    break;

                case "srvlin.prtqty":
                    //Service Invoice lines with an extended amount (prtqty) that has a value of zero is somehow getting stored with a negative value.
                    //The quantity (prtPri) and Returned (rtnqty) are being saved as a positive value by the encryption.
                    //We need to swap the values back to the way they were in v3.
                    if (FldDta[fieldNumber + 2].StartsWith("-"))
                    {
                        FixLinesWithNegativePriceWithSecondQuantity(ref FldDta, fieldNumber + 1, fieldNumber + 3);
                        ErrorHandler.serviceInvoiceLinesWithNegativePrice.Add(FldDta[1] + ',' + FldDta[2]);
                        fieldValue = FldDta[fieldNumber + 1];
                    }
                    break;

                case "tkflin.linqty":
                    //Takeoff lines with an extended amount (prtqty) that has a value of zero is somehow getting stored with a negative value.
                    //The quantity (prtPri) and Returned (rtnqty) are being saved as a positive value by the encryption.
                    //We need to swap the values back to the way they were in v3.
                    if (FldDta[fieldNumber + 2].StartsWith("-"))
                    {
                        // FldDta[1] to FldDta[4] identify the takeoff line in the report; blank
                        // part and revision are written as "0".
                        FixLinesWithNegativePriceWithSecondQuantity(ref FldDta, fieldNumber + 1, fieldNumber + 5);
                        //We also need to save some information about the items that weird values were found for later reporting.
                        string partNumber = FldDta[2].Length > 0 ? FldDta[2] : "0";
                        string revision = FldDta[3].Length > 0 ? FldDta[3] : "0";
                        ErrorHandler.takeoffLinesWithNegativePrice.Add(FldDta[1] + ',' + partNumber + ',' + revision + ',' + FldDta[4]);
                        fieldValue = FldDta[fieldNumber + 1];
                    }
                    break;

                case "tkfprt.avgcst":
                    //Average Cost negative value
                    //We need to save some information about the items that weird values were found for later reporting.
                    if (fieldValue.StartsWith("-"))
                    {
                        // The value is logged before it is zeroed, so the report shows the
                        // original negative amount.
                        ErrorHandler.partsWithNegativeAmounts.Add(FldDta[1] + ",Average Cost," + fieldValue);
                        fieldValue = "0";
                    }

                    break;

                case "tkfprt.prtcst":
                    //Part Cost negative value
                    //We need to save some information about the items that weird values were found for later reporting.
                    if (fieldValue.StartsWith("-"))
                    {
                        ErrorHandler.partsWithNegativeAmounts.Add(FldDta[1] + ",Default Cost," + fieldValue);
                        fieldValue = "0";
                    }

                    break;

                case "tkfprt.prtbil":
                    //Part Billing Amount negative value
                    //We need to save some information about the items that weird values were found for later reporting.
                    if (fieldValue.StartsWith("-"))
                    {
                        ErrorHandler.partsWithNegativeAmounts.Add(FldDta[1] + ",Billing Amount," + fieldValue);
                        fieldValue = "0";
                    }

                    break;

                case "biditm.itmtyp":
                    // For bid items with no item type and no change order number, set the item type to 1.
                    if (((fieldValue == "0") || (fieldValue == "")) && ((FldDta[2] == "0") || (FldDta[2] == "")))
                        fieldValue = "1";
                    break;

                case "emllst.ent_id":
                case "faxlst.ent_id":
                    // Any owner type other than C, V, E or Y is changed to "X" and the id is
                    // cleared, so FldDta[2] is overwritten for the type field that follows.
                    if (FldDta[2] != "C" && FldDta[2] != "V" && FldDta[2] != "E" && FldDta[2] != "Y")
                    {
                        fieldValue = "";
                        FldDta[2] = "X";
                    }
                    break;

                case "jobcst.bllsts":
                    //If the have no billing status in v3 we set it to 2
                    if (fieldValue.Length == 0)
                        fieldValue = "2";

                    break;

                case "jobcst.csttyp":
                    //If the have no budget  type in v3 we set it to 5 =  All
                    if (fieldValue.Length == 0 || Int64.Parse(fieldValue) > 9)
                        fieldValue = "5";

                    break;

                case "payded.bnftyp":
                    // negative value for bnftyp should be updated as "0"
                    if (fieldValue.StartsWith("-"))
                        fieldValue = "0";

                    break;
                case "pcorln.lgract":
                    //PO lines posted to the receivable, payable or service receivable account are cleared.
                    if (fieldValue.Length > 0)
                    {
                        // decimal.Parse throws on unparseable text. Clearing FldDta[19] and
                        // FldDta[20] also clears the two fields tied to this account in the same
                        // line.
                        decimal lgrcapValue = decimal.Parse(fieldValue);
                        if (lgrcapValue == LedgerSetup.AccountsReceivable || lgrcapValue == LedgerSetup.AccountsPayable || lgrcapValue == LedgerSetup.ServiceReceivable)
                        {
                            fieldValue = String.Empty;
                            FldDta[19] = String.Empty;
                            FldDta[20] = String.Empty;
                        }

                    }
                    break;

                case "reccln.bilbas":
                    // For blank entries we set it to 3.
                    if (fieldValue.Length == 0)
                        fieldValue = "3";

                    break;

                case "reccln.status":
                    // For blank entries we find an unused client status number counting down from 99 and create a status record for it.
                    if (fieldValue.Length == 0)
                    {
                        if (ErrorHandler.missingClientStatusValue == 0)
                        {
                            // Counts down from 99 to the first unused status. If 1 to 99 are all
                            // taken, nothing is created and the field stays blank.
                            int tryThisValue = 99;
                            //The following loop will find a valid, unused recnum value for use in new client status.
                            while (ForeignKeyManager.MigratedClientStatuses.Contains(tryThisValue))
                            {
                                tryThisValue--; // Try the next recnum to see if it is free for use
                            }
                            if (tryThisValue > 0) // If we ran out of numbers, we have a problem.
                            {
                                ErrorHandler.missingClientStatusValue = tryThisValue;
                                Migrator.CreateMissingReference(tableDotField: "clnsts.recnum", fieldValue: tryThisValue.ToString(), connection: connection);
                            }
                        }

                        if (ErrorHandler.missingClientStatusValue > 0)
                        {
                            fieldValue = ErrorHandler.missingClientStatusValue.ToString();
                            // Counts every client that receives the replacement status; the count
                            // drives MigrationHasNotesToLog.
                            ErrorHandler.countClientsWithoutStatus++;
                        }
                    }
                    break;

                case "schtsk.tsktyp":
                    // For blank entries we find an unused task type number counting down from 99 and create a task type record for it.
                    if (fieldValue.Length == 0)
                    {
                        if (ErrorHandler.missingTaskTypeValue == 0)
                        {
                            int tryThisValue = 99;
                            //The following loop will find a valid, unused recnum value for use in new task type.
                            while (ForeignKeyManager.MigratedTaskTypes.Contains(tryThisValue))
                            {
                                tryThisValue--; // Try the next recnum to see if it is free for use
                            }
                            if (tryThisValue > 0) // If we ran out of numbers, we have a problem.
                            {
                                ErrorHandler.missingTaskTypeValue = tryThisValue;
                                Migrator.CreateMissingReference(tableDotField: "tsktyp.recnum", fieldValue: tryThisValue.ToString(), connection: connection);
                            }
                        }

                        if (ErrorHandler.missingTaskTypeValue > 0)
                        {
                            fieldValue = ErrorHandler.missingTaskTypeValue.ToString();
                            ErrorHandler.countTasksWithoutType++;
                        }
                    }
                    break;

                case "srvlin.eqpnum":
                    //This is for service invoice field equip field. The dispatch master for this equip number could have been deleted.
                    //In this case we set equip number to blank. Following code for the logic.
                    if (fieldValue.Length > 0)
                    {
                        //get the client number for this service invoice
                        long clientNumber = 0;
                        // Equipment is keyed as "client<TAB>equipment", for example "42\t7". An
                        // invoice whose client was not recorded is left untouched.
                        if (ForeignKeyManager.MigratedServiceInvoiceClient.TryGetValue(Int64.Parse(FldDta[1]), out clientNumber))
                        {
                            bool shouldMigrate = ForeignKeyManager.MigratedServiceEquipment.Contains(clientNumber.ToString() + '\t' + fieldValue);
                            if (!shouldMigrate)
                                fieldValue = "";
                        }
                    }
                    break;

                case "srvsch.empnum":
                    //If the employee was deleted, we will set the value to blank.
                    if ((fieldValue.Length > 0) && (ForeignKeyManager.MigratedEmployees.Contains(Int64.Parse(fieldValue)) == false))
                    {
                        // FldDta[3] to FldDta[5] are the employee, equipment and vendor slots of
                        // srvsch. Clearing the slot as well keeps the value in step if that field
                        // is written again.
                        FldDta[3] = "";
                        fieldValue = "";
                    }
                    break;

                case "srvsch.eqpnum":
                    //If the equipment was deleted, we will set the value to blank.
                    if ((fieldValue.Length > 0) && (ForeignKeyManager.MigratedEquipment.Contains(Int64.Parse(fieldValue)) == false))
                    {
                        FldDta[4] = "";
                        fieldValue = "";
                    }
                    break;

                case "srvsch.vndnum":
                    //If the vendor was deleted, we will set the value to blank.
                    if ((fieldValue.Length > 0) && (ForeignKeyManager.MigratedVendors.Contains(Int64.Parse(fieldValue)) == false))
                    {
                        FldDta[5] = "";
                        fieldValue = "";
                    }

                    break;

                case "srvinv.priort":
                case "srvsch.priort":
                    //In v3 the priority fields for service invoices and service schedules allow NULL values
                    //However in v4 these fields are foreign keys to an enum table and they are part of compound indexes.
                    //Just leave the field be if the schedule was a miscellaneous task.
                    if (tableDotField == "srvsch.priort" && FldDta[3] == "" && FldDta[4] == "" && FldDta[5] == "")
                    {
                        fieldValue = "";
                        break;
                    }
                    //If one or more of the entries blank the priort, we will set the default value from fldlib
                    if (fieldValue.Length == 0)
                    {
                        // The default priority is read from fldlib only once per process and is
                        // cached in the static DefaultPriorityForServiceInvoices.
                        if (string.IsNullOrEmpty(DefaultPriorityForServiceInvoices))
                        {
                            string fieldList = "fldlib.defalt";
                            string[] valueArray = new string[2]; //0 is an artifact from the coding convention for database calls, it is not actually used. 1 is the returned value of the numbered field.
                            int[] maxValueSize = new int[2];
                            // The padded names 'srvinv ' and 'priort ' match the stored
                            // fixed-width values.
                            string conditions = "Select " + fieldList + " from fldlib where tblnam = 'srvinv ' and fldnme = 'priort '";
                            int idNumber = 0;
                            int queryType = 0;
                            string[] whereCols = new string[2];
                            int result = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0,
                                                 DatabaseProps.DataPath,
                                                 conditions,
                                                 valueArray,
                                                 ref fieldList,
                                                 ref idNumber,
                                                 ref maxValueSize,
                                                 ref whereCols,
                                                 ref queryType);

                            if (result != 0)
                            {
                                int defaultValue = 0;
                                if (int.TryParse(valueArray[1], out defaultValue))
                                {
                                    // Only 1 to 8 are accepted; anything else, or a failed query,
                                    // falls back to "3".
                                    if (defaultValue >= 1 && defaultValue <= 8) // test for valid default value
                                    {
                                        DefaultPriorityForServiceInvoices = valueArray[1];
                                    }
                                    else
                                        DefaultPriorityForServiceInvoices = "3"; // Normal
                                }
                                else
                                    DefaultPriorityForServiceInvoices = "3";
                            }
                            else
                                DefaultPriorityForServiceInvoices = "3";

                            // The close call is passed the same idNumber and whereCols that were
                            // used to open the query.
                            result = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref idNumber,
                                                 whereCols);
                        }
                        fieldValue = DefaultPriorityForServiceInvoices;
                    }
                    break;
                // The incact field on the "Phase/Item" tab on the time and materials screen is used to specify the "Include in Quote/Invoice Actuals" value.
                // In v3 if this field was not specified it defaulted to the "Income Account"
                // In v4 this field defaults to "blank"
                // meaning blank = default to income account.
                case "timmat.incact":
                    if (fieldValue.Length == 0)
                    {
                        //If this field is blank get the value from the Income Account of the job.
                        fieldValue = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DatabaseProps.DataPath, "actrec", "lgract", FldDta[1], "recnum");
                    }
                    break;
                case "tkfprt.reqivt":
                    //Make sure tkfprt.reqivt is either 1 or 0.
                    if (fieldValue != "1")
                    {
                        fieldValue = "0";
                    }
                    break;
            }
            return fieldValue;
        }

        internal static string CleanupStringFieldDataProblems(string tableDotField, string fieldValue)
        {
            switch (tableDotField)
            {
                //Replace old entries with new entries that have the consistent case of UPPER case.
                case "altscd.tskgid":
                case "rptscd.tskgid":
                    fieldValue = fieldValue.ToUpper();
                    break;

                case "clncnt.linref":
                case "dlypyr.lineid":
                case "jobcnt.linref":
                case "vndcnt.linref":

                    // Any id shorter than 32 characters is replaced by a new 32-character
                    // uppercase hex GUID with no dashes. Longer values are kept.
                    if (fieldValue.Length < 32)
                    {
                        //Previous migration applications didn't generate a guid in v3 and didn't allow the linref to be less that 32 characters
                        //So we generate a new guid for these sub entities.
                        var newGuid = Guid.NewGuid().ToString();
                        fieldValue = newGuid.Replace("-", "").ToUpper();
                    }
                    break;

                case "dsptch.rectyp":
                    //Previous migration applictions didn't allow a null for this value, but we added an E for all null values of rectyp.
                    if (fieldValue.Length == 0)
                        fieldValue = "E"; //"E" stands for Employee , The other value is "V" Vendor
                    break;

                case "srvgeo.geoclr":
                    //Previous migration applications didn't allow blank color field for service geography, The spaces in this field should be filled with 
                    //"0|0|0|255" because this string means that the color stored is RGBA format.
                    if (fieldValue.Length == 0)
                        fieldValue = "0|0|0|255";
                    break;

                default:
                    break;
            }
            return fieldValue;
        }

        internal static string CleanupYesNoFields(string tableDotField, string fieldValue)
        {
            //Make sure Y/N are the only values for fields with "Y" data type
            if (fieldValue != "Y" && fieldValue != "N" && fieldValue != "")
                fieldValue = "";
            return fieldValue;
        }

        /// <summary>
        /// Flips the sign of the quantity at fieldNumber, leaving it unchanged if blank, and strips
        /// the first character of the price at fieldNumber + 1. The caller has already checked that
        /// this character is "-".
        /// </summary>
        private static void FixLinesWithNegativePrice(ref string[] FldDta, int fieldNumber)
        {
            if (FldDta[fieldNumber].Length > 0)
            {
                //If we are not dealing with a zero value, making it negative doesn't matter, otherwise in v3 this field was posed as a negative as well
                if (FldDta[fieldNumber].StartsWith("-")) //Remove the Negative char
                    FldDta[fieldNumber] = FldDta[fieldNumber].Substring(1);
                else  //Add the Negative char
                    FldDta[fieldNumber] = "-" + FldDta[fieldNumber];
            }

            //swap fields vlaues to correct negtive unit prices.
            //Technically the field getting swapped with should be positive but because the whole line is negative it doesn't matter
            FldDta[fieldNumber + 1] = FldDta[fieldNumber + 1].Substring(1);
        }

        private static void FixLinesWithNegativePriceWithSecondQuantity(ref string[] FldDta, int fieldNumber, int secondFieldNumber)
        {
            if (FldDta[fieldNumber].Length > 0)
            {
                //If we are not dealing with a zero value, making it negative doesn't matter, otherwise in v3 this field was posed as a negative as well
                if (FldDta[fieldNumber].StartsWith("-")) //Remove the Negative char
                    FldDta[fieldNumber] = FldDta[fieldNumber].Substring(1);
                else  //Add the Negative char
                    FldDta[fieldNumber] = "-" + FldDta[fieldNumber];
            }

            //swap fields vlaues to correct negtive unit prices.
            //Technically the field getting swapped with should be positive but because the whole line is negative it doesn't matter
            FldDta[fieldNumber + 1] = FldDta[fieldNumber + 1].Substring(1);

            // Gives the second quantity the same sign as the corrected first quantity. A blank
            // second quantity is left as is.
            if (FldDta[secondFieldNumber].Length > 0)
            {
                // A blank first quantity does not start with "-", so the second quantity is made
                // positive.
                if (FldDta[fieldNumber].StartsWith("-"))
                {
                    if (!FldDta[secondFieldNumber].StartsWith("-"))
                        FldDta[secondFieldNumber] = '-' + FldDta[secondFieldNumber];
                }
                else
                {
                    if (FldDta[secondFieldNumber].StartsWith("-"))
                        FldDta[secondFieldNumber] = FldDta[secondFieldNumber].Substring(1);
                }
            }
        }

        /// <summary>
        /// Returns false when a failed insert should be ignored rather than reported. A record
        /// judged empty is always ignored, except for child tables. The FldDta indexes used here
        /// are per-table field slots.
        /// </summary>
        internal static bool IsValidError(string tableName, List<FieldProps.Props> fieldProps, string[] FldDta, string exceptionMessage)
        {
            bool blnValidError = true;

            //The following function checks for records that are actually empty. Empty records are defined as when all required fields are null or have values representing null. 
            //Such records, if encountered, is ignored since it carries no significance.
            // For certain child tables, this valuidation is not required.
            if (!ChildTables.Instance.IsChildTable(tableName) && IsEmptyRecord(tableName, fieldProps, FldDta))
                return false;

            switch (tableName)
            {
                case "altscd":
                    if ((FldDta[1] == String.Empty) || (FldDta[2] == String.Empty) || (FldDta[3] == String.Empty) || (FldDta[4] == String.Empty))
                        blnValidError = false;
                    break;
                case "rptscd":
                    if ((FldDta[1] == String.Empty) || (FldDta[2] == String.Empty) || (FldDta[3] == String.Empty) || (FldDta[9] == String.Empty) || (FldDta[15] == String.Empty))
                        blnValidError = false;
                    break;
                case "atchmt":
                    if ((FldDta[2] == String.Empty) || (FldDta[3] == String.Empty))
                        blnValidError = false;
                    break;
                case "attdtl":
                    if (exceptionMessage.Contains("FK:attdtl._idref"))
                        blnValidError = false;
                    break;
                case "asmcls":
                case "prtcls":
                    if ((FldDta[1] == String.Empty) || (FldDta[1] == "0"))
                        blnValidError = false;
                    break;
                case "ptotkf":
                case "qrylst":
                case "schedl":
                    if (FldDta[1] == String.Empty)
                        blnValidError = false;
                    break;
                case "dlypyr":
                    // Records with blank mandatory fields are ignored.
                    if (FldDta[1] == "##/##/####" || FldDta[2] == String.Empty)
                        blnValidError = false;
                    break;
                case "emllst":
                case "faxlst":
                    //If the record is already progressed and fails due to another error, by virtue of relationship implemented at SQL level Foreign key exception, we need to inform for that failure too
                    if (((FldDta[4] != String.Empty) && (ForeignKeyManager.MigratedReportSchedules != null) && (ForeignKeyManager.MigratedReportSchedules.Contains(int.Parse(FldDta[4])))) == false)
                        blnValidError = false;
                    break;
                case "empqtd":
                case "emptrn":
                case "privnd":
                case "referl":
                case "tmcddd":
                case "vndrmt":
                    if (FldDta[2] == String.Empty)
                        blnValidError = false;
                    break;
                case "glbvar":
                    if ((FldDta[2] == String.Empty) || (FldDta[3] == String.Empty))
                        blnValidError = false;
                    break;
                case "invqty":
                    if ((FldDta[1] == String.Empty) || (FldDta[2] == String.Empty))
                        blnValidError = false;
                    break;
                case "pricrd":
                    if ((FldDta[6] == String.Empty) || (FldDta[7] == String.Empty))
                        blnValidError = false;
                    break;
                case "priort":
                    if (FldDta[2] == String.Empty)
                        blnValidError = false;
                    break;
                case "schemp":
                case "scheqp":
                case "schsub":
                    if ((FldDta[3] == String.Empty) || (FldDta[4] == String.Empty))
                        blnValidError = false;
                    break;
                case "schprd":
                    if ((FldDta[3] == String.Empty) || (FldDta[6] == String.Empty) || (FldDta[7] == String.Empty))
                        blnValidError = false;
                    break;
                case "srveqp":
                case "srvloc":
                    if ((FldDta[1] == String.Empty) || (FldDta[2] == String.Empty))
                        blnValidError = false;
                    break;
                case "srvsch":
                    if ((FldDta[3] == String.Empty) && (FldDta[4] == String.Empty) && (FldDta[5] == String.Empty))
                        blnValidError = false;
                    break;
                case "csttyp":
                    // For these tables, duplicate-key failures on the named index are treated as
                    // expected and skipped.
                    if (exceptionMessage.Contains(" duplicate key ") &&
                        exceptionMessage.Contains("IX:csttyp.recnum"))
                        blnValidError = false;
                    break;
                case "emlset":
                    if (exceptionMessage.Contains(" duplicate key ") &&
                        exceptionMessage.Contains("IX:emlset.usrnme"))
                        blnValidError = false;
                    break;
                case "emlsrv":
                    if (exceptionMessage.Contains(" duplicate key ") &&
                        exceptionMessage.Contains("NK:emlsrv"))
                        blnValidError = false;
                    break;
                case "glbclc":
                    if (FldDta[2] == String.Empty)
                        blnValidError = false;
                    if (exceptionMessage.Contains(" duplicate key ") &&
                        exceptionMessage.Contains("IX:glbclc.clcnme"))
                        blnValidError = false;
                    break;
                case "msctbl":
                    if (FldDta[1] == String.Empty)
                        blnValidError = false;
                    if (exceptionMessage.Contains(" duplicate key ") &&
                        exceptionMessage.Contains("IX:msctbl.dtanme"))
                        blnValidError = false;
                    break;
            }
            return blnValidError;
        }

        /// <summary>
        /// Verify whether a migrating  record is empty or not.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns>Returns false if any of the required, not date type field contains a non-default value otherwise returns true.</returns>
        private static bool IsEmptyRecord(string tableName, List<FieldProps.Props> fieldProps, string[] FldDta)
        {
            // The flag is set when a meaningful value is found, and the method returns its
            // negation.
            bool recordFailedMigratedEmptyRecord = false;

            if (tableName == "abcdef")
                recordFailedMigratedEmptyRecord = true;
            else
            {
                // Here we are collecting the list of all required fields which are not dates

                List<int> mandatoryRequiredFields = new List<int>();
                for (int i = 0; i < fieldProps.Count; i++)
                {
                    if (fieldProps[i].IsRequired && fieldProps[i].Type != "D")
                        mandatoryRequiredFields.Add(i);
                }

                // With one or no required non-date fields, every field is scanned. A record is
                // empty only when all values are "" or "0".
                if (mandatoryRequiredFields.Count <= 1)
                {
                    // At most one required field that is not a date: check all field values for non-blank, non-default values
                    for (int i = 1; i < FldDta.Length; i++)
                    {
                        if (FldDta[i].Length > 0 && FldDta[i] != "0")
                        {
                            recordFailedMigratedEmptyRecord = true;
                            break;
                        }
                    }
                }
                else
                {
                    // we check all the required fields
                    foreach (var field in mandatoryRequiredFields)
                    {
                        // fieldProps index i maps to FldDta[i + 1].
                        if (FldDta[field + 1].Length > 0 && FldDta[field + 1] != "0")
                        {
                            recordFailedMigratedEmptyRecord = true;
                            break;
                        }
                    }
                }
            }

            return !recordFailedMigratedEmptyRecord;
        }

        /// <summary>
        /// For each compound child field, maps it to the nearest preceding field whose relation is
        /// one of the listed parents. A child with no such parent gets no entry, which makes the
        /// SetFieldValue lookup throw.
        /// </summary>
        internal static void GetParentFieldsForCompoundRelations(string tableName, List<FieldProps.Props> fieldProps, out Dictionary<int, int> jobParentFields, out Dictionary<int, int> accountParentFields, out Dictionary<int, int> clientParentFields)
        {
            jobParentFields = new Dictionary<int, int>();
            accountParentFields = new Dictionary<int, int>();
            clientParentFields = new Dictionary<int, int>();

            List<int> jobRelationFields = new List<int>();
            List<int> accountRelationFields = new List<int>();
            List<int> clientRelationFields = new List<int>();
            for (int i = 0; i < fieldProps.Count; i++)
            {
                // if we find a field with a compound relationship we need to see if the preceeding field can be identified as a zero value record 
                // because the compound relationship isn't set otherwise.
                if ((fieldProps[i].Relation == "jobphs.phsnum") || (fieldProps[i].Relation == "biditm.itmnum"))
                    jobRelationFields.Add(i);

                // if we find a field with a compound relationship we need to see if the preceeding field can be identified as a zero value record 
                // because the compound relationship isn't set otherwise.
                if (fieldProps[i].Relation == "lgrsub.recnum")
                    accountRelationFields.Add(i);

                // if we find a field with a compound relationship we need to see if the preceeding field can be identified as a zero value record 
                // because the compound relationship isn't set otherwise.
                if (fieldProps[i].Relation == "srvloc.locnum")
                    clientRelationFields.Add(i);
            }

            if (jobRelationFields.Count > 0)
            {
                foreach (var field in jobRelationFields)
                {
                    // The search runs backwards, so the closest earlier parent wins.
                    for (int i = field - 1; i >= 0; i--)
                    {
                        if (fieldProps[i].Relation == "actrec.recnum"
                                || fieldProps[i].Relation == "ptotkf.recnum"
                                || fieldProps[i].Relation == "budget.recnum"
                                || fieldProps[i].Relation == "propsl.recnum"
                                || fieldProps[i].Relation == "untprp.recnum"
                                || fieldProps[i].Relation == "cstcmp.recnum"
                                || fieldProps[i].Relation == "hrscmp.recnum"
                                || fieldProps[i].Relation == "untcmp.recnum"
                                || fieldProps[i].Relation == "schedl.recnum"
                                || fieldProps[i].Relation == "schlin.recnum")
                        {
                            jobParentFields.Add(field, i);
                            break;
                        }
                    }
                }
            }

            if (accountRelationFields.Count > 0)
            {
                foreach (var field in accountRelationFields)
                {
                    for (int i = field - 1; i >= 0; i--)
                    {
                        if (fieldProps[i].Relation == "lgract.recnum")
                        {
                            accountParentFields.Add(field, i);
                            break;
                        }
                    }
                }
            }

            if (clientRelationFields.Count > 0)
            {
                foreach (var field in clientRelationFields)
                {
                    for (int i = field - 1; i >= 0; i--)
                    {
                        if (fieldProps[i].Relation == "reccln.recnum")
                        {
                            clientParentFields.Add(field, i);
                            break;
                        }
                    }
                }
            }
        }

        internal static List<string> GetDroppedFieldsForTable(string tableName)
        {
            List<string> droppedFields = new List<string>();
            switch (tableName)
            {
                case "actpay":
                    droppedFields.Add("actpay.bal199");
                    droppedFields.Add("actpay.ytdact");
                    droppedFields.Add("actpay.lstact");
                    break;

                case "cmpany":
                    droppedFields.Add("cmpany.vernum");
                    droppedFields.Add("cmpany.vrsion");
                    droppedFields.Add("cmpany.ctcrec");
                    droppedFields.Add("cmpany.rfpnum");
                    droppedFields.Add("cmpany.rfinum");
                    droppedFields.Add("cmpany.prdedt");
                    droppedFields.Add("cmpany.pepdte");
                    droppedFields.Add("cmpany.isarch");
                    droppedFields.Add("cmpany.oneise");
                    droppedFields.Add("cmpany.dshbrd");
                    droppedFields.Add("cmpany.docopy");
                    droppedFields.Add("cmpany.uppsyr");
                    droppedFields.Add("cmpany.usdate");
                    break;

                case "rccrec":
                    droppedFields.Add("rccrec.invnum");
                    break;

                case "untlin":
                    droppedFields.Add("untlin.bllamt");
                    break;

            }
            return droppedFields;
        }

        /// <summary>
        /// True when the table has an identity column. object_id resolves the name in the
        /// connection's default schema.
        /// </summary>
        internal static bool TableHasIdentityColumn(string tableName, Connection connection)
        {
            var result = false;
            using (Command cmd = connection.CreateCommand())
            {
                cmd.SetParameter("tableName", tableName);
                result = cmd.ExecuteScalar("select object_name(object_id) from sys.columns where is_identity = 1 And [object_id] = object_id(@tableName)") != null;
            }
            return result;
        }

        internal static Dictionary<int, string> GetUserGroups()
        {
            Dictionary<int, string> userGroups = new Dictionary<int, string>();
            string fieldList = "recnum,grpnme";
            string[] valueArray = new string[3]; //0 is an artifact from the coding convention for database calls, it is not actually used. 1 is the returned value of the numbered field, 2 is the returned value of the named field
            string[] whereCols = new string[2];
            int[] maxValueSize = new int[2];
            int queryType = 0;
            int recordCount = 0;
            string conditions = "Select " + fieldList + " From grplst";

            int result = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0,
                                                 DatabaseProps.DataPath,
                                                 conditions,
                                                 valueArray,
                                                 ref fieldList,
                                                 ref recordCount,
                                                 ref maxValueSize,
                                                 ref whereCols,
                                                 ref queryType);
            // Reads rows until Dbs_Nxt_Qry returns 0. A row that fails to parse or has a duplicate
            // id is logged and skipped.
            while (result != 0)
            {
                try
                {
                    userGroups.Add(int.Parse(valueArray[1]), valueArray[2]);
                }
                catch (Exception e)
                {
                    Sage.Diagnostics.Log.Exception(e, "", "");
                }
                result = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(0, valueArray, fieldList, recordCount, maxValueSize, whereCols);
            }
            // whereCols has to be the same in the close as in the open.
            result = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref recordCount, whereCols); // whereCols has to be the same in the close as the open, so make sure to pass them through.
            return userGroups;
        }

        /// <summary>
        /// Unlike SetFieldValue, the parts are not checked, so a bad date reaches
        /// CreateNewDateTime. An empty input returns null.
        /// </summary>
        internal static string ReformatDateStringFromSMBDateToSQLDate(string smbDate)
        {
            if (smbDate.Length > 0)
            {
                int year = ZalriRix.DateUtilities.MBDate.GetYearValue(smbDate);
                int month = ZalriRix.DateUtilities.MBDate.GetMonthValue(smbDate);
                int day = ZalriRix.DateUtilities.MBDate.GetDayValue(smbDate);
                DateTime dt = ZalriRix.DateUtilities.MBDate.CreateNewDateTime(year, month, day);
                return dt.ToString("yyyy-MM-dd");
            }
            return null;
        }

        internal static bool MigrationHasNotesToLog()
        {
            return ErrorHandler.countClientsWithoutStatus > 0 ||
                    ErrorHandler.countTasksWithoutType > 0 ||
                    ErrorHandler.payableInvoiceLinesWithNegativePrice.Count > 0 ||
                    ErrorHandler.receivableInvoiceLinesWithNegativePrice.Count > 0 ||
                    ErrorHandler.serviceInvoiceLinesWithNegativePrice.Count > 0 ||
                    ErrorHandler.purchaseOrderLinesWithNegativePrice.Count > 0 ||
                    ErrorHandler.inventoryAllocationLinesWithNegativeCost.Count > 0 ||
                    ErrorHandler.takeoffLinesWithNegativePrice.Count > 0 ||
                    ErrorHandler.partsWithNegativeAmounts.Count > 0 ||
                    ErrorHandler.generalRecordsWithoutIdNumber.Count > 0;
        }

        internal static bool IsFieldRequiredInSql(string tableDotField, Connection connection)
        {
            bool result = false;
            string[] tableAndField = tableDotField.Split('.');
            string tableName = tableAndField[0];
            string fieldName = tableAndField[1];

            using (Command cmd = connection.CreateCommand())
            {
                cmd.SetParameter("table", tableName);
                cmd.SetParameter("field", fieldName);
                // Throws if the column is missing, because the cast of a null result compares as
                // not "NO"; a missing row actually gives false. A name without a dot throws at
                // tableAndField[1].
                result = (string)cmd.ExecuteScalar("SELECT [is_nullable] FROM INFORMATION_SCHEMA.COLUMNS WHERE [table_name] = @table AND [column_name] =  @field") == "NO";
            }
            return result;
        }

        internal static string EmptyStringHandler(string tableDotField, List<FieldProps.Props> allFieldProps, string[] fldDta, Connection connection)
        {
            string result = string.Empty;
            string[] tableAndField = tableDotField.Split('.');
            string tableName = tableAndField[0];

            string fieldName = tableAndField[1];
            // An ignorable, for example empty, record gets "" instead of the placeholder.
            if (!IsValidError(tableName, allFieldProps, fldDta, string.Empty))
                return result;

            using (Command cmd = connection.CreateCommand())
            {
                cmd.SetParameter("table", tableName);
                cmd.SetParameter("field", fieldName);
                object blankIsOK = cmd.ExecuteScalar(@"
SELECT
    [check_clause]
FROM
    INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE
JOIN
    INFORMATION_SCHEMA.CHECK_CONSTRAINTS ON INFORMATION_SCHEMA.CHECK_CONSTRAINTS.CONSTRAINT_NAME = INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE.CONSTRAINT_NAME
WHERE [table_name] = @table AND [column_name] = @field
");
                // Only a check constraint whose clause begins "(len(" lets "blank" be used. Just
                // the first constraint returned is examined.
                if (blankIsOK != null && ((string)blankIsOK).StartsWith("(len("))
                {
                    result = "blank";
                }
            }

            return result;
        }

        internal static bool IsEncryptableField(string table, string field)
        {
            bool result = false;
            switch (table)
            {
                case "employ":
                    if ((field == "actnum")
                        || (field == "actnm2")
                        || (field == "eftac2")
                        || (field == "actnm3")
                        || (field == "eftac3")
                        || (field == "actnm4")
                        || (field == "eftac4")
                        || (field == "eftact")
                        || (field == "socsec"))
                        result = true;
                    break;

                case "actpay":
                    if ((field == "fedidn")
                        || (field == "bnkact")
                        || (field == "eftact"))
                        result = true;
                    break;

                case "reccln":
                case "srvinv":
                    if (field == "crdnum")
                        result = true;
                    break;

                case "cmpany":
                    if (field == "fedtax")
                        result = true;
                    break;

                case "usrlst":
                    if (field == "usrpsw")
                        result = true;
                    break;

                case "emlset":
                    if (field == "cmppas" || field == "altpas")
                        result = true;
                    break;

                case "stetax":
                    if (field == "stetax")
                        result = true;
                    break;

                default:
                    break;
            }
            return result;
        }

        private static string EncryptionHandler(string tableDotField, string fieldValue)
        {
            string[] tableandField = tableDotField.Split('.');
            string tablename = tableandField[0];
            string fieldname = tableandField[1];

            if (IsEncryptableField(tablename, fieldname))
            {
                // The user password is stored without encryption here. An empty one becomes the
                // literal "password".
                if (tablename == "usrlst" && fieldname == "usrpsw")
                {
                    //empty password must be set to "password"
                    if (string.IsNullOrEmpty(fieldValue))
                    {
                        return "password";
                    }
                    return fieldValue;
                }
                else
                {
                    return ZalriRix.StringUtilities.MBString.omEncryptEx(fieldValue);
                }
            }
            return fieldValue;
        }

        public static List<int> GetNaturalKeyFields(Connection connection, string tableName)
        {
            List<int> naturalKeyFields = new List<int>();
            string cmd = "Select [fldnum] from [fldlib] where [tblnam] = @tableName and [natkey] != 0 ORDER BY [natkey]";

            using (Command c = connection.CreateCommand())
            {
                c.SetParameter("tableName", tableName);
                NorveTor.SQL.Reader pdr = c.ExecuteQuery(cmd);
                if (pdr.HasRows)
                {
                    while (pdr.Read())
                    {
                        // GetInt16 requires fldnum to be a smallint column. The results are
                        // returned in natkey order.
                        naturalKeyFields.Add(pdr.GetInt16(0));
                    }
                }
            }
            return naturalKeyFields;
        }

        public static bool IsMigrationAssigningNewRecordNumbersForTable(string tableNameOrTableDotField)
        {
            // Throws ArgumentOutOfRangeException for input shorter than six characters.
            string tableName = tableNameOrTableDotField.Substring(0, 6);
            if (tableNameOrTableDotField.Length == 6)   //must be table name: invhst ...
            {
                return tableName == "invhst" ||
                    tableName == "lgrbal" ||
                    tableName == "subbal" ||
                    tableName == "prichk" ||
                    tableName == "pricrd" ||
                    tableName == "prgalt" ||
                    tableName == "alerts" ||
                    tableName == "privnd" ||
                    tableName == "calnte" ||
                    tableName == "export";
            }
            else if (tableNameOrTableDotField.Length == 13)    //must be tablename.field i.e. helfil.recnum
            {
                // Only 13-character "table.field" values are checked, so only the recnum field of
                // these tables matches.
                string fieldName = tableNameOrTableDotField.Substring(7);
                return (tableName == "invhst" ||
                    tableName == "lgrbal" ||
                    tableName == "subbal" ||
                    tableName == "prichk" ||
                    tableName == "pricrd" ||
                    tableName == "prgalt" ||
                    tableName == "alerts" ||
                    tableName == "privnd" ||
                    tableName == "calnte" ||
                    tableName == "export") &&
                    fieldName == "recnum";
            }
            return false;
        }

        /// <summary>
        /// The historical average cost table HISCST.dbf was not being backed up or restored in V3. In fact, it is backed up in V3 but the users don't get notified
        /// that it is in that format so it will never be restored if it is just copied. We need to manually take it from the backup and put it in the database if anyone
        /// migrates to V4 from a V3 backup.
        /// </summary>
        public static void RepairHistoricalAverageCostTable()
        {
            //Just so we don't try to do this continuously if we have already done it or we don't need to.
            string[] valueArray = new string[2]; //0 is an artifact from the coding convention for database calls, it is not actually used. 1 is the returned value of the numbered field.
            int[] maxValueSize = new int[2];
            int queryType = 0;
            int recordCount = 0;
            string fieldName = "recnum";
            string conditions = "Select " + fieldName + " From tkfprt where stkitm = 1";


            // Runs only when stock items exist and hiscst is empty, so after a successful copy it
            // does not run again.
            if (ZalriRix.DB.CBFunctions.Dbs_Count_Query_Records(DatabaseProps.DataPath, conditions, ref fieldName, ref recordCount, ref maxValueSize, ref valueArray, ref queryType) > 0 &&
                    ZalriRix.DB.CBFunctions.Dbs_Rcd_Cnt(DatabaseProps.DataPath, "hiscst") == 0)
            {
                // The HISCST.dbf file is backed up in v3 but the users get no message about it, so we copy the historical cost table file from the backup database folder.
                var archive = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DatabaseProps.DataPath, "cmpany", "archiv", "", "");
                if (archive.Length > 0 && archive.ToUpper() != "NONE")
                {
                    // The archive folder named in cmpany.archiv is resolved relative to the parent
                    // of the data folder's parent.
                    var installDirectory = Directory.GetParent(DatabaseProps.DataPath).Parent.FullName;
                    var historyPath = Path.Combine(installDirectory, archive) + @"\";
                    if (ZalriRix.FileUtilities.MBFile.DirExists(historyPath))
                    {
                        if (ZalriRix.FileUtilities.MBFile.Exist(Path.Combine(historyPath, "hiscst.dbf")) && ZalriRix.DB.CBFunctions.Dbs_Rcd_Cnt(historyPath, "hiscst") > 0)
                        {
                            try
                            {
                                // The index is copied before the table, and both overwrite. A
                                // failure part way through is only logged.
                                File.Copy(Path.Combine(historyPath, "hiscst.cdx"), Path.Combine(DatabaseProps.DataPath, "hiscst.cdx"), true);
                                File.Copy(Path.Combine(historyPath, "hiscst.dbf"), Path.Combine(DatabaseProps.DataPath, "hiscst.dbf"), true);
                            }
                            catch (Exception exception)
                            {
                                // We tried, that's the most we can do.
                                Log.Exception(exception, "", "");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches a fixed set of part number and description pairs that are known to occur twice;
        /// both values must match exactly.
        /// </summary>
        public static bool IsKnownDuplicatePartNumber(string[] FldDta)
        {
            bool result = false;

            if (FldDta[1] == "234120200081200" && FldDta[2] == "2x8x10 Doug Fir #1" ||
                FldDta[1] == "234140200040120" && FldDta[2] == "2x4x12'' Sill - Doug Fir #2" ||
                FldDta[1] == "234140200060120" && FldDta[2] == "2x6x12'' Sill - Doug Fir #2" ||
                FldDta[1] == "241110200040120" && FldDta[2] == "2x4x12'' Sill - So.Yel.Pine #2" ||
                FldDta[1] == "241110200060120" && FldDta[2] == "2x6x12'' Sill - So.Yel.Pine #2" ||
                FldDta[1] == "247140200040120" && FldDta[2] == "2x4x12'' Sill - S-P-F #2" ||
                FldDta[1] == "247140200060120" && FldDta[2] == "2x6x12'' Sill - S-P-F #2" ||
                FldDta[1] == "248140200040120" && FldDta[2] == "2x4x12'' Sill - DougFir/HemFir #2" ||
                FldDta[1] == "248140200060120" && FldDta[2] == "2x6x12'' Sill - DougFir/HemFir #2" ||
                FldDta[1] == "786512253000000" && FldDta[2] == "White/Plastic P-Trap Slip-joint 2'' In x 2'' Out")
                result = true;

            return result;
        }
    }
}
