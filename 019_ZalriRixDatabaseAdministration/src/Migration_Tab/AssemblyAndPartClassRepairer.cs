using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
	/// <summary>
	/// The classes need to have a specific structure (parents listed before children,
	/// indents match the parent level, etc).  This class focuses on repairing that structure.
	/// </summary>
	internal static class AssemblyAndPartClassRepairer
	{
		/// <summary>
		/// Analyzes the classes to find issues with them and then repairs them.
		/// </summary>
		/// <param name="tableName">The name of the table containing the classes.</param>
		/// <param name="classes">The list of classes to analyze.</param>
		internal static void AnalyzeAndRepair(string tableName, List<ClassData> classes)
		{
			List<ClassData> orphans = new List<ClassData>();

			// Runs before the parents list is built so the renumbered class is the one copied into
			// it.
			FixKnownIssues(tableName, classes);

			List<ClassData> parents = PopulateParentsList(classes);

			foreach (ClassData classIterator in classes)
			{
				// An orphan is any class whose parent number is not 0 and not a class flagged as
				// having kids, even if that parent exists unflagged.
				if (IsClassAnOrphan(parents, classIterator.Parent ))
				{
					orphans.Add(classIterator);
				}

				if (IsParentMissingChild(classes, classIterator))
				{
					// Clearing the flag here does not remove the class from the parents list
					// already built, so its children are still not treated as orphans.
					classIterator.HasKid = false;
				}

				int correctIndent;
				if (IsIndentOutOfWhack(classIterator, parents, out correctIndent))
				{
					classIterator.Indent = correctIndent;
				}
			}

			// Removal is deferred because removing from the list inside the foreach would
			// invalidate its enumerator.
			foreach (ClassData classData in orphans)
			{
				classes.Remove(classData);
			}
		}

		/// <summary>
		/// A locate, fix, and migrate routine proactively for a list of known issues.
		/// </summary>
		/// <param name="tableName">The name of the table containing the classes.</param>
		/// <param name="classes">The list of classes to be checked.</param>
		private static void FixKnownIssues(string tableName, List<ClassData> classes)
		{
			if (tableName == "prtcls")
			{
				decimal knownDuplicateNumber = 7450000001;
				List<ClassData> matchingClasses = classes.FindAll(x => x.Number == knownDuplicateNumber);
				if (matchingClasses.Count > 1)
				{
					// The fix needs the number one below the duplicate to be free, otherwise
					// moving a class there would create a new duplicate.
					int previousAvailableCount = classes.Count(x => x.Number == (knownDuplicateNumber - 1));
					if (previousAvailableCount == 0)
					{
						// Prefers a duplicate that is not its own child; those self-parented rows
						// are the children re-pointed below.
						ClassData classToFix = classes.Find(x => x.Number == knownDuplicateNumber && x.Parent != knownDuplicateNumber);
						if (classToFix != null)
						{
							classToFix.Number = knownDuplicateNumber - 1;

							// Rows matching the duplicate number and parented to it become
							// children of the renumbered class, so they follow it to its new
							// number.
							List<ClassData> childrenToFix = classes.FindAll(x => x.Number == knownDuplicateNumber && x.Parent == knownDuplicateNumber);
							foreach (ClassData child in childrenToFix)
							{
								child.Parent = classToFix.Number;
							}
						}
						else
						{
							// With no non-self-parented duplicate, the class is found by name
							// instead and also given a fixed parent.
							classToFix = classes.Find(x => x.Name == "Needle Valves");
							if (classToFix != null)
							{
								classToFix.Number = knownDuplicateNumber - 1;
								classToFix.Parent = 7400000000;

								List<ClassData> childrenToFix = classes.FindAll(x => x.Number == knownDuplicateNumber && x.Parent == knownDuplicateNumber);
								foreach (ClassData child in childrenToFix)
								{
									child.Parent = classToFix.Number;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Populates a list of the classes that do have kids.
		/// They will be cross-checked later after making needed corrections.
		/// </summary>
		/// <param name="classes">The list of classes to check.</param>
		/// <returns>The list of classes that have kids.</returns>
		private static List<ClassData> PopulateParentsList(List<ClassData> classes)
		{
			List<ClassData> parents = new List<ClassData>();
			// A root entry with number 0 lets top-level classes, whose parent is 0, pass the
			// orphan check; its indent is 0, so direct children get indent 1.
			parents.Add(new ClassData("0", "All Classes", "0", "0", "1"));

			foreach (ClassData currentClass in classes)
			{
				if (currentClass.HasKid)
				{
					// Copies are stored, so indents corrected during the main loop are not seen
					// here; children are compared against each parent's original indent.
					parents.Add(new ClassData(currentClass));
				}
			}

			return parents;
		}

		/// <summary>
		/// Is the class an orphan, meaning its parent does not exist.
		/// </summary>
		/// <param name="parents">The list of classes that have kids.</param>
		/// <param name="parent">The parent of the class to be determined to be an orphan or not.</param>
		/// <returns>True - the class is an orphan.  False - not an orphan.</returns>
		private static bool IsClassAnOrphan(List<ClassData> parents, decimal parent)
		{
			foreach (ClassData currentParent in parents)
			{
				if (currentParent.Number == parent)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Has no kids but should have some.
		/// </summary>
		/// <param name="classes">The list of classes.</param>
		/// <param name="curClass">The class to check.</param>
		/// <returns>True - the parent is missing the child it needs.</returns>
		private static bool IsParentMissingChild(List<ClassData> classes, ClassData curClass)
		{
			if (!curClass.HasKid)
			{
				return false;
			}

			foreach (var c in classes)
			{
				if (c.Parent == curClass.Number)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The indent doesn't match the parent's indent.
		/// </summary>
		/// <param name="curClass">The class to check.</param>
		/// <param name="parents">The list of classes that have kids.</param>
		/// <param name="correctIndent">The correct indent based on the parent's indent.</param>
		/// <returns>True - the indent is out of whack.</returns>
		private static bool IsIndentOutOfWhack(ClassData curClass, List<ClassData> parents, out int correctIndent)
		{
			correctIndent = curClass.Indent;
			// Top-level classes always belong at indent 0.
			if (curClass.Parent == 0)
			{
				if (curClass.Indent == 0)
				{
					return false;
				}
				correctIndent = 0;

				return true;
			}
			foreach (ClassData currentParent in parents)
			{
				if (currentParent.Number == curClass.Parent)
				{
					if (curClass.Parent != 0 && curClass.Indent == (currentParent.Indent + 1))
					{
						return false;
					}
					correctIndent = currentParent.Indent + 1;

					return true;
				}
			}

			// An unmatched parent means the class is an orphan and will be removed, so its indent
			// is left as is.
			return false;
		}
	}
}
