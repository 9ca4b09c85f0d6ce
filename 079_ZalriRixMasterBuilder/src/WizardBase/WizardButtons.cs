/*
 * Wizard button flags; each is a distinct power of two, so buttons combine with bitwise OR and
 * None is the empty set.
 */
using System;

namespace ZalriRix.MasterBuilder.WizardBase
{
	[Flags]
	public enum WizardButtons
	{
		None = 0,
		Back = 1,
		Next = 2,
		Finish = 4,
		Close = 8,
		Cancel = 16,
		Help = 32,
	}
}
