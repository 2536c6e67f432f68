namespace WMS6.Common
{
    /// <summary>
    /// Message codes as BMS.ERROR.CodeList names them.
    /// </summary>
    public class BMS
    {
        public class ERROR
        {
            public class CodeList
            {
                public const string C001 = "C001";
                public const string C002 = "C002";
                public const string F2175_001 = "F2175_001";
            }
        }
    }
}
