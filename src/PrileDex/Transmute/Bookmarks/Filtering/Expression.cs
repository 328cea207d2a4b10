using System;
namespace PrileDex.Transmute.Bookmarks.Filtering {
    /// <summary>
    /// Defines a filter expression with which to filter a node in a tree.
    /// </summary>
    [Serializable]
    public class Expression {
        #region Variables

        /// <summary>
        /// The Serializable attribute stores these fields by name, so renaming or removing one
        /// breaks reading expressions serialized earlier.
        /// </summary>
        ItemKind _scope;
        string _leftValue;
        /// <summary>
        /// Only the operator has an explicit start value. The rest begin at type defaults: scope
        /// All, value kind Text, null strings and a case-insensitive comparison.
        /// </summary>
        ComparisonOperator _comparisonOperator = ComparisonOperator.Exists;
        /// <summary>
        /// Right values are stored as text and read according to RightValueKind. For example, with
        /// TextLength a RightValue1 of "12" stands for a text length of 12.
        /// </summary>
        string _rightValue1;
        string _rightValue2;
        /// <summary>
        /// Enum fields are serialized as their numbers, so the explicit values of ItemKind and
        /// ValueKind must not be renumbered.
        /// </summary>
        ValueKind _rightValueKind;
        bool _caseSensitive;
        #endregion Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Expression class.
        /// </summary>
        public Expression() {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the scope, the type of node to evaluate the expression on.
        /// </summary>
        public ItemKind Scope {
            get {
                return _scope;
            }
            set {
                _scope = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the property on the node to evaluate.
        /// </summary>
        public string LeftValue {
            get {
                return _leftValue;
            }
            set {
                _leftValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the comparison operator to use for the expression.
        /// </summary>
        public ComparisonOperator ComparisonOperator {
            get {
                return _comparisonOperator;
            }
            set {
                _comparisonOperator = value;
            }
        }

        /// <summary>
        /// Gets or sets the first operand of the expression.
        /// </summary>
        public string RightValue1 {
            get {
                return _rightValue1;
            }
            set {
                _rightValue1 = value;
            }
        }

        /// <summary>
        /// Gets or sets the second operand of the expression.
        /// </summary>
        public string RightValue2 {
            get {
                return _rightValue2;
            }
            set {
                _rightValue2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the right operands of the expression.
        /// </summary>
        public ValueKind RightValueKind {
            get {
                return _rightValueKind;
            }
            set {
                _rightValueKind = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the expression evaluation is case sensitive.
        /// </summary>
        public bool CaseSensitive {
            get {
                return _caseSensitive;
            }
            set {
                _caseSensitive = value;
            }
        }

        #endregion Properties

        /// <summary>
        /// Describes the scope of a node filter expression.
        /// </summary>
        public enum ItemKind {
            /// <summary>
            /// Any kind of node.
            /// </summary>
            All = 0,

            /// <summary>
            /// Folder nodes only.
            /// </summary>
            Folder = 1,

            /// <summary>
            /// Bookmark nodes only.
            /// </summary>
            Bookmark = 2,

            /// <summary>
            /// Separator nodes only.
            /// </summary>
            Separator = 3,
        }

        /// <summary>
        /// Enumerates possible types of the node filter expression right value.
        /// </summary>
        public enum ValueKind {
            /// <summary>
            /// Value is a text string.
            /// </summary>
            Text = 0,

            /// <summary>
            /// Value is a numeric string that represents the length of another text string.
            /// </summary>
            TextLength = 1,

            /// <summary>
            /// Value is a numeric value.
            /// </summary>
            Number = 2,

            /// <summary>
            /// Value is a date in short date format.
            /// </summary>
            Date = 3,

            /// <summary>
            /// Value is a time in short time format.
            /// </summary>
            Time = 4,

            /// <summary>
            /// Value is a date and time in short date and time format.
            /// </summary>
            DateAndTime = 5,

            /// <summary>
            /// Value is a true/false boolean.
            /// </summary>
            Boolean = 6,
        }
    }
}
