/*
 * Generic async table contract for DataUnit types: read all, filter by predicate, find by int id
 * or predicate, existence checks, inserts, replace all, update, counts, and deletes by id,
 * predicate or item. Predicates are Expression trees, not delegates, so an implementation can
 * inspect them.
 */
using Selrerix.Hunt.Infrastructure.DataUnits;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services
{
    public interface IDatabaseTable<TDataUnit> where TDataUnit : DataUnit
    {
        Task<IEnumerable<TDataUnit>> All();

        Task<IEnumerable<TDataUnit>> Many(Expression<Func<TDataUnit, bool>> expression);

        Task<TDataUnit> FindById(int id);

        Task<TDataUnit> Find(Expression<Func<TDataUnit, bool>> expression);

        Task<bool> Exists(int id);

        Task<bool> Exists(Expression<Func<TDataUnit, bool>> expression);

        Task Insert(TDataUnit unit);

        Task InsertOrUpdate(TDataUnit unit);

        Task InsertAll(IEnumerable<TDataUnit> units);

        Task ReplaceAll(IEnumerable<TDataUnit> units);

        /// <summary>
        /// Only Update reports a bool; Insert and InsertOrUpdate return a plain Task.
        /// </summary>
        Task<bool> Update(TDataUnit unit);

        Task<int> Count();

        Task<int> Count(Expression<Func<TDataUnit, bool>> expression);

        Task Delete(int id);

        Task Delete(Expression<Func<TDataUnit, bool>> expression);

        Task Delete(TDataUnit item);

        Task DeleteAll();
    }
}
