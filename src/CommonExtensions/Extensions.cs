using System;

namespace EvdaRo.SharpPlus.CommonExtensions
{
    public static class Extensions
    {
        /// <summary>
        /// The start that centres an item of this size between two bounds: 256 in 0..400 gives 72.
        /// </summary>
        public static int Center(this int Size, int Start, int End)
        {
            return Start + (End - Start - Size) / 2;
        }
        /// <summary>
        /// A value past either bound comes back at the other: below Min gives Max, past Max gives Min.
        /// </summary>
        public static int Wrap(this int Value, int Min, int Max)
        {
            if (Value < Min)
                return Max;
            if (Value > Max)
                return Min;
            return Value;
        }
        /// <summary>
        /// Writes a version as "v1.4.7"; a null Version throws.
        /// </summary>
        public static string Stringify(this Version Version)
        {
            return "v" + Version.ToString();
        }
    }
}
