/*
 * Builds the genre menu from the distinct genres of the repository's books, sorted, together with
 * the genre passed in as the selected one.
 */
using System.Linq;
using System.Web.Mvc;
using Library.Domain.Abstract;
using Library.Presentation.Models;

namespace Library.Presentation.Controllers
{
    public class NavigationController : Controller
    {
        private IBookRepository repository;

        public NavigationController(IBookRepository bookRepository)
        {
            repository = bookRepository;
        }

        public PartialViewResult GenresMenu(string genre)
        {
            // Books in Poetry, Drama and Poetry give the list Drama, Poetry.
            return PartialView(new NavigationViewModel
            {
                Genres = repository.Books.Select(b => b.Genre).Distinct().OrderBy(g => g),
                SelectedGenre = genre
            });
        }
    }
}
