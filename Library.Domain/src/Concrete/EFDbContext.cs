/*
 * Entity Framework context exposing the Books set that the repository queries and saves.
 */
using Library.Domain.Entities;
using System.Data.Entity;

namespace Library.Domain.Concrete
{
    public class EFDbContext : DbContext
    {
        public DbSet<Book> Books { get; set; }
    }
}
