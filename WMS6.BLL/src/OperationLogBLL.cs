/*
 * Writes operation-log rows for warehouse business actions. Each public Insert overload builds one
 * OperationLogInfo stamped with the caller's current warehouse and user. It formats a localized
 * description from a resource template and hands the row to a data-access object shared by all
 * instances. The overloads differ only in which keys they read from the passed record or lists and
 * how they join them with "/"; list overloads reuse one log object and write one row per element.
 * The className overloads look up the template under logDescrName plus "_" plus the upper-cased
 * class name, while the rest use logDescrName alone. Every overload that returns yields 0, and
 * failures raised inside their try blocks are discarded.
 */
using System;
using WMS6.Common;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.QueryEntity;
using WMS6.DataEntity;
using WMS6.DALFactory;
using System.Resources;

namespace WMS6.BLL
{
   /// <summary>
   /// The constructors only resolve warehouse database IDs and raise alerts. The Insert overloads
   /// read just their own arguments, PublicMethod's singleton and the static data-access object. So
   /// an instance from any constructor, including the parameterless one, can call every overload
   /// with the same effect.
   /// </summary>
   public class OperationLogBLL
    {
        /// <summary>
        /// Created once by the DALFactory when the type initializes, and shared by every instance
        /// of the class. Each Insert overload passes its finished OperationLogInfo to
        /// InsertOperationLog on this object.
        /// </summary>
        private static readonly IOperationLogDA operationLogDA = DataAccess.CreateOperationLogDA();
        /// <summary>
        /// Filled by the two warehouse constructors from commonMethod.GetDataBaseID. It stays null
        /// after the parameterless constructor, after an empty warehouse name, or when the lookup
        /// itself returns null.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when the database-ID lookup returns a
        /// non-null list. Every Insert overload declares a parameter with this same name, which
        /// hides the field inside those method bodies.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Static lookup helper from the DALFactory, shared by all instances. The constructors use
        /// it to map a warehouse name to its list of database IDs.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

       /// <summary>
       /// Leaves dataBaseID and pubParasInfo null. The Insert overloads still work after this
       /// constructor because each one takes its warehouse and user from its own PubParasInfo
       /// argument.
       /// </summary>
       public OperationLogBLL()
        {
        }

       /// <summary>
       /// Resolves the database IDs for currentWH. It shows alert code C001 when the lookup returns
       /// null and code C002 when currentWH is null or empty. No language is passed with the code
       /// here, unlike the PubParasInfo constructor.
       /// </summary>
       public OperationLogBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // Only a null result counts as a failed lookup. An empty list passes the check
                // below and is stored as it is.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
            }
            else
                PublicMethod.GetInstance().ShowAlertMessage("C002");
        }

       /// <summary>
       /// Does the same lookup as the string constructor, but takes the warehouse and the alert
       /// language from tempPubParasInfo. A null tempPubParasInfo throws NullReferenceException at
       /// the first property read, before any alert can be shown.
       /// </summary>
       public OperationLogBLL(PubParasInfo tempPubParasInfo)
       {
           if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
           {
               // The warehouse name passes through unchanged, so the result matches what the
               // string constructor would store for the same name.
               dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
               if (dataBaseID == null)
               {
                   // The caller's UserLanguage is sent along with the alert code, so the alert is
                   // chosen for that user's language setting.
                   PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
               }
               else
               {
                   pubParasInfo = new PubParasInfo();
                   // The field ends up holding a reference to the caller's own object. Later
                   // changes the caller makes to tempPubParasInfo are therefore visible through
                   // this field.
                   pubParasInfo = tempPubParasInfo;
               }
           }
           else
               PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
       }


       /// <summary>
       /// Builds the resource key from logDescrName, an underscore and the upper-cased className,
       /// then formats that template with the acting user ID as argument 0 and a key read from obj
       /// as argument 1. obj must be of the entity type that the matching case casts it to. The
       /// switch runs outside the try, so a mismatched type throws InvalidCastException to the
       /// caller. A null obj throws NullReferenceException at the property read, and in both cases
       /// no row is written.
       /// </summary>
       public int Insert(string logDescrName, object obj, string className,PubParasInfo pubParasInfo)
        {
            // WhID and UserID are fixed from the caller's context before any branching, and the
            // switch fills only OperationDescr. A null pubParasInfo throws here, outside any try,
            // so the exception reaches the caller.
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID=pubParasInfo.UserID
            };
            // Only a non-empty className reaches the switch and the insert. A null or empty
            // className returns 0 without formatting anything or touching the database.
            if (!string.IsNullOrEmpty(className))
            {
                // className is upper-cased with the current culture, so "zone", "Zone" and "ZONE"
                // all take the ZONE case and all look up the key logDescrName + "_ZONE". Each case
                // upper-cases className again when it builds the key, which gives the same text as
                // the switch value.
                switch (className.ToUpper())
                {
                    // For example, logDescrName "Add" with a UomInfo whose UomID is "EA" fetches
                    // the template stored under "Add_UOM" and fills it with the user ID and "EA".
                    case "UOM":
                         operationLog.OperationDescr = String.Format(
                             PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}",logDescrName,className.ToUpper())),pubParasInfo.UserID,  ((UomInfo)obj).UomID);
                         break;
                    case "CARTON":
                        operationLog.OperationDescr = String.Format(
                                PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID,((CartonInfo)obj).CartonID);
                             break;
                    case "ZONE":
                        operationLog.OperationDescr = String.Format(
                                PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID,((ZoneInfo)obj).ZoneID);
                             break;
                    // The trade partner is logged by its OwnerID property. The text therefore
                    // shows the owner code held in the TradePartnerInfo, and the key suffix stays
                    // "TRADE_PARTNER".
                    case "TRADE_PARTNER":
                        operationLog.OperationDescr = String.Format(
                                PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID,((TradePartnerInfo)obj).OwnerID);
                             break;
                    case "ROLE":
                        operationLog.OperationDescr = String.Format(
                                PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID,((RoleInfo)obj).RoleID);
                             break;
                    case "AREA":
                        operationLog.OperationDescr = String.Format(
                             PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())),pubParasInfo.UserID, ((AreaInfo)obj).AreaID);
                            break;
                    // Argument 1 is the UserID stored in the UserMstInfo, that is, the user record
                    // being acted on. It can differ from pubParasInfo.UserID, which fills argument
                    // 0.
                    case "USER_MST":
                        operationLog.OperationDescr = String.Format(
                             PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((UserMstInfo)obj).UserID);
                             break;
                    case "LOT_TEMPLATE":
                        operationLog.OperationDescr = String.Format(
                             PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID,((LotTemplateInfo)obj).LotTemplateID);
                             break;
                    // This case ignores logDescrName and always uses the fixed key
                    // BaseInfoService_USER_PERMISSIONS, so every action on permissions shares one
                    // template. Argument 1 is the UserID held in the UserPermissionsInfo, not the
                    // acting user.
                    case "USER_PERMISSIONS":
                        operationLog.OperationDescr = String.Format(
                             PublicMethod.GetInstance().GetGlobalOperationLogResource("BaseInfoService_USER_PERMISSIONS"), pubParasInfo.UserID, ((UserPermissionsInfo)obj).UserID);
                             break;
                    case "PACK":
                        operationLog.OperationDescr = String.Format(
                              PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID,((PackInfo)obj).PackID);
                             break;
                    case "LOCATION_TEMPLATE":
                        operationLog.OperationDescr = String.Format(
                              PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID,((LocationTemplateInfo)obj).LocTemplateID);
                             break;
                    // Single-key cases like this one differ only in the cast type and the ID
                    // property read. Adding a new class means adding a case with a matching
                    // resource entry named logDescrName_CLASSNAME for each logDescrName a caller
                    // uses.
                    case "DOMAIN":
                        operationLog.OperationDescr = String.Format(
                          PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID,((DomainInfo)obj).DomainID);
                             break;
                    case "LOCATION":
                        operationLog.OperationDescr = String.Format(
                          PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID,((LocationInfo)obj).Loc);
                             break;
                    case "PUTAWAY_RULE":
                        operationLog.OperationDescr = String.Format(
                             PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((PutawayRuleInfo)obj).PutawayRuleID);
                             break;
                    // Only SysCodeType is logged for the code header. The SYS_CODE_DETAIL case
                    // further down adds the individual SysCode after a slash.
                    case "SYS_CODE":
                        operationLog.OperationDescr = String.Format(
                          PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID,((SysCodeInfo)obj).SysCodeType);
                             break;
                    case "ROTATION_RULE":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((RotationRuleInfo)obj).RotationRuleID);
                             break;
                    case "PREALLOCATE_RULE":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((PreallocateRuleInfo)obj).PreallocateRuleID);
                        break;
                    case "ALLOCATE_RULE":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((AllocateRuleInfo)obj).AllocateRuleID);
                        break;
                    case "TASK_RULE":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((TaskRuleInfo)obj).TaskRuleID);
                        break ;
                    // The header is identified by its RecordType. The FILTER_CONFIG_DETAIL case
                    // reads the same header type but takes its keys from the nested detail.
                    case "FILTER_CONFIG_HEADER":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((FilterConfigHeaderInfo)obj).RecordType);
                        break;
                    case "SYS_SETTING":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((SysSettingInfo)obj).SysSettingID);
                        break;
                    // The database configuration is logged by its WhDbName, so the text names the
                    // warehouse database rather than a numeric identifier.
                    case "DB_CONFIG":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((DbConfigInfo)obj).WhDbName);
                        break;
                    case "CYCLE_COUNT_CLASS":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((CycleCountClassInfo)obj).ClassID);
                        break;
                    case "CUSTOMER":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((CustomerInfo)obj).CustomerID);
                        break;
                    case "VENDOR":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((VendorInfo)obj).VendorID);
                        break;
                    case "ITEM_NO":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((ItemNoInfo)obj).ItemNoID);
                        break;
                    case "CARRIER":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((CarrierInfo)obj).CarrierID);
                        break;
                    // Unlike the other cases, argument 0 is the CreatedBy value stored on the
                    // BillingEntityInfo rather than pubParasInfo.UserID. The text shows the
                    // record's creator no matter who performs the action, while the row's UserID
                    // column still holds the acting user.
                    case "BILLING_ENTITY":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), ((BillingEntityInfo)obj).CreatedBy, ((BillingEntityInfo)obj).BillingEntityID);
                        break;
                    case "CYCLE_COUNT_RULE":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((CycleCountRuleInfo)obj).CcAdjRuleID);
                        break;
                    // AUDIT_DATA sets no description, like INV_SKU_LOC and AUDIT_DEFINITION
                    // further down, so OperationDescr keeps whatever the OperationLogInfo
                    // constructor gave it. Execution still falls through to the insert, so a row
                    // carrying only WhID and UserID is written. A className that matches no case
                    // behaves the same way.
                    case "AUDIT_DATA":
                        break;
                    case "DRIVER":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((DriverInfo)obj).DriverID);
                        break;
                    case "EQUIPMENT_TYPE":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((EquipmentTypeInfo)obj).EquipmentTypeID);
                        break;
                    case "TRANSPORT_EQUIPMENT":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((TransportEquipmentInfo)obj).TransportEquipmentID);
                        break;
                    case "LOC_ADDR":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((LocAddrInfo)obj).LocAddrID);
                        break;
                    case "LOC_SITE":
                        operationLog.OperationDescr = String.Format(
                           PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((LocSiteInfo)obj).LocSiteID);
                        break;
                    case "CONTRACT":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((ContractInfo)obj).ContractID);
                        break;
                    case "SUBJECT":
                        operationLog.OperationDescr = String.Format(
                           PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((SubjectInfo)obj).SubjectID);
                        break;
                    case "RATE":
                        operationLog.OperationDescr = String.Format(
                           PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((RateInfo)obj).RateID);
                        break;
                    case "GENERAL_LEDGER":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((GeneralLedgerInfo)obj).GeneralLedgerID);
                        break;
                    case "TARIFF":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((TariffInfo)obj).TariffID);
                        break;
                    case "BILLING_SERVICE":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((BillingServiceInfo)obj).BillingServiceID);
                        break;
                    case "ACCESSORIAL":
                        operationLog.OperationDescr = String.Format(
                           PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((AccessorialInfo)obj).AccessorialID);
                        break;
                    case "CALENDAR_GROUP":
                        operationLog.OperationDescr = String.Format(
                                                PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((CalendarGroupInfo)obj).CalendarGroupID);
                        break;
                    // The case label is EQUIPMENT_POR_FILE while the cast is to
                    // EquipmentProfileInfo. Callers must pass exactly this label, and the resource
                    // key ends in "_EQUIPMENT_POR_FILE".
                    case "EQUIPMENT_POR_FILE":
                        operationLog.OperationDescr = String.Format(
                           PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((EquipmentProfileInfo)obj).EquipmentProfileID);
                        break;
                    case "RECEIPT_VALIDATION":
                        operationLog.OperationDescr = String.Format(
                           PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((ReceiptValidationInfo)obj).ReceiptValidationID);
                        break;
                    // Composite keys are joined with "/", so AreaID "A1" and ZoneID "Z3" give
                    // "A1/Z3". A null part becomes an empty segment, because string concatenation
                    // treats null as empty: a null ZoneID gives "A1/".
                    case "AREA_DETAIL":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((AreaDetailInfo)obj).AreaID + "/" + ((AreaDetailInfo)obj).ZoneID);
                        break;
                    case "SKU_CLASS":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((SkuClassInfo)obj).SkuClassID);
                        break;
                    // A lot attribute code is identified by group and code together, so GroupID
                    // "G1" and CodeID "C7" log as "G1/C7".
                    case "LOT_ATTRIBUTE_CODE":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((LotAttributeCodeInfo)obj).GroupID + "/" + ((LotAttributeCodeInfo)obj).CodeID);
                        break;
                    // A BOM is keyed by owner and parent SKU. For example, OwnerID "OWN" and SkuID
                    // "KIT1" give "OWN/KIT1".
                    case "BOM":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((BomInfo)obj).OwnerID + "/" + ((BomInfo)obj).SkuID);
                        break;
                    // Three-part key of owner, parent SKU and component SKU. For example, "OWN",
                    // "KIT1" and "PART9" give "OWN/KIT1/PART9".
                    case "BOM_DETAIL":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((BomDetailInfo)obj).OwnerID + "/" + ((BomDetailInfo)obj).SkuID + "/" + ((BomDetailInfo)obj).ComponentSkuID);
                        break;
                    // The rule ID is paired with PaStrategy rather than a line number, so the text
                    // shows the strategy value of the detail row.
                    case "PUTAWAY_RULE_DETAIL":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((PutawayRuleDetailInfo)obj).PutawayRuleID + "/" + ((PutawayRuleDetailInfo)obj).PaStrategy);
                        break;
                    case "SYS_CODE_DETAIL":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((SysCodeDetailInfo)obj).SysCodeType + "/" + ((SysCodeDetailInfo)obj).SysCode);
                        break;
                    // The base SKU comes first and the substitute second, so SkuID "S1" with
                    // SubstituteSkuID "S2" logs as "S1/S2". The ALTERNATE_SKU case below follows
                    // the same order with AltSkuID.
                    case "SUBSTITUTE_SKU":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((SubstituteSkuInfo)obj).SkuID + "/" + ((SubstituteSkuInfo)obj).SubstituteSkuID);
                        break;
                    case "ALTERNATE_SKU":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((AlternateSkuInfo)obj).SkuID + "/" + ((AlternateSkuInfo)obj).AltSkuID);
                        break;
                    case "SKU":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((SkuInfo)obj).SkuID);
                        break;
                    // The preallocation rule is paired with its PreallocateStrategy value. The
                    // rotation, allocation and task rule detail cases below pair their rule ID
                    // with LineID instead.
                    case "PREALLOCATE_RULE_DETAIL":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((PreallocateRuleDetailInfo)obj).PreallocateRuleID + "/" + ((PreallocateRuleDetailInfo)obj).PreallocateStrategy);
                        break;
                    case "ROTATION_RULE_DETAIL":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((RotationRuleDetailInfo)obj).RotationRuleID + "/" + ((RotationRuleDetailInfo)obj).LineID);
                        break;
                    case "ALLOCATE_RULE_DETAIL":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((AllocateRuleDetailInfo)obj).AllocateRuleID + "/" + ((AllocateRuleDetailInfo)obj).LineID);
                        break;
                    case "TASK_RULE_DETAIL":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((TaskRuleDetailInfo)obj).TaskRuleID + "/" + ((TaskRuleDetailInfo)obj).LineID);
                        break;
                    // This case expects obj to be the header type FilterConfigHeaderInfo, not a
                    // detail object. It reads RecordType and FilterName from the header's
                    // FilterConfigDetailInfos property. A null FilterConfigDetailInfos throws
                    // NullReferenceException outside the try, so the exception reaches the caller.
                    case "FILTER_CONFIG_DETAIL":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((FilterConfigHeaderInfo)obj).FilterConfigDetailInfos.RecordType + "/" + ((FilterConfigHeaderInfo)obj).FilterConfigDetailInfos.FilterName);
                        break;
                    // INV_SKU_LOC and AUDIT_DEFINITION break without setting a description. The
                    // insert below still runs for them, as it does for AUDIT_DATA.
                    case "INV_SKU_LOC":
                        break;
                    case "AUDIT_DEFINITION":
                        break;
                    // This is the only three-part key that ends in free text. RateID "R1",
                    // RateType "ST" and Descr "Monthly" give "R1/ST/Monthly", and any "/" inside
                    // Descr blends into the separators.
                    case "RATE_DETAIL":
                        operationLog.OperationDescr = String.Format(
                             PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((RateDetailInfo)obj).RateID + "/" + ((RateDetailInfo)obj).RateType + "/" + ((RateDetailInfo)obj).Descr);
                        break;
                    case "GENERAL_LEDGER_DETAIL":
                        operationLog.OperationDescr = String.Format(
                             PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((GeneralLedgerDetailInfo)obj).GeneralLedgerID + "/" + ((GeneralLedgerDetailInfo)obj).LineID);
                        break;
                    case "TARIFF_DETAIL":
                        operationLog.OperationDescr = String.Format(
                             PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((TariffDetailInfo)obj).TariffID + "/" + ((TariffDetailInfo)obj).LineID);
                        break;
                    case "CALENDAR_GROUP_DETAIL":
                        operationLog.OperationDescr = String.Format(
                            PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((CalendarGroupDetailInfo)obj).CalendarGroupID + "/" + ((CalendarGroupDetailInfo)obj).LineID);
                        break;
                    case "WORK_CLASS":
                        operationLog.OperationDescr = String.Format(
                                PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((WorkClassInfo)obj).WorkClassID);
                        break;
                    // Attachments log their AttachID. The ATTACH_DETAIL case below adds the
                    // LineID, for example "AT1/2".
                    case "ATTACH":
                        operationLog.OperationDescr = String.Format(
                                PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((AttachInfo)obj).AttachID);
                        break;
                    case "ATTACH_DETAIL":
                        operationLog.OperationDescr = String.Format(
                           PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, ((AttachDetailInfo)obj).AttachID + "/" + ((AttachDetailInfo)obj).LineID);
                        break;
                }
                // Only the insert is guarded. A failure from the data layer is caught and dropped,
                // and the method still returns 0, so the caller cannot tell whether the row was
                // written.
                try
                {
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                } 
            }
            // Returns 0 in every path that returns, whether a row was written, className was
            // empty, or the insert failed.
            return 0;
        }

        /// <summary>
        /// Writes one row per ID, all using the template keyed by logDescrName + "_" + the
        /// upper-cased className, with the user ID as argument 0 and the ID as argument 1. Three
        /// IDs give three inserts. A null IDs list throws at IDs.Count outside any try, and an
        /// empty list writes nothing.
        /// </summary>
        public int Insert(string logDescrName,List<string> IDs, string className, PubParasInfo pubParasInfo)
        {
            // One OperationLogInfo is created before the loop and reused: each pass overwrites
            // OperationDescr and passes the same instance to InsertOperationLog. The other list
            // overloads below follow the same pattern.
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            // The className test sits inside the loop but gives the same answer on every pass.
            // With an empty className the loop still runs through every ID and inserts nothing.
            for (int i = 0; i < (IDs.Count); i++)
            {
                if (!string.IsNullOrEmpty(className))
                {
                    // Each element has its own try, so a formatting or insert failure for one ID
                    // is dropped and the loop carries on with the next ID.
                    try
                    {
                        operationLog.OperationDescr = String.Format(
                       PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, IDs[i]);
                        operationLogDA.InsertOperationLog(operationLog);
                    }
                    catch (Exception e)
                    {
                    }

                }
            }
            return 0;
        }
        /// <summary>
        /// Writes one row per mainID entry, adding subId[i] and pk3[i] when those lists are given
        /// and the entry at that index is non-empty. For example, mainID ["P1"], subId ["L2"] and
        /// pk3 [""] give "P1/L2", and pk3 null gives the same. The side lists are read at the same
        /// index, so when non-empty they must be at least as long as mainID.
        /// </summary>
        public int Insert(string logDescrName, List<string> mainID, List<string> subId, List<string> pk3, string className, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (mainID.Count); i++)
            {
                if (!string.IsNullOrEmpty(className))
                {
                    try
                    {
                        // The key text restarts from mainID[i] on each pass, so suffixes from an
                        // earlier element never carry over to the next.
                        string sTemp = string.Empty;
                        sTemp = mainID[i];
                        // If a non-empty subId is shorter than mainID, this indexer throws
                        // ArgumentOutOfRangeException. The catch below swallows it, so that mainID
                        // entry gets no row at all rather than a row without the suffix.
                        if (subId != null && subId.Count > 0 && !string.IsNullOrEmpty(subId[i]))
                        {
                            sTemp = sTemp +  "/" + subId[i] ;
                        }
                        // This test is independent of subId, so a pk3 value with an empty subId[i]
                        // yields "main/pk3" with no empty middle segment.
                        if (pk3 != null && pk3.Count > 0 && !string.IsNullOrEmpty(pk3[i]))
                        {
                            sTemp = sTemp + "/" + pk3[i];
                        }
                        operationLog.OperationDescr = String.Format(
                        PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, sTemp);
                        operationLogDA.InsertOperationLog(operationLog);
                    }
                    catch (Exception e)
                    {
                    }

                }
            }
            return 0;
        }
        /// <summary>
        /// Works like the three-list overload, but isActive is appended after a colon, and only
        /// when subId[i] is present. For example, mainID "W1", subId "U5" and isActive "Y" give
        /// "W1/U5:Y". With subId null or subId[i] empty the text is just "W1", and isActive does
        /// not appear.
        /// </summary>
        public int Insert(string logDescrName, List<string> mainID, List<string> subId, string isActive, string className, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (mainID.Count); i++)
            {
                if (!string.IsNullOrEmpty(className))
                {
                    try
                    {
                        string sTemp = string.Empty;
                        sTemp = mainID[i];
                        if (subId != null && subId.Count > 0 && !string.IsNullOrEmpty(subId[i]))
                        {
                            // The same isActive value is used for every element, so one call logs
                            // a single flag across all pairs.
                            sTemp = sTemp + "/" + subId[i] + ":"+ isActive;
                        }
                        operationLog.OperationDescr = String.Format(
                        PublicMethod.GetInstance().GetGlobalOperationLogResource(string.Format("{0}_{1}", logDescrName, className.ToUpper())), pubParasInfo.UserID, sTemp);
                        operationLogDA.InsertOperationLog(operationLog);
                    }
                    catch (Exception e)
                    {
                    }

                }
            }
            return 0;
        }
        /// <summary>
        /// This and every overload below use logDescrName itself as the resource key, with no class
        /// suffix; here the PoID fills argument 1. A null purchaseOrderInfo throws inside the try
        /// and is swallowed, so nothing is logged and the method still returns 0.
        /// </summary>
        public int Insert(string logDescrName, PurchaseOrderInfo purchaseOrderInfo, PubParasInfo pubParasInfo)
        {
            // Unlike the record, a null pubParasInfo throws in this initializer, outside the try,
            // so it reaches the caller. The same holds for every overload below.
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };          
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, purchaseOrderInfo.PoID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }

        /// <summary>
        /// The header and line are joined with a slash, so PoID "PO1" and LineID "0003" log as
        /// "PO1/0003".
        /// </summary>
        public int Insert(string logDescrName, PurchaseOrderDetailInfo purchaseOrderDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, purchaseOrderDetailInfo.PoID+"/"+purchaseOrderDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }


        /// <summary>
        /// A sales order is logged by its OrderID alone. The template comes straight from
        /// logDescrName.
        /// </summary>
        public int Insert(string logDescrName, SalesOrderInfo salesOrderInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, salesOrderInfo.OrderID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }

        /// <summary>
        /// Logs OrderID and LineID joined by a slash, for example "SO9/2". A null detail object is
        /// swallowed by the catch.
        /// </summary>
        public int Insert(string logDescrName, SalesOrderDetailInfo salesOrderDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, salesOrderDetailInfo.OrderID + "/" + salesOrderDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }

        /// <summary>
        /// List overload without className: each ID fills argument 1 of the template found directly
        /// under logDescrName. It differs from the className list overload only in how the resource
        /// key is built. A null list throws at listIDs.Count outside any try.
        /// </summary>
        public int Insert(string logDescrName, List<string> listIDs, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (listIDs.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, listIDs[i]);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }

        /// <summary>
        /// Single-ID form of the previous overload. The string is logged as it is, and a null
        /// listID simply leaves argument 1 empty in the formatted text.
        /// </summary>
        public int Insert(string logDescrName, string listID, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, listID);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            
            return 0;
        }

        /// <summary>
        /// Pairs listIDs[i] with lineIDs[i] whenever lineIDs has entries. Unlike the three-list
        /// overload, there is no per-entry empty check, so a null or empty line still adds the
        /// slash: "SO1" with a null line gives "SO1/". With lineIDs null or empty, only the bare ID
        /// is logged.
        /// </summary>
        public int Insert(string logDescrName, List<string> listIDs, List<string> lineIDs, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (listIDs.Count); i++)
            {
                try
                {
                    string sTemp = string.Empty;
                    sTemp = listIDs[i];
                    // If a non-empty lineIDs is shorter than listIDs, the indexer throws for the
                    // extra entries. The catch drops those entries, so those IDs are not logged.
                    if (lineIDs != null && lineIDs.Count > 0)
                    {
                        sTemp = sTemp + "/" + lineIDs[i];
                    }
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, sTemp);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// One header ID with many lines: one row per line ID, each written as header/line, so
        /// "RC1" with lines "1" and "2" logs "RC1/1" and "RC1/2". A null lineIDs throws at the loop
        /// bound outside any try, and an empty list writes nothing.
        /// </summary>
        public int Insert(string logDescrName, string listID, List<string> lineIDs, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (lineIDs.Count); i++)
            {
                try
                {
                    string sTemp = string.Empty;
                    sTemp = listID + "/" + lineIDs[i];
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, sTemp);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }

        /// <summary>
        /// Logs a receipt header by its ReceiptID. The receipt-detail overload further down adds
        /// ReceiptLineID.
        /// </summary>
        public int Insert(string logDescrName, ReceiptInfo receiptInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, receiptInfo.ReceiptID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Always joins four keys with three slashes, even when some are null or empty. pk1 "A",
        /// pk2 "B" and null pk3 and pk4 give "A/B//", so each key stays in a fixed position.
        /// </summary>
        public int Insert(string logDescrName,string pk1,string pk2,string pk3,string pk4,  PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, pk1 + "/" + pk2+"/"+pk3+"/"+pk4);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }

        /// <summary>
        /// Logs an adjustment header by its AdjustmentID. The detail overload further down adds the
        /// LineID.
        /// </summary>
        public int Insert(string logDescrName, AdjustmentInfo adjustmentInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, adjustmentInfo.AdjustmentID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }

        /// <summary>
        /// Writes one row per new LPN. Each row is newLpn/owner/sourceLpn/splitType, with the last
        /// three values the same in every row: new LPNs "L2" and "L3" from "L1" give "L2/OWN/L1/T"
        /// and "L3/OWN/L1/T". A null inventoryInfo throws inside the try on every pass, so no row
        /// is written.
        /// </summary>
        public int Insert(string logDescrName, List<LpnInfo> NewLpnInfo, InventoryInfo inventoryInfo, string strLpnID,string SplitType, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (NewLpnInfo.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, NewLpnInfo[i].LpnID + "/" + inventoryInfo.OwnerID + "/" + strLpnID + "/" + SplitType);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }


        /// <summary>
        /// Logs a single LPN by its LpnID. Use the split overload above when new LPNs come from an
        /// existing one.
        /// </summary>
        public int Insert(string logDescrName, LpnInfo lpnInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, lpnInfo.LpnID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }

        /// <summary>
        /// Writes one row per line ID as soID/line/vreceiptID/maxLineID/receiptType, with the other
        /// four values repeated unchanged. For example, lines "1" and "2" give "SO1/1/R1/5/X" and
        /// "SO1/2/R1/5/X".
        /// </summary>
        public int Insert(string logDescrName,string soID,List<string> lineID,string vreceiptID,string maxLineID,
                            string receiptType, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (lineID.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, soID+"/"+lineID[i]+"/"
                        +vreceiptID+"/"+maxLineID+"/"+receiptType);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }

        /// <summary>
        /// Joins ReceiptID and ReceiptLineID, for example "RC1/0002". A null detail object is
        /// caught inside the try.
        /// </summary>
        public int Insert(string logDescrName, ReceiptDetailInfo receiptDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, receiptDetailInfo.ReceiptID + "/" + receiptDetailInfo.ReceiptLineID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }

        /// <summary>
        /// Writes one row per putaway entry as ReceiptID/ReceiptLineID. Two entries on the same
        /// receipt line therefore produce identical descriptions.
        /// </summary>
        public int Insert(string logDescrName, List<ReceiptPutawayInfo> receiptPutawayInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (receiptPutawayInfo.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, receiptPutawayInfo[i].ReceiptID + "/" + receiptPutawayInfo[i].ReceiptLineID);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// Same as the previous overload but adds TaskDetailID as a third part, for example
        /// "RC1/2/T88", so entries on the same line stay distinguishable.
        /// </summary>
        public int Insert(string logDescrName, List<PutawayDetailInfo> putawayDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (putawayDetailInfo.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, putawayDetailInfo[i].ReceiptID + "/" + putawayDetailInfo[i].ReceiptLineID+"/"+ putawayDetailInfo[i].TaskDetailID);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }

        /// <summary>
        /// Logs an import declaration by its DeclarationsID. The export overload below reads the
        /// property of the same name from ExportDeclarationsInfo.
        /// </summary>
        public int Insert(string logDescrName, ImportDeclarationsInfo importDeclarationsInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, importDeclarationsInfo.DeclarationsID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }

        public int Insert(string logDescrName, ExportDeclarationsInfo exportDeclarationsInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID=pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, exportDeclarationsInfo.DeclarationsID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Logs an OrdersInfo header by OrderID. It is separate from the SalesOrderInfo overload,
        /// and the compiler picks the overload by the argument's static type.
        /// </summary>
        public int Insert(string logDescrName, OrdersInfo ordersInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, ordersInfo.OrderID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Joins OrderID and LineID from an OrderDetailInfo, for example "ORD5/3".
        /// </summary>
        public int Insert(string logDescrName, OrderDetailInfo ordersDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, ordersDetailInfo.OrderID + "/" + ordersDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Logs only OrderID for each detail, so several lines of one order produce several rows
        /// with identical text. Use the single-detail overload when the line must appear.
        /// </summary>
        public int Insert(string logDescrName, List<OrderDetailInfo> orderDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (orderDetailInfo.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, orderDetailInfo[i].OrderID);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes one row per line as OrderID/line, for example "ORD5/1" and "ORD5/2". A null
        /// LineID list throws at the loop bound outside any try.
        /// </summary>
        public int Insert(string logDescrName, string OrderID, List<string> LineID, string actualShipDate, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (LineID.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, OrderID + "/" + LineID[i]);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes one row per pick detail as OrderID/OrderLineID/PickDetailID, so two picks on one
        /// line differ in the last segment, as in "O1/2/P10" and "O1/2/P11".
        /// </summary>
        public int Insert(string logDescrName, List<PickDetailInfo> pickDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (pickDetailInfo.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, pickDetailInfo[i].OrderID + "/" + pickDetailInfo[i].OrderLineID+"/"+
                        pickDetailInfo[i].PickDetailID);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// Logs a wave by its WaveID. The wave-detail overload below adds the OrderID.
        /// </summary>
        public int Insert(string logDescrName, WaveInfo waveInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, waveInfo.WaveID);
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Logs an order selection by its OrderSelectionID. A null record is swallowed by the
        /// catch, so nothing is written.
        /// </summary>
        public int Insert(string logDescrName, OrderSelectionInfo orderSelectionInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, orderSelectionInfo.OrderSelectionID);
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Writes one row per shipment container as OrderID/OrderLineID/ContainerID, for example
        /// "O1/1/C9".
        /// </summary>
        public int Insert(string logDescrName, List<ShipmentContainerInfo> shipmentcontainerInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (shipmentcontainerInfo.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, shipmentcontainerInfo[i].OrderID + "/" + shipmentcontainerInfo[i].OrderLineID+"/"+ shipmentcontainerInfo[i].ContainerID);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }

        /// <summary>
        /// Joins the wave with one of its orders, for example WaveID "W1" and OrderID "O7" give
        /// "W1/O7".
        /// </summary>
        public int Insert(string logDescrName, WaveDetailInfo waveDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, waveDetailInfo.WaveID+"/"+waveDetailInfo.OrderID);
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }

        /// <summary>
        /// Writes one row per entry in Ids, each prefixed with waveDetail.WaveID, so Ids "O1" and
        /// "O2" give "W1/O1" and "W1/O2". A null waveDetail throws inside the try on each pass, so
        /// no row is written.
        /// </summary>
        public int Insert(string logDescrName, WaveDetailInfo waveDetail, List<string> Ids, List<string> Status, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (Ids.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, waveDetail.WaveID + "/" + Ids[i]);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// Logs a task by its TaskDetailID alone.
        /// </summary>
        public int Insert(string logDescrName, TaskDetailInfo taskDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, taskDetailInfo.TaskDetailID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Argument 1 is the UserID held on the TaskManagerUserInfo. It can name a different user
        /// from the acting pubParasInfo.UserID in argument 0.
        /// </summary>
        public int Insert(string logDescrName, TaskManagerUserInfo taskManagerUserInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, taskManagerUserInfo.UserID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Joins the task-manager user with a detail line, for example "U3/2".
        /// </summary>
        public int Insert(string logDescrName, TaskManagerUserDetailInfo taskManagerUserDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, taskManagerUserDetailInfo.UserID + "/" + taskManagerUserDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Joins AdjustmentID and LineID, for example "ADJ1/4".
        /// </summary>
        public int Insert(string logDescrName, AdjustmentDetailInfo adjustmentDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, adjustmentDetailInfo.AdjustmentID + "/" + adjustmentDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Writes one row per move with seven slash-joined parts: source owner, SKU and LPN, the
        /// quantity, then target owner, SKU and LPN. For example: "O1/S1/L1/5/O2/S2/L2". MoveQty is
        /// turned into text by concatenation.
        /// </summary>
        public int Insert(string logDescrName, List<InvMovesInfo> invMovesInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (invMovesInfo.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, invMovesInfo[i].FromOwnerID + "/" + invMovesInfo[i].FromSkuID + "/" +
                      invMovesInfo[i].FromLpn + "/" + invMovesInfo[i].MoveQty + "/" + invMovesInfo[i].ToOwnerID + "/" + invMovesInfo[i].ToSkuID + "/" +
                      invMovesInfo[i].ToLpn);
                    operationLogDA.InsertOperationLog(operationLog);

                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// Logs the inventory key owner/SKU/LPN/lot/location followed by IsHold, so the last
        /// segment shows the hold setting applied, as in "O1/S1/L1/LOT1/A-01/Y".
        /// </summary>
        public int Insert(string logDescrName, InvHoldInfo invHoldInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, invHoldInfo.OwnerID + "/" + invHoldInfo.SkuID + "/" + invHoldInfo.LpnID + "/" + invHoldInfo.Lot + "/" + invHoldInfo.Loc + "/" + invHoldInfo.IsHold);
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Logs a transfer header by TransferID. The detail overload below adds LineID.
        /// </summary>
        public int Insert(string logDescrName, TransferInfo transferInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, transferInfo.TransferID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        public int Insert(string logDescrName, TransferDetailInfo transferDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, transferDetailInfo.TransferID + "/" + transferDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Logs a movement header by MovementID. The detail overload below adds LineID.
        /// </summary>
        public int Insert(string logDescrName, MovementInfo movementInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, movementInfo.MovementID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        public int Insert(string logDescrName, MovementDetailInfo movementDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, movementDetailInfo.MovementID + "/" + movementDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }

        /// <summary>
        /// Logs a physical count request by PhysicalRequestID. The tag overloads below add TagNo.
        /// </summary>
        public int Insert(string logDescrName, PhysicalRequestInfo physicalRequestInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, physicalRequestInfo.PhysicalRequestID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Joins the request and tag number, for example "PR1/15". The list overload below writes
        /// one such row per tag.
        /// </summary>
        public int Insert(string logDescrName, PhysicalTagInfo obj, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, obj.PhysicalRequestID + "/" + obj.TagNo);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Writes one row per physical tag as PhysicalRequestID/TagNo. A null element throws inside
        /// the try and only that element is skipped.
        /// </summary>
        public int Insert(string logDescrName, List<PhysicalTagInfo> obj, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (obj.Count); i++)  
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, obj[i].PhysicalRequestID + "/" + obj[i].TagNo);
                    operationLogDA.InsertOperationLog(operationLog);

                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// Logs a cycle-count request by RequestID. Releases and tags have their own overloads
        /// below.
        /// </summary>
        public int Insert(string logDescrName, CycleCountRequestInfo cycleCountRequestInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, cycleCountRequestInfo.RequestID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Logs a cycle-count release by ReleaseID alone, without its request.
        /// </summary>
        public int Insert(string logDescrName, CycleCountReleaseInfo cycleCountReleaseInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, cycleCountReleaseInfo.ReleaseID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Writes one row per cycle-count tag as RequestID/ReleaseID/TagNo, for example
        /// "CR1/RL2/7".
        /// </summary>
        public int Insert(string logDescrName, List<CycleCountTagInfo> cycleCountTagInfos, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (cycleCountTagInfos.Count); i++)              
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, cycleCountTagInfos[i].RequestID + "/" + cycleCountTagInfos[i].ReleaseID + "/" + cycleCountTagInfos[i].TagNo);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// Single-tag form of the previous overload, with the same three-part text.
        /// </summary>
        public int Insert(string logDescrName, CycleCountTagInfo cycleCountTag, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, cycleCountTag.RequestID + "/" + cycleCountTag.ReleaseID + "/" + cycleCountTag.TagNo);
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }        
        /// <summary>
        /// Sets WhID and UserID by plain assignment instead of an object initializer. The row is
        /// the same as in the other overloads, and a null pubParasInfo still throws outside the
        /// try.
        /// </summary>
        public int Insert(string logDescrName, OwnerTransferInfo ownerTransferInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo();
            operationLog.WhID = pubParasInfo.CurrentWH;
            operationLog.UserID = pubParasInfo.UserID;
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, ownerTransferInfo.TransferID);
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }
        public int Insert(string logDescrName, OwnerTransferDetailInfo ownerTransferDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                // LineID is converted explicitly with ToString before joining, for example
                // "OT1/3". A null ownerTransferDetailInfo throws inside the try and is swallowed.
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, ownerTransferDetailInfo.TransferID + "/" + ownerTransferDetailInfo.LineID.ToString());
                operationLogDA.InsertOperationLog(operationLog);
            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Logs an operation by OperationID; the work-center and delivery-order overloads below
        /// follow the same single-key pattern.
        /// </summary>
        public int Insert(string logDescrName, OperationInfo operationInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, operationInfo.OperationID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        public int Insert(string logDescrName, WorkCenterInfo workCenterInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, workCenterInfo.WorkCenterID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        public int Insert(string logDescrName, DeliveryOrderInfo deliveryOrderInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, deliveryOrderInfo.DeliveryOrderID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Two-key form of the four-key overload above: pk1 and pk2 joined by one slash, where a
        /// null key leaves its side empty, as in "A/".
        /// </summary>
        public int Insert(string logDescrName, string pk1, string pk2, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, pk1 + "/" + pk2);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Logs a dispatch by DispatchID. The next overload adds bill-of-lading lines.
        /// </summary>
        public int Insert(string logDescrName, DispatchInfo dispatchInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, dispatchInfo.DispatchID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }

        /// <summary>
        /// Writes one row per bill-of-lading line, each prefixed with the dispatch, as
        /// dispatch/BolID/LineID: "D1/B1/1" and "D1/B1/2".
        /// </summary>
        public int Insert(string logDescrName, DispatchInfo dispatchInfo, List<BolDetailInfo> bolDetailInfos, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID = pubParasInfo.CurrentWH,
                UserID = pubParasInfo.UserID
            };
            for (int i = 0; i < (bolDetailInfos.Count); i++)                      
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, dispatchInfo.DispatchID + "/" + bolDetailInfos[i].BolID + "/" + bolDetailInfos[i].LineID);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// Joins BolID and LineID without a dispatch prefix, for example "B1/1". The list overload
        /// below repeats this per element.
        /// </summary>
        public int Insert(string logDescrName, BolDetailInfo bolDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID=pubParasInfo.CurrentWH,
                UserID=pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, bolDetailInfo.BolID + "/" + bolDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        public int Insert(string logDescrName, List<BolDetailInfo> bolDetailInfos, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID=pubParasInfo.CurrentWH,
                UserID=pubParasInfo.UserID
            };
            for (int i = 0; i < (bolDetailInfos.Count); i++)
            {
                try
                {
                    operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, bolDetailInfos[i].BolID + "/" + bolDetailInfos[i].LineID);
                    operationLogDA.InsertOperationLog(operationLog);
                }
                catch (Exception e)
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// Joins the delivery order with its tracking entry, for example "DO1/TR5".
        /// </summary>
        public int Insert(string logDescrName, TrackingDetailInfo trackingDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID=pubParasInfo.CurrentWH,
                UserID=pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, trackingDetailInfo.DeliveryOrderID + "/" + trackingDetailInfo.TrackingID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Logs a proof-of-delivery record by PodID. The detail overload at the end adds LineID.
        /// </summary>
        public int Insert(string logDescrName, PodInfo podInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID=pubParasInfo.CurrentWH,
                UserID=pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, podInfo.PodID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        /// <summary>
        /// Joins DeliveryOrderID and LineID. The dispatch and proof-of-delivery detail overloads
        /// below use the same header/line form.
        /// </summary>
        public int Insert(string logDescrName, DeliveryOrderDetailInfo deliveryOrderDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID=pubParasInfo.CurrentWH,
                UserID=pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, deliveryOrderDetailInfo.DeliveryOrderID + "/" + deliveryOrderDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        public int Insert(string logDescrName, DispatchDetailInfo dispatchDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID=pubParasInfo.CurrentWH,
                UserID=pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, dispatchDetailInfo.DispatchID + "/" + dispatchDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
        public int Insert(string logDescrName, PodDetailInfo podDetailInfo, PubParasInfo pubParasInfo)
        {
            OperationLogInfo operationLog = new OperationLogInfo()
            {
                WhID=pubParasInfo.CurrentWH,
                UserID=pubParasInfo.UserID
            };
            try
            {
                operationLog.OperationDescr = String.Format(PublicMethod.GetInstance().GetGlobalOperationLogResource(logDescrName), pubParasInfo.UserID, podDetailInfo.PodID + "/" + podDetailInfo.LineID);
                operationLogDA.InsertOperationLog(operationLog);

            }
            catch (Exception e)
            {
            }
            return 0;
        }
    }
}
