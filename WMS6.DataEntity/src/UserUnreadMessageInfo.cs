using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// An unread message of a user.
    /// </summary>
    [DataContract]
    public class UserUnreadMessageInfo
    {
    }
}
