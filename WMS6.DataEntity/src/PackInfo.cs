/*
 * Holds one pack record as a flat set of 80 values and has no behaviour beyond storing them. The
 * values are grouped by numbered slot: slots 1 to 4, 8 and 9 each pair a pack code string with a
 * float amount and length, width and height figures, with slots 1 to 4 also carrying a cube; slots
 * 5 to 7 pair a pack code with a single float. Slots 1 to 4, 8 and 9 also each get four string
 * flags. Data enters through the 80-argument constructor, through the public setters, or through a
 * data contract serializer that writes every DataMember property. In every path each setter only
 * stores its value in the matching private field, and no property reads another, so there are no
 * cross-field rules and the order of calls never matters.
 */
namespace WMS6.DataEntity
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// DataContract makes serialization opt-in, so only members marked DataMember travel. Here that
    /// is the 80 public properties and none of the private fields, so values are read and written
    /// through the getters and setters. A subclass would need its own DataMember marks for any
    /// members it adds.
    /// </summary>
    [DataContract]
    public class PackInfo
    {
        #region Field & Properties
        /// <summary>
        /// An int defaults to 0, so a record whose RowID was never set cannot be told apart from
        /// one that really has 0.
        /// </summary>
        private int rowID;
        /// <summary>
        /// None of the string fields is checked, trimmed or defaulted, so null, empty or any text
        /// is stored exactly as given.
        /// </summary>
        private string whID;
        private string packID;
        private string description;
        /// <summary>
        /// Slot 1 starts here: a pack code, its amount Qty, three dimensions and a cube. Slots 2, 3
        /// and 4 repeat the same five-field shape below.
        /// </summary>
        private string packUom1;
        /// <summary>
        /// Slot 1's amount is called Qty, while the other slots use InnerPack, CaseCnt, Pallet,
        /// OtherUnit1 and OtherUnit2. Each is a float, which stores whole numbers exactly only up
        /// to 16,777,216 (2^24). A fraction such as 0.1 is only approximated.
        /// </summary>
        private float qty;
        private float lengthUom1;
        private float widthUom1;
        private float heightUom1;
        /// <summary>
        /// CubeUom1 is stored independently and is never derived from LengthUom1, WidthUom1 and
        /// HeightUom1. With dimensions 2, 3 and 4, CubeUom1 stays 0 rather than 24 unless the
        /// caller sets it. The same holds for CubeUom2, CubeUom3 and CubeUom4.
        /// </summary>
        private float cubeUom1;
        /// <summary>
        /// Slot 2 has the same shape as slot 1, with InnerPack as its amount.
        /// </summary>
        private string packUom2;
        private float innerPack;
        private float lengthUom2;
        private float widthUom2;
        private float heightUom2;
        private float cubeUom2;
        /// <summary>
        /// Slot 3 has the same shape as slot 1, with CaseCnt as its amount.
        /// </summary>
        private string packUom3;
        private float caseCnt;
        private float lengthUom3;
        private float widthUom3;
        private float heightUom3;
        private float cubeUom3;
        /// <summary>
        /// Slot 4 has the same shape, with Pallet as its amount. It is the only slot followed by
        /// extra pallet fields.
        /// </summary>
        private string packUom4;
        private float pallet;
        private float lengthUom4;
        private float widthUom4;
        private float heightUom4;
        private float cubeUom4;
        /// <summary>
        /// These three wood dimensions belong to no numbered slot. Nothing here adds them to
        /// LengthUom4, WidthUom4 or HeightUom4 or compares them with those values.
        /// </summary>
        private float palletWoodLength;
        private float palletWoodWidth;
        private float palletWoodHeight;
        /// <summary>
        /// PalletTi and PalletHi are decimal, while every other numeric field apart from RowID is
        /// float. C# has no implicit conversion between float and decimal, so arithmetic that mixes
        /// these with, say, LengthUom4 needs an explicit cast.
        /// </summary>
        private decimal palletTi;
        private decimal palletHi;
        /// <summary>
        /// Slots 5, 6 and 7 each pair a pack code with a single float (Cube, GrossWgt, NetWgt).
        /// They have no dimensions and none of the flag fields further down.
        /// </summary>
        private string packUom5;
        /// <summary>
        /// Cube is a value of its own and is not computed from CubeUom1 to CubeUom4.
        /// </summary>
        private float cube;
        private string packUom6;
        /// <summary>
        /// GrossWgt and NetWgt are not linked, so a NetWgt larger than GrossWgt is stored without
        /// complaint.
        /// </summary>
        private float grossWgt;
        private string packUom7;
        private float netWgt;
        /// <summary>
        /// Slot 8 has a pack code, the amount OtherUnit1 and three dimensions, but unlike slots 1
        /// to 4 it has no cube field.
        /// </summary>
        private string packUom8;
        private float otherUnit1;
        private float lengthUom8;
        private float widthUom8;
        private float heightUom8;
        /// <summary>
        /// Slot 9 mirrors slot 8, with OtherUnit2 as its amount and likewise no cube.
        /// </summary>
        private string packUom9;
        private float otherUnit2;
        private float lengthUom9;
        private float widthUom9;
        private float heightUom9;
        /// <summary>
        /// Four flag families (Cartonize, Replenish, InLabel, OutLabel) each cover slots 1, 2, 3,
        /// 4, 8 and 9, which gives 24 string fields. Slots 5 to 7 have no flags. The flags are
        /// plain strings and are never parsed here, so any reader has to agree on their text
        /// values.
        /// </summary>
        private string isCartonizeUom1;
        private string isCartonizeUom2;
        private string isCartonizeUom3;
        private string isCartonizeUom4;
        private string isCartonizeUom8;
        private string isCartonizeUom9;
        private string isReplenishUom1;
        private string isReplenishUom2;
        private string isReplenishUom3;
        private string isReplenishUom4;
        private string isReplenishUom8;
        private string isReplenishUom9;
        private string isInLabelUom1;
        private string isInLabelUom2;
        private string isInLabelUom3;
        private string isInLabelUom4;
        private string isInLabelUom8;
        private string isInLabelUom9;
        private string isOutLabelUom1;
        private string isOutLabelUom2;
        private string isOutLabelUom3;
        private string isOutLabelUom4;
        private string isOutLabelUom8;
        private string isOutLabelUom9;
        /// <summary>
        /// IsActive and SystemCreated are strings like the slot flags and get no conversion to
        /// bool.
        /// </summary>
        private string isActive;
        private string systemCreated;
        /// <summary>
        /// This byte array is held by reference. The property and constructor store and return the
        /// same instance, and it is never copied.
        /// </summary>
        private byte[] ts;
        private string createdBy;
        /// <summary>
        /// DateTime is a value type, so an unset CreatedDate or UpdatedDate is DateTime.MinValue
        /// rather than null, and its Kind is whatever the caller supplied.
        /// </summary>
        private System.DateTime createdDate;
        private string updatedBy;
        private System.DateTime updatedDate;
        /// <summary>
        /// A DataMember with no Name or Order uses the property name (here RowID) as its contract
        /// name. Members without Order are serialized in alphabetical order of name, not in the
        /// declaration order shown, and every property in this class follows that pattern.
        /// </summary>
        [DataMember]
        public int RowID
        {
            get
            {
                return this.rowID;
            }
            set
            {
                this.rowID = value;
            }
        }
        [DataMember]
        public string WhID
        {
            get
            {
                return this.whID;
            }
            set
            {
                this.whID = value;
            }
        }
        [DataMember]
        public string PackID
        {
            get
            {
                return this.packID;
            }
            set
            {
                this.packID = value;
            }
        }
        [DataMember]
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }
        [DataMember]
        public string PackUom1
        {
            get
            {
                return this.packUom1;
            }
            set
            {
                this.packUom1 = value;
            }
        }
        [DataMember]
        public float Qty
        {
            get
            {
                return this.qty;
            }
            set
            {
                this.qty = value;
            }
        }
        [DataMember]
        public float LengthUom1
        {
            get
            {
                return this.lengthUom1;
            }
            set
            {
                this.lengthUom1 = value;
            }
        }
        [DataMember]
        public float WidthUom1
        {
            get
            {
                return this.widthUom1;
            }
            set
            {
                this.widthUom1 = value;
            }
        }
        [DataMember]
        public float HeightUom1
        {
            get
            {
                return this.heightUom1;
            }
            set
            {
                this.heightUom1 = value;
            }
        }
        /// <summary>
        /// The getter returns whatever was last stored. There is no fallback to a product of the
        /// three slot 1 dimensions when the value is 0.
        /// </summary>
        [DataMember]
        public float CubeUom1
        {
            get
            {
                return this.cubeUom1;
            }
            set
            {
                this.cubeUom1 = value;
            }
        }
        [DataMember]
        public string PackUom2
        {
            get
            {
                return this.packUom2;
            }
            set
            {
                this.packUom2 = value;
            }
        }
        [DataMember]
        public float InnerPack
        {
            get
            {
                return this.innerPack;
            }
            set
            {
                this.innerPack = value;
            }
        }
        [DataMember]
        public float LengthUom2
        {
            get
            {
                return this.lengthUom2;
            }
            set
            {
                this.lengthUom2 = value;
            }
        }
        [DataMember]
        public float WidthUom2
        {
            get
            {
                return this.widthUom2;
            }
            set
            {
                this.widthUom2 = value;
            }
        }
        [DataMember]
        public float HeightUom2
        {
            get
            {
                return this.heightUom2;
            }
            set
            {
                this.heightUom2 = value;
            }
        }
        [DataMember]
        public float CubeUom2
        {
            get
            {
                return this.cubeUom2;
            }
            set
            {
                this.cubeUom2 = value;
            }
        }
        [DataMember]
        public string PackUom3
        {
            get
            {
                return this.packUom3;
            }
            set
            {
                this.packUom3 = value;
            }
        }
        [DataMember]
        public float CaseCnt
        {
            get
            {
                return this.caseCnt;
            }
            set
            {
                this.caseCnt = value;
            }
        }
        [DataMember]
        public float LengthUom3
        {
            get
            {
                return this.lengthUom3;
            }
            set
            {
                this.lengthUom3 = value;
            }
        }
        [DataMember]
        public float WidthUom3
        {
            get
            {
                return this.widthUom3;
            }
            set
            {
                this.widthUom3 = value;
            }
        }
        [DataMember]
        public float HeightUom3
        {
            get
            {
                return this.heightUom3;
            }
            set
            {
                this.heightUom3 = value;
            }
        }
        [DataMember]
        public float CubeUom3
        {
            get
            {
                return this.cubeUom3;
            }
            set
            {
                this.cubeUom3 = value;
            }
        }
        [DataMember]
        public string PackUom4
        {
            get
            {
                return this.packUom4;
            }
            set
            {
                this.packUom4 = value;
            }
        }
        [DataMember]
        public float Pallet
        {
            get
            {
                return this.pallet;
            }
            set
            {
                this.pallet = value;
            }
        }
        [DataMember]
        public float LengthUom4
        {
            get
            {
                return this.lengthUom4;
            }
            set
            {
                this.lengthUom4 = value;
            }
        }
        [DataMember]
        public float WidthUom4
        {
            get
            {
                return this.widthUom4;
            }
            set
            {
                this.widthUom4 = value;
            }
        }
        [DataMember]
        public float HeightUom4
        {
            get
            {
                return this.heightUom4;
            }
            set
            {
                this.heightUom4 = value;
            }
        }
        [DataMember]
        public float CubeUom4
        {
            get
            {
                return this.cubeUom4;
            }
            set
            {
                this.cubeUom4 = value;
            }
        }
        [DataMember]
        public float PalletWoodLength
        {
            get
            {
                return this.palletWoodLength;
            }
            set
            {
                this.palletWoodLength = value;
            }
        }
        [DataMember]
        public float PalletWoodWidth
        {
            get
            {
                return this.palletWoodWidth;
            }
            set
            {
                this.palletWoodWidth = value;
            }
        }
        [DataMember]
        public float PalletWoodHeight
        {
            get
            {
                return this.palletWoodHeight;
            }
            set
            {
                this.palletWoodHeight = value;
            }
        }
        /// <summary>
        /// decimal keeps base-10 values such as 0.1 exactly, unlike the neighbouring float
        /// properties. Values copied between the two kinds can therefore differ slightly after
        /// conversion.
        /// </summary>
        [DataMember]
        public decimal PalletTi
        {
            get
            {
                return this.palletTi;
            }
            set
            {
                this.palletTi = value;
            }
        }
        [DataMember]
        public decimal PalletHi
        {
            get
            {
                return this.palletHi;
            }
            set
            {
                this.palletHi = value;
            }
        }
        [DataMember]
        public string PackUom5
        {
            get
            {
                return this.packUom5;
            }
            set
            {
                this.packUom5 = value;
            }
        }
        [DataMember]
        public float Cube
        {
            get
            {
                return this.cube;
            }
            set
            {
                this.cube = value;
            }
        }
        [DataMember]
        public string PackUom6
        {
            get
            {
                return this.packUom6;
            }
            set
            {
                this.packUom6 = value;
            }
        }
        [DataMember]
        public float GrossWgt
        {
            get
            {
                return this.grossWgt;
            }
            set
            {
                this.grossWgt = value;
            }
        }
        [DataMember]
        public string PackUom7
        {
            get
            {
                return this.packUom7;
            }
            set
            {
                this.packUom7 = value;
            }
        }
        [DataMember]
        public float NetWgt
        {
            get
            {
                return this.netWgt;
            }
            set
            {
                this.netWgt = value;
            }
        }
        [DataMember]
        public string PackUom8
        {
            get
            {
                return this.packUom8;
            }
            set
            {
                this.packUom8 = value;
            }
        }
        [DataMember]
        public float OtherUnit1
        {
            get
            {
                return this.otherUnit1;
            }
            set
            {
                this.otherUnit1 = value;
            }
        }
        [DataMember]
        public float LengthUom8
        {
            get
            {
                return this.lengthUom8;
            }
            set
            {
                this.lengthUom8 = value;
            }
        }
        [DataMember]
        public float WidthUom8
        {
            get
            {
                return this.widthUom8;
            }
            set
            {
                this.widthUom8 = value;
            }
        }
        [DataMember]
        public float HeightUom8
        {
            get
            {
                return this.heightUom8;
            }
            set
            {
                this.heightUom8 = value;
            }
        }
        [DataMember]
        public string PackUom9
        {
            get
            {
                return this.packUom9;
            }
            set
            {
                this.packUom9 = value;
            }
        }
        [DataMember]
        public float OtherUnit2
        {
            get
            {
                return this.otherUnit2;
            }
            set
            {
                this.otherUnit2 = value;
            }
        }
        [DataMember]
        public float LengthUom9
        {
            get
            {
                return this.lengthUom9;
            }
            set
            {
                this.lengthUom9 = value;
            }
        }
        [DataMember]
        public float WidthUom9
        {
            get
            {
                return this.widthUom9;
            }
            set
            {
                this.widthUom9 = value;
            }
        }
        [DataMember]
        public float HeightUom9
        {
            get
            {
                return this.heightUom9;
            }
            set
            {
                this.heightUom9 = value;
            }
        }
        [DataMember]
        public string IsCartonizeUom1
        {
            get
            {
                return this.isCartonizeUom1;
            }
            set
            {
                this.isCartonizeUom1 = value;
            }
        }
        [DataMember]
        public string IsCartonizeUom2
        {
            get
            {
                return this.isCartonizeUom2;
            }
            set
            {
                this.isCartonizeUom2 = value;
            }
        }
        [DataMember]
        public string IsCartonizeUom3
        {
            get
            {
                return this.isCartonizeUom3;
            }
            set
            {
                this.isCartonizeUom3 = value;
            }
        }
        [DataMember]
        public string IsCartonizeUom4
        {
            get
            {
                return this.isCartonizeUom4;
            }
            set
            {
                this.isCartonizeUom4 = value;
            }
        }
        [DataMember]
        public string IsCartonizeUom8
        {
            get
            {
                return this.isCartonizeUom8;
            }
            set
            {
                this.isCartonizeUom8 = value;
            }
        }
        [DataMember]
        public string IsCartonizeUom9
        {
            get
            {
                return this.isCartonizeUom9;
            }
            set
            {
                this.isCartonizeUom9 = value;
            }
        }
        [DataMember]
        public string IsReplenishUom1
        {
            get
            {
                return this.isReplenishUom1;
            }
            set
            {
                this.isReplenishUom1 = value;
            }
        }
        [DataMember]
        public string IsReplenishUom2
        {
            get
            {
                return this.isReplenishUom2;
            }
            set
            {
                this.isReplenishUom2 = value;
            }
        }
        [DataMember]
        public string IsReplenishUom3
        {
            get
            {
                return this.isReplenishUom3;
            }
            set
            {
                this.isReplenishUom3 = value;
            }
        }
        [DataMember]
        public string IsReplenishUom4
        {
            get
            {
                return this.isReplenishUom4;
            }
            set
            {
                this.isReplenishUom4 = value;
            }
        }
        [DataMember]
        public string IsReplenishUom8
        {
            get
            {
                return this.isReplenishUom8;
            }
            set
            {
                this.isReplenishUom8 = value;
            }
        }
        [DataMember]
        public string IsReplenishUom9
        {
            get
            {
                return this.isReplenishUom9;
            }
            set
            {
                this.isReplenishUom9 = value;
            }
        }
        [DataMember]
        public string IsInLabelUom1
        {
            get
            {
                return this.isInLabelUom1;
            }
            set
            {
                this.isInLabelUom1 = value;
            }
        }
        [DataMember]
        public string IsInLabelUom2
        {
            get
            {
                return this.isInLabelUom2;
            }
            set
            {
                this.isInLabelUom2 = value;
            }
        }
        [DataMember]
        public string IsInLabelUom3
        {
            get
            {
                return this.isInLabelUom3;
            }
            set
            {
                this.isInLabelUom3 = value;
            }
        }
        [DataMember]
        public string IsInLabelUom4
        {
            get
            {
                return this.isInLabelUom4;
            }
            set
            {
                this.isInLabelUom4 = value;
            }
        }
        [DataMember]
        public string IsInLabelUom8
        {
            get
            {
                return this.isInLabelUom8;
            }
            set
            {
                this.isInLabelUom8 = value;
            }
        }
        [DataMember]
        public string IsInLabelUom9
        {
            get
            {
                return this.isInLabelUom9;
            }
            set
            {
                this.isInLabelUom9 = value;
            }
        }
        [DataMember]
        public string IsOutLabelUom1
        {
            get
            {
                return this.isOutLabelUom1;
            }
            set
            {
                this.isOutLabelUom1 = value;
            }
        }
        [DataMember]
        public string IsOutLabelUom2
        {
            get
            {
                return this.isOutLabelUom2;
            }
            set
            {
                this.isOutLabelUom2 = value;
            }
        }
        [DataMember]
        public string IsOutLabelUom3
        {
            get
            {
                return this.isOutLabelUom3;
            }
            set
            {
                this.isOutLabelUom3 = value;
            }
        }
        [DataMember]
        public string IsOutLabelUom4
        {
            get
            {
                return this.isOutLabelUom4;
            }
            set
            {
                this.isOutLabelUom4 = value;
            }
        }
        [DataMember]
        public string IsOutLabelUom8
        {
            get
            {
                return this.isOutLabelUom8;
            }
            set
            {
                this.isOutLabelUom8 = value;
            }
        }
        [DataMember]
        public string IsOutLabelUom9
        {
            get
            {
                return this.isOutLabelUom9;
            }
            set
            {
                this.isOutLabelUom9 = value;
            }
        }
        [DataMember]
        public string IsActive
        {
            get
            {
                return this.isActive;
            }
            set
            {
                this.isActive = value;
            }
        }
        [DataMember]
        public string SystemCreated
        {
            get
            {
                return this.systemCreated;
            }
            set
            {
                this.systemCreated = value;
            }
        }
        /// <summary>
        /// The getter hands out the stored array itself. A caller that changes an element of the
        /// returned array changes this entity's Ts too, and assigning null stores null.
        /// </summary>
        [DataMember]
        public byte[] Ts
        {
            get
            {
                return this.ts;
            }
            set
            {
                this.ts = value;
            }
        }
        [DataMember]
        public string CreatedBy
        {
            get
            {
                return this.createdBy;
            }
            set
            {
                this.createdBy = value;
            }
        }
        /// <summary>
        /// The setter accepts any DateTime, including DateTime.MinValue, and applies no time zone
        /// conversion.
        /// </summary>
        [DataMember]
        public System.DateTime CreatedDate
        {
            get
            {
                return this.createdDate;
            }
            set
            {
                this.createdDate = value;
            }
        }
        [DataMember]
        public string UpdatedBy
        {
            get
            {
                return this.updatedBy;
            }
            set
            {
                this.updatedBy = value;
            }
        }
        [DataMember]
        public System.DateTime UpdatedDate
        {
            get
            {
                return this.updatedDate;
            }
            set
            {
                this.updatedDate = value;
            }
        }
        #endregion

        #region Construct
        /// <summary>
        /// Leaves every field at its type default: null strings and array, 0 numbers and
        /// DateTime.MinValue dates. Callers then fill values through the setters. Data contract
        /// deserialization runs neither constructor, so members missing from the input also keep
        /// these defaults.
        /// </summary>
        public PackInfo()
        {
        }
        /// <summary>
        /// Copies its 80 arguments into the matching properties in the same order as the field
        /// declarations. Neighbouring parameters often share a type, so swapped positions still
        /// compile. For example, passing 40 and 60 in the length_uom1 and width_uom1 positions the
        /// wrong way round silently stores length 60 and width 40. Named arguments make such calls
        /// easier to check.
        /// </summary>
        public PackInfo(int rowid, string wh_id, string pack_id, string description, string pack_uom1, float qty, float length_uom1, float width_uom1, float height_uom1, float cube_uom1, string pack_uom2, float inner_pack, float length_uom2, float width_uom2, float height_uom2, float cube_uom2, string pack_uom3, float case_cnt, float length_uom3, float width_uom3, float height_uom3, float cube_uom3, string pack_uom4, float pallet, float length_uom4, float width_uom4, float height_uom4, float cube_uom4, float pallet_wood_length, float pallet_wood_width, float pallet_wood_height, decimal pallet_ti, decimal pallet_hi, string pack_uom5, float cube, string pack_uom6, float gross_wgt, string pack_uom7, float net_wgt, string pack_uom8, float other_unit1, float length_uom8, float width_uom8, float height_uom8, string pack_uom9, float other_unit2, float length_uom9, float width_uom9, float height_uom9, string is_cartonize_uom1, string is_cartonize_uom2, string is_cartonize_uom3, string is_cartonize_uom4, string is_cartonize_uom8, string is_cartonize_uom9, string is_replenish_uom1, string is_replenish_uom2, string is_replenish_uom3, string is_replenish_uom4, string is_replenish_uom8, string is_replenish_uom9, string is_in_label_uom1, string is_in_label_uom2, string is_in_label_uom3, string is_in_label_uom4, string is_in_label_uom8, string is_in_label_uom9, string is_out_label_uom1, string is_out_label_uom2, string is_out_label_uom3, string is_out_label_uom4, string is_out_label_uom8, string is_out_label_uom9, string is_active, string system_created, byte[] ts, string created_by, System.DateTime created_date, string updated_by, System.DateTime updated_date)
        {
            // Each assignment goes through the public setter rather than the field. Since every
            // setter only stores its value, the result is the same, but any check added to a
            // setter would also run here.
            this.RowID = rowid;
            this.WhID = wh_id;
            this.PackID = pack_id;
            this.Description = description;
            this.PackUom1 = pack_uom1;
            this.Qty = qty;
            this.LengthUom1 = length_uom1;
            this.WidthUom1 = width_uom1;
            this.HeightUom1 = height_uom1;
            this.CubeUom1 = cube_uom1;
            this.PackUom2 = pack_uom2;
            this.InnerPack = inner_pack;
            this.LengthUom2 = length_uom2;
            this.WidthUom2 = width_uom2;
            this.HeightUom2 = height_uom2;
            this.CubeUom2 = cube_uom2;
            this.PackUom3 = pack_uom3;
            this.CaseCnt = case_cnt;
            this.LengthUom3 = length_uom3;
            this.WidthUom3 = width_uom3;
            this.HeightUom3 = height_uom3;
            this.CubeUom3 = cube_uom3;
            this.PackUom4 = pack_uom4;
            this.Pallet = pallet;
            this.LengthUom4 = length_uom4;
            this.WidthUom4 = width_uom4;
            this.HeightUom4 = height_uom4;
            this.CubeUom4 = cube_uom4;
            // The three pallet wood values come after slot 4's cube and before PalletTi, matching
            // the parameter list. That puts five or more float parameters in a row, where position
            // mistakes go unnoticed.
            this.PalletWoodLength = pallet_wood_length;
            this.PalletWoodWidth = pallet_wood_width;
            this.PalletWoodHeight = pallet_wood_height;
            this.PalletTi = pallet_ti;
            this.PalletHi = pallet_hi;
            this.PackUom5 = pack_uom5;
            this.Cube = cube;
            this.PackUom6 = pack_uom6;
            this.GrossWgt = gross_wgt;
            this.PackUom7 = pack_uom7;
            this.NetWgt = net_wgt;
            this.PackUom8 = pack_uom8;
            this.OtherUnit1 = other_unit1;
            this.LengthUom8 = length_uom8;
            this.WidthUom8 = width_uom8;
            this.HeightUom8 = height_uom8;
            this.PackUom9 = pack_uom9;
            this.OtherUnit2 = other_unit2;
            this.LengthUom9 = length_uom9;
            this.WidthUom9 = width_uom9;
            this.HeightUom9 = height_uom9;
            // The 24 flag arguments are ordered by family first, then by slot 1, 2, 3, 4, 8, 9.
            // Slots 5 to 7 are skipped, so the fifth argument of each family belongs to slot 8,
            // not slot 5.
            this.IsCartonizeUom1 = is_cartonize_uom1;
            this.IsCartonizeUom2 = is_cartonize_uom2;
            this.IsCartonizeUom3 = is_cartonize_uom3;
            this.IsCartonizeUom4 = is_cartonize_uom4;
            this.IsCartonizeUom8 = is_cartonize_uom8;
            this.IsCartonizeUom9 = is_cartonize_uom9;
            this.IsReplenishUom1 = is_replenish_uom1;
            this.IsReplenishUom2 = is_replenish_uom2;
            this.IsReplenishUom3 = is_replenish_uom3;
            this.IsReplenishUom4 = is_replenish_uom4;
            this.IsReplenishUom8 = is_replenish_uom8;
            this.IsReplenishUom9 = is_replenish_uom9;
            this.IsInLabelUom1 = is_in_label_uom1;
            this.IsInLabelUom2 = is_in_label_uom2;
            this.IsInLabelUom3 = is_in_label_uom3;
            this.IsInLabelUom4 = is_in_label_uom4;
            this.IsInLabelUom8 = is_in_label_uom8;
            this.IsInLabelUom9 = is_in_label_uom9;
            this.IsOutLabelUom1 = is_out_label_uom1;
            this.IsOutLabelUom2 = is_out_label_uom2;
            this.IsOutLabelUom3 = is_out_label_uom3;
            this.IsOutLabelUom4 = is_out_label_uom4;
            this.IsOutLabelUom8 = is_out_label_uom8;
            this.IsOutLabelUom9 = is_out_label_uom9;
            // Both values are stored as raw strings with no check against the flag texts used
            // elsewhere.
            this.IsActive = is_active;
            this.SystemCreated = system_created;
            // The caller's array becomes the entity's own array, so later changes the caller makes
            // to it also show up in Ts.
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            // The audit values are stored exactly as passed. Nothing here stamps the current time
            // or user, so UpdatedDate only moves when a caller sets it.
            this.UpdatedDate = updated_date;
        }
        #endregion
    }
}
