/*
 * Carries a status and a message reported for one EBELN value, together with a list of LineItem
 * entries. All four properties are plain get/set wrappers with no checks.
 */
using System.Collections.Generic;

namespace WMS6.DataEntity
{
    public class CEAMIGOInfo
    {

        #region Fields
        private string _EBELN;
        private string _Status;
        private string _Message;
        /// <summary>
        /// Left uninitialized, so LineItem returns null until a list is assigned. Callers must
        /// check for null before adding to it or iterating it.
        /// </summary>
        private List<LineItem> _LineItem;
        #endregion
        #region Properties

        public string EBELN
        {
            set
            {
                _EBELN = value;
            }
            get
            {
                return _EBELN;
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
