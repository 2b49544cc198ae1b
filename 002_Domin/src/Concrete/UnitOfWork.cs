namespace Domin.Concrete
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Entities;
    using Entities.AppUsed;

    /// <inheritdoc />
    public class UnitOfWork : IDisposable
    {
        /// <summary>
        /// Контекст EntityFramework
        /// </summary>
        private readonly PmEntities _context = new PmEntities();

        /// <summary>
        /// Признак освобождения ресурсов.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Репозиторий для <see cref="Ph1000M"/>.
        /// </summary>
        public EntityRepository<Ph1000M> Ph1000Repository =>
            _ph1000Repository ?? (_ph1000Repository = new EntityRepository<Ph1000M>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Ep3300M"/>.
        /// </summary>
        public EntityRepository<Ep3300M> Ep3300Repository =>
            _ep3300Repository ?? (_ep3300Repository = new EntityRepository<Ep3300M>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Ep3300TlvM"/>.
        /// </summary>
        public EntityRepository<Ep3300TlvM> Ep3300TlvRepository =>
            _ep3300TlvRepository ?? (_ep3300TlvRepository = new EntityRepository<Ep3300TlvM>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Ph5000M"/>.
        /// </summary>
        public EntityRepository<Ph5000M> Ph5000Repository =>
            _ph5000Repository ?? (_ph5000Repository = new EntityRepository<Ph5000M>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Pc1800M"/>.
        /// </summary>
        public EntityRepository<Pc1800M> Pc1800Repository =>
            _pc1800Repository ?? (_pc1800Repository = new EntityRepository<Pc1800M>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Ph1800M"/>.
        /// </summary>
        public EntityRepository<Ph1800M> Ph1800Repository =>
            _ph1800Repository ?? (_ph1800Repository = new EntityRepository<Ph1800M>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Ep180010414M"/>.
        /// </summary>
        public EntityRepository<Ep180010414M> Ep180010414Repository =>
            _ep180010414Repository ?? (_ep180010414Repository = new EntityRepository<Ep180010414M>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Cdy10414M"/>.
        /// </summary>
        public EntityRepository<Cdy10414M> Cdy10414Repository =>
            _cdy10414Repository ?? (_cdy10414Repository = new EntityRepository<Cdy10414M>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Ep2000ProM"/>.
        /// </summary>
        public EntityRepository<Ep2000ProM> Ep2000ProRepository =>
            _ep2000ProRepository ?? (_ep2000ProRepository = new EntityRepository<Ep2000ProM>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Pv3500ProM"/>.
        /// </summary>
        public EntityRepository<Pv3500ProM> Pv3500ProRepository =>
            _pv3500Repository ?? (_pv3500Repository = new EntityRepository<Pv3500ProM>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Pv2000PkM"/>.
        /// </summary>
        public EntityRepository<Pv2000PkM> Pv2000PKRepository =>
            _pv2000PkRepository ?? (_pv2000PkRepository = new EntityRepository<Pv2000PkM>(_context));

        /// <summary>
        /// Репозиторий для <see cref="Ph1100M"/>.
        /// </summary>
        public EntityRepository<Ph1100M> Ph1100Repository =>
            _ph1100Repository ?? (_ph1100Repository = new EntityRepository<Ph1100M>(_context));

        /// <summary>
        /// Репозиторий для <see cref="User"/>.
        /// </summary>
        public EntityRepository<User> UserRepository =>
            _userRepository ?? (_userRepository = new EntityRepository<User>(_context));

        /// <summary>
        /// Репозиторий для <see cref="AdressBit"/>.
        /// </summary>
        public EntityRepository<AdressBit> AdressBitRepository =>
            _adressBitRepository ?? (_adressBitRepository = new EntityRepository<AdressBit>(_context));

        /// <summary>
        /// Репозиторий для <see cref="UsedResource"/>.
        /// </summary>
        public EntityRepository<UsedResource> UsedResourceRepository =>
            _usedResourceRepository ?? (_usedResourceRepository = new EntityRepository<UsedResource>(_context));

        /// <summary>
        /// Репозиторий для <see cref="InfoOfGetData"/>.
        /// </summary>
        public EntityRepository<InfoOfGetData> GetDataInfoRepository =>
            _getDataInfoRepository ?? (_getDataInfoRepository = new EntityRepository<InfoOfGetData>(_context));

        /// <summary>
        /// Репозиторий для <see cref="CommParams"/>.
        /// </summary>
        public EntityRepository<CommParams> CommParamsRepository =>
            _commParamsRepository ?? (_commParamsRepository = new EntityRepository<CommParams>(_context));

        /// <summary>
        /// Репозиторий для <see cref="User"/>.
        /// </summary>
        private EntityRepository<User> _userRepository;

        /// <summary>
        /// Репозиторий для <see cref="AdressBit"/>.
        /// </summary>
        private EntityRepository<AdressBit> _adressBitRepository;

        /// <summary>
        /// Репозиторий для <see cref="UsedResource"/>.
        /// </summary>
        private EntityRepository<UsedResource> _usedResourceRepository;

        /// <summary>
        /// Репозиторий для <see cref="InfoOfGetData"/>.
        /// </summary>
        private EntityRepository<InfoOfGetData> _getDataInfoRepository;

        /// <summary>
        /// Репозиторий для <see cref="CommParams"/>.
        /// </summary>
        private EntityRepository<CommParams> _commParamsRepository;

        /// <summary>
        /// Репозиторий для <see cref="Ph1000M"/>.
        /// </summary>
        private EntityRepository<Ph1000M> _ph1000Repository;

        /// <summary>
        /// Репозиторий для <see cref="Ph5000M"/>.
        /// </summary>
        private EntityRepository<Ph5000M> _ph5000Repository;

        /// <summary>
        /// Репозиторий для <see cref="Ep3300M"/>.
        /// </summary>
        private EntityRepository<Ep3300M> _ep3300Repository;

        /// <summary>
        /// Репозиторий для <see cref="Ep3300TlvM"/>.
        /// </summary>
        private EntityRepository<Ep3300TlvM> _ep3300TlvRepository;

        /// <summary>
        /// Репозиторий для <see cref="Pc1800M"/>.
        /// </summary>
        private EntityRepository<Pc1800M> _pc1800Repository;

        /// <summary>
        /// Репозиторий для <see cref="Ph1800M"/>.
        /// </summary>
        private EntityRepository<Ph1800M> _ph1800Repository;

        /// <summary>
        /// Репозиторий для <see cref="Ep180010414M"/>.
        /// </summary>
        private EntityRepository<Ep180010414M> _ep180010414Repository;

        /// <summary>
        /// Репозиторий для <see cref="Cdy10414M"/>.
        /// </summary>
        private EntityRepository<Cdy10414M> _cdy10414Repository;

        /// <summary>
        /// Репозиторий для <see cref="Ep2000ProM"/>.
        /// </summary>
        private EntityRepository<Ep2000ProM> _ep2000ProRepository;

        /// <summary>
        /// Репозиторий для <see cref="Pv3500ProM"/>.
        /// </summary>
        private EntityRepository<Pv3500ProM> _pv3500Repository;

        /// <summary>
        /// Репозиторий для <see cref="Pv2000PkM"/>.
        /// </summary>
        private EntityRepository<Pv2000PkM> _pv2000PkRepository;

        /// <summary>
        /// Репозиторий для <see cref="Ph1100M"/>.
        /// </summary>
        private EntityRepository<Ph1100M> _ph1100Repository;

        /// <summary>
        /// Получить все адреса.
        /// </summary>
        public IEnumerable<AdressBit> GetAllAdressBits() =>
            AdressBitRepository.GetAll();

        /// <inheritdoc />
        public void Dispose()
        {
            // The context is released before finalization is suppressed, so if disposing throws,
            // SuppressFinalize is not reached.
            Dispose(true);
            // The runtime will not run a finalizer for this object, because the context has
            // already been released.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Сохранение всех данных в БД
        /// </summary>
        public void Save() =>
            _context.SaveChanges();

        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        /// <param name="disposing">Признак освобождения ресурсов</param>
        private void Dispose(bool disposing)
        {
            // A second call does nothing. Once the context is disposed, every repository built on
            // it can no longer query or save, including one created lazily afterwards.
            if (!_disposed)
                if (disposing)
                    _context?.Dispose();
            // The flag is set even when disposing is false, so that path marks the object disposed
            // without releasing the context.
            _disposed = true;
        }

        /// <summary>
        /// Очищает репозиторий.
        /// </summary>
        public void ClearRepository<T>(List<T> tList)
        {
            // Dispatch uses exact type equality, so a T derived from one of these models, or a
            // type with no branch such as User or CommParams, matches nothing and the call returns
            // without clearing anything.
            var type = typeof(T);

            // At most one branch can match because every compared type is distinct. Cast cannot
            // fail here since T is exactly the target type, and ToList passes Clear a new list
            // rather than the caller's. A null tList throws ArgumentNullException from Cast, but
            // only when some branch matches. Reading the property creates the repository on the
            // shared context if it does not exist yet.
            if (type == typeof(Ph1000M))
                Ph1000Repository.Clear(tList.Cast<Ph1000M>().ToList());

            if (type == typeof(Ep3300M))
                Ep3300Repository.Clear(tList.Cast<Ep3300M>().ToList());
            
            if (type == typeof(Ph5000M))
                Ph5000Repository.Clear(tList.Cast<Ph5000M>().ToList());
            
            if (type == typeof(Pc1800M))
                Pc1800Repository.Clear(tList.Cast<Pc1800M>().ToList());
            
            if (type == typeof(Ph1800M))
                Ph1800Repository.Clear(tList.Cast<Ph1800M>().ToList());
            
            if (type == typeof(Ep180010414M))
                Ep180010414Repository.Clear(tList.Cast<Ep180010414M>().ToList());
            
            if (type == typeof(Cdy10414M))
                Cdy10414Repository.Clear(tList.Cast<Cdy10414M>().ToList());
            
            if (type == typeof(Ep2000ProM))
                Ep2000ProRepository.Clear(tList.Cast<Ep2000ProM>().ToList());
            
            if (type == typeof(Pv3500ProM))
                Pv3500ProRepository.Clear(tList.Cast<Pv3500ProM>().ToList());
            
            // Matching is exact, so an Ep3300M list never reaches this repository and an
            // Ep3300TlvM list never reaches the Ep3300M one.
            if (type == typeof(Ep3300TlvM))
                Ep3300TlvRepository.Clear(tList.Cast<Ep3300TlvM>().ToList());
            
            if (type == typeof(Pv2000PkM))
                Pv2000PKRepository.Clear(tList.Cast<Pv2000PkM>().ToList());
            
            if (type == typeof(Ph1100M))
                Ph1100Repository.Clear(tList.Cast<Ph1100M>().ToList());
        }
    }
}
