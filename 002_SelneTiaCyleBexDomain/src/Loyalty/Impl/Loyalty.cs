/*
 * Declares an empty class whose constructor does nothing.
 */
namespace Loyalty.Impl {
    class Loyalty {


        public Loyalty() {
        }
    }
}
