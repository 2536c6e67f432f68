/*
 * Bundles the parameters for a print request as a data contract: owner, personalization flag,
 * login warehouse, current warehouse, user language and user ID, all strings. There is only the
 * empty constructor, so every value starts as null and is set through the properties.
 */
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 打印参数
    /// </summary>
    [DataContract]
    public class PrintReportsInfo
    {
        private string _ownerID;
        [DataMember]
        public string OwnerID
        {
            get { return _ownerID; }
            set { _ownerID = value; }
        }

        private string _isPersionalized;
        /// <summary>
        /// The backing field _isPersionalized and the property IsPersonalized are spelled
        /// differently. The serialized member takes the property name, so renaming the field alone
        /// does not change the contract.
        /// </summary>
        [DataMember]
        public string IsPersonalized
        {
            get { return _isPersionalized; }
            set { _isPersionalized = value; }
        }


        /// <summary>
        /// 登入仓库
        /// </summary>
        private string _whLoignID;
        [DataMember]
        public string WhLoignID
        {
            get { return _whLoignID; }
            set { _whLoignID = value; }
        }

        private string _currentWH;
        [DataMember]
        public string CurrentWH
        {
            get { return _currentWH; }
            set { _currentWH = value; }
        }

        /// <summary>
        /// 用户语言
        /// </summary>
        private string _userLanguage;
        [DataMember]
        public string UserLanguage
        {
            get { return _userLanguage; }
            set { _userLanguage = value; }
        }

        private string _userID;
        [DataMember]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public PrintReportsInfo()
        {
        }

    }
}
