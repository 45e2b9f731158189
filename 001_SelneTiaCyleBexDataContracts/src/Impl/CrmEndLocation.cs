/*
 * Base for the place a CRM target leads to. Read resets Type to Unknown and keeps the raw "type"
 * string. The lobby, game and game-category subclasses call it first and then set their own Type.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmEndLocation : ICrmEndLocation
    {
        #region Constants

        internal const string TypeKey = "type";

        #endregion

        public CrmEndLocation()
        {
        }

        #region ICrmEndLocation Members

        public CrmEndLocationType Type { get; protected set; }
        public string RawType { get; private set; }

        #endregion

        #region IJSonReadable Members

        public virtual void Read(IJSonObject input)
        {
            Type = CrmEndLocationType.Unknown;

            if (input.Contains(TypeKey))
            {
                RawType = input[TypeKey].StringValue;
            }
        }

        #endregion
    }
}
