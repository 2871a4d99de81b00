/*
 * Wraps one sqlite-net table for a DataUnit type behind async read, count, insert, update and
 * delete calls. Filtered reads, counts and expression deletes go through the table query, which
 * turns expressions into SQL. Key lookups, inserts, replaces and other deletes go through the
 * shared async connection. Exists(id) and Delete(item) select rows through the unit's Id.
 */
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Infrastructure.DataUnits;

namespace Selrerix.Hunt.Services
{
    public class DatabaseTable<TDataUnit> : IDatabaseTable<TDataUnit>
        where TDataUnit : DataUnit, new()
    {
        private readonly SQLiteAsyncConnection _connection;
        private readonly AsyncTableQuery<TDataUnit> _table;

        public DatabaseTable(SQLiteAsyncConnection connection, AsyncTableQuery<TDataUnit> table)
        {
            _connection = connection;
            _table = table;
        }

        public async Task<IEnumerable<TDataUnit>> All()
        {
            // Materializes every row into an array, so an empty table yields an empty sequence
            // rather than null.
            return await _table.ToArrayAsync();
        }

        public async Task<IEnumerable<TDataUnit>> Many(Expression<Func<TDataUnit, bool>> expression)
        {
            return await _table.Where(expression).ToArrayAsync();
        }

        /// <summary>
        /// Looks up by primary key and yields null when no row has that key.
        /// </summary>
        public async Task<TDataUnit> FindById(int id)
        {
            return await _connection.FindAsync<TDataUnit>(id);
        }

        public async Task<TDataUnit> Find(Expression<Func<TDataUnit, bool>> expression)
        {
            // Returns the first matching row, or null when none match.
            return await _table.FirstOrDefaultAsync(expression);
        }

        public async Task<bool> Exists(int id)
        {
            // Counts the rows with the given Id, so any count of one or more gives true.
            return await _table.CountAsync(x => x.Id == id) > 0;
        }

        public async Task<bool> Exists(Expression<Func<TDataUnit, bool>> expression)
        {
            return await _table.CountAsync(expression) > 0;
        }

        public async Task Insert(TDataUnit unit)
        {
            // Runs the single insert inside a transaction, so a failing insert commits nothing.
            await _connection.RunInTransactionAsync(x =>
            {
                x.Insert(unit);
            });
        }

        public async Task InsertOrUpdate(TDataUnit unit)
        {
            // INSERT OR REPLACE: a row with the same primary key is replaced as a whole; otherwise
            // a new row is added.
            await _connection.InsertOrReplaceAsync(unit);
        }

        public async Task InsertAll(IEnumerable<TDataUnit> units)
        {
            await _connection.InsertAllAsync(units);
        }

        public async Task ReplaceAll(IEnumerable<TDataUnit> units)
        {
            // The delete and the inserts share one transaction, so if an insert throws, the rows
            // deleted here are restored.
            await _connection.RunInTransactionAsync(db =>
            {
                db.DeleteAll<TDataUnit>();

                if (!units.IsEmpty())
                {
                    // Passing false stops InsertAll from opening its own transaction, since this
                    // call already runs inside one.
                    db.InsertAll(units, false);
                }
            });
        }

        public async Task<bool> Update(TDataUnit unit)
        {
            // Returns true only when a row with the unit's primary key was changed; a key that is
            // not in the table updates nothing and gives false.
            return await _connection.UpdateAsync(unit) > 0;
        }

        public async Task<int> Count()
        {
            return await _table.CountAsync();
        }

        public async Task<int> Count(Expression<Func<TDataUnit, bool>> expression)
        {
            return await _table.CountAsync(expression);
        }

        public async Task Delete(int id)
        {
            await _connection.DeleteAsync<TDataUnit>(id);
        }

        public async Task Delete(TDataUnit item)
        {
            // Only item.Id is used, so the other field values of item do not affect which row is
            // removed.
            await _connection.DeleteAsync<TDataUnit>(item.Id);
        }

        public async Task DeleteAll()
        {
            await _connection.DeleteAllAsync<TDataUnit>();
        }

        public async Task Delete(Expression<Func<TDataUnit, bool>> expression)
        {
            await _table.DeleteAsync(expression);
        }
    }
}
