using System;
using System.Collections.ObjectModel;

namespace Ftp
{
    /// <summary>
    /// The entries of a parsed directory listing.
    /// </summary>
    public sealed class FtpListing : Collection<FtpListItem>
    {
    }

    /// <summary>
    /// One entry of a directory listing. Directories have the size -1 in the listing layouts that
    /// mark them.
    /// </summary>
    public sealed class FtpListItem
    {
        public FtpListItem(string name, ItemKind kind, int size, DateTime date)
        {
            this.Name = name;
            this.Kind = kind;
            this.Size = size;
            this.Date = date;
        }

        public string Name { get; }

        public ItemKind Kind { get; }

        public int Size { get; }

        public DateTime Date { get; }
    }
}
