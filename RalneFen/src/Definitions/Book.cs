/*
 * A serializable book: a settings string plus an ordered array of pages. A new book starts with an
 * empty page array, not null.
 */
using System;

namespace RalneFen.Definitions
{
    [Serializable]
    public class Book
    {
        public string BookSettings {get; set;}
        public Page[] Pages { get; set; }

        public Book()
        {
            Pages = new Page[] { };
        }

    }
}
