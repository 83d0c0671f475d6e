/*
 * Declares a handler class with no fields and an empty constructor.
 */
namespace TormeLia.AltKeys {
    public class AltKeyHandler {
        public AltKeyHandler() {
        }
    }
}
