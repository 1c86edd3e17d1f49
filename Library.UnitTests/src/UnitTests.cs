/*
 * Unit tests for the book library, written with MSTest and Moq. Most tests build a Moq fake of
 * IBookRepository with a fixed Books array and pass it to BookController or NavigationController.
 * They then check the view model or the calls made on the fake. The last test uses the real
 * EFBookRepository to check save, update and delete against its actual store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Library.Domain;
using Library.Domain.Abstract;
using Library.Domain.Concrete;
using Library.Domain.Entities;
using Library.Presentation.Controllers;
using System.Web.Mvc;
using Library.Presentation.Models;

namespace Library.UnitTests
{
    [TestClass]
    public class UnitTests
    {
        /// <summary>
        /// A null genre is expected to return all six books unfiltered. The result is sorted by ID
        /// before checking, so the test makes no claim about the order the controller returns.
        /// </summary>
        [TestMethod]
        public void CanGetAllBooks()
        {
            // организация - создание имитированного хранилища
            Mock<IBookRepository> mock = new Mock<IBookRepository>();
            mock.Setup(m => m.Books).Returns(new Book[] {
                new Book {ID = 1, Name = "N1", Genre="G1"},
                new Book {ID = 2, Name = "N2", Genre="G2"},
                new Book {ID = 3, Name = "N3", Genre="G3"},
                new Book {ID = 4, Name = "N4", Genre="G2"},
                new Book {ID = 5, Name = "N5", Genre="G2"},
                new Book {ID = 6, Name = "N6", Genre="G3"}

            });
            // организация - создание контроллера
            BookController controller = new BookController(mock.Object);

            // действие
            Book[] result = ((IEnumerable<Book>)controller.List(null)
                .Model).OrderBy(b => b.ID).ToArray();

            // утверждение
            Assert.AreEqual(result.Length, 6);
            Assert.IsTrue(result[0].Name == "N1" && result[0].Genre == "G1");
            Assert.IsTrue(result[1].Name == "N2" && result[1].Genre == "G2");
            Assert.IsTrue(result[2].Name == "N3" && result[2].Genre == "G3");
            Assert.IsTrue(result[3].Name == "N4" && result[3].Genre == "G2");
            Assert.IsTrue(result[4].Name == "N5" && result[4].Genre == "G2");
            Assert.IsTrue(result[5].Name == "N6" && result[5].Genre == "G3");
        }
        /// <summary>
        /// With genre "G2", only the three G2 books out of six (IDs 2, 4 and 5) are expected back.
        /// </summary>
        [TestMethod]
        public void CanFilterByGenre()
        {
            // организация 
            Mock<IBookRepository> mock = new Mock<IBookRepository>();
            mock.Setup(m => m.Books).Returns(new Book[] {
                new Book {ID = 1, Name = "N1", Genre="G1"},
                new Book {ID = 2, Name = "N2", Genre="G2"},
                new Book {ID = 3, Name = "N3", Genre="G3"},
                new Book {ID = 4, Name = "N4", Genre="G2"},
                new Book {ID = 5, Name = "N5", Genre="G2"},
                new Book {ID = 6, Name = "N6", Genre="G3"}

            });
            BookController controller = new BookController(mock.Object);

            // действие
            Book[] result = ((IEnumerable<Book>)controller.List("G2")
                .Model).OrderBy(b => b.ID).ToArray();

            // утверждение
            Assert.AreEqual(result.Length, 3);
            Assert.IsTrue(result[0].Name == "N2" && result[0].Genre == "G2");
            Assert.IsTrue(result[1].Name == "N4" && result[1].Genre == "G2");
            Assert.IsTrue(result[2].Name == "N5" && result[2].Genre == "G2");

        }
        /// <summary>
        /// Two different IDs are checked, so a controller that always returned the same element
        /// would fail.
        /// </summary>
        [TestMethod]
        public void CanEditBook()
        {
            // организация 
            Mock<IBookRepository> mock = new Mock<IBookRepository>();
            mock.Setup(m => m.Books).Returns(new Book[] {
                new Book {ID = 1},
                new Book {ID = 2},
                new Book {ID = 3},
                new Book {ID = 4}
            });
            BookController controller = new BookController(mock.Object);

            // действие
            Book book1 = (Book)controller.Edit(2).ViewData.Model;
            Book book2 = (Book)controller.Edit(3).ViewData.Model;

            // утверждение
            Assert.IsTrue(book1.ID == 2);
            Assert.IsTrue(book2.ID == 3);
        }
        /// <summary>
        /// ID 2 is left out of the fake data, so Edit(2) finds no match. A null model is then
        /// expected, not an exception.
        /// </summary>
        [TestMethod]
        public void CannotEditNonexistentBook()
        {
            // организация 
            Mock<IBookRepository> mock = new Mock<IBookRepository>();
            mock.Setup(m => m.Books).Returns(new Book[] {
                new Book {ID = 1},
                new Book {ID = 3},
                new Book {ID = 4}
            });
            BookController controller = new BookController(mock.Object);

            // действие
            Book book3 = (Book)controller.Edit(2).ViewData.Model;

            // утверждение
            Assert.IsNull(book3);
        }
        /// <summary>
        /// Only the call is checked here. Verify passes if DeleteBook was called with ID 3 at least
        /// once, whatever it returned.
        /// </summary>
        [TestMethod]
        public void CanDeleteBook()
        {

            // организация
            Book book = new Book { ID = 3, Name = "N3", Genre = "G3" };

            Mock<IBookRepository> mock = new Mock<IBookRepository>();
            mock.Setup(m => m.Books).Returns(new Book[] {
                new Book {ID = 1, Name = "N1", Genre="G1"},
                new Book {ID = 2, Name = "N2", Genre="G2"},
                book
            });

            // организация - создание контроллера
            BookController controller = new BookController(mock.Object);

            // действие - удаление объекта
            controller.Delete(book.ID);

            // утверждение - что метод DeleteBook() хранилища вызывается 
            // с корректным параметром
            mock.Verify(m => m.DeleteBook(book.ID));
        }
        /// <summary>
        /// Genres are given out of order and repeated (G3, G2, G1, G2, G2, G1). Expecting exactly
        /// G1, G2, G3 therefore shows the menu holds each genre once, in sorted order.
        /// </summary>
        [TestMethod]
        public void CanCreateGenres()
        {
            // организация - создание имитированного хранилища
            Mock<IBookRepository> mock = new Mock<IBookRepository>();
            mock.Setup(m => m.Books).Returns(new Book[] {
                new Book {ID = 1, Name = "N1", Genre="G3"},
                new Book {ID = 2, Name = "N2", Genre="G2"},
                new Book {ID = 3, Name = "N3", Genre="G1"},
                new Book {ID = 4, Name = "N4", Genre="G2"},
                new Book {ID = 5, Name = "N5", Genre="G2"},
                new Book {ID = 6, Name = "N6", Genre="G1"}

            });

            // организация - создание контроллера
            NavigationController target = new NavigationController(mock.Object);

            // действие - получение набора жанров
            string[] results = ((NavigationViewModel)target.GenresMenu(null).Model)
                .Genres.ToArray();

            // утверждение
            Assert.AreEqual(results.Length, 3);
            Assert.IsTrue(results[0] == "G1");
            Assert.IsTrue(results[1] == "G2");
            Assert.IsTrue(results[2] == "G3");

        }
        /// <summary>
        /// No Books setup is needed because Edit(Book) is expected to save without reading the
        /// list.
        /// </summary>
        [TestMethod]
        public void SavesOnlyValidChanges()
        {
            Mock<IBookRepository> mock = new Mock<IBookRepository>();
            BookController controller = new BookController(mock.Object);
            Book book = new Book { ID = 1, Name = "N1" };

            // With an empty ModelState, a post is expected to save once and redirect.
            Assert.IsInstanceOfType(controller.Edit(book), typeof(RedirectToRouteResult));
            mock.Verify(m => m.SaveBook(book), Times.Once());

            // Adding an error makes the model state invalid. The same book object should then come
            // back in a ViewResult, and the count of SaveBook calls must still be one, so the
            // invalid post saved nothing.
            controller.ModelState.AddModelError("Name", "error");
            Assert.AreSame(book, ((ViewResult)controller.Edit(book)).Model);
            mock.Verify(m => m.SaveBook(book), Times.Once());
        }
        /// <summary>
        /// Create is expected to reuse the "Edit" view with a new Book whose ID is 0, the default
        /// int.
        /// </summary>
        [TestMethod]
        public void CanCreateBook()
        {
            BookController controller = new BookController(new Mock<IBookRepository>().Object);

            ViewResult result = controller.Create();

            Assert.AreEqual("Edit", result.ViewName);
            Assert.AreEqual(0, ((Book)result.Model).ID);
        }
        [TestMethod]
        public void DeleteTellsTitleOfDeletedBook()
        {
            Mock<IBookRepository> mock = new Mock<IBookRepository>();
            // Only DeleteBook(3) is set up. A loose Moq mock returns null for a string from any
            // other call, so Delete(4) acts like deleting a missing book.
            mock.Setup(m => m.DeleteBook(3)).Returns("N3");
            BookController controller = new BookController(mock.Object);

            controller.Delete(3);
            // The message is built from the returned name ("N3"), not from the ID passed in.
            Assert.AreEqual("N3 was deleted", controller.TempData["message"]);

            // TempData is cleared so that the second check sees only what Delete(4) writes.
            controller.TempData.Clear();
            controller.Delete(4);
            Assert.IsFalse(controller.TempData.ContainsKey("message"));
        }
        [TestMethod]
        public void RepositorySavesUpdatesAndDeletesBooks()
        {
            // This test uses the real EFBookRepository, not a mock, so it depends on whatever
            // store that class opens.
            EFBookRepository repository = new EFBookRepository();
            Book book = new Book { Name = "N1", Author = "A1", Genre = "G1", Subgenre = "S1" };

            repository.SaveBook(book);
            // The ID starts at 0 and is expected to be nonzero after saving. This shows SaveBook
            // treats ID 0 as a new book and writes the generated key back onto the same object.
            Assert.AreNotEqual(0, book.ID);

            // A separate Book object with the same ID is saved as an update. Reading it back
            // through a new repository instance checks the stored row rather than an object held
            // by the first instance.
            repository.SaveBook(new Book { ID = book.ID, Name = "N2", Author = "A2", Genre = "G2", Subgenre = "S2" });
            Book saved = new EFBookRepository().Books.Single(b => b.ID == book.ID);
            Assert.IsTrue(saved.Name == "N2" && saved.Genre == "G2");

            // DeleteBook is expected to return the deleted book's current name, "N2" after the
            // update. Once the row is gone, a second delete of the same ID is expected to return
            // null.
            Assert.AreEqual("N2", repository.DeleteBook(book.ID));
            Assert.IsFalse(new EFBookRepository().Books.Any(b => b.ID == book.ID));
            Assert.IsNull(repository.DeleteBook(book.ID));
        }

    }
}
