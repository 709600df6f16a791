/*
 * Edition names held as compile-time constants, because a case label needs a constant and a static
 * readonly field would not compile there. A C# switch on a string compares ordinally, so an
 * incoming edition name matches only when its letters and case equal the value exactly. Because
 * each value spells its own name, renaming a constant without changing its value breaks that
 * pairing, and changing a value changes which incoming names reach its case.
 */
namespace DBUtility
{
    /// <summary>
    /// Edition names, used as case labels; each value is its own name.
    /// </summary>
    public static class PhoneInterfaceConst
    {
        /// <summary>
        /// Values are compared exactly: "cqyks" or " Cqyks" selects no case here.
        /// </summary>
        public const string Cqyks = "Cqyks";
        public const string Dfsht = "Dfsht";
        public const string Dfwc = "Dfwc";
        public const string Dqal = "Dqal";
        public const string Dqzt = "Dqzt";
        public const string Dzsj = "Dzsj";
        public const string FdgyjAppPrice = "FdgyjAppPrice";
        public const string GcspAppPrice = "GcspAppPrice";
        public const string Ghwgjyb = "Ghwgjyb";
        public const string Hhjt = "Hhjt";
        public const string HnCsu = "HnCsu";
        public const string InletterAppPrice = "InletterAppPrice";
        public const string JhHl = "JhHl";
        public const string Jlkm = "Jlkm";
        public const string Lszs = "Lszs";
        public const string SpAppPrice = "SpAppPrice";
        public const string SpDataAppPrice = "SpDataAppPrice";
        public const string Spjg = "Spjg";
        public const string Spsp = "Spsp";
        public const string TianYiZj = "TianYiZj";
        public const string Wgjyb = "Wgjyb";
        public const string Whdt = "Whdt";
        public const string Wlmkljh = "Wlmkljh";
        public const string Wsw = "Wsw";
        public const string WzzspgVarcharAppPrice = "WzzspgVarcharAppPrice";
        public const string Xianyang = "Xianyang";
        public const string Xjth = "Xjth";
        public const string YdgyjAppPrice = "YdgyjAppPrice";
        public const string Ydj = "Ydj";
        public const string Yjbjzsx = "Yjbjzsx";
        public const string Yzbw = "Yzbw";
        /// <summary>
        /// The all-capital constants, here and on the next line, match only all-capital input.
        /// </summary>
        public const string ZHXTY = "ZHXTY";
        public const string ZXXZDf = "ZXXZDf";
        public const string ZyzspgAppPrice = "ZyzspgAppPrice";
        public const string ZzspgAppPrice = "ZzspgAppPrice";
        public const string ZzspgrgcgAppPrice = "ZzspgrgcgAppPrice";
    }
}
