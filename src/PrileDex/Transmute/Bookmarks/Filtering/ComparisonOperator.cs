/*
 * Comparison operators for filtering, covering text matching, existence, equality, ordering and
 * range tests, most of them in positive and negated pairs.
 */
namespace PrileDex.Transmute.Bookmarks.Filtering {
public enum ComparisonOperator {
    Contains, NotContains, MatchesWildcard, NotMatchesWildcard,
    MatchesRegEx, NotMatchesRegEx, BeginsWith, NotBeginsWith,
    EndsWith, NotEndsWith, Exists, NotExists, Equal, NotEqual,
    Less, LessOrEqual, Greater, GreaterOrEqual, BetweenInc, BetweenNonInc
}
}
