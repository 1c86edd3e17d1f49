/*
 * Serves the book pages: a genre-filtered list, an edit form that also serves for creating a book,
 * saving a posted book and deleting one, all through the repository passed to the constructor.
 * Successful saves and deletes redirect to List. A delete that finds its book leaves a message in
 * TempData for the next request.
 */
using System.Linq;
using System.Web.Mvc;
using Library.Domain.Abstract;
using Library.Domain.Entities;

namespace Library.Presentation.Controllers
{
    public class BookController : Controller
    {
        private IBookRepository repository;

        public BookController(IBookRepository bookRepository)
        {
            repository = bookRepository;
        }

        public ViewResult List(string genre)
        {
            // A null genre matches every book, so a request without a genre lists them all.
            return View(repository.Books.Where(b => genre == null || b.Genre == genre));
        }

        public ViewResult Edit(int id)
        {
            return View(repository.Books.FirstOrDefault(b => b.ID == id));
        }

        [HttpPost]
        public ActionResult Edit(Book book)
        {
            if (!ModelState.IsValid)
            {
                // An invalid post redisplays the form with the posted values rather than saving.
                return View(book);
            }
            repository.SaveBook(book);
            return RedirectToAction("List");
        }

        public ViewResult Create()
        {
            return View("Edit", new Book());
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            string title = repository.DeleteBook(id);
            if (title != null)
            {
                TempData["message"] = string.Format("{0} was deleted", title);
            }
            return RedirectToAction("List");
        }
    }
}
