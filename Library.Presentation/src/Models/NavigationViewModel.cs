/*
 * Carries the sorted genre names and the selected genre to the menu view.
 */
using System.Collections.Generic;

namespace Library.Presentation.Models
{
    public class NavigationViewModel
    {
        public IEnumerable<string> Genres { get; set; }
        public string SelectedGenre { get; set; }
    }
}
