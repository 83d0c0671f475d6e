/*
 * Stores a key's virtual-key, make and break codes taken from KeyArgs. Two keys count as equal
 * when their vkCode values match, whatever their make and break codes are.
 */
using TormeLia.Helpers;
using System;

namespace TormeLia
{
    public class VirtualKey : IEquatable<VirtualKey>
    {
        public uint vkCode;
        public uint makeCode;
        public uint breakCode;
        public VirtualKey()
        {
        }
        public VirtualKey(KeyArgs args)
        {
            this.vkCode = (uint)args.key;
            this.makeCode = (uint)args.makeCode;
            this.breakCode = (uint)args.breakCode;
        }
        public bool Equals(VirtualKey other)
        {
            return (this.vkCode == other.vkCode);
        }
    }
}
