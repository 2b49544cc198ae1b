using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;

namespace Domin.Abstract
{
    /// <summary>
    /// EntityRepository saves on every write, so callers have no separate commit step.
    /// </summary>
    public interface IEntityRepository<T>
    {
        /// <summary>
        /// 根据过滤/排序条件查询数据
        /// </summary>
        /// <returns></returns>
        IEnumerable<T> Retrieve(
            Expression<Func<T, bool>> filter = null,
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
            IEnumerable<string> includeProperties = null);

        /// <summary>
        /// 根据id查询数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        T Retrieve(int id);

        /// <summary>
        /// 创建数据
        /// </summary>
        /// <param name="entity"></param>
        void Create(T entity);

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="entity"></param>
        void Update(T entity);

        /// <summary>
        /// Adds or updates every item, then saves once.
        /// </summary>
        void UpdateList(List<T> list);
        /// <summary>
        /// 根据id删除数据
        /// </summary>
        /// <param name="id"></param>
        void Delete(int id);

        /// <summary>
        /// 清空数据
        /// </summary>
        void Clear();
    }
}
