using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using Sage.Diagnostics;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.CodePort
{
	class ControlArrays
	{
		/// <summary>
		/// Gets the name of the control array, if the control is in one.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <returns></returns>
		public static string GetControlArrayName(Control control)
		{
			// If it isn't in a control array, we're going to pretend it is in one of one, and return our array name.
			if (!IsControlArray(control))
			{
				// A control not named as an array element is treated as an array of one, so its
				// own name is returned unchanged.
				return control.Name;
			}
			return GetControlArrayName(control.Name);
		}

		/// <summary>
		/// Gets the name of the control array, given the full control name.
		/// </summary>
		/// <param name="fullName">The full control name.</param>
		/// <returns></returns>
		public static string GetControlArrayName(string fullName)
		{
			// Get the _ before the counter
			int lastIndexOf = fullName.LastIndexOf('_');
			// Skips the leading underscore and drops the trailing "_index"; "_cmdSave_3" gives
			// "cmdSave". A name with no underscore makes the length negative and Substring throws.
			return fullName.Substring(1, lastIndexOf - 1);
		}

		/// <summary>
		/// Creates the name of a control array element.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		public static string CreateControlArrayElementName(string name, int index)
		{
			// Produces the "_name_index" form that IsControlArray and GetControlArrayName parse;
			// ("cmdSave", 3) gives "_cmdSave_3".
			return "_" + name + "_" + index;
		}

		/// <summary>
		/// Determines whether the specified control is a control array.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <returns>
		///   <c>true</c> if the specified control is control array; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsControlArray(Control control)
		{
			int index = 0;
			return IsControlArray(control, out index);
		}

		/// <summary>
		/// Determines whether the specified control is a control array.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <param name="index">The index.</param>
		/// <returns>
		///   <c>true</c> if the specified control is control array; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsControlArray(Control control, out int index)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}
			// Stays -1 whenever false is returned, so callers can use -1 as "not in an array".
			index = -1;
			int firstIndexOf = control.Name.IndexOf('_');
			int lastIndexOf = control.Name.LastIndexOf('_');
			int nameLength = control.Name.Length;

			// Has to be in the format of _name_###, so if the '_'s are at the end that's an error.
			// Also, if the first and last index of are the same that means it only has one, and we need two.
			if (firstIndexOf != 0 || lastIndexOf == nameLength-1 || firstIndexOf == lastIndexOf)
			{
				return false;
			}
			else
			{
				int rebaser = lastIndexOf;

				// Verify the end of the control name is only digits.
				while (++rebaser < nameLength)
				{
					if (!Char.IsDigit(control.Name, rebaser))
					{
						return false;
					}
				}
				// Only digits remain after the last '_', but a long enough run of digits still
				// makes Convert.ToInt32 throw an OverflowException.
				index = Convert.ToInt32(control.Name.Substring(lastIndexOf + 1, nameLength - (lastIndexOf + 1)));
			}
			return true;
		}

		/// <summary>
		/// Gets the index of the control, if it is within an array.  If it isn't, -1 is returned anyway.  
		/// </summary>
		/// <param name="control">The control.</param>
		/// <returns></returns>
		public static int GetControlIndex(Control control)
		{
			int index = 0;
			// The boolean result is ignored on purpose; index is already -1 when the control is
			// not an array element.
			IsControlArray(control, out index);
			return index;
		}

		/// <summary>
		/// Adds a dynamic button to the control array provided.
		/// </summary>
		/// <param name="controlArray">The control array.</param>
		/// <param name="index">The index.</param>
		public static void AddDynamicButtons(ref Button[] controlArray, int index)
		{
			// Element 0 is the template for the name, handlers, parent, tooltip and look of every
			// new element, so it must exist.
			if (controlArray == null || controlArray.Length == 0 || controlArray[0] == null)
			{
				throw new ArgumentNullException("Argument controlArray is either null, has no elements, or has elements but element 0 is null");
			}
			if (controlArray.Length < index + 1)
			{
				// Grows the array so index is valid; any slots skipped in between are left null.
				Array.Resize<Button>(ref controlArray, index + 1);
			}
			// An existing element is left untouched, so calling this again for the same index does
			// nothing.
			if (controlArray[index] == null)
			{
				Button newControl = new Button();

				// The new name comes from element 0's array name, so element 0 must itself be
				// named "_name_0" or carry the bare array name.
				string controlArrayName = GetControlArrayName(controlArray[0]);
				newControl.Name = CreateControlArrayElementName(controlArrayName, index);

				// Click's copied first for intellisense's sake.
				ControlArrays.CopyControlEventHandler<EventHandler>(newControl, controlArray[0], "Click");

				// Mouse enter and leave are most common, so we're going to handle those too.
				ControlArrays.CopyControlEventHandler<EventHandler>(newControl, controlArray[0], "MouseEnter");
				// Only these three events are copied; the form handlers must be named
				// "<arrayName>_<Event>" or the copy is silently skipped.
				ControlArrays.CopyControlEventHandler<EventHandler>(newControl, controlArray[0], "MouseLeave");

				// The parent is set before the tooltip lookup, though the form is found through
				// element 0 anyway.
				newControl.Parent = controlArray[0].Parent;
				// The tooltip is found by field name on the form; if there is no public field
				// "ToolTip1" of type ToolTip, null comes back and no tooltip is set.
				ToolTip toolTip = TypeResolver.GetReflectedFieldFromForm<ToolTip>(controlArray[0].FindForm(), "ToolTip1");
				if (toolTip != null)
				{
					toolTip.SetToolTip(newControl, toolTip.GetToolTip(controlArray[0]));
				}
				CopyButtonProperties(newControl, controlArray[0]);

				controlArray[index] = newControl;
			}
		}

		/// <summary>
		/// Copies the button properties.
		/// </summary>
		/// <param name="copyTo">The copied button.</param>
		/// <param name="copyFrom">The original button.</param>
		private static void CopyButtonProperties(Button copyTo, Button copyFrom)
		{
			// New elements always start enabled and visible and out of the tab order, whatever the
			// template's state; Location is not copied.
			copyTo.Enabled = true;
			copyTo.Visible = true;
			copyTo.TabStop = false;
			copyTo.Size = copyFrom.Size;
			copyTo.BackColor = copyFrom.BackColor;
			copyTo.ForeColor = copyFrom.ForeColor;
			copyTo.TextAlign = copyFrom.TextAlign;
			if (copyFrom.Image != null)
			{
				// The image and font are cloned so the new button holds its own instances rather
				// than sharing the template's.
				copyTo.Image = (Image)copyFrom.Image.Clone();
			}
			copyTo.TextImageRelation = copyFrom.TextImageRelation;
			if (copyFrom.Font != null)
			{
				copyTo.Font = (Font)copyFrom.Font.Clone();
			}
			copyTo.CausesValidation = copyFrom.CausesValidation;
			copyTo.RightToLeft = copyFrom.RightToLeft;
			copyTo.Cursor = copyFrom.Cursor;
			copyTo.UseVisualStyleBackColor = copyFrom.UseVisualStyleBackColor;
			copyTo.FlatStyle = copyFrom.FlatStyle;
			copyTo.FlatAppearance.BorderSize = copyFrom.FlatAppearance.BorderSize;
			copyTo.FlatAppearance.MouseDownBackColor = copyFrom.FlatAppearance.MouseDownBackColor;
			copyTo.FlatAppearance.MouseOverBackColor = copyFrom.FlatAppearance.MouseOverBackColor;
		}

		/// <summary>
		/// Adds a dynamic VBx Picture Box to the control array.
		/// </summary>
		/// <param name="controlArray">The control array.</param>
		/// <param name="index">The index.</param>
		public static void AddDynamicPictureBox(ref VbxPictureBox[] controlArray, int index)
		{
			// The same rules as AddDynamicButtons apply; element 0 is the template.
			if (controlArray == null || controlArray.Length == 0 || controlArray[0] == null)
			{
				throw new ArgumentNullException("Argument controlArray is either null, has no elements, or has elements but element 0 is null");
			}
			if (controlArray.Length < index + 1)
			{
				Array.Resize<VbxPictureBox>(ref controlArray, index + 1);
			}
			if (controlArray[index] == null)
			{
				// No event handlers are copied here; callers wire them, for example with
				// CopyDesktopShortcutControlEvents.
				VbxPictureBox newControl = new VbxPictureBox();

				string controlArrayName = GetControlArrayName(controlArray[0]);
				newControl.Name = CreateControlArrayElementName(controlArrayName, index);

				Form parentForm = controlArray[0].FindForm();
				newControl.Parent = controlArray[0].Parent;
				ToolTip toolTip = TypeResolver.GetReflectedFieldFromForm<ToolTip>(parentForm, "ToolTip1");
				if (toolTip != null)
				{
					toolTip.SetToolTip(newControl, toolTip.GetToolTip(controlArray[0]));
				}
				CopyPictureBoxProperties(newControl, controlArray[0]);

				controlArray[index] = newControl;
			}
		}

		/// <summary>
		/// Copies the picture box properties.
		/// </summary>
		/// <param name="copyTo">The copy to.</param>
		/// <param name="copyFrom">The copy from.</param>
		private static void CopyPictureBoxProperties(VbxPictureBox copyTo, VbxPictureBox copyFrom)
		{
			// Enabled, Visible and TabStop are forced; Location is not copied.
			copyTo.Enabled = true;
			copyTo.Visible = true;
			copyTo.TabStop = false;
			copyTo.Size = copyFrom.Size;
			copyTo.BackColor = copyFrom.BackColor;
			copyTo.ForeColor = copyFrom.ForeColor;
			copyTo.BorderStyle = copyFrom.BorderStyle;
			if (copyFrom.Image != null)
			{
				copyTo.Image = (Image)copyFrom.Image.Clone();
			}
			if (copyFrom.Font != null)
			{
				copyTo.Font = (Font)copyFrom.Font.Clone();
			}
			copyTo.CausesValidation = copyFrom.CausesValidation;
			copyTo.RightToLeft = copyFrom.RightToLeft;
			copyTo.Cursor = copyFrom.Cursor;
		}

		/// <summary>
		/// Copies the desktop link control (the link label) events.
		/// </summary>
		/// <param name="copyTo">The link to copy to.</param>
		/// <param name="copyFrom">The link to copy from.</param>
		public static void CopyDesktopLinkControlEvents(LinkLabel copyTo, LinkLabel copyFrom)
		{
			ControlArrays.CopyControlEventHandler<EventHandler>(copyTo, copyFrom, "Click");
		}

		/// <summary>
		/// Copies the desktop shortcut control(the picture box) events.
		/// </summary>
		/// <param name="copyTo">The control to copy to.</param>
		/// <param name="copyFrom">The control to copy from.</param>
		public static void CopyDesktopShortcutControlEvents(VbxPictureBox copyTo, VbxPictureBox copyFrom)
		{
			ControlArrays.CopyControlEventHandler<EventHandler>(copyTo, copyFrom, "DoubleClick");
			ControlArrays.CopyControlEventHandler<MouseEventHandler>(copyTo, copyFrom, "MouseDown");
			ControlArrays.CopyControlEventHandler<MouseEventHandler>(copyTo, copyFrom, "MouseUp");
			ControlArrays.CopyControlEventHandler<GiveFeedbackEventHandler>(copyTo, copyFrom, "GiveFeedback");
			ControlArrays.CopyControlEventHandler<QueryContinueDragEventHandler>(copyTo, copyFrom, "QueryContinueDrag");
		}

		/// <summary>
		/// Copies an event handler from one control to another.  Can be used for dynamically defined event handlers, but not for events defined in the designer.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="copyTo">The control we're copying to.</param>
		/// <param name="copyFrom">The control we're copying from.  Make sure this is the original control, and not the control that has also had the event wired up to it.</param>
		/// <param name="eventName">Name of the event.</param>
		public static void CopyControlEventHandler<T>(Control copyTo, Control copyFrom, string eventName)
			where T : class
		{
			// Runs before the null check below, so a null copyFrom throws an ArgumentNullException
			// here rather than returning.
			string controlName = ControlArrays.GetControlArrayName(copyFrom);
			string fullEventName = controlName + "_" + eventName;
			Delegate sourceDelegate = null;

			// Without a form there is no object on which to look up the handler, so nothing is
			// wired.
			if (copyFrom == null || copyFrom.FindForm() == null)
			{
				return;
			}

			// CreateDelegate looks up an instance method named "<arrayName>_<eventName>" on the
			// form and throws ArgumentException when none matches T's signature; that failure is
			// logged and skipped.
			try
			{
				// Create a delegate for the form's handler of the event; it is attached to the new control below.
				sourceDelegate = Delegate.CreateDelegate(typeof(T), copyFrom.FindForm(), fullEventName);
			}
			catch (ArgumentException argException)
			{
				Log.Exception(argException);
				sourceDelegate = null;
			}
			finally
			{
				// The handler is attached from finally, after the catch has cleared the delegate,
				// so only a successful lookup attaches anything.
				if (sourceDelegate != null)
				{
					// If copyTo has no public event of that name, the handler is silently not
					// attached.
					EventInfo sourceEvent = copyTo.GetType().GetEvent(eventName);
					if (sourceEvent != null)
					{
						sourceEvent.AddEventHandler(copyTo, sourceDelegate);
					}
				}
			}
		}

		/// <summary>
		/// Copies the tool strip item event handler.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="copyTo">The copy to.</param>
		/// <param name="copyFrom">The copy from.</param>
		/// <param name="parentForm">The parent form.</param>
		/// <param name="eventName">Name of the event.</param>
		public static void CopyToolStripItemEventHandler<T>(ToolStripItem copyTo, ToolStripItem copyFrom, Form parentForm, string eventName)
			where T : class
		{
			// Unlike the control version, the form is passed in, because a ToolStripItem has no
			// FindForm.
			string controlName = ControlArrays.GetControlArrayName(copyFrom.Name);
			string fullEventName = controlName + "_" + eventName;
			Delegate sourceDelegate = null;

			try
			{
				// Create a delegate for the form's handler of the event; it is attached to the new item below.
				sourceDelegate = Delegate.CreateDelegate(typeof(T), parentForm, fullEventName);
			}
			catch (ArgumentException argException)
			{
				Log.Exception(argException);
				sourceDelegate = null;
			}
			finally
			{
				if (sourceDelegate != null)
				{
					EventInfo sourceEvent = copyTo.GetType().GetEvent(eventName);
					if (sourceEvent != null)
					{
						sourceEvent.AddEventHandler(copyTo, sourceDelegate);
					}
				}
			}
		}

        /// <summary>
		/// Dynamically load a class instance into the given array at the index specified.
		/// If an element at the specified index already exists, an error will occur.
		/// This is meant to turn this code:
        /// Load Expense(3)
		/// into this code:
        /// Load(ref Expense, 3);
		/// </summary>
        /// <typeparam name="T">The class Type of the elements in the array.</typeparam>
        /// <param name="controlArray">The control array that the instance of T is to be made an element of.</param>
        /// <param name="index">The index to place the new element at.</param>
        public static void Load<T>(ref T[] controlArray, int index)
            where T : class, new()
        {
            if (controlArray == null)
            {
                throw new ArgumentNullException("controlArray");
            }
            if (index < 0)
            {
                throw new ArgumentException("The index parameter needs to be greater than or equal to 0.");
            }

            // The instance is created before the duplicate check, so when that check throws, the
            // new object is simply dropped.
            T enabledControl = new T();
            if (controlArray.Length <= index)
            {
                // Grows to index+1; any gap slots stay null.
                Array.Resize<T>(ref controlArray, index + 1);
            }
            if (controlArray[index] != null)
            {
                throw new ArgumentException("An element has already been created at index " + index + ".");
            }
            controlArray[index] = enabledControl;
        }

        /// <summary>
		/// Dynamically load a class instance into the given array at the index specified.
		/// If an element at the specified index already exists, an error will occur.
		/// This is meant to turn this code:
        /// Load Expense(3) as TButtonControlArray
		/// into this code:
        /// Load<TButtonControlArray, TLegacyTButtonControlArray>(ref Expense, 3);
		/// </summary>
        /// <typeparam name="TParentClass">The class Type of the elements in the array.</typeparam>
        /// <typeparam name="TChildClass">The class Type of the new element for the array.</typeparam>
        /// <param name="controlArray">The control array that the instance of T is to be made an element of.</param>
        /// <param name="index">The index to place the new element at.</param>
        public static void Load<TParentClass, TChildClass>(ref TParentClass[] controlArray, int index)
            where TParentClass : class
            where TChildClass : TParentClass, new()
        {
            if (controlArray == null)
            {
                throw new ArgumentNullException("controlArray");
            }
            if (index < 0)
            {
                throw new ArgumentException("The index parameter needs to be greater than or equal to 0.");
            }

            // The element is created as TChildClass but stored in the TParentClass array.
            TParentClass enabledControl = new TChildClass();
            if (controlArray.Length <= index)
            {
                Array.Resize<TParentClass>(ref controlArray, index + 1);
            }
            if (controlArray[index] != null)
            {
                throw new ArgumentException("An element has already been created at index " + index + ".");
            }
            controlArray[index] = enabledControl;
        }

        /// <summary>
		/// Dynamically unload a class instance from the given array at the index specified.
		/// This is meant to turn this code:
        /// Unload Expense(3)
		/// into this code:
        /// Unload(ref Expense, 3);
		/// </summary>
        /// <typeparam name="T">The class Type of the elements in the array.</typeparam>
        /// <param name="controlArray">The control array that holds the element.</param>
        /// <param name="index">The index of the element to remove.</param>
        public static void Unload<T>(ref T[] controlArray, int index)
            where T : class
        {
            if (controlArray == null)
            {
                throw new ArgumentNullException("controlArray");
            }
            if (index < 0)
            {
                throw new ArgumentException("The index parameter needs to be greater than or equal to 0.");
            }

			// Throws IndexOutOfRangeException when index is past the end.
			controlArray[index] = null;
            // The array shrinks only when the last element is removed; earlier null slots are
            // kept, so the length can still end at a null.
            if (controlArray.Length == index + 1)
            {
                Array.Resize<T>(ref controlArray, index);
            }
        }

        /// <summary>
		/// Recurses through and gets the specified control's
		/// children, including a form's child's children.
        /// </summary>
        /// <param name="form">The Form control.</param>
        /// <param name="controlList">Thelist of nested controls.</param>
        public static void GetNestedChildControls(Control form, List<Control> controlList)
        {
            if (form == null)
            {
                // ArgumentException is thrown here, with the parameter name as its message.
                throw new ArgumentException("form");
            }

            if (controlList == null)
            {
                throw new ArgumentException("controlList");
            }

            // Loop through all of the controls on the form.
			Control parentControl = form;
            // Depth-first: each control is added before its children, so parents always come
            // before their descendants.
            foreach (Control control in parentControl.Controls)
            {
                // Add the control to the list.
                controlList.Add(control);

                // Do not traverse MBGrid controls.
                if (!(control is MBGrid))
                {
                    // Get any controls within this control.
                    GetNestedChildControls(control, controlList);
                }
            }
        }
	}
}
