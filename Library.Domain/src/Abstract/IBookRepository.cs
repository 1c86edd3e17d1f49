using System.Collections.Generic;
using Library.Domain.Entities;

namespace Library.Domain.Abstract
{
    public interface IBookRepository
    {
        IEnumerable<Book> Books { get; }
        /// <summary>
        /// ID 0 adds a new book; any other ID updates one.
        /// </summary>
        void SaveBook(Book book);
        // This method returns title of deleted book.
        string DeleteBook(int bookID);
    }
}
