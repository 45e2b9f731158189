/*
 * Code holding the non-generic base can create a TType instance through MakeType; Data stays null
 * until then.
 */
using System;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    abstract class GenericSpecialization
    {
        public Object Data;

        public abstract void MakeType();
    }

    class GenericSpecialization<TType> : GenericSpecialization
        where TType : class, new()
    {

        public override void MakeType()
        {
            Data = new TType();
        }
    }
}
