/*
 * Seeds a newly created SQLite database for PmEntities with its starting rows. MyDbInitializer
 * derives from SQLite.CodeFirst's SqliteCreateDatabaseIfNotExists, so the schema comes from the
 * model builder handed to the constructor, and Seed runs only when that base class has to create
 * the database. Seed fills five sets in turn through context.Set<T>().AddRange: users, AdressBit
 * registers, UsedResource theme entries, InfoOfGetData rows and copies of the default
 * communication parameters. It then passes the same context on to the base Seed. No state is kept
 * between calls; every value comes from literals or from PmEntities.DefaultParamses.
 */
using Domin.Entities.AppUsed;
using Domin.Mods;
using Domin.Mods.AppUsed;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using SQLite.CodeFirst;

namespace Domin.Entities
{
    /// <summary>
    /// The base class creates the database only when it does not already exist, so edits to the
    /// seed lists below reach only databases created after the edit. An existing database file
    /// keeps the rows it was first given, and nothing here updates or removes them.
    /// </summary>
    public class MyDbInitializer : SqliteCreateDatabaseIfNotExists<PmEntities>
    {
        /// <summary>
        /// The model builder goes straight to the base constructor, which SQLite.CodeFirst uses to
        /// build the tables. Callers must therefore supply the builder of the PmEntities model for
        /// the schema to match the entity sets seeded below.
        /// </summary>
        public MyDbInitializer(DbModelBuilder modelBuilder)
          : base(modelBuilder)
        {
        }
        /// <summary>
        /// Entities are only queued on the context here, because no SaveChanges call appears in
        /// this method. They are written when the context's pending changes are saved. A failing
        /// constructor or copy in any list throws out of Seed before the later sets are added.
        /// </summary>
        protected override void Seed(PmEntities context)
        {
           
                // Three users are added, each setting only UserName and UserPassword. Every other
                // User property keeps whatever value the User type gives it by default.
                context.Set<User>().AddRange(new List<User>()
                {
                    new User(){UserName="User",UserPassword="user"},
                    new User(){UserName="PowerUser",UserPassword="admin"},
                    new User(){UserName="Admin",UserPassword="must"}
                });

                // Each AdressBit takes a RegisterType, a number and a display label. The number is
                // 16 for INVDSP and DCDSP and 8 for ARM, and the labels are the type names written
                // with a space.
                context.Set<AdressBit>().AddRange(new List<AdressBit>()
                {
                    new AdressBit(RegisterType.INVDSP,16,"INV DSP"),
                    new AdressBit(RegisterType.DCDSP,16,"DC DSP"),
                    new AdressBit(RegisterType.ARM,8,"ARM")
                });

                // Both theme entries set Id by hand, 2 for the colour dictionary and 1 for the
                // style dictionary, although they are listed in the opposite order. Each Uri comes
                // from GlobalPath.RessourcePath given a relative path starting with Themes.
                context.Set<UsedResource>().AddRange(new List<UsedResource>()
                {
                    new UsedResource(){Uri= GlobalPath.RessourcePath("Themes/Colors/Colors_Neutral.xaml"),Id=2},
                    new UsedResource(){Uri=GlobalPath.RessourcePath("Themes/Style.xaml"),Id=1}
                });
        // The rows are grouped by DeviceType, and every row for a device type uses the same second
        // argument. Within a group the rows are not sorted by address; for example, the Ph1000
        // block at 10275 comes after its 25355 block. Ep180010414 also repeats three blocks of
        // Ph1800 with the same arguments. The last argument is false for several Ph1000 rows and
        // for one Ep180010414 row, and true everywhere else.
        context.Set<InfoOfGetData>().AddRange(new InfoOfGetData[]{
            new InfoOfGetData(DeviceType.Ep3300,10,30000,26,true),
            new InfoOfGetData(DeviceType.Ep3300,10,31000,10,true),
            new InfoOfGetData(DeviceType.Ep3300,10,31011,8,true),
            new InfoOfGetData(DeviceType.Ep3300,10,31020,4,true),
            new InfoOfGetData(DeviceType.Ep3300,10,31100,10,true),
            new InfoOfGetData(DeviceType.Ep3300,10,31200,2,true),
            new InfoOfGetData(DeviceType.Ep3300,10,32000,2,true),
            new InfoOfGetData(DeviceType.Ph1000,15,10105,12,false),
            new InfoOfGetData(DeviceType.Ph1000,15,15205,30,true),
            new InfoOfGetData(DeviceType.Ph1000,15,20001,39,false),
            new InfoOfGetData(DeviceType.Ph1000,15,20106,4,false),
            new InfoOfGetData(DeviceType.Ph1000,15,20133,9,false),
            new InfoOfGetData(DeviceType.Ph1000,15,20161,60,true),
            new InfoOfGetData(DeviceType.Ph1000,15,25201,74,true),
            new InfoOfGetData(DeviceType.Ph1000,15,25329,18,true),
            new InfoOfGetData(DeviceType.Ph1000,15,25347,8,false),
            new InfoOfGetData(DeviceType.Ph1000,15,25355,2,true),
            new InfoOfGetData(DeviceType.Ph1000,15,10275,15,false),
            new InfoOfGetData(DeviceType.Ph5000,6,15205,35,true),
            new InfoOfGetData(DeviceType.Ph5000,6,20001,6,true),
            new InfoOfGetData(DeviceType.Ph5000,6,20011,37,true),
            new InfoOfGetData(DeviceType.Ph5000,6,20100,2,true),
            new InfoOfGetData(DeviceType.Ph5000,6,20135,2,true),
            new InfoOfGetData(DeviceType.Ph5000,6,20160,81,true),
            new InfoOfGetData(DeviceType.Ph5000,6,25206,7,true),
            new InfoOfGetData(DeviceType.Ph5000,6,25233,12,true),
            new InfoOfGetData(DeviceType.Ph5000,6,25257,13,true),
            new InfoOfGetData(DeviceType.Ph5000,6,25330,1,true),
            new InfoOfGetData(DeviceType.Pc1800,1,10000,9,true),
            new InfoOfGetData(DeviceType.Pc1800,1,10101,25,true),
            new InfoOfGetData(DeviceType.Pc1800,1,15201,24,true),
            new InfoOfGetData(DeviceType.Ph1800,4,10001,8,true),
            new InfoOfGetData(DeviceType.Ph1800,4,10103,10,true),
            new InfoOfGetData(DeviceType.Ph1800,4,15201,21,true),
            new InfoOfGetData(DeviceType.Ph1800,4,20000,17,true),
            new InfoOfGetData(DeviceType.Ph1800,4,20101,43,true),
            new InfoOfGetData(DeviceType.Ph1800,4,25201,79,true),
            new InfoOfGetData(DeviceType.Ep180010414,4,20000,17,true),
            new InfoOfGetData(DeviceType.Ep180010414,4,20101,43,true),
            new InfoOfGetData(DeviceType.Ep180010414,4,25201,79,true),
            new InfoOfGetData(DeviceType.Ep180010414,4,10103,10,false),
            new InfoOfGetData(DeviceType.Cdy10414,4,10001,8,true),
            new InfoOfGetData(DeviceType.Cdy10414,4,10101,12,true),
            new InfoOfGetData(DeviceType.Cdy10414,4,10118,7,true),
            new InfoOfGetData(DeviceType.Cdy10414,4,15201,21,true),
            new InfoOfGetData(DeviceType.Cdy10414,4,16201,16,true),
            new InfoOfGetData(DeviceType.Cdy10414,4,20000,17,true),
            new InfoOfGetData(DeviceType.Cdy10414,4,20101,51,true),
            new InfoOfGetData(DeviceType.Cdy10414,4,20213,2,true),
            new InfoOfGetData(DeviceType.Cdy10414,4,20220,6,true),
            new InfoOfGetData(DeviceType.Cdy10414,4,25201,79,true),
            new InfoOfGetData(DeviceType.Ep2000Pro,10,30000,27,true),
            new InfoOfGetData(DeviceType.Ep2000Pro,10,31000,10,true),
            new InfoOfGetData(DeviceType.Ep2000Pro,10,31011,8,true),
            new InfoOfGetData(DeviceType.Ep2000Pro,10,31100,6,true),
            new InfoOfGetData(DeviceType.Pv3500Pro,4,20001,16,true),
            new InfoOfGetData(DeviceType.Pv3500Pro,4,20101,43,true),
            new InfoOfGetData(DeviceType.Pv3500Pro,4,25201,38,true),
            new InfoOfGetData(DeviceType.Pv3500Pro,4,25239,37,true),
            new InfoOfGetData(DeviceType.Pv3500Pro,4,10001,8,true),
            new InfoOfGetData(DeviceType.Pv3500Pro,4,10103,10,true),
            new InfoOfGetData(DeviceType.Pv3500Pro,4,15201,21,true),
            new InfoOfGetData(DeviceType.Ep3300Tlv,10,30000,27,true),
            new InfoOfGetData(DeviceType.Ep3300Tlv,10,30030,20,true),
            new InfoOfGetData(DeviceType.Ep3300Tlv,10,31000,10,true),
            new InfoOfGetData(DeviceType.Ep3300Tlv,10,31011,8,true),
            new InfoOfGetData(DeviceType.Ep3300Tlv,10,31020,9,true),
            new InfoOfGetData(DeviceType.Ep3300Tlv,10,31100,17,true),
            new InfoOfGetData(DeviceType.Ep3300Tlv,10,31200,2,true),
            new InfoOfGetData(DeviceType.Pv2000PK,10,30000,27,true),
            new InfoOfGetData(DeviceType.Pv2000PK,10,30030,12,true),
            new InfoOfGetData(DeviceType.Pv2000PK,10,31000,10,true),
            new InfoOfGetData(DeviceType.Pv2000PK,10,31011,8,true),
            new InfoOfGetData(DeviceType.Pv2000PK,10,31100,8,true),
            new InfoOfGetData(DeviceType.Ph1100,4,25201,12,true),
            new InfoOfGetData(DeviceType.Ph1100,4,25221,67,true),
            new InfoOfGetData(DeviceType.Ph1100,4,25301,42,true),
            new InfoOfGetData(DeviceType.Ph1100,4,15101,21,true),
            new InfoOfGetData(DeviceType.Ph1100,4,20001,5,true),
            new InfoOfGetData(DeviceType.Ph1100,4,20011,44,true),
            new InfoOfGetData(DeviceType.Ph1100,4,20101,67,true),
            new InfoOfGetData(DeviceType.Ph1100,4,20201,7,true),
            new InfoOfGetData(DeviceType.Ph1100,4,20211,6,true),
            new InfoOfGetData(DeviceType.Ph1100,4,20220,7,true),
            new InfoOfGetData(DeviceType.Ph1100,4,10101,64,true),
            new InfoOfGetData(DeviceType.Ph1100,4,10201,13,true),
            new InfoOfGetData(DeviceType.Ph1100,4,10301,1,true)
        });
        // The communication defaults are copies of PmEntities.DefaultParamses, so editing the stored
        // rows leaves the defaults that "Set to default" restores untouched.
        context.Set<CommParams>().AddRange(PmEntities.DefaultParamses.Select(p => Infrastructure.Helper.Copy(p)));
        // The context reaches the base class's Seed only after all five sets have been added to
        // it, so anything done there sees every queued row.
        base.Seed(context);
        }
    }
}
