using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort
{
	public class TypeResolver
	{
		/// <summary>
		/// Gets the data field.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <returns></returns>
		public static string GetControlDataField(Control control)
		{
			string dataField = string.Empty;

			// Found by property name at run time; a control with no public "DataField" property
			// yields an empty string. A DataField that is not a string makes the cast throw.
			PropertyInfo dataFieldProperty = control.GetType().GetProperty("DataField");

			if (dataFieldProperty != null)
			{
				dataField = (string)dataFieldProperty.GetValue(control, null);
			}
			return dataField;
		}

		/// <summary>
		/// Gets the a field from a form, given the form and its field name.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="fieldName">Name of the field.</param>
		/// <returns></returns>
		public static T GetReflectedFieldFromForm<T>(Form form, string fieldName)
		{
			T initializedField = default(T);
			// Only public instance fields are found, and the type must match T exactly; a subclass
			// or interface type gives default(T).
			FieldInfo field = form.GetType().GetField(fieldName);

			if (field != null && field.FieldType == typeof(T))
			{
				initializedField = (T)field.GetValue(form);
			}
			return initializedField;
		}

		/// <summary>
		/// Sets a field given a form and its name.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="form">The form.</param>
		/// <param name="fieldName">Name of the field.</param>
		/// <param name="fieldValue">The field value.</param>
		public static void SetReflectedFieldOnForm<T>(Form form, string fieldName, T fieldValue)
		{
			FieldInfo field = form.GetType().GetField(fieldName);

			// When the field is missing or of another type, the value is dropped silently.
			if (field != null && field.FieldType == typeof(T))
			{
				field.SetValue(form, fieldValue);
			}
		}

		/// <summary>
		/// Invokes the reflected method on form.
		/// </summary>
		/// <param name="form">The form.</param>
		/// <param name="methodName">Name of the method.</param>
		/// <param name="methodParameters">The method parameters.</param>
		public static void InvokeReflectedMethodOnForm(Form form, string methodName, params object[] methodParameters)
		{
			// GetMethod throws AmbiguousMatchException when the name is overloaded; a missing
			// method is silently skipped.
			MethodInfo methodInfo = form.GetType().GetMethod(methodName);
			if (methodInfo != null)
			{
				methodInfo.Invoke(form, methodParameters);
			}
		}

		/// <summary>
		/// Invokes the reflected method on form.
		/// </summary>
		/// <param name="form">The form.</param>
		/// <param name="methodName">Name of the method.</param>
		/// <param name="methodParameters">The method parameters.</param>
		public static bool InvokeReflectedBooleanMethodOnForm(Form form, string methodName, params object[] methodParameters)
		{
			bool returnValue = false;
			MethodInfo methodInfo = form.GetType().GetMethod(methodName);
			if (methodInfo != null)
			{
				// A method that returns something other than bool makes this cast throw; a missing
				// method gives false.
				returnValue = (bool)methodInfo.Invoke(form, methodParameters);
			}
			return returnValue;
		}
	}
}
