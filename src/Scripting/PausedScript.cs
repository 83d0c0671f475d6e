/*
 * Pairs a piece of script code with a tick count at which it triggers.
 */
namespace TormeLia.Scripting
{
    class PausedScript
    {
        public long triggerAtTicks;
        public string code;
    }
}
