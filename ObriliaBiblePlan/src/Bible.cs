using System;
using System.Collections;

namespace Obrilia.BiblePlan
{
    /// <summary>
    /// The Bible class is the representation of the main body of work for this 
    /// initial design of this tool.  Most of the functionality can be 
    /// accesses by constructing a Bible and then using it to target the 
    /// relevant Books.
    /// </summary>
    public class Bible
    {
        private Hashtable books;
        private long numberWords;
        private long numberVerses;
        private long numberChapters;
        /// <summary>
        /// When true, the cached word, verse and chapter totals are recomputed on the next read.
        /// </summary>
        private bool isDirty;
        private bool assembled;
        private bool divided;

        /// <summary>
        /// Initiates a Bible, allowing books to be added - but the verse 
        /// range is not 'finished'
        /// </summary>
        private Bible()
        {
            books = new Hashtable();
            SetTotalsDirty();
            assembled = false;
            divided = false;
        }

        /// <summary>
        /// Single shared instance; GetBible creates it on first use without locking, so it must be
        /// first called from one thread.
        /// </summary>
        private static Bible soleBible;
        internal static Bible GetBible()
        {
            if (soleBible == null) {
            	soleBible = new Bible();
            }
            return soleBible;
        }


        /// <summary>
        /// Prevents further book additions, and allow calculation of 
        /// key characteristics (e.g. number of verses) to proceed.
        /// </summary>
        internal void Assembled()
        {
            assembled = true;
        }

        internal bool IsAssembled
        {
            get { return assembled; }
        }


		internal bool IsDivided
		{
			get { return divided; }
		}
		
		
		/// <summary>
		/// Splits each section into a group of <see cref="SimpleVerseRange"/> 
		/// objects for the benefit of later iteration.
		/// 
		/// May only do be done once (use <see cref="IsDivided"/> to tell this 
		/// occurred.
		/// 
		/// Note that this is the one action that may only be run once on a 
		/// Bible - from then on assumptions are made that this has occurred 
		/// and can be repeated.
		/// </summary>
		/// <exception cref="BibleDividedException">
		/// Thrown if a <see cref="Bible"/> has already had this action 
		/// performed.
		/// </exception>
		internal void DivideBooks()
		{
			if (IsDivided)
				throw new BibleDividedException("Cannot divide the books into sections when this has already been done");
			
			// Books yields each distinct book once, so every book is divided exactly once even
			// though it is stored under several keys.
			foreach (Book b in Books)
			{
				b.DivideBook();
			}
            divided = true;
		}


        /// <summary>
        /// Sets the aliases for the book of the Bible.
        /// </summary>
        /// <param name="bookName">The book name whose alias that 
        /// should be used.</param>
        /// <param name="alias">The additional alias that needs to be 
        /// associated with the book.</param>
        /// <exception cref="ArgumentException">Is thrown when the 
        /// book is already known by alias, or the book is not recogniced 
        /// at all.</exception>
        internal void SetBookAlias(string bookName, string alias)
        {
            if (books[bookName] == null)
                throw new ArgumentException(
                    "No book found with name " + bookName);
            if (books[alias.ToUpper()] != null)
                throw new ArgumentException(
                    "The alias " + alias + " is already defined");
            books[alias.ToUpper()] = books[alias] = books[bookName];
        }


        /// <summary>
        /// Searches for the book that is represented by the full name given, 
        /// by using different substrings and hashing them.
        /// </summary>
        /// <param name="name">The full name of the book.</param>
        /// <returns>The book that we found.</returns>
        internal Book GetBookByFullname(string name)
        {
            Book retVal = (Book) books[name.ToUpper()];
            if (retVal != null)
            {
                // The first full name seen is recorded; a later, different full name for the same
                // key is an error.
                if (retVal.FullName == "")
                    retVal.FullName = name;

                if (retVal.FullName != name)
                    throw new BibleFinishedException("Book " + retVal.ShortName + 
                        " is already indexed under " + name + " but has a different full name, " + 
                        retVal.FullName);
                return retVal;
            }

            //  Crumbs - couldn't find that!  But would have found it if a hashing operation 
            //  had been attempted first.
            bool ok = false;
            string stringToTry = name.Replace(" ", "");
            // Tries prefixes of the name with spaces removed, longest first, starting from the
            // whole of it; the first prefix that is a known key decides the book.
            for (int i = stringToTry.Length; ((i > 0) && ! ok); i--)
            {
                string substring = stringToTry.Substring(0, i);
                if (books[substring.ToUpper()] != null)
                {
                    retVal = (Book)books[substring.ToUpper()];
                    if (retVal.FullName == name)
                    {
                        ok = true;
                    }
                    else if (retVal.FullName == "")
                    {
                        retVal.FullName = name;
                        // Registers the full name in both cases so the next lookup hits directly.
                        books[name] = retVal;
                        books[name.ToUpper()] = retVal;
                        ok = true;
                    }
                    else
                    {
                        throw new BibleFinishedException("Book " + retVal.ShortName + 
                            " matches " + substring + " but has a different full name, " +
                            retVal.FullName +" from the one we are seeking: " + name);
                    }
                }
            }
            if (ok)
                return retVal;
            else
                throw new BibleFinishedException("No suitable candidate could be found for a book " +
                    "with full name " + name);
        }

        /// <summary>
        /// Gets (and if necessary creates) a Book of the Bible with 
        /// the name that is provided as a parameter.  
        /// 
        /// Names are case-insensitive, each book can be identified by 
        /// a number of different aliases which may be given to this method.
        /// </summary>
        /// <param name="name">The name of the Book that is required.</param>
        /// <returns>
        /// The Book of the Bible that has the short name (or alias) 
        /// presented.  Keyed on short name.
        /// </returns>
        internal Book GetBook(string name)
        {
            if (books[name.ToUpper()] == null)
            {
                if (IsAssembled)
                    throw new BibleFinishedException("The book " + name + 
                        " was not found, and the Bible is already fully assembled.");
                // Before assembly an unknown name creates the book, stored under both its
                // upper-case and original-case keys.
                books[name.ToUpper()] = books[name] = new Book(this, name);
            }
            return (Book)books[name.ToUpper()];
        }


        /// <summary>
        /// Gets an array of Books for this Bible to allow iteration and 
        /// what not in calculations.
        /// </summary>
        internal Book[] Books
        {
            get {
                SortedList aliases = obtainAliasHashtable();

                Book[] retVal = new Book[aliases.Count];
                // Keys of the alias list are Book objects, so this gives each distinct book once,
                // in the order Book sorts by.
                aliases.Keys.CopyTo(retVal, 0);

                return retVal;
            }
        }


        /// <summary>
        /// Gets a sorted list of aliases for books of the Bible; each takes the 
        /// form of a key for the book with an ArrayList of string values.
        /// 
        /// This derives the list by looping over the input hashtable, and then 
        /// building a new one from each key in the loop.
        /// </summary>
        internal SortedList Aliases
        {
            get { return obtainAliasHashtable(); }
        }

        /// <summary>
        /// Looping method that grabs all of the aliases out of the books 
        /// hashtable and makes an ArrayList (with multiple entries for the 
        /// same item - the book) that can be useful for distinguishing 
        /// between the values of the aliases.
        /// </summary>
        /// <returns>A sorted list of ArrayLists of alias strings keyed on Book.</returns>
        private SortedList obtainAliasHashtable()
        {
            ICollection keys = books.Keys;
            SortedList retVal = new SortedList();
            foreach (object key in keys)
            {
                // A book stored under several keys collects all of them into one list.
                if (retVal[books[key]] == null)
                    retVal[books[key]] = new ArrayList();
                // Only keys not already upper case are listed, so each alias appears once in the
                // form it was given; a name given entirely in upper case is not listed.
                if (key.ToString() != key.ToString().ToUpper())
                    ((ArrayList)retVal[books[key]]).Add(key.ToString());
            }
            return retVal;
        }


        /// <summary>
        /// Returns, calculating if necesary, the total number of words 
        /// in this Bible.
        /// </summary>
        internal long NumberWords
        {
            get
            {
                if (isDirty)
                    assembleTotals();
                return numberWords;
            }
        }


        /// <summary>
        /// Returns, calculating if necesary, the total number of verses 
        /// in this Bible.
        /// </summary>
        internal long NumberVerses
        {
            get
            {
                if (isDirty)
                    assembleTotals();
                return numberVerses;
            }
        }


        /// <summary>
        /// Returns, calculating if necessary the number of chapters in this 
        /// Bible
        /// </summary>
        internal long NumberChapters
        {
            get
            {
                if (isDirty)
                    assembleTotals();
                return numberChapters;
            }
        }


        /// <summary>
        /// Marks the totals for this Bible as needing recalculation
        /// </summary>
        internal void SetTotalsDirty()
        {
            this.isDirty = true;
        }


        /// <summary>
        /// Performs and actual iteration across the Books of the Bible in 
        /// order to update the totals of words and verses.
        /// </summary>
        private void assembleTotals()
        {
            numberWords = 0;
            numberVerses = 0;
            numberChapters = 0;
            // Books already collapses aliases, so totals are not counted more than once.
            Book[] distinctBooks = Books;
            for (int i = 0; i < distinctBooks.Length; i++)
            {
                this.numberWords += distinctBooks[i].NumberWords;
                this.numberVerses += distinctBooks[i].NumberVerses;
                this.numberChapters += distinctBooks[i].NumberChapters;
            }
            isDirty = false;
        }
    }
}
