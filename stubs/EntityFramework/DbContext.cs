// Stand-in for EntityFramework 6 with its database (no EF6 provider for a database that runs here is served):
// the rows live in memory for the life of the process, shared by every context. Only the members Library.Domain calls.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace System.Data.Entity
{
    public class DbContext
    {
        internal readonly List<Func<int>> saves = new List<Func<int>>();

        public DbContext()
        {
            foreach (var p in GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
                p.SetValue(this, Activator.CreateInstance(p.PropertyType, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { this }, null));
        }

        public int SaveChanges()
        {
            return saves.Sum(save => save());
        }
    }

    public class DbSet<T> : IEnumerable<T> where T : class
    {
        private static readonly List<T> rows = new List<T>();
        private static readonly PropertyInfo key = typeof(T).GetProperty("ID");
        private static int lastKey;
        private readonly List<T> added = new List<T>(), removed = new List<T>();

        internal DbSet(DbContext context)
        {
            context.saves.Add(Save);
        }

        public T Add(T entity)
        {
            added.Add(entity);
            return entity;
        }

        public T Remove(T entity)
        {
            removed.Add(entity);
            return entity;
        }

        /// <summary>
        /// Find returns the stored object itself, so unlike EF6, edits made to it are kept at once,
        /// without SaveChanges.
        /// </summary>
        public T Find(params object[] keyValues)
        {
            lock (rows) return rows.FirstOrDefault(r => key.GetValue(r).Equals(keyValues[0]));
        }

        private int Save()
        {
            lock (rows)
            {
                // Only added entities are validated here, and a failure throws
                // ValidationException, whereas EF6 also validates modified ones and throws
                // DbEntityValidationException.
                foreach (var entity in added)
                    Validator.ValidateObject(entity, new ValidationContext(entity, null, null), true);
                foreach (var entity in added)
                {
                    key.SetValue(entity, ++lastKey);
                    rows.Add(entity);
                }
                rows.RemoveAll(removed.Contains);
                int count = added.Count + removed.Count;
                added.Clear();
                removed.Clear();
                return count;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (rows) return rows.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
