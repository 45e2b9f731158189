/*
 * Base classes for requirements read from JSON. The non-generic Requirement holds the requirement
 * type and relational operator. Requirement<T> adds two comparable targets and parses the operator
 * from "relational_operator". Subclasses fill Target and SecondTarget through the protected
 * setters.
 */
using System;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl {
    internal abstract class Requirement<T> : Requirement, IRequirement<T>, IJSonReadable where T : IComparable {
        /// <summary>
        /// Type defaults to RequirementType.Default when a subclass passes nothing.
        /// </summary>
        public Requirement(RequirementType type = RequirementType.Default) {
            this.Type = type;
        }

        public T Target {
            get;
            protected set;
        }

        public T SecondTarget {
            get;
            protected set;
        }

        public virtual void Read(IJSonObject input) {
            const string RelationalOperatorKey = "relational_operator";
            // A missing key, or an operator string that is not listed, leaves RelationalOperator
            // at its previous value. For a new instance, that is the enum's default.
            if (input.Contains(RelationalOperatorKey)) {
                switch (input[RelationalOperatorKey].StringValue) {
                    case "<=":
                        this.RelationalOperator = RelationalOperator.LessThanOrEquals;
                        break;
                    case "=>":
                        this.RelationalOperator = RelationalOperator.GreaterThanOrEquals;
                        break;
                    case "<":
                        this.RelationalOperator = RelationalOperator.LessThan;
                        break;
                    case ">":
                        this.RelationalOperator = RelationalOperator.GreaterThan;
                        break;
                    case "==":
                        this.RelationalOperator = RelationalOperator.IsEquals;
                        break;
                    case "!=":
                        this.RelationalOperator = RelationalOperator.IsNotEquals;
                        break;
                    // Only "BETWEEN" in upper case selects Between, because the string match is
                    // exact and case-sensitive.
                    case "BETWEEN":
                        this.RelationalOperator = RelationalOperator.Between;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// A non-generic base, so code can hold requirements of any target type and still read their
    /// Type and RelationalOperator.
    /// </summary>
    internal abstract class Requirement {
        protected Requirement() {

        }

        public RequirementType Type {
            get;
            protected set;
        }

        public RelationalOperator RelationalOperator {
            get;
            protected set;
        }
    }
}
