/*
 * Book entity stored by the context; validation rejects a missing or empty name, author, genre or
 * subgenre with the given messages.
 */
using System.ComponentModel.DataAnnotations;

namespace Library.Domain.Entities
{
    public class Book
    {
        /// <summary>
        /// Zero means the book is not yet stored, so SaveBook adds it rather than updating a row.
        /// </summary>
        public int ID { get; set; }

        [Required(ErrorMessage = "You must enter name of the book.")]
        public string Name { get; set; }

        [Required(ErrorMessage = "You must enter name of the author.")]
        public string Author { get; set; }

        [Required(ErrorMessage = "You must enter genre.")]
        public string Genre { get; set; }

        [Required(ErrorMessage = "You must enter subgenre.")]
        public string Subgenre { get; set; }

        public string Description { get; set; }

        public bool IsLent { get; set; }

    }
}
