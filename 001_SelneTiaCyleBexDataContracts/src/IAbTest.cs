using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Defines an Ab test object as received from the server.
    /// </summary>
    public interface IAbTest
    {
        /// <summary>
        /// Gets the name of the test that this bucket belongs to.
        /// </summary>
        /// <value>The name.</value>
        string ExperimentName { get; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        string Value { get; }

        /// <summary>
        /// Gets the Ab test parameters for this bucket.
        /// </summary>
        /// <value>The list of parameters.</value>
        IList<IAbTestParameter> Parameters { get;  }
    }

    /// <summary>
    /// Defines a common set of properties for an ab testing parameter.
    /// </summary>
    public interface IAbTestParameter
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Gets the Type of the value.
        /// </summary>
        /// <returns>System.Type.</returns>
        System.Type ValueType();

        /// <summary>
        /// Determines whether this instance is of the specified type.
        /// </summary>
        /// <param name="type">A system type</param>
        /// <returns>True if the underlying type of this object is as per the type parameter.</returns>
        bool IsTypeOf(System.Type type);
    }

    /// <summary>
    /// A generic version of <see cref="IAbTestParameter"/>.
    /// </summary>
    /// <typeparam name="T">The underlying value type.</typeparam>
    public interface IAbTestParameter<T> : IAbTestParameter
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        T Value { get; }
    }
}
