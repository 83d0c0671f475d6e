/*
 * Plain state holder with two long values, a string stack, a key and a reminder script name; only
 * the stack starts initialized.
 */
using System.Collections.Generic;

namespace TormeLia
{
    public class Conversation
    {
        public long waitToContinue;
        public long lastAction;
        public List<string> stack = new List<string>();
        public string varKey;
        public string reminderScript;

        public Conversation()
        {       
        }
    }
}
