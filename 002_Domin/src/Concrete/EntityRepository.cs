/*
 * Generic Entity Framework 6 repository over one DbSet of a PmEntities context. Queries are
 * materialized with ToList, so callers get in-memory lists rather than live queries. Every write
 * method calls SaveChanges itself, and the list forms stage all their changes before saving once.
 * Integer ids are converted to the entity's Id property type before lookup.
 */
using Domin.Abstract;
using Domin.Entities;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;

namespace Domin.Concrete
{
    public class EntityRepository<T> : IEntityRepository<T> where T : class
    {
        private readonly PmEntities _context;

        private readonly DbSet<T> _dbSet;
        public EntityRepository(PmEntities context)
        {
            _context = context;
            _dbSet = context.Set<T>();
        }


        /// <summary>
        /// 获取所有匹配的数据
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetAll()
        {
            // Loads the whole table into memory. This method is not part of IEntityRepository.
            return _dbSet.ToList();
        }

        public IEnumerable<T> Retrieve(
        System.Linq.Expressions.Expression<System.Func<T, bool>> filter = null,
        System.Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
        IEnumerable<string> includeProperties = null)
        {
            IQueryable<T> query = _dbSet;

            // 应用过滤器（如果有的话）
            if (filter != null)
            {
                // The filter stays an expression, so EF translates it into the SQL query instead
                // of filtering rows in memory.
                query = query.Where(filter);
            }

            // 预加载相关数据（如果有的话）
            if (includeProperties != null)
            {
                foreach (var includeProperty in includeProperties)
                {
                    // Each string is a navigation property path that is loaded eagerly with the
                    // results.
                    query = query.Include(includeProperty);
                }
            }

            // 应用排序（如果有的话）
            return orderBy != null ? orderBy(query).ToList() : query.ToList();
        }

        /// <summary>
        /// 根据id获取数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public T Retrieve(int id)
        {
            // Find checks entities the context already tracks before querying, and returns null
            // when no row has the key.
            return _dbSet.Find(Key(id));
        }

        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="entity"></param>
        public void Create(T entity)
        {
            _dbSet.Add(entity);
            _context.SaveChanges();
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="entity"></param>
        public void Update(T entity)
        {
            // AddOrUpdate matches on the entity key: an existing row is overwritten and a missing
            // one is inserted.
            _dbSet.AddOrUpdate(entity);
            _context.SaveChanges();
        }

        /// <summary>
        /// All items are staged first and then written in one SaveChanges call.
        /// </summary>
        public void UpdateList(List<T> list)
        {
            foreach (var item in list)
            {
                _dbSet.AddOrUpdate(item);
            }
            _context.SaveChanges();
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="id"></param>
        public void Delete(int id)
        {
            T entityToDelete = _dbSet.Find(Key(id));
            // An id with no row is a no-op, and nothing is saved.
            if (entityToDelete != null)
            {
                Delete(entityToDelete);
                _context.SaveChanges();
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void Clear()
        {
            // [.. _dbSet] loads every row into a list first, so no row is removed while the set's
            // query is still being enumerated.
            Clear([.. _dbSet]);
        }
        public void Clear( List<T> filteredData)
        {
            foreach (var item in filteredData)
            {
                Delete(item);
            }
            _context.SaveChanges();
        }


        /// <summary>
        /// Find takes the key only in the type of the Id property, which is long for most tables.
        /// </summary>
        private static object Key(int id)
        {
            // For example, id 5 becomes (long)5 when Id is a long. If T has no Id property,
            // GetProperty returns null and this line throws.
            return System.Convert.ChangeType(id, typeof(T).GetProperty("Id").PropertyType);
        }

        /// <summary>
        /// 删除数据，不保存
        /// </summary>
        /// <param name="entityToDelete"></param>
        private void Delete(T entityToDelete)
        {
            // Remove only works on tracked entities, so a detached instance is attached to the
            // context first.
            if (_context.Entry(entityToDelete).State == EntityState.Detached)
            {
                _context.Set<T>().Attach(entityToDelete);
            }
            _dbSet.Remove(entityToDelete);
        }
    }
}
