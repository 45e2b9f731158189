/*
 * Comparison operators with explicit values; the zero default is GreaterThanOrEquals, not an
 * unknown value.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public enum RelationalOperator
    {
        GreaterThanOrEquals = 0,
        LessThanOrEquals = 1,
        GreaterThan = 2,
        LessThan = 3,
        IsEquals = 4,
        IsNotEquals = 5,
        Between = 6,
    }
}
