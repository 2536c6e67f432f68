/*
 * Has the same shape as CEAMIGOInfo but is keyed by VBELN: a status, a message and a LineItem
 * list, each stored and returned exactly as given.
 */
using System.Collections.Generic;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Carries no DataContract or DataMember attributes, unlike the attributed entity classes in
    /// this folder.
    /// </summary>
    public class CEASOdeliveryInfo
    {

        #region Fields
        private string _VBELN;
        private string _Status;
        private string _Message;
        /// <summary>
        /// Starts as null. The setter stores the caller's list reference, so later changes to that
        /// list show through this property.
        /// </summary>
        private List<LineItem> _LineItem;
        #endregion
        #region Properties

        public string VBELN
        {
            set
            {
                _VBELN = value;
            }
            get
            {
                return _VBELN;
            }
        }
        public string Status
        {
            set
            {
                _Status = value;
            }
            get
            {
                return _Status;
            }
        }
        public string Message
        {
            set
            {
                _Message = value;
            }
            get
            {
                return _Message;
            }
        }

        public List<LineItem> LineItem
        {
            get { return _LineItem; }
            set { _LineItem = value; }
        }
        #endregion
    }
}
