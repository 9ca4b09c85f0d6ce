/*
 * Defines a fixed set of comparison operators as static singleton instances, each holding the
 * symbol it renders as and a Datatype.Category flag mask of the column kinds it applies to.
 * Strings convert implicitly to an operator by lowercasing, stripping spaces and matching against
 * many aliases. Operators convert implicitly back to their symbol, so an operator can pass through
 * string form and come back as the same instance. Because every constructor is private, reference
 * comparison against the static fields identifies an operator.
 */
using System;

namespace NorveTor.SQL
{
    public class ComparisonOperator
    {
        // Reference
        // https://msdn.microsoft.com/en-us/library/aa264654(v=vs.80).aspx

        // Equals

        public static readonly ComparisonOperator Equals = new ComparisonOperator("=", Datatype.Category.ExactNumeric | Datatype.Category.Temporal | Datatype.Category.Textual | Datatype.Category.Other);
        /// <summary>
        /// Normalizes with ToLowerInvariant and removes only space characters, so 'Not Equal'
        /// becomes 'notequal' and 'IS NOT NULL' becomes 'isnotnull'; tabs, underscores and hyphens
        /// stay and must appear in an alias to match. A null string fails at ToLowerInvariant
        /// before any case is tried. Each symbol produced by ToString normalizes to one of these
        /// aliases, so a round trip through string returns the same instance; for example, 'NOT
        /// BETWEEN' becomes 'notbetween' and yields NotBetween.
        /// </summary>
        public static implicit operator ComparisonOperator(string comparisonOperator)
        {
            switch (comparisonOperator.ToLowerInvariant().Replace(" ", string.Empty))
            {
                // 'is' and 'isnot' map to plain equality and inequality. Once spaces are removed,
                // 'is null' becomes 'isnull' and lands on IsNull instead, so the null checks are
                // picked only when spelled with 'null' or '∅'.
                case @"==":
                case @"eq":
                case @"is":
                case @"equal":
                case @"equals":
                case @"equ":
                case @"=":
                    {
                        return Equals;
                    }
                // '≠', '¬=' and '<>' pass through normalization unchanged, because lowercasing
                // leaves symbols alone.
                case @"!=":
                case @"¬=":
                case @"ne":
                case @"<>":
                case @"isnot":
                case @"neq":
                case @"notequal":
                case @"notequals":
                case @"doesnotequal":
                case @"≠":
                    {
                        return NotEquals;
                    }
                // 'after' maps to greater-than and, in the next group, 'before' maps to less-than;
                // the spellings 'greaterthen' and 'lessthen' are accepted too.
                case @"gt":
                case @"after":
                case @"gtr":
                case @"greaterthan":
                case @"greaterthen":
                case @">":
                    {
                        return GreaterThan;
                    }
                case @"lt":
                case @"before":
                case @"lss":
                case @"lessthan":
                case @"lessthen":
                case @"<":
                    {
                        return LessThan;
                    }
                // Both '>=' and the reversed '=>' are accepted, just as '=<' is accepted in the
                // less-than-or-equal group.
                case @"=>":
                case @"ge":
                case @">=":
                case @"gte":
                case @"geq":
                case @"greaterthanorequalto":
                case @"greaterthenorequalto":
                case @"greaterthanorequal":
                case @"greaterthenorequal":
                case @"≥":
                    {
                        return GreaterThanOrEqualTo;
                    }
                case @"=<":
                case @"<=":
                case @"le":
                case @"lte":
                case @"leq":
                case @"lessthanorequalto":
                case @"lessthenorequalto":
                case @"lessthanorequal":
                case @"lessthenorequal":
                case @"≤":
                    {
                        return LessThanOrEqualTo;
                    }
                // Spoken forms such as 'within' or 'lies within' (spaces removed) select the range
                // operator; the negated forms have their own group next.
                case @"within":
                case @"inside":
                case @"between":
                case @"betwixt":
                case @"lieswithin":
                    {
                        return Between;
                    }
                case @"!between":
                case @"¬between":
                case @"liesoutside":
                case @"outside":
                case @"notbetween":
                    {
                        return NotBetween;
                    }
                // 'is in' normalizes to 'isin', while 'is not in' becomes 'isnotin', which the
                // next group handles.
                case @"in":
                case @"oneof":
                case @"isoneof":
                case @"isin":
                    {
                        return In;
                    }
                case @"notin":
                case @"¬in":
                case @"!in":
                case @"notoneof":
                case @"isnotin":
                case @"isnotoneof":
                    {
                        return NotIn;
                    }
                // Null tests accept both the word 'null' and the empty-set sign, combined with the
                // equality prefixes above. The match is on the whole normalized string, so
                // 'isnull' here never reaches the 'is' case.
                case @"=∅":
                case @"=null":
                case @"eqnull":
                case @"isnull":
                case @"==null":
                case @"eq∅":
                case @"is∅":
                case @"==∅":
                case @"equnull":
                case @"equals∅":
                case @"equalsnull":
                case @"equ∅":
                    {
                        return IsNull;
                    }
                case @"¬∅":
                case @"≠∅":
                case @"≠null":
                case @"¬null":
                case @"isnot∅":
                case @"!=null":
                case @"<>null":
                case @"nenull":
                case @"ne∅":
                case @"!=∅":
                case @"<>∅":
                case @"isnotnull":
                case @"neqnull":
                case @"notequals∅":
                case @"neq∅":
                case @"notequalsnull":
                case @"doesnotequal∅":
                case @"doesnotequalnull":
                    {
                        return IsNotNull;
                    }
                // '~' is the only single-character alias for SoundsLike.
                case @"soundex":
                case @"soundslike":
                case @"~":
                    {
                        return SoundsLike;
                    }
                case @"like":
                    {
                        return Like;
                    }
                case @"¬like":
                case @"!like":
                case @"notlike":
                    {
                        return NotLike;
                    }
                // 'includes' is an alias for Contains; its negations, including 'excludes',
                // follow.
                case @"contains":
                case @"includes":
                    {
                        return Contains;
                    }
                case @"excludes":
                case @"!contains":
                case @"¬contains":
                case @"doesnotcontain":
                    {
                        return DoesNotContain;
                    }
                // 'left' and 'right' (next group) are aliases for StartsWith and EndsWith.
                case @"startwith":
                case @"startswith":
                case @"left":
                    {
                        return StartsWith;
                    }
                case @"right":
                case @"endswith":
                case @"endwith":
                    {
                        return EndsWith;
                    }
                // Bare 'today', or 'today' prefixed with an equality word, selects IsToday; the
                // same pattern holds for 'thisweek' below.
                case @"today":
                case @"=today":
                case @"equtoday":
                case @"equalstoday":
                case @"istoday":
                case @"eqtoday":
                case @"equaltoday":
                    {
                        return IsToday;
                    }
                case @"thisweek":
                case @"=thisweek":
                case @"equthisweek":
                case @"isthisweek":
                case @"inthisweek":
                case @"eqthisweek":
                case @"equalthisweek":
                case @"equalsthisweek":
                    {
                        return IsThisWeek;
                    }
				// Three spellings reach IsNotNullOrEmpty after space removal, for example 'is
				// neither null nor empty'.
				case @"isneithernullorempty":
				case @"isnotnullorempty":
				case @"isneithernullnorempty":
                    {
                        return IsNotNullOrEmpty;
                    }
            }
            // Any string matching no alias, including an empty one, ends here, so callers get a
            // NotImplementedException rather than a null operator.
            throw new NotImplementedException("Unknown NorveTor.SQL.ComparisonOperator.");
        }

        // NotEquals

        public static readonly ComparisonOperator NotEquals = new ComparisonOperator("!=", Datatype.Category.ExactNumeric | Datatype.Category.Temporal | Datatype.Category.Textual | Datatype.Category.Other);

        // GreaterThan

        public static readonly ComparisonOperator GreaterThan = new ComparisonOperator(">", Datatype.Category.ExactNumeric | Datatype.Category.ApproximateNumeric | Datatype.Category.Temporal | Datatype.Category.Textual);

        // LessThan

        public static readonly ComparisonOperator LessThan = new ComparisonOperator("<", Datatype.Category.ExactNumeric | Datatype.Category.ApproximateNumeric | Datatype.Category.Temporal | Datatype.Category.Textual);

        // GreaterThanOrEqualTo

        public static readonly ComparisonOperator GreaterThanOrEqualTo = new ComparisonOperator(">=", Datatype.Category.ExactNumeric | Datatype.Category.Temporal | Datatype.Category.Textual);

        // LessThanOrEqualTo

        public static readonly ComparisonOperator LessThanOrEqualTo = new ComparisonOperator("<=", Datatype.Category.ExactNumeric | Datatype.Category.Temporal | Datatype.Category.Textual);

        // Between

        public static readonly ComparisonOperator Between = new ComparisonOperator("BETWEEN", Datatype.Category.ExactNumeric | Datatype.Category.ApproximateNumeric | Datatype.Category.Temporal | Datatype.Category.Textual);

        // NotBetween

        public static readonly ComparisonOperator NotBetween = new ComparisonOperator("NOT BETWEEN", Datatype.Category.ExactNumeric | Datatype.Category.ApproximateNumeric | Datatype.Category.Temporal | Datatype.Category.Textual);

        // In

        public static readonly ComparisonOperator In = new ComparisonOperator("IN", Datatype.Category.ExactNumeric | Datatype.Category.Temporal | Datatype.Category.Textual);

        // NotIn

        public static readonly ComparisonOperator NotIn = new ComparisonOperator("NOT IN", Datatype.Category.ExactNumeric | Datatype.Category.Temporal | Datatype.Category.Textual);

        // IsNull

        public static readonly ComparisonOperator IsNull = new ComparisonOperator("IS NULL", Datatype.Category.Any);

        // IsNotNull

        public static readonly ComparisonOperator IsNotNull = new ComparisonOperator("IS NOT NULL", Datatype.Category.Any);

        // SoundsLike

        public static readonly ComparisonOperator SoundsLike = new ComparisonOperator("SOUNDSLIKE", Datatype.Category.Textual);

        // Like

        public static readonly ComparisonOperator Like = new ComparisonOperator("LIKE", Datatype.Category.Textual);

        // NotLike

        public static readonly ComparisonOperator NotLike = new ComparisonOperator("NOT LIKE", Datatype.Category.Textual);

        // Contains

        public static readonly ComparisonOperator Contains = new ComparisonOperator("CONTAINS", Datatype.Category.Textual);

        // DoesNotContain

        public static readonly ComparisonOperator DoesNotContain = new ComparisonOperator("DOESNOTCONTAIN", Datatype.Category.Textual);

        // StartsWith

        public static readonly ComparisonOperator StartsWith = new ComparisonOperator("STARTSWITH", Datatype.Category.Textual);

        // EndsWith

        public static readonly ComparisonOperator EndsWith = new ComparisonOperator("ENDSWITH", Datatype.Category.Textual);

        // IsToday

        public static readonly ComparisonOperator IsToday = new ComparisonOperator("ISTODAY", Datatype.Category.Temporal);

        // IsThisWeek

        public static readonly ComparisonOperator IsThisWeek = new ComparisonOperator("ISTHISWEEK", Datatype.Category.Temporal);

		// IsNotNullOrEmpty

		public static readonly ComparisonOperator IsNotNullOrEmpty = new ComparisonOperator("ISNOTNULLOREMPTY", Datatype.Category.Textual);

		// Other

		private string Symbol { get; set; }

        /// <summary>
        /// This flag mask is tested against a Datatype's Type with bitwise AND. Equals holds
        /// ExactNumeric|Temporal|Textual|Other = 1+4+8+32 = 45, so a float column
        /// (ApproximateNumeric = 2) gives 45 &amp; 2 = 0 and is not compatible. GreaterThan,
        /// LessThan, Between and NotBetween do include 2. Only IsNull and IsNotNull use Any (63),
        /// so only they cover Binary.
        /// </summary>
        public Datatype.Category CompatibleDatatypes { get; private set; }

        private ComparisonOperator(string symbol)
        {
            Symbol = symbol;
        }

        /// <summary>
        /// Used by every static field above; instances are created nowhere else.
        /// </summary>
        private ComparisonOperator(string symbol, Datatype.Category compatibleDatatypes)
        {
            Symbol = symbol;
            CompatibleDatatypes = compatibleDatatypes;
        }

        private ComparisonOperator()
        {
        }

        /// <summary>
        /// Lets an operator be passed wherever a string is expected; for example, NotBetween
        /// becomes 'NOT BETWEEN'. A null operator throws at the ToString call.
        /// </summary>
        public static implicit operator string(ComparisonOperator comparisonOperator)
        {
            return comparisonOperator.ToString();
        }

        /// <summary>
        /// Returns the stored symbol unchanged. Several symbols, such as 'SOUNDSLIKE', 'ISTODAY' or
        /// 'DOESNOTCONTAIN', are not T-SQL operators.
        /// </summary>
        public override string ToString()
        {
            return Symbol;
        }
    }
}
