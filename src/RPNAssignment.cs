/*
 * Record of a variable or event assignment holding a numeric value, a numeric pair or a string, or
 * a command flagged by isAaoCommand.
 */
using System;

namespace TormeLia
{
    public class RPNAssignment
    {
        public string varEvtId;
        public double value;
        public double dualvalue;
        public string strValue;

        public bool isAaoCommand = false;

        public RPNAssignment(string varEvtId, double value)
        {
            this.varEvtId = varEvtId;
            this.value = value;
        }

        public RPNAssignment(string varEvtId, double value, double dualvalue)
        {
            this.varEvtId = varEvtId;
            this.value = value;
            this.dualvalue = dualvalue;
        }

        public RPNAssignment(string varEvtId, string value)
        {
            this.varEvtId = varEvtId;
            this.strValue = value;
        }

        /// <summary>
        /// Here varEvtId holds the command text, and value, dualvalue and strValue keep their
        /// defaults of 0 and null.
        /// </summary>
        public RPNAssignment(String command)
        {
            this.varEvtId = command;
            this.isAaoCommand = true;
        }
    }
}
