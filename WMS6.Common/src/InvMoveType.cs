/*
 * Four inventory move kinds as static read-only properties, each returning its own name as text,
 * e.g. Move gives "Move".
 */
namespace WMS6.Common
{
    /// <summary>
    /// The kinds of inventory move.
    /// </summary>
    public class InvMoveType
    {
        public static string Move { get { return "Move"; } }
        public static string Transfer { get { return "Transfer"; } }
        public static string OwnerTransfer { get { return "OwnerTransfer"; } }
        public static string Replenishment { get { return "Replenishment"; } }
    }
}
