/*
 * Defines three scopes; each value is a distinct single bit, with no zero member.
 */
namespace NorveTor.Database.Common
{	
	public enum Scope
	{
		Product = 1,
		User    = 2,
		Machine = 4,
	}
}
