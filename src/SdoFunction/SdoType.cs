namespace SdoFunction
{
    internal class SdoType
    {
        public int index;
        public byte subindex;
        public byte[] buffer;
        public int Value;
        public SdoDataType Type;

        /// <summary>
        /// The two-argument form leaves buffer null, Value 0 and Type UNKNOWN.
        /// </summary>
        public SdoType(int i, byte s)
        {
            index = i;
            subindex = s;
            Type = SdoDataType.UNKNOWN;
        }

        public SdoType(int i, byte s, int v, SdoDataType t)
        {
            index = i;
            subindex = s;
            Value = v;
            Type = t;
        }
    }
}
