/*
 * Defines the Entity Framework 6 context for the application's data: users, address bits, used
 * resources, data-fetch info, communication parameters, and one set per supported device model.
 * The context opens the connection string named PmEntities from configuration. When the model is
 * built, it registers MyDbInitializer as the database initializer for this context type and passes
 * it the model builder. A static array of default communication parameters, one entry per listed
 * protocol, sits beside the sets.
 */
using Domin.Entities.AppUsed;
using Domin.Mods;

namespace Domin.Entities
{
    public sealed class PmEntities : System.Data.Entity.DbContext
    {
        /// <summary>
        /// Six defaults, each pairing a protocol type with a baud rate, device id text, first scan
        /// address and wait after a scan transmit. Only the Ph1100 and Ph18Series entries set
        /// ScanFieldCnt; the rest keep whatever CommParams defaults to. The array is static and
        /// readonly, but its elements are settable, so a change to one entry is seen by every
        /// reader of the array.
        /// </summary>
        public static readonly CommParams[] DefaultParamses =
        {
            new CommParams
            {
                ProtocolType = ProtocolType.Pc1800,
                PortBaudrate = 9600,
                DeviceIds = "1",
                ScanStartAddress = 10000,
                AfterScanTxWait = 100
            },
            new CommParams
            {
                ProtocolType = ProtocolType.Ph1000,
                PortBaudrate = 9600,
                DeviceIds = "5",
                ScanStartAddress = 20001,
                AfterScanTxWait = 100
            },
            new CommParams
            {
                ProtocolType = ProtocolType.Ph5000,//Ph5000
                PortBaudrate = 9600,
                DeviceIds = "6",
                ScanStartAddress = 20001,
                AfterScanTxWait = 100
            },
            new CommParams
            {
                ProtocolType = ProtocolType.Ph1100,//Ph1100
                PortBaudrate = 19200,
                DeviceIds = "4",
                ScanStartAddress = 20001,
                AfterScanTxWait = 100,
                ScanFieldCnt=5
            },
            new CommParams
            {
                ProtocolType = ProtocolType.EPSeries,//EP系列
                PortBaudrate = 9600,
                DeviceIds = "10",
                ScanStartAddress = 30000,
                AfterScanTxWait = 100
            },
            new CommParams
            {
                ProtocolType = ProtocolType.Ph18Series,//18系列
                PortBaudrate = 19200,
                DeviceIds = "4",
                ScanStartAddress = 20000,
                AfterScanTxWait = 300,
                ScanFieldCnt=7
            }
        };

        /// <summary>
        /// The "name=" form makes EF look up a connection string with that name in the application
        /// config instead of treating the text as a database name.
        /// </summary>
        public PmEntities()
            : base("name=PmEntities")
        {
        }

        public System.Data.Entity.DbSet<User> Users { get; set; }

        public System.Data.Entity.DbSet<AdressBit> AdressBits { get; set; }

        public System.Data.Entity.DbSet<UsedResource> UsedThemeses { get; set; }

        public System.Data.Entity.DbSet<InfoOfGetData> GetDataInfos { get; set; }

        public System.Data.Entity.DbSet<CommParams> CommParamses { get; set; }

        /// <summary>
        /// PH1000数据.
        /// </summary>
        public System.Data.Entity.DbSet<Ph1000M> Ph1000Ms { get; set; }

        public System.Data.Entity.DbSet<Ph5000M> Ph5000Ms { get; set; }

        public System.Data.Entity.DbSet<Ep3300M> Ep3300Ms { get; set; }

        public System.Data.Entity.DbSet<Ep3300TlvM> Ep3300TlvMs { get; set; }

        public System.Data.Entity.DbSet<Pc1800M> Pc1800Ms { get; set; }

        /// <summary>
        /// The set is named Rs485Ms but holds Ph1800M rows, so queries for that model go through
        /// this property name.
        /// </summary>
        public System.Data.Entity.DbSet<Ph1800M> Rs485Ms { get; set; }

        public System.Data.Entity.DbSet<Ep180010414M> Ep180010414S { get; set; }

        public System.Data.Entity.DbSet<Cdy10414M> Cdy10414Ms { get; set; }

        public System.Data.Entity.DbSet<Ep2000ProM> Ep2000ProMs { get; set; }

        public System.Data.Entity.DbSet<Pv3500ProM> Pv3500ProMs { get; set; }

        public System.Data.Entity.DbSet<Pv2000PkM> Pv2000PkMs { get; set; }

        public System.Data.Entity.DbSet<Ph1100M> Ph1100Ms { get; set; }

        /// <summary>
        /// base.OnModelCreating is not called; the override only registers the initializer.
        /// Database.SetInitializer is static and keyed by context type, so it replaces any
        /// initializer set earlier for PmEntities in the process.
        /// </summary>
        protected override void OnModelCreating(System.Data.Entity.DbModelBuilder modelBuilder)
        {
            System.Data.Entity.IDatabaseInitializer<PmEntities> sqliteInitializer = new MyDbInitializer(modelBuilder);
            System.Data.Entity.Database.SetInitializer(sqliteInitializer);
        }
    }
}
