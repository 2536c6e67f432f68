/*
 * Holds the filter values for an empty-location report query: six private strings, each read and
 * written only through a matching [DataMember] property, so serialization carries the property
 * values.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// With [DataContract], only members marked [DataMember] are serialized, so the unmarked
    /// private fields travel only through their properties.
    /// </summary>
    [DataContract]
	public class EmptyLocationRptQueryEntity : BaseQuery
	{
		#region Fields (6) 

        /// <summary>
        /// Every field starts as null and stays null until its property is set, so unset filters
        /// are sent as null.
        /// </summary>
        private string _LOC;
		private string _ZONE_ID;
		private string _LOC_USAGE;
		private string _ABC;
		private string _STATUS; 
		private string _LOC_FLAG;
		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// The parameterless constructor sets nothing and leaves all six filters null.
		/// </summary>
		public EmptyLocationRptQueryEntity()
		{
		}

		#endregion Constructors 

		#region Properties (6) 

        /// <summary>
        /// 储位编码
        /// </summary>
        [DataMember]
        public string LOC
        {
            get { return _LOC; }
            set { _LOC = value; }
        }

       /// <summary>
        /// 库区
        /// </summary>
        [DataMember]
        public string ZONE_ID
        {
            get { return _ZONE_ID; }
            set { _ZONE_ID = value; }
        }

        /// <summary>
        /// 储位使用区
        /// </summary>
        [DataMember]
        public string LOC_USAGE
        {
            get { return _LOC_USAGE; }
            set { _LOC_USAGE = value; }
        }

        /// <summary>
        /// ABC分类
        /// </summary>
        [DataMember]
        public string ABC
        {
            get { return _ABC; }
            set { _ABC = value; }
        }

        /// <summary>
        /// 储位状态
        /// </summary>
        [DataMember]
        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }
        /// <summary>
        /// LOC_FLAG is serialized like the other five properties.
        /// </summary>
        [DataMember]
        public string LOC_FLAG
        {
            get { return _LOC_FLAG; }
            set { _LOC_FLAG = value; }
        }
		#endregion Properties 
	}

}
