/*
 * Looks up column metadata (type code, length, decimals, relation, required flag and field and
 * table descriptions) for "table.field" names by querying the fldlib table over a caller-supplied
 * connection. The list overload calls the single-name overload once per entry. The single-name
 * overload renames a few field names before the lookup and returns fixed values for "_idref"
 * without a query. GetFieldPropsForSpecialTable builds the same records for fldlib and mnudat from
 * hard-coded rules, with no database access.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorveTor.SQL;
using ZalriRix.Messaging;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
	internal static class FieldProps
	{
		/// <summary>
		/// A value type, so each list entry is an independent copy; string members start as null
		/// unless set.
		/// </summary>
		internal struct Props
		{
			public string Type;
			public int    Length;
			public int    Decimals;
			public string Relation;
			public bool   IsRequired;
			public string FieldDescription;
			public string TableDescription;
		}

		/// <summary>
		/// The result has the same length and order as fields, one entry per name, and each name
		/// may issue one query.
		/// </summary>
		internal static List<Props> GetFieldProps(string[] fields, NorveTor.SQL.Connection connection)
		{
			List<Props> fieldProps = new List<Props>();

			foreach (string tableDotField in fields)
				fieldProps.Add(GetFieldProps(tableDotField, connection));
      
			return fieldProps;
		}

		/// <summary>
		/// Expects "table.field"; the empty list of a table whose file the 19.8 folder lacks (no
		/// fields, no records) gets the defaults below. When no fldlib row matches, a message box is
		/// shown and the defaults are returned.
		/// </summary>
		internal static Props GetFieldProps(string tableDotField, NorveTor.SQL.Connection connection)
		{
			// These defaults are what the caller gets back when the name has no dot or no fldlib
			// row matches.
			Props fieldProps = new Props();
		  fieldProps.Type        = string.Empty;
		  fieldProps.Length      = 0;
		  fieldProps.Decimals    = 0;
		  fieldProps.Relation    = string.Empty;
		  fieldProps.IsRequired  = false;
      fieldProps.FieldDescription = string.Empty;
      fieldProps.TableDescription = string.Empty;

		  // For "orders.qty", tableName is "orders" and fieldName is "qty". Segments after the
		  // second are ignored. A name without a dot returns the defaults with no query and no
		  // message.
		  string[] p = tableDotField.Split('.');
		  if (p.Length < 2)
		    return fieldProps;
		  string tableName = p[0];
		  string fieldName = p[1];
		  // "_idref" always gets type C, length 32 and required, without touching fldlib.
		  if (fieldName == "_idref")
		  {
		    fieldProps.Type            = "C";
        fieldProps.Length          = 32;
		    fieldProps.IsRequired      = true;
		    fieldProps.FieldDescription = "Related Field ID";
		  }
		  else
		  {
        // Only the queried name changes: "menu1" is looked up as "menu_1" and "column" as
        // "colnum". The error message then shows the renamed value.
        if      (fieldName == "menu1")  fieldName = "menu_1";
        else if (fieldName == "menu2")  fieldName = "menu_2";
        else if (fieldName == "menu3")  fieldName = "menu_3";
        else if (fieldName == "column") fieldName = "colnum";
        
        using (NorveTor.SQL.Command command = connection.CreateCommand())
        {
          // The names must match @tableName and @fieldName in the query text.
          command.SetParameter("tableName", tableName);
          command.SetParameter("fieldName", fieldName);

          using (Reader reader = command.ExecuteQuery("SELECT [fldtyp],[fldlen],[flddec],[relfld],[fldreq],[candsc],[flddsc],[tbldsc] FROM [fldlib] WHERE [tblnam] = @tableName AND [fldnme] = @fieldName"))
          {
            // Only the first row is read; any further matching rows are ignored.
            if (reader.Read()) //Exactly one record.
            {
              fieldProps.Type     = reader.GetString(0).Trim();
              fieldProps.Length   = reader.GetInt16(1);
              fieldProps.Decimals = reader.GetInt16(2);
              fieldProps.Relation = reader.GetString(3).Trim();
              // Required only when the stored byte is exactly 1; any other value counts as not
              // required.
              fieldProps.IsRequired = (reader.GetByte(4) == 1);

              // The Canada edition takes its description from candsc (column 5); every other
              // edition uses flddsc (column 6).
              if (DatabaseProps.ProductEdition == DatabaseProps.Products.Canada)
                fieldProps.FieldDescription = reader.GetString(5).Trim();
              else
                fieldProps.FieldDescription = reader.GetString(6).Trim();

              fieldProps.TableDescription = reader.GetString(7).Trim();
            }
            else
            {
              // On no match the defaults set above are returned after the message.
              MBMessageBox.mbMsgBox("Error reading FLDLIB on table '" + tableName + "' and field '" + fieldName + "'");
            }
          }
        }
      }
			return fieldProps;
		}

		/// <summary>
		/// Any table other than fldlib or mnudat yields an empty list. Fields are compared as full
		/// "table.field" strings exactly as split, so a name with a stray space falls to the
		/// default case.
		/// </summary>
		internal static List<Props> GetFieldPropsForSpecialTable(string tableName, string tableFields)
		{
			List<Props> fieldProps = new List<Props>(); 

			if (tableName == "fldlib")
			{
				string[] fields = tableFields.Split(',');
				foreach (string fieldName in fields)
				{
					Props prop = new Props();
					prop.Decimals   = 0;
					prop.Relation   = string.Empty;
					prop.IsRequired = false;
					// For example, "fldlib.usrprm" gives C/100, while an unlisted name such as
					// "fldlib.fldlen" gives N/1.
					switch (fieldName)
					{
						case "fldlib.tblnam": 
						case "fldlib.fldnme": 
							prop.Type = "C";
							prop.Length = 6;
							break;
						case "fldlib.defalt": 
						case "fldlib.usrdsc": 
							prop.Type = "C";
							prop.Length = 30;
							break;
						case "fldlib.usrprm": 
							prop.Type = "C";
							prop.Length = 100;
							break;
						case "fldlib.fldtyp": 
							prop.Type = "C";
							prop.Length = 1;
							break;
						default: 
							prop.Type = "N";
							prop.Length = 1;
							break;
					}
					fieldProps.Add(prop);
				}
			}

			if (tableName == "mnudat")
			{
				string[] fields = tableFields.Split(',');
				foreach (string fieldName in fields)
				{
					// Descriptions are never assigned here, so they stay null rather than empty.
					Props prop = new Props();
					prop.Decimals   = 0;
					prop.Relation   = string.Empty;
					prop.IsRequired = false;
					prop.Type   = "N";
					prop.Length = 2;
					fieldProps.Add(prop);
				}
			}

			return fieldProps;
		}
	}
}
