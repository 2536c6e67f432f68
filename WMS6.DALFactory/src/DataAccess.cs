/*
 * Creates data-access objects by reflection, so callers depend only on the interfaces in WMS6.IDAL
 * and never on a concrete class. Each static Create method appends a fixed class-name suffix to
 * the value of the WebDAL app setting. It loads the assembly named by that same value, constructs
 * the named type through its public parameterless constructor, and returns the object cast to the
 * method's interface. The only shared state is the read-only path field, read once when the class
 * is first used. No created object is cached, so every successful call yields a new instance.
 */
using WMS6.IDAL;
using System.Reflection;
using System.Configuration;
namespace WMS6.DALFactory
{
    /// <summary>
    /// Abstract Factory pattern to create the DAL implement object.
    /// </summary>
    public sealed class DataAccess
    {
        /// <summary>
        /// Private so that no instance of the sealed factory can be created; callers reach it only
        /// through the static Create methods, which read the shared path field and keep no other
        /// state.
        /// </summary>
        private DataAccess() { }
        //configuration WebDAL file path.
        private static readonly string path = ConfigurationManager.AppSettings["WebDAL"];
        /// <summary>
        /// Shows the three steps every method in this class repeats: build a full type name, load
        /// the configured assembly by name, and construct that type by reflection. Worked example:
        /// a WebDAL value of MyDal gives the assembly name MyDal and the type name
        /// MyDal.CommonMethodDA. The implementing classes must therefore sit in a namespace spelled
        /// exactly like their assembly's name.
        /// </summary>
        public static ICommonMethodDA CreateCommonMethod()
        {
            // path is fixed when the class is first touched, so changing the WebDAL setting while
            // the process runs has no effect on later calls. If the key is absent, path is null;
            // this concatenation still produces a string, but the load on the next line then
            // throws ArgumentNullException.
            string ClassNamespace = path + ".CommonMethodDA";
            // Assembly.Load takes an assembly display name rather than a file path, and throws
            // FileNotFoundException when no assembly of that name resolves. CreateInstance matches
            // the type name case-sensitively and calls the public parameterless constructor. When
            // no such type exists it returns null rather than throwing, and that null passes
            // through the cast to the caller. A type that exists but does not implement
            // ICommonMethodDA makes the cast throw InvalidCastException.
            return (ICommonMethodDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Returns a fresh IUomDA on each successful call; nothing is cached here, so a caller that
        /// wants one object across several operations must keep the reference itself.
        /// </summary>
        public static IUomDA CreateUomDA()
        {
            string ClassNamespace = path + ".UomDA";
            // After the first successful load the runtime hands back the assembly it already
            // loaded, so repeating Assembly.Load in every factory call costs a name lookup rather
            // than a second load.
            return (IUomDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The cast target is this method's declared return type. If the configured assembly's
        /// CartonDA implements some other interface, the mismatch shows up here as
        /// InvalidCastException at run time, not as a compile error.
        /// </summary>
        public static ICartonDA CreateCartonDA()
        {
            string ClassNamespace = path + ".CartonDA";
            return (ICartonDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Callers see only IZoneDA. Pointing WebDAL at another assembly that provides a ZoneDA
        /// class with the same namespace rule changes the implementation without touching the
        /// callers.
        /// </summary>
        public static IZoneDA CreateZoneDA()
        {
            string ClassNamespace = path + ".ZoneDA";
            // A ZoneDA class without a public parameterless constructor makes CreateInstance throw
            // MissingMethodException, so constructor arguments cannot be passed through this
            // factory.
            return (IZoneDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Same lookup with the suffix SkuClassDA; this object and the one from CreateSkuDA come
        /// from separate calls and share nothing through this factory.
        /// </summary>
        public static ISkuClassDA CreateSkuClassDA()
        {
            string ClassNamespace = path + ".SkuClassDA";
            return (ISkuClassDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// This method writes no field, so calls from several threads share only the read-only path
        /// value; any interaction between the created objects comes from the created types
        /// themselves.
        /// </summary>
        public static IRoleFunctionDA CreateRoleFunctionDA()
        {
            string ClassNamespace = path + ".RoleFunctionDA";
            return (IRoleFunctionDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves TradePartnerDA from the configured assembly; the object returned is new and
        /// owned by the caller.
        /// </summary>
        public static ITradePartnerDA CreateTradePartnerDA()
        {
            string ClassNamespace = path + ".TradePartnerDA";
            return (ITradePartnerDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves OwnerDA. This object and the one from CreateUserOwnerDA further down are built
        /// independently.
        /// </summary>
        public static IOwnerDA CreateOwnerDA()
        {
            string ClassNamespace = path + ".OwnerDA";
            return (IOwnerDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Role, UserRole and RoleFunction accessors are each built by separate calls, and the
        /// factory passes none of them to another.
        /// </summary>
        public static IRoleDA CreateRoleDA()
        {
            string ClassNamespace = path + ".RoleDA";
            return (IRoleDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs by name with CreateAreaDetailDA below. The two calls load the same assembly but
        /// construct independent objects.
        /// </summary>
        public static IAreaDA CreateAreaDA()
        {
            string ClassNamespace = path + ".AreaDA";
            return (IAreaDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        public static IAreaDetailDA CreateAreaDetailDA()
        {
            // Only the suffix string differs between factory methods. A misspelled suffix still
            // compiles, but CreateInstance then returns null at run time.
            string ClassNamespace = path + ".AreaDetailDA";
            return (IAreaDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The user accessors from here to CreateUserVendorDA, plus UserOwner, UserRole and UserWh
        /// further down, all use the same load-and-construct steps with their own suffix.
        /// </summary>
        public static IUserMstDA CreateUserMstDA()
        {
            string ClassNamespace = path + ".UserMstDA";
            return (IUserMstDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The suffix is UserBillingentityDA with a lower-case e, unlike BillingEntityDA further
        /// down. Because the lookup is case-sensitive, each string must match its own class name
        /// exactly.
        /// </summary>
        public static IUserBillingentityDA CreateUserBillingentityDA()
        {
            string ClassNamespace = path + ".UserBillingentityDA";
            return (IUserBillingentityDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves UserCarrierDA; a missing type surfaces to the caller as a null IUserCarrierDA,
        /// not as an exception from this method.
        /// </summary>
        public static IUserCarrierDA CreateUserCarrierDA()
        {
            string ClassNamespace = path + ".UserCarrierDA";
            return (IUserCarrierDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves UserCustomerDA, a different type from the CustomerDA returned by
        /// CreateCustomerDA.
        /// </summary>
        public static IUserCustomerDA CreateUserCustomerDA()
        {
            string ClassNamespace = path + ".UserCustomerDA";
            return (IUserCustomerDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Returns null, not an exception, when the configured assembly has no UserVendorDA type. A
        /// caller that uses the result without checking then gets a NullReferenceException at the
        /// point of use.
        /// </summary>
        public static IUserVendorDA CreateUserVendorDA()
        {
            string ClassNamespace = path + ".UserVendorDA";
            return (IUserVendorDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The constructor of LotAttributeCodeDA runs again on every call, so any work that
        /// constructor does is repeated each time.
        /// </summary>
        public static ILotAttributeCodeDA CreateLotAttributeCodeDA()
        {
            string ClassNamespace = path + ".LotAttributeCodeDA";
            return (ILotAttributeCodeDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves LotTemplateDA; the template object is not handed the lot attribute code object,
        /// or any other.
        /// </summary>
        public static ILotTemplateDA CreateLotTemplateDA()
        {
            string ClassNamespace = path + ".LotTemplateDA";
            return (ILotTemplateDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves UserOwnerDA from the same assembly as OwnerDA, through an independent lookup.
        /// </summary>
        public static IUserOwnerDA CreateUserOwnerDA()
        {
            string ClassNamespace = path + ".UserOwnerDA";
            return (IUserOwnerDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves UserRoleDA; the role object from CreateRoleDA is not involved in building it.
        /// </summary>
        public static IUserRoleDA CreateUserRoleDA()
        {
            string ClassNamespace = path + ".UserRoleDA";
            return (IUserRoleDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves UserWhDA, the last of the user-link accessors, with the same failure modes as
        /// the others: missing assembly throws, missing type yields null.
        /// </summary>
        public static IUserWhDA CreateUserWhDA()
        {
            string ClassNamespace = path + ".UserWhDA";
            return (IUserWhDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Worked example: with WebDAL set to MyDal, this loads MyDal and constructs MyDal.PackDA.
        /// With MyDal.Impl it looks for MyDal.Impl.PackDA inside an assembly named MyDal.Impl.
        /// </summary>
        public static IPackDA CreatePackDA()
        {
            string ClassNamespace = path + ".PackDA";
            return (IPackDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves LocationTemplateDA, a separate type from LocationDA below.
        /// </summary>
        public static ILocationTemplateDA CreateLocationTemplateDA()
        {
            string ClassNamespace = path + ".LocationTemplateDA";
            return (ILocationTemplateDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateBomDetailDA. As with every header and detail pair here, getting one
        /// does not create or configure the other.
        /// </summary>
        public static IBomDA CreateBomDA()
        {
            string ClassNamespace = path + ".BomDA";
            return (IBomDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves BomDetailDA through its own load and construction.
        /// </summary>
        public static IBomDetailDA CreateBomDetailDA()
        {
            string ClassNamespace = path + ".BomDetailDA";
            return (IBomDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves DomainDA from the configured assembly.
        /// </summary>
        public static IDomainDA CreateDomainDA()
        {
            string ClassNamespace = path + ".DomainDA";
            return (IDomainDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves LocationDA. The suffix differs from LocationTemplateDA and LocSiteDA, so each
        /// needs its own method.
        /// </summary>
        public static ILocationDA CreateLocationDA()
        {
            string ClassNamespace = path + ".LocationDA";
            return (ILocationDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The method name drops the DA suffix its neighbours carry, but the type it constructs is
        /// PutawayRuleDA; callers must use the method name as written.
        /// </summary>
        public static IPutawayRuleDA CreatePutawayRule()
        {
            string ClassNamespace = path + ".PutawayRuleDA";
            return (IPutawayRuleDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PutawayRuleDetailDA independently of the rule header accessor above.
        /// </summary>
        public static IPutawayRuleDetailDA CreatePutawayRuleDetailDA()
        {
            string ClassNamespace = path + ".PutawayRuleDetailDA";
            return (IPutawayRuleDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateSysCodeDetailDA; each call constructs its own object.
        /// </summary>
        public static ISysCodeDA CreateSysCodeDA()
        {
            string ClassNamespace = path + ".SysCodeDA";
            return (ISysCodeDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves SysCodeDetailDA by its exact, case-sensitive name.
        /// </summary>
        public static ISysCodeDetailDA CreateSysCodeDetailDA()
        {
            string ClassNamespace = path + ".SysCodeDetailDA";
            return (ISysCodeDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Sku, AlternateSku and SubstituteSku accessors come from three separate lookups, each
        /// resolving its own type name in the same assembly.
        /// </summary>
        public static ISkuDA CreateSkuDA()
        {
            string ClassNamespace = path + ".SkuDA";
            return (ISkuDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves AlternateSkuDA.
        /// </summary>
        public static IAlternateSkuDA CreateAlternateSkuDA()
        {
            string ClassNamespace = path + ".AlternateSkuDA";
            return (IAlternateSkuDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves SubstituteSkuDA.
        /// </summary>
        public static ISubstituteSkuDA CreateSubstituteSkuDA()
        {
            string ClassNamespace = path + ".SubstituteSkuDA";
            return (ISubstituteSkuDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Rule header and detail pairs run from here through CreateTaskRuleDetailDA. Each pair
        /// takes two independent factory calls, so a caller needing both must make both calls.
        /// </summary>
        public static IRotationRuleDA CreateRotationRuleDA()
        {
            string ClassNamespace = path + ".RotationRuleDA";
            return (IRotationRuleDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves RotationRuleDetailDA.
        /// </summary>
        public static IRotationRuleDetailDA CreateRotationRuleDetailDA()
        {
            string ClassNamespace = path + ".RotationRuleDetailDA";
            return (IRotationRuleDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PreallocateRuleDA; unrelated by construction to PreallocatePickDetailDA further
        /// down.
        /// </summary>
        public static IPreallocateRuleDA CreatePreallocateRuleDA()
        {
            string ClassNamespace = path + ".PreallocateRuleDA";
            return (IPreallocateRuleDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PreallocateRuleDetailDA.
        /// </summary>
        public static IPreallocateRuleDetailDA CreatePreallocateRuleDetailDA()
        {
            string ClassNamespace = path + ".PreallocateRuleDetailDA";
            return (IPreallocateRuleDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves AllocateRuleDA.
        /// </summary>
        public static IAllocateRuleDA CreateAllocateRuleDA()
        {
            string ClassNamespace = path + ".AllocateRuleDA";
            return (IAllocateRuleDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves AllocateRuleDetailDA.
        /// </summary>
        public static IAllocateRuleDetailDA CreateAllocateRuleDetailDA()
        {
            string ClassNamespace = path + ".AllocateRuleDetailDA";
            return (IAllocateRuleDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves TaskRuleDA, a separate type from TaskDetailDA and TaskManagerUserDA elsewhere
        /// in this class.
        /// </summary>
        public static ITaskRuleDA CreateTaskRuleDA()
        {
            string ClassNamespace = path + ".TaskRuleDA";
            return (ITaskRuleDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves TaskRuleDetailDA, closing the rule pairs.
        /// </summary>
        public static ITaskRuleDetailDA CreateTaskRuleDetailDA()
        {
            string ClassNamespace = path + ".TaskRuleDetailDA";
            return (ITaskRuleDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateReceiptDetailDA; ReceiptDetailLpnDA and ReceiptValidationDA further
        /// down are further separate types.
        /// </summary>
        public static IReceiptDA CreateReceiptDA()
        {
            string ClassNamespace = path + ".ReceiptDA";
            return (IReceiptDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ReceiptDetailDA.
        /// </summary>
        public static IReceiptDetailDA CreateReceiptDetailDA()
        {
            string ClassNamespace = path + ".ReceiptDetailDA";
            return (IReceiptDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreatePurchaseOrderDetailDA.
        /// </summary>
        public static IPurchaseOrderDA CreatePurchaseOrderDA()
        {
            string ClassNamespace = path + ".PurchaseOrderDA";
            return (IPurchaseOrderDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PurchaseOrderDetailDA.
        /// </summary>
        public static IPurchaseOrderDetailDA CreatePurchaseOrderDetailDA()
        {
            string ClassNamespace = path + ".PurchaseOrderDetailDA";
            return (IPurchaseOrderDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateAdjustmentDetailDA.
        /// </summary>
        public static IAdjustmentDA CreateAdjustmentDA()
        {
            string ClassNamespace = path + ".AdjustmentDA";
            return (IAdjustmentDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves AdjustmentDetailDA.
        /// </summary>
        public static IAdjustmentDetailDA CreateAdjustmentDetailDA()
        {
            string ClassNamespace = path + ".AdjustmentDetailDA";
            return (IAdjustmentDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// LotAttributeDA is a different type from LotAttributeCodeDA earlier; the suffixes differ
        /// only by the word Code, so check the full name against the class name when editing either
        /// method.
        /// </summary>
        public static ILotAttributeDA CreateLotAttributeDA()
        {
            string ClassNamespace = path + ".LotAttributeDA";
            return (ILotAttributeDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves InvLotDA. The inventory accessors from here to InvTransDA are four separate
        /// types.
        /// </summary>
        public static IInvLotDA CreateInvLotDA()
        {
            string ClassNamespace = path + ".InvLotDA";
            return (IInvLotDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The suffix InvLotLocLpnDA is used as it stands; the lookup compares it character for
        /// character with the class name.
        /// </summary>
        public static IInvLotLocLpnDA CreateInvLotLocLpnDA()
        {
            string ClassNamespace = path + ".InvLotLocLpnDA";
            return (IInvLotLocLpnDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves InvSkuLocDA.
        /// </summary>
        public static IInvSkuLocDA CreateInvSkuLocDA()
        {
            string ClassNamespace = path + ".InvSkuLocDA";
            return (IInvSkuLocDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves InvTransDA.
        /// </summary>
        public static IInvTransDA CreateInvTransDA()
        {
            string ClassNamespace = path + ".InvTransDA";
            return (IInvTransDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves LpnDA.
        /// </summary>
        public static ILpnDA CreateLpnDA()
        {
            string ClassNamespace = path + ".LpnDA";
            return (ILpnDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves TaskDetailDA.
        /// </summary>
        public static ITaskDetailDA CreateTaskDetailDA()
        {
            string ClassNamespace = path + ".TaskDetailDA";
            return (ITaskDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ReceiptDetailLpnDA, a distinct type from ReceiptDetailDA despite the shared
        /// prefix.
        /// </summary>
        public static IReceiptDetailLpnDA CreateReceiptDetailLpnDA()
        {
            string ClassNamespace = path + ".ReceiptDetailLpnDA";
            return (IReceiptDetailLpnDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves InventoryMgtDA.
        /// </summary>
        public static IInventoryMgtDA CreateInventoryMgtDA()
        {
            string ClassNamespace = path + ".InventoryMgtDA";
            return (IInventoryMgtDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves InvHoldDA.
        /// </summary>
        public static IInvHoldDA CreateInvHoldDA()
        {
            string ClassNamespace = path + ".InvHoldDA";
            return (IInvHoldDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateTransferDetailDA; TransferPickDetailDA and OwnerTransferDA further down
        /// are separate lookups.
        /// </summary>
        public static ITransferDA CreateTransferDA()
        {
            string ClassNamespace = path + ".TransferDA";
            return (ITransferDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves TransferDetailDA.
        /// </summary>
        public static ITransferDetailDA CreateTransferDetailDA()
        {
            string ClassNamespace = path + ".TransferDetailDA";
            return (ITransferDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PickDetailDA, a separate type from XpickDetailDA, LoadPickDetailDA and
        /// PreallocatePickDetailDA.
        /// </summary>
        public static IPickDetailDA CreatePickDetailDA()
        {
            string ClassNamespace = path + ".PickDetailDA";
            return (IPickDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The suffix here is OrdersDA, plural, while its detail partner is OrderDetailDA,
        /// singular; each string must match its own class.
        /// </summary>
        public static IOrdersDA CreateOrdersDA()
        {
            string ClassNamespace = path + ".OrdersDA";
            return (IOrdersDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves OrderDetailDA.
        /// </summary>
        public static IOrderDetailDA CreateOrderDetailDA()
        {
            string ClassNamespace = path + ".OrderDetailDA";
            return (IOrderDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreatePreferenceProfileDetailDA.
        /// </summary>
        public static IPreferenceProfileDA CreatePreferenceProfileDA()
        {
            string ClassNamespace = path + ".PreferenceProfileDA";
            return (IPreferenceProfileDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PreferenceProfileDetailDA.
        /// </summary>
        public static IPreferenceProfileDetailDA CreatePreferenceProfileDetailDA()
        {
            string ClassNamespace = path + ".PreferenceProfileDetailDA";
            return (IPreferenceProfileDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The header type carries an explicit Header in its name, unlike most pairs here. The
        /// suffix string follows the class name, not the pattern of its neighbours.
        /// </summary>
        public static IFilterConfigHeaderDA CreateFilterConfigHeaderDA()
        {
            string ClassNamespace = path + ".FilterConfigHeaderDA";
            return (IFilterConfigHeaderDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves FilterConfigDetailDA.
        /// </summary>
        public static IFilterConfigDetailDA CreateFilterConfigDetailDA()
        {
            string ClassNamespace = path + ".FilterConfigDetailDA";
            return (IFilterConfigDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves SysSettingDA; GlobalSettingDA and AppSettingDA are further separate types.
        /// </summary>
        public static ISysSettingDA CreateSysSettingDA()
        {
            string ClassNamespace = path + ".SysSettingDA";
            return (ISysSettingDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves SysLoginLogDA.
        /// </summary>
        public static ISysLoginLogDA CreateSysLoginLogDA()
        {
            string ClassNamespace = path + ".SysLoginLogDA";
            return (ISysLoginLogDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// DbConfigDA is found through the same WebDAL key as every other accessor, so nothing in
        /// this class can be created until that key is set.
        /// </summary>
        public static IDbConfigDA CreateDbConfigDA()
        {
            string ClassNamespace = path + ".DbConfigDA";
            return (IDbConfigDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves CycleCountClassDA.
        /// </summary>
        public static ICycleCountClassDA CreateCycleCountClassDA()
        {
            string ClassNamespace = path + ".CycleCountClassDA";
            return (ICycleCountClassDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Carrier, Customer, Vendor and BillingEntity accessors from here on each need a matching
        /// public class in the configured assembly.
        /// </summary>
        public static ICarrierDA CreateCarrierDA()
        {
            string ClassNamespace = path + ".CarrierDA";
            return (ICarrierDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves CustomerDA.
        /// </summary>
        public static ICustomerDA CreateCustomerDA()
        {
            string ClassNamespace = path + ".CustomerDA";
            return (ICustomerDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves VendorDA.
        /// </summary>
        public static IVendorDA CreateVendorDA()
        {
            string ClassNamespace = path + ".VendorDA";
            return (IVendorDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves BillingEntityDA, spelled with a capital E, unlike the UserBillingentityDA
        /// suffix earlier.
        /// </summary>
        public static IBillingEntityDA CreateBillingEntityDA()
        {
            string ClassNamespace = path + ".BillingEntityDA";
            return (IBillingEntityDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves OrderSelectionDA.
        /// </summary>
        public static IOrderSelectionDA CreateOrderSelectionDA()
        {
            string ClassNamespace = path + ".OrderSelectionDA";
            return (IOrderSelectionDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateWaveDetailDA; the wave flow and wave template accessors near the end
        /// are separate types.
        /// </summary>
        public static IWaveDA CreateWaveDA()
        {
            string ClassNamespace = path + ".WaveDA";
            return (IWaveDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves WaveDetailDA.
        /// </summary>
        public static IWaveDetailDA CreateWaveDetailDA()
        {
            string ClassNamespace = path + ".WaveDetailDA";
            return (IWaveDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PreallocatePickDetailDA.
        /// </summary>
        public static IPreallocatePickDetailDA CreatePreallocatePickDetailDA()
        {
            string ClassNamespace = path + ".PreallocatePickDetailDA";
            return (IPreallocatePickDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// PrintReportDA and PrintReport4AXDA are distinct types looked up by distinct suffixes.
        /// The digit in the second name is part of the type name and must match exactly.
        /// </summary>
        public static IPrintReportDA CreatePrintReportDA()
        {
            string ClassNamespace = path + ".PrintReportDA";
            return (IPrintReportDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PrintReport4AXDA.
        /// </summary>
        public static IPrintReport4AXDA CreatePrintReport4AXDA()
        {
            string ClassNamespace = path + ".PrintReport4AXDA";
            return (IPrintReport4AXDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves AnalyticsReportDA.
        /// </summary>
        public static IAnalyticsReportDA CreateAnalyticsReportDA()
        {
            string ClassNamespace = path + ".AnalyticsReportDA";
            return (IAnalyticsReportDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateIntransitDetailDA, spelled with a lower-case t in transit.
        /// </summary>
        public static IIntransitDA CreateIntransitDA()
        {
            string ClassNamespace = path + ".IntransitDA";
            return (IIntransitDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves IntransitDetailDA.
        /// </summary>
        public static IIntransitDetailDA CreateIntransitDetailDA()
        {
            string ClassNamespace = path + ".IntransitDetailDA";
            return (IIntransitDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ShipmentContainerDA.
        /// </summary>
        public static IShipmentContainerDA CreateShipmentContainerDA()
        {
            string ClassNamespace = path + ".ShipmentContainerDA";
            return (IShipmentContainerDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateVanningDetailDA.
        /// </summary>
        public static IVanningDA CreateVanningDA()
        {
            string ClassNamespace = path + ".VanningDA";
            return (IVanningDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves VanningDetailDA.
        /// </summary>
        public static IVanningDetailDA CreateVanningDetailDA()
        {
            string ClassNamespace = path + ".VanningDetailDA";
            return (IVanningDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// This class reads ConfigurationManager.AppSettings only once, for the WebDAL key;
        /// AppSettingDA is just another type resolved from the configured assembly.
        /// </summary>
        public static IAppSettingDA CreateAppSettingDA()
        {
            string ClassNamespace = path + ".AppSettingDA";
            return (IAppSettingDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves CycleCountRuleDA.
        /// </summary>
        public static ICycleCountRuleDA CreateCycleCountRuleDA()
        {
            string ClassNamespace = path + ".CycleCountRuleDA";
            return (ICycleCountRuleDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs by name with CreateAuditDataDA.
        /// </summary>
        public static IAuditDefinitionDA CreateAuditDefinitionDA()
        {
            string ClassNamespace = path + ".AuditDefinitionDA";
            return (IAuditDefinitionDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves AuditDataDA.
        /// </summary>
        public static IAuditDataDA CreateAuditDataDA()
        {
            string ClassNamespace = path + ".AuditDataDA";
            return (IAuditDataDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs by name with CreatePhysicalTagDA.
        /// </summary>
        public static IPhysicalRequestDA CreatePhysicalRequestDA()
        {
            string ClassNamespace = path + ".PhysicalRequestDA";
            return (IPhysicalRequestDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PhysicalTagDA.
        /// </summary>
        public static IPhysicalTagDA CreatePhysicalTagDA()
        {
            string ClassNamespace = path + ".PhysicalTagDA";
            return (IPhysicalTagDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The cycle count accessors from here to CreateCycleCountTagDA are four separate lookups.
        /// A misnamed class among them fails only on its own call and leaves the others working.
        /// </summary>
        public static ICycleCountRequestDA CreateCycleCountRequestDA()
        {
            string ClassNamespace = path + ".CycleCountRequestDA";
            return (ICycleCountRequestDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves CycleCountCriteriaDA.
        /// </summary>
        public static ICycleCountCriteriaDA CreateCycleCountCriteriaDA()
        {
            string ClassNamespace = path + ".CycleCountCriteriaDA";
            return (ICycleCountCriteriaDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves CycleCountReleaseDA.
        /// </summary>
        public static ICycleCountReleaseDA CreateCycleCountReleaseDA()
        {
            string ClassNamespace = path + ".CycleCountReleaseDA";
            return (ICycleCountReleaseDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves CycleCountTagDA.
        /// </summary>
        public static ICycleCountTagDA CreateCycleCountTagDA()
        {
            string ClassNamespace = path + ".CycleCountTagDA";
            return (ICycleCountTagDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves DriverDA.
        /// </summary>
        public static IDriverDA CreateDriverDA()
        {
            string ClassNamespace = path + ".DriverDA";
            return (IDriverDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves EquipmentTypeDA, a separate type from EquipmentProfileDA and
        /// TransportEquipmentDA.
        /// </summary>
        public static IEquipmentTypeDA CreateEquipmentTypeDA()
        {
            string ClassNamespace = path + ".EquipmentTypeDA";
            return (IEquipmentTypeDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves TransportEquipmentDA.
        /// </summary>
        public static ITransportEquipmentDA CreateTransportEquipmentDA()
        {
            string ClassNamespace = path + ".TransportEquipmentDA";
            return (ITransportEquipmentDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves LocSiteDA.
        /// </summary>
        public static ILocSiteDA CreateLocSiteDA()
        {
            string ClassNamespace = path + ".LocSiteDA";
            return (ILocSiteDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves LocAddrDA.
        /// </summary>
        public static ILocAddrDA CreateLocAddrDA()
        {
            string ClassNamespace = path + ".LocAddrDA";
            return (ILocAddrDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateDeliveryOrderDetailDA.
        /// </summary>
        public static IDeliveryOrderDA CreateDeliveryOrderDA()
        {
            string ClassNamespace = path + ".DeliveryOrderDA";
            return (IDeliveryOrderDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves DeliveryOrderDetailDA.
        /// </summary>
        public static IDeliveryOrderDetailDA CreateDeliveryOrderDetailDA()
        {
            string ClassNamespace = path + ".DeliveryOrderDetailDA";
            return (IDeliveryOrderDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ContractDA.
        /// </summary>
        public static IContractDA CreateContractDA()
        {
            string ClassNamespace = path + ".ContractDA";
            return (IContractDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves SubjectDA.
        /// </summary>
        public static ISubjectDA CreateSubjectDA()
        {
            string ClassNamespace = path + ".SubjectDA";
            return (ISubjectDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateRateDetailDA.
        /// </summary>
        public static IRateDA CreateRateDA()
        {
            string ClassNamespace = path + ".RateDA";
            return (IRateDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves RateDetailDA.
        /// </summary>
        public static IRateDetailDA CreateRateDetailDA()
        {
            string ClassNamespace = path + ".RateDetailDA";
            return (IRateDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateGeneralLedgerDetailDA.
        /// </summary>
        public static IGeneralLedgerDA CreateGeneralLedgerDA()
        {
            string ClassNamespace = path + ".GeneralLedgerDA";
            return (IGeneralLedgerDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves GeneralLedgerDetailDA.
        /// </summary>
        public static IGeneralLedgerDetailDA CreateGeneralLedgerDetailDA()
        {
            string ClassNamespace = path + ".GeneralLedgerDetailDA";
            return (IGeneralLedgerDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateTariffDetailDA.
        /// </summary>
        public static ITariffDA CreateTariffDA()
        {
            string ClassNamespace = path + ".TariffDA";
            return (ITariffDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves TariffDetailDA.
        /// </summary>
        public static ITariffDetailDA CreateTariffDetailDA()
        {
            string ClassNamespace = path + ".TariffDetailDA";
            return (ITariffDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateDispatchDetailDA.
        /// </summary>
        public static IDispatchDA CreateDispatchDA()
        {
            string ClassNamespace = path + ".DispatchDA";
            return (IDispatchDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves DispatchDetailDA.
        /// </summary>
        public static IDispatchDetailDA CreateDispatchDetailDA()
        {
            string ClassNamespace = path + ".DispatchDetailDA";
            return (IDispatchDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateBolDetailDA; the suffix Bol is used as it stands.
        /// </summary>
        public static IBolDA CreateBolDA()
        {
            string ClassNamespace = path + ".BolDA";
            return (IBolDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves BolDetailDA.
        /// </summary>
        public static IBolDetailDA CreateBolDetailDA()
        {
            string ClassNamespace = path + ".BolDetailDA";
            return (IBolDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves AccessorialDA, a separate type from AccessorialChargesDA below.
        /// </summary>
        public static IAccessorialDA CreateAccessorialDA()
        {
            string ClassNamespace = path + ".AccessorialDA";
            return (IAccessorialDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves AccessorialChargesDA.
        /// </summary>
        public static IAccessorialChargesDA CreateAccessorialChargesDA()
        {
            string ClassNamespace = path + ".AccessorialChargesDA";
            return (IAccessorialChargesDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves BillingServiceDA; the other Billing-prefixed accessors in this class are
        /// separate lookups.
        /// </summary>
        public static IBillingServiceDA CreateBillingServiceDA()
        {
            string ClassNamespace = path + ".BillingServiceDA";
            return (IBillingServiceDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves TrackingDetailDA.
        /// </summary>
        public static ITrackingDetailDA CreateTrackingDetailDA()
        {
            string ClassNamespace = path + ".TrackingDetailDA";
            return (ITrackingDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreatePodDetailDA; the suffix Pod is used as it stands.
        /// </summary>
        public static IPodDA CreatePodDA()
        {
            string ClassNamespace = path + ".PodDA";
            return (IPodDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PodDetailDA.
        /// </summary>
        public static IPodDetailDA CreatePodDetailDA()
        {
            string ClassNamespace = path + ".PodDetailDA";
            return (IPodDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateCalendarGroupDetailDA.
        /// </summary>
        public static ICalendarGroupDA CreateCalendarGroupDA()
        {
            string ClassNamespace = path + ".CalendarGroupDA";
            return (ICalendarGroupDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves CalendarGroupDetailDA.
        /// </summary>
        public static ICalendarGroupDetailDA CreateCalendarGroupDetailDA()
        {
            string ClassNamespace = path + ".CalendarGroupDetailDA";
            return (ICalendarGroupDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ChargesDetailDA.
        /// </summary>
        public static IChargesDetailDA CreateChargesDetailDA()
        {
            string ClassNamespace = path + ".ChargesDetailDA";
            return (IChargesDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves BillingExecDA.
        /// </summary>
        public static IBillingExecDA CreateBillingExecDA()
        {
            string ClassNamespace = path + ".BillingExecDA";
            return (IBillingExecDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The suffix InvBackUpDA has a capital U. Since matching is case-sensitive, a class named
        /// InvBackupDA would not be found and this method would return null.
        /// </summary>
        public static IInvBackUpDA CreateInvBackUpDA()
        {
            string ClassNamespace = path + ".InvBackUpDA";
            return (IInvBackUpDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateStatementDetailDA.
        /// </summary>
        public static IStatementDA CreateStatementDA()
        {
            string ClassNamespace = path + ".StatementDA";
            return (IStatementDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves StatementDetailDA.
        /// </summary>
        public static IStatementDetailDA CreateStatementDetailDA()
        {
            string ClassNamespace = path + ".StatementDetailDA";
            return (IStatementDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateInvoiceDetailDA; InvoicePaymentDetailDA near the end is a third,
        /// separate type.
        /// </summary>
        public static IInvoiceDA CreateInvoiceDA()
        {
            string ClassNamespace = path + ".InvoiceDA";
            return (IInvoiceDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves InvoiceDetailDA.
        /// </summary>
        public static IInvoiceDetailDA CreateInvoiceDetailDA()
        {
            string ClassNamespace = path + ".InvoiceDetailDA";
            return (IInvoiceDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateTaskManagerUserDetailDA.
        /// </summary>
        public static ITaskManagerUserDA CreateTaskManagerUserDA()
        {
            string ClassNamespace = path + ".TaskManagerUserDA";
            return (ITaskManagerUserDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves TaskManagerUserDetailDA.
        /// </summary>
        public static ITaskManagerUserDetailDA CreateTaskManagerUserDetailDA()
        {
            string ClassNamespace = path + ".TaskManagerUserDetailDA";
            return (ITaskManagerUserDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves LaneDA.
        /// </summary>
        public static ILaneDA CreateLaneDA()
        {
            string ClassNamespace = path + ".LaneDA";
            return (ILaneDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves EquipmentProfileDA.
        /// </summary>
        public static IEquipmentProfileDA CreateEquipmentProfileDA()
        {
            string ClassNamespace = path + ".EquipmentProfileDA";
            return (IEquipmentProfileDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ReceiptValidationDA; OutboundValidationDA is built by its own method further
        /// down.
        /// </summary>
        public static IReceiptValidationDA CreateReceiptValidationDA()
        {
            string ClassNamespace = path + ".ReceiptValidationDA";
            return (IReceiptValidationDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ApportionRuleDA.
        /// </summary>
        public static IApportionRuleDA CreateApportionRuleDA()
        {
            string ClassNamespace = path + ".ApportionRuleDA";
            return (IApportionRuleDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ReplenishmentDA.
        /// </summary>
        public static IReplenishmentDA CreateReplenishmentDA()
        {
            string ClassNamespace = path + ".ReplenishmentDA";
            return (IReplenishmentDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves OperationDA, a separate type from OperationLogDA.
        /// </summary>
        public static IOperationDA CreateOperationDA()
        {
            string ClassNamespace = path + ".OperationDA";
            return (IOperationDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves WorkCenterDA.
        /// </summary>
        public static IWorkCenterDA CreateWorkCenterDA()
        {
            string ClassNamespace = path + ".WorkCenterDA";
            return (IWorkCenterDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateOppOrderRuleDetailDA; the suffix OppOrderRule is used as it stands.
        /// </summary>
        public static IOppOrderRuleDA CreateOppOrderRuleDA()
        {
            string ClassNamespace = path + ".OppOrderRuleDA";
            return (IOppOrderRuleDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves OppOrderRuleDetailDA.
        /// </summary>
        public static IOppOrderRuleDetailDA CreateOppOrderRuleDetailDA()
        {
            string ClassNamespace = path + ".OppOrderRuleDetailDA";
            return (IOppOrderRuleDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves CustGridviewDA; note the lower-case v in Gridview, which must match the class.
        /// </summary>
        public static ICustGridviewDA CreateCustGridviewDA()
        {
            string ClassNamespace = path + ".CustGridviewDA";
            return (ICustGridviewDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves InitGridviewDA with the same lower-case v.
        /// </summary>
        public static IInitGridviewDA CreateInitGridviewDA()
        {
            string ClassNamespace = path + ".InitGridviewDA";
            return (IInitGridviewDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateSalesOrderDetailDA.
        /// </summary>
        public static ISalesOrderDA CreateSalesOrderDA()
        {
            string ClassNamespace = path + ".SalesOrderDA";
            return (ISalesOrderDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves SalesOrderDetailDA.
        /// </summary>
        public static ISalesOrderDetailDA CreateSalesOrderDetailDA()
        {
            string ClassNamespace = path + ".SalesOrderDetailDA";
            return (ISalesOrderDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateMovementDetailDA, which is declared further down; where a method sits
        /// in the class has no effect on the lookup.
        /// </summary>
        public static IMovementDA CreateMovementDA()
        {
            string ClassNamespace = path + ".MovementDA";
            return (IMovementDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The import declarations detail accessor comes before its header,
        /// CreateImportDeclarationsDA. Each is an independent lookup, so the order of these methods
        /// does not matter.
        /// </summary>
        public static IImportDeclarationsDetailDA CreateImportDeclarationsDetailDA()
        {
            string ClassNamespace = path + ".ImportDeclarationsDetailDA";
            return (IImportDeclarationsDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Load accessors from here to CreateLoadPickDetailDA are three separate types resolved by
        /// three separate calls.
        /// </summary>
        public static ILoadHeaderDA CreateLoadHeaderDA()
        {
            string ClassNamespace = path + ".LoadHeaderDA";
            return (ILoadHeaderDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves LoadDetailDA.
        /// </summary>
        public static ILoadDetailDA CreateLoadDetailDA()
        {
            string ClassNamespace = path + ".LoadDetailDA";
            return (ILoadDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves LoadPickDetailDA.
        /// </summary>
        public static ILoadPickDetailDA CreateLoadPickDetailDA()
        {
            string ClassNamespace = path + ".LoadPickDetailDA";
            return (ILoadPickDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ImportDeclarationsDA.
        /// </summary>
        public static IImportDeclarationsDA CreateImportDeclarationsDA()
        {
            string ClassNamespace = path + ".ImportDeclarationsDA";
            return (IImportDeclarationsDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ExportDeclarationsDetailDA, again declared before its header.
        /// </summary>
        public static IExportDeclarationsDetailDA CreateExportDeclarationsDetailDA()
        {
            string ClassNamespace = path + ".ExportDeclarationsDetailDA";
            return (IExportDeclarationsDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ExportDeclarationsDA.
        /// </summary>
        public static IExportDeclarationsDA CreateExportDeclarationsDA()
        {
            string ClassNamespace = path + ".ExportDeclarationsDA";
            return (IExportDeclarationsDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ItemNoDA.
        /// </summary>
        public static IItemNoDA CreateItemNoDA()
        {
            string ClassNamespace = path + ".ItemNoDA";
            return (IItemNoDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PortDA.
        /// </summary>
        public static IPortDA CreatePortDA()
        {
            string ClassNamespace = path + ".PortDA";
            return (IPortDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves MovementDetailDA, the partner of CreateMovementDA above.
        /// </summary>
        public static IMovementDetailDA CreateMovementDetailDA()
        {
            string ClassNamespace = path + ".MovementDetailDA";
            return (IMovementDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves OperationLogDA.
        /// </summary>
        public static IOperationLogDA CreateOperationLogDA()
        {
            string ClassNamespace = path + ".OperationLogDA";
            return (IOperationLogDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The four Udf accessors here resolve four separate types. The report and grid-report
        /// pairs differ only by the word Grid in the suffix.
        /// </summary>
        public static IUdfReportSettingDA CreateUdfReportSettingDA()
        {
            string ClassNamespace = path + ".UdfReportSettingDA";
            return (IUdfReportSettingDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves UdfReportSettingDetailDA.
        /// </summary>
        public static IUdfReportSettingDetailDA CreateUdfReportSettingDetailDA()
        {
            string ClassNamespace = path + ".UdfReportSettingDetailDA";
            return (IUdfReportSettingDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves UdfGridReportSettingDA.
        /// </summary>
        public static IUdfGridReportSettingDA CreateUdfGridReportSettingDA()
        {
            string ClassNamespace = path + ".UdfGridReportSettingDA";
            return (IUdfGridReportSettingDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves UdfGridReportSettingDetailDA.
        /// </summary>
        public static IUdfGridReportSettingDetailDA CreateUdfGridReportSettingDetailDA()
        {
            string ClassNamespace = path + ".UdfGridReportSettingDetailDA";
            return (IUdfGridReportSettingDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateOwnerTransferDetailDA; unrelated by construction to TransferDA.
        /// </summary>
        public static IOwnerTransferDA CreateOwnerTransferDA()
        {
            string ClassNamespace = path + ".OwnerTransferDA";
            return (IOwnerTransferDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves OwnerTransferDetailDA.
        /// </summary>
        public static IOwnerTransferDetailDA CreateOwnerTransferDetailDA()
        {
            string ClassNamespace = path + ".OwnerTransferDetailDA";
            return (IOwnerTransferDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves TransferPickDetailDA.
        /// </summary>
        public static ITransferPickDetailDA CreateTransferPickDetailDA()
        {
            string ClassNamespace = path + ".TransferPickDetailDA";
            return (ITransferPickDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The method name is spelled CreateEmaiilSettingDA, but the type it builds is
        /// EmailSettingDA. The suffix string, not the method name, decides which class is
        /// constructed.
        /// </summary>
        public static IEmailSettingDA CreateEmaiilSettingDA()
        {
            string ClassNamespace = path + ".EmailSettingDA";
            return (IEmailSettingDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves CustomizeReportDA.
        /// </summary>
        public static ICustomizeReportDA CreateCustomizeReportDA()
        {
            string ClassNamespace = path + ".CustomizeReportDA";
            return (ICustomizeReportDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// RFInboundDA pairs by name with RFOutboundDA at the end of the class; the upper-case RF
        /// prefix must match both class names exactly.
        /// </summary>
        public static IRFInboundDA CreateRFInboundDA()
        {
            string ClassNamespace = path + ".RFInboundDA";
            return (IRFInboundDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves MessageCommandDA.
        /// </summary>
        public static IMessageCommandDA CreateMessageCommandDA()
        {
            string ClassNamespace = path + ".MessageCommandDA";
            return (IMessageCommandDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The type name must match "DailyInvLocVeldezaDA" character for character, because the
        /// reflection lookup is case-sensitive.
        /// </summary>
        public static IDailyInvLocVeldezaDA CreateDailyInvLocVeldezaDA()
        {
            string ClassNamespace = path + ".DailyInvLocVeldezaDA";
            // A failed type lookup reaches the caller as a null IDailyInvLocVeldezaDA, exactly as
            // in the other methods.
            return (IDailyInvLocVeldezaDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves GlobalSettingDA.
        /// </summary>
        public static IGlobalSettingDA CreateGlobalSettingDA()
        {
            string ClassNamespace = path + ".GlobalSettingDA";
            return (IGlobalSettingDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Department, WorkClass and Employee accessors follow, each built by its own lookup.
        /// </summary>
        public static IDepartmentDA CreateDepartmentDA()
        {
            string ClassNamespace = path + ".DepartmentDA";
            return (IDepartmentDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves WorkClassDA.
        /// </summary>
        public static IWorkClassDA CreateWorkClassDA()
        {
            string ClassNamespace = path + ".WorkClassDA";
            return (IWorkClassDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves EmployeeDA.
        /// </summary>
        public static IEmployeeDA CreateEmployeeDA()
        {
            string ClassNamespace = path + ".EmployeeDA";
            return (IEmployeeDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves RentWhDetailDA.
        /// </summary>
        public static IRentWhDetailDA CreateRentWhDetailDA()
        {
            string ClassNamespace = path + ".RentWhDetailDA";
            return (IRentWhDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves EdiLogDA.
        /// </summary>
        public static IEdiLogDA CreateEdiLogDA()
        {
            string ClassNamespace = path + ".EdiLogDA";
            return (IEdiLogDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateAttachDetailDA.
        /// </summary>
        public static IAttachDA CreateAttachDA()
        {
            string ClassNamespace = path + ".AttachDA";
            return (IAttachDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves AttachDetailDA.
        /// </summary>
        public static IAttachDetailDA CreateAttachDetailDA()
        {
            string ClassNamespace = path + ".AttachDetailDA";
            return (IAttachDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves ManPowerResourceDA.
        /// </summary>
        public static IManPowerResourceDA CreateManPowerResourceDA()
        {
            string ClassNamespace = path + ".ManPowerResourceDA";
            return (IManPowerResourceDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves InvPalletDA.
        /// </summary>
        public static IInvPalletDA CreateInvPalletDA()
        {
            string ClassNamespace = path + ".InvPalletDA";
            return (IInvPalletDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// The X-prefixed accessors from here to CreateXpickDetailDA are separate types from
        /// OrdersDA, OrderDetailDA and PickDetailDA. Only the suffix string tells them apart.
        /// </summary>
        public static IXordersDA CreateXordersDA()
        {
            string ClassNamespace = path + ".XordersDA";
            return (IXordersDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves XorderDetailDA.
        /// </summary>
        public static IXorderDetailDA CreateXorderDetailDA()
        {
            string ClassNamespace = path + ".XorderDetailDA";
            return (IXorderDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves XpickDetailDA, with a lower-case p after the X.
        /// </summary>
        public static IXpickDetailDA CreateXpickDetailDA()
        {
            string ClassNamespace = path + ".XpickDetailDA";
            return (IXpickDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves BillingCredenceDA.
        /// </summary>
        public static IBillingCredenceDA CreateBillingCredenceDA()
        {
            string ClassNamespace = path + ".BillingCredenceDA";
            return (IBillingCredenceDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves BillingOrderDA.
        /// </summary>
        public static IBillingOrderDA CreateBillingOrderDA()
        {
            string ClassNamespace = path + ".BillingOrderDA";
            return (IBillingOrderDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves BillingDailyInvDA.
        /// </summary>
        public static IBillingDailyInvDA CreateBillingDailyInvDA()
        {
            string ClassNamespace = path + ".BillingDailyInvDA";
            return (IBillingDailyInvDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves InvoicePaymentDetailDA.
        /// </summary>
        public static IInvoicePaymentDetailDA CreateInvoicePaymentDetailDA()
        {
            string ClassNamespace = path + ".InvoicePaymentDetailDA";
            return (IInvoicePaymentDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateOutboundValidationDetailDA.
        /// </summary>
        public static IOutboundValidationDA CreateOutboundValidationDA()
        {
            string ClassNamespace = path + ".OutboundValidationDA";
            return (IOutboundValidationDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves OutboundValidationDetailDA.
        /// </summary>
        public static IOutboundValidationDetailDA CreateOutboundValidationDetailDA()
        {
            string ClassNamespace = path + ".OutboundValidationDetailDA";
            return (IOutboundValidationDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves PrintControlDA.
        /// </summary>
        public static IPrintControlDA CreatePrintControlDA()
        {
            string ClassNamespace = path + ".PrintControlDA";
            return (IPrintControlDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves UserMessageDA.
        /// </summary>
        public static IUserMessageDA CreateUserMessageDA()
        {
            string ClassNamespace = path + ".UserMessageDA";
            return (IUserMessageDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves DistributionRangeDA.
        /// </summary>
        public static IDistributionRangeDA CreateDistributionRangeDA()
        {
            string ClassNamespace = path + ".DistributionRangeDA";
            return (IDistributionRangeDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Pairs with CreateWaveFlowDetailDA.
        /// </summary>
        public static IWaveFlowDA CreateWaveFlowDA()
        {
            string ClassNamespace = path + ".WaveFlowDA";
            return (IWaveFlowDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves WaveFlowDetailDA.
        /// </summary>
        public static IWaveFlowDetailDA CreateWaveFlowDetailDA()
        {
            string ClassNamespace = path + ".WaveFlowDetailDA";
            return (IWaveFlowDetailDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Resolves WaveTemplateDA.
        /// </summary>
        public static IWaveTemplateDA CreateWaveTemplateDA()
        {
            string ClassNamespace = path + ".WaveTemplateDA";
            return (IWaveTemplateDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
        /// <summary>
        /// Adding another accessor takes the same form as this one. It needs a method returning a
        /// WMS6.IDAL interface and a suffix equal to the implementing class name. That class must
        /// live in the WebDAL assembly under a namespace equal to the assembly name, with a public
        /// parameterless constructor.
        /// </summary>
        public static IRFOutboundDA CreateRFOutboundDA()
        {
            string ClassNamespace = path + ".RFOutboundDA";
            return (IRFOutboundDA)Assembly.Load(path).CreateInstance(ClassNamespace);
        }
    }
}
