/*
 * Requirement contract of a type and relational operator, with a generic form whose IComparable
 * constraint lets Target and SecondTarget be compared through CompareTo.
 */
using SelneTia.CyleBex.DataContracts.Impl;
using System;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IRequirement
    {
        RequirementType Type { get; }
        RelationalOperator RelationalOperator { get; }
    }

    public interface IRequirement<T> : IRequirement where T : IComparable
    {
        T Target { get; }
        T SecondTarget { get; }
    }
}
