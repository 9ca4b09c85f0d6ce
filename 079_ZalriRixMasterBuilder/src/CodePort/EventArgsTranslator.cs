using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort
{
	public class EventArgsTranslator
	{
		#region Keyboard events translation
		/// <summary>
		/// Gets the key from VB6 modifier value.
		/// </summary>
		/// <param name="modifier">The modifier.</param>
		/// <returns></returns>
		public static Keys GetKeyFromVB6ModifierValue(int modifier)
		{
			Keys modifierKeys = Keys.None;
			switch (modifier)
			{
				case 1:
					// Codes 1–3 map to one key each, 4–6 to pairs and 7 to all three; anything
					// else gives Keys.None.
					modifierKeys |= Keys.Shift;
					break;
				case 2:
					modifierKeys |= Keys.Control;
					break;
				case 3:
					modifierKeys |= Keys.Alt;
					break;
				case 4:
					modifierKeys |= Keys.Shift;
					modifierKeys |= Keys.Control;
					break;
				case 5:
					modifierKeys |= Keys.Shift;
					modifierKeys |= Keys.Alt;
					break;
				case 6:
					modifierKeys |= Keys.Control;
					modifierKeys |= Keys.Alt;
					break;
				case 7:
					modifierKeys |= Keys.Shift;
					modifierKeys |= Keys.Control;
					modifierKeys |= Keys.Alt;
					break;
				default:
					break;
			}
			return modifierKeys;
		}

		/// <summary>
		/// Gets the VB6 modifier value from key.
		/// </summary>
		/// <param name="key">The keys.</param>
		/// <returns></returns>
		public static int GetVB6ModifierValueFromKey(Keys key)
		{
			// Checks for Shift, Control and Alt are flag tests, so a key code combined with
			// modifiers still maps; other bits are ignored. This is the inverse of
			// GetKeyFromVB6ModifierValue for codes 0–7.
			bool isShiftPressed = (key & Keys.Shift) == Keys.Shift;
			bool isControlPressed = (key & Keys.Control) == Keys.Control;
			bool isAltPressed = (key & Keys.Alt) == Keys.Alt;

			if(isShiftPressed)
			{
				if(isControlPressed)
				{
					if (isAltPressed)
					{
						return 7;
					}
					else
					{
						return 4;
					}
				}
				else if (isAltPressed)
				{
					return 5;
				}
				else
				{
					return 1;
				}
			}
			else if (isControlPressed)
			{
				if (isAltPressed)
				{
					return 6;
				}
				else
				{
					return 2;
				}
			}
			else if (isAltPressed)
			{
				return 3;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Checks whether the given modifier keys are pressed.
		/// </summary>
		/// <param name="modifier">The modifier.</param>
		/// <returns></returns>
		public static bool IsVB6ModifierPressed(int modifier)
		{
			Keys modifierKeys = GetKeyFromVB6ModifierValue(modifier);
			// An exact match is required: Shift+Ctrl held does not count as code 1 (Shift) being
			// pressed.
			return (modifierKeys == Control.ModifierKeys);
		}
		#endregion

		/// <summary>
		/// Gets the mouse buttons from v b6 mouse value.
		/// </summary>
		/// <param name="mouseValue">The mouse value.</param>
		/// <returns></returns>
		public static MouseButtons GetMouseButtonsFromVB6MouseValue(int mouseValue)
		{
			switch (mouseValue)
			{
				case 1:
					return MouseButtons.Left;
				case 2:
					return MouseButtons.Right;
				case 3:
					return MouseButtons.Middle;
				default:
					// Unknown values, including 0, fall back to Left.
					return MouseButtons.Left;
			}
		}
	}
}
