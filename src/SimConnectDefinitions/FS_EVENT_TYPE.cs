/*
 * Lists four event kinds, from SINGLE at 0 to LVAR at 3.
 */
namespace TormeLia.SimConnectDefinitions {
    public enum FS_EVENT_TYPE {
        SINGLE,
        SCRIPT,
        HTML,
        LVAR
    }
}
