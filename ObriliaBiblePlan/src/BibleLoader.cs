using System;
using System.Collections;
using System.IO;

namespace Obrilia.BiblePlan
{
    /// <summary>
    /// Builds the shared <see cref="Bible"/> from the data file Data/kjv.txt that ships beside 
    /// the program: books with their chapters' verse word counts, then the books' names, the 
    /// section and paragraph marks and the named groups of books.
    /// </summary>
    internal static class BibleLoader
    {
        /// <summary>
        /// Loads the Bible once; a later call finds it assembled and returns. Like 
        /// <see cref="Bible.GetBible"/>, it must first be called from one thread.
        /// </summary>
        internal static void Load()
        {
            Bible bible = Bible.GetBible();
            if (bible.IsAssembled)
                return;
            //  CodeBase, unlike Location, is where the assembly was loaded from, even when a 
            //  test runner runs a shadow copy of it.
            string path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(BibleLoader).Assembly.CodeBase).LocalPath),
                Path.Combine("Data", "kjv.txt"));

            //  The counts go in while the Bible is still being assembled; the names and marks 
            //  can only be set afterwards.
            ArrayList names = new ArrayList();
            ArrayList divisions = new ArrayList();
            ArrayList paragraphs = new ArrayList();
            ArrayList groups = new ArrayList();
            Book book = null;
            int chapter = 0;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim() == "" || line.StartsWith("//"))
                    continue;
                string[] fields = line.Split('|');
                if (fields.Length == 3)
                {
                    book = bible.GetBook(fields[0]);
                    chapter = 0;
                    names.Add(fields);
                }
                else if (fields.Length == 2)
                {
                    groups.Add(fields);
                }
                else
                {
                    chapter++;
                    string[] counts = line.Split(' ');
                    for (int v = 1; v <= counts.Length; v++)
                    {
                        Verse verse = book[chapter][v];
                        string count = counts[v - 1];
                        if (count.StartsWith("#"))
                        {
                            divisions.Add(verse);
                            count = count.Substring(1);
                        }
                        if (count.StartsWith("*"))
                        {
                            paragraphs.Add(verse);
                            count = count.Substring(1);
                        }
                        verse.NumberWords = long.Parse(count);
                    }
                }
            }
            bible.Assembled();

            foreach (string[] fields in names)
            {
                string shortName = fields[0].Trim();
                bible.GetBook(shortName).FullName = fields[1].Trim();
                ArrayList aliases = new ArrayList(fields[2].Split(','));
                aliases.Insert(0, fields[1]);
                foreach (string alias in aliases)
                {
                    if (alias.Trim() != "" && alias.Trim() != shortName)
                        bible.SetBookAlias(shortName, alias.Trim());
                }
            }
            foreach (Verse v in divisions)
                v.Book.AddDivision(v);
            foreach (Verse v in paragraphs)
                v.Book.AddParagraph(v);
            bible.DivideBooks();
            foreach (string[] fields in groups)
                BookList.SetAlias(fields[0].Trim(), fields[1].Trim());
        }
    }
}
