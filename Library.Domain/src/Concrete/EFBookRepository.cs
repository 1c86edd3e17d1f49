/*
 * Stores books through one Entity Framework context kept for the repository's lifetime. Books
 * returns the context's set directly. SaveBook adds a book whose ID is 0, or otherwise copies its
 * fields onto the stored row with that ID. DeleteBook removes a book by its key.
 */
using System.Collections.Generic;
using Library.Domain.Entities;
using Library.Domain.Abstract;

namespace Library.Domain.Concrete
{
    public class EFBookRepository : IBookRepository
    {
        private EFDbContext context = new EFDbContext();

        public IEnumerable<Book> Books
        {
            get { return context.Books; }
        }

        public void SaveBook(Book book)
        {
            if (book.ID == 0)
            {
                context.Books.Add(book);
            }
            else
            {
                Book b = context.Books.Find(book.ID);
                // A nonzero ID with no stored row is skipped without error, and SaveChanges still
                // runs.
                if (b != null) 
                {
                    b.Name = book.Name;
                    b.Author = book.Author;
                    b.Genre = book.Genre;
                    b.Subgenre = book.Subgenre;
                    b.Description = book.Description;
                    b.IsLent = book.IsLent;
                }
            }

            context.SaveChanges();
        }

        public string DeleteBook(int bookID)
        {
            Book dbEntry = context.Books.Find(bookID);

            if (dbEntry != null)
            {
                context.Books.Remove(dbEntry);
                context.SaveChanges();
            }

            // Returns null when no book has that key, so a caller can tell a missing book from a
            // deleted one.
            return dbEntry != null ? dbEntry.Name : null;
        }
    }
}
