namespace WMS6.Common
{
    /// <summary>
    /// Message codes; ToString() gives the code.
    /// </summary>
    public enum AlertMessageResource
    {
        C001, C002, C008, F2120_001, F2130_001, F2440_001, F2440_002
    }
}
