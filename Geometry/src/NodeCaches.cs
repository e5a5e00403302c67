/*
 * Five name-keyed caches keep items in Entries and a referrer list per item in Dependencies, with
 * both dictionaries always changed together. Attach stores an item only if its name is new, and in
 * that case lets the item advance the shared Context.HandleSeed. OwnedNodeCache and
 * ParentNodeCache also attach owners through Context.OwnerCache and record themselves in its
 * DependencyTable. Remove2 refuses items that cannot be found, are reserved or still have
 * referrers, and undoes those owner records before it drops the item.
 */
using Geometry;
namespace Geometry
{
    /// <summary>
    /// Holds ConnectionOptions items, each tied to exactly one owner through its Filter.
    /// </summary>
    public sealed class OwnedNodeCache : NamedEntryCollection<ConnectionOptions>
    {
        internal OwnedNodeCache(CacheHost a) : base(a)
        {
            
        }
        /// <summary>
        /// The two dictionaries must agree: Remove2 reads Dependencies[b.Name] for every entry it
        /// finds, so an entry in b without a list in c makes removal throw KeyNotFoundException.
        /// </summary>
        internal OwnedNodeCache(CacheHost a, System.Collections.Generic.Dictionary<string, ConnectionOptions> b, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> c) : base(a, b, c)
        {
        }
        /// <summary>
        /// Names decide identity. A second item with a name already stored is not kept, and the
        /// caller gets the stored instance back, so callers should use the return value.
        /// </summary>
        public override ConnectionOptions Attach(ConnectionOptions a)
        {
            ConnectionOptions b;
            if (Entries.TryGetValue(a.Name, out b))
            {
                return b;
            }
            // The seed only moves for new items. Attaching "A" twice calls Advance once, and the
            // second call returns early without touching HandleSeed.
            Context.HandleSeed = a.Advance(Context.HandleSeed);
            Entries.Add(a.Name, a);
            Dependencies.Add(a.Name, new System.Collections.Generic.List<NamedEntity>());
            // The owner is attached through the owner cache first, so an already registered owner
            // with the same name replaces the one on this item and the dependency entry below is
            // sure to exist.
            a.Filter = Context.OwnerCache.Attach(a.Filter);
            // The owner's dependency list records this item. Remove2 takes it out again, and that
            // record is what stops the owner being removed while this item still uses it.
            Context.OwnerCache.DependencyTable[a.Filter.Name].Add(a);
            return a;
        }
        /// <summary>
        /// The checks run in order: lookup, reserved flag, referrer count. Each refusal returns
        /// false and leaves both dictionaries and the owner's list unchanged.
        /// </summary>
        public override bool Remove2(string a)
        {
            ConnectionOptions b = this[a];
            if (b == null)
            {
                return false;
            }
            if (b.IsReserved)
            {
                return false;
            }
            // Any item that Attach recorded as using this one keeps it alive until that referrer
            // is removed first.
            if (Dependencies[b.Name].Count != 0)
            {
                return false;
            }
            // This uses the owner on the item as it is now. If Owner were reassigned after Attach,
            // the dependency lookup would use the new owner's name.
            bool n = Context.OwnerCache.DependencyTable[b.Filter.Name].Remove(b);
            bool q = Dependencies.Remove(b.Name);
            return Entries.Remove(b.Name);
        }
        /// <summary>
        /// Removal goes by name, so passing a different instance with the same name removes the
        /// stored one.
        /// </summary>
        public override bool Remove2(ConnectionOptions a)
        {
            return Remove2(a.Name);
        }
    }
    /// <summary>
    /// Holds DiscreteFilter items that link to no owner, so removal only touches this cache's two
    /// dictionaries.
    /// </summary>
    public sealed class FlatNodeCache : NamedEntryCollection<DiscreteFilter>
    {
        internal FlatNodeCache(CacheHost a) : base(a)
        {
            
        }
        /// <summary>
        /// As with the other caches, every key in b needs a matching list in c, or Remove2 throws
        /// on that entry.
        /// </summary>
        internal FlatNodeCache(CacheHost a, System.Collections.Generic.Dictionary<string, DiscreteFilter> b, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> c) : base(a, b, c)
        {
        }
        /// <summary>
        /// A duplicate name returns the stored filter and leaves HandleSeed and both dictionaries
        /// unchanged.
        /// </summary>
        public override DiscreteFilter Attach(DiscreteFilter a)
        {
            DiscreteFilter b;
            if (Entries.TryGetValue(a.Name, out b))
            {
                return b;
            }
            Context.HandleSeed = a.Advance(Context.HandleSeed);
            Entries.Add(a.Name, a);
            Dependencies.Add(a.Name, new System.Collections.Generic.List<NamedEntity>());
            return a;
        }
        public override bool Remove2(string a)
        {
            DiscreteFilter b = this[a];
            if (b == null)
            {
                return false;
            }
            if (b.IsReserved)
            {
                return false;
            }
            if (Dependencies[b.Name].Count != 0)
            {
                return false;
            }
            bool k = Dependencies.Remove(b.Name);
            return Entries.Remove(b.Name);
        }
        public override bool Remove2(DiscreteFilter a)
        {
            return Remove2(a.Name);
        }
    }
    /// <summary>
    /// Holds Converter items, whose children each name an owner in Context.OwnerCache.
    /// </summary>
    public sealed class ParentNodeCache : NamedEntryCollection<Converter>
    {
        internal ParentNodeCache(CacheHost a) : base(a)
        {
            
        }
        internal ParentNodeCache(CacheHost a, System.Collections.Generic.Dictionary<string, Converter> b, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> c) : base(a, b, c)
        {
        }
        /// <summary>
        /// Every child's Filter is replaced by the instance the owner cache returns. After Attach,
        /// children that named the same owner share one object.
        /// </summary>
        public override Converter Attach(Converter a)
        {
            Converter b;
            if (Entries.TryGetValue(a.Name, out b))
            {
                return b;
            }
            Context.HandleSeed = a.Advance(Context.HandleSeed);
            Entries.Add(a.Name, a);
            Dependencies.Add(a.Name, new System.Collections.Generic.List<NamedEntity>());
            // Each child's owner is attached and then records the converter itself, not the child,
            // as a referrer. A converter with several children under one owner is added to that
            // owner's dependency list once per child.
            foreach (ChildNode c in a.Children)
            {
                c.Filter = Context.OwnerCache.Attach(c.Filter);
                Context.OwnerCache.DependencyTable[c.Filter.Name].Add(a);
            }
            return a;
        }
        public override bool Remove2(string a)
        {
            Converter b = this[a];
            if (b == null)
            {
                return false;
            }
            if (b.IsReserved)
            {
                return false;
            }
            if (Dependencies[b.Name].Count != 0)
            {
                return false;
            }
            // This loop undoes the per-child records from Attach one by one. For a converter with
            // children X and Y that both use owner "O", Attach added the converter to O's list
            // twice. Each pass here removes one occurrence, so the list ends with none.
            foreach (ChildNode c in b.Children)
            {
                bool s = Context.OwnerCache.DependencyTable[c.Filter.Name].Remove(b);
            }
            bool w = Dependencies.Remove(b.Name);
            return Entries.Remove(b.Name);
        }
        public override bool Remove2(Converter a)
        {
            return Remove2(a.Name);
        }
    }
    /// <summary>
    /// Holds FileSettings items with no owner links. Attach and Remove2 only touch this cache's
    /// dictionaries and the shared seed.
    /// </summary>
    public sealed class PlainNodeCache : NamedEntryCollection<FileSettings>
    {
        internal PlainNodeCache(CacheHost a) : base(a)
        {
            
        }
        internal PlainNodeCache(CacheHost a, System.Collections.Generic.Dictionary<string, FileSettings> b, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> c) : base(a, b, c)
        {
        }
        public override FileSettings Attach(FileSettings a)
        {
            FileSettings b;
            if (Entries.TryGetValue(a.Name, out b))
            {
                return b;
            }
            Context.HandleSeed = a.Advance(Context.HandleSeed);
            Entries.Add(a.Name, a);
            Dependencies.Add(a.Name, new System.Collections.Generic.List<NamedEntity>());
            return a;
        }
        public override bool Remove2(string a)
        {
            FileSettings b = this[a];
            if (b == null)
            {
                return false;
            }
            if (b.IsReserved)
            {
                return false;
            }
            // Referrers recorded in this cache's Dependencies block removal, just as in the other
            // caches.
            if (Dependencies[b.Name].Count != 0)
            {
                return false;
            }
            bool k = Dependencies.Remove(b.Name);
            return Entries.Remove(b.Name);
        }
        public override bool Remove2(FileSettings a)
        {
            return Remove2(a.Name);
        }
    }
    /// <summary>
    /// Holds Transform2D items with no owner links, following the same attach and removal rules as
    /// FlatNodeCache.
    /// </summary>
    public sealed class BasicNodeCache : NamedEntryCollection<Transform2D>
    {
        internal BasicNodeCache(CacheHost a) : base(a)
        {
            
        }
        internal BasicNodeCache(CacheHost a, System.Collections.Generic.Dictionary<string, Transform2D> b, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> c) : base(a, b, c)
        {
        }
        public override Transform2D Attach(Transform2D a)
        {
            Transform2D b;
            if (Entries.TryGetValue(a.Name, out b))
            {
                return b;
            }
            Context.HandleSeed = a.Advance(Context.HandleSeed);
            Entries.Add(a.Name, a);
            Dependencies.Add(a.Name, new System.Collections.Generic.List<NamedEntity>());
            return a;
        }
        public override bool Remove2(string a)
        {
            Transform2D b = this[a];
            if (b == null)
            {
                return false;
            }
            if (b.IsReserved)
            {
                return false;
            }
            if (Dependencies[b.Name].Count != 0)
            {
                return false;
            }
            bool k = Dependencies.Remove(b.Name);
            return Entries.Remove(b.Name);
        }
        /// <summary>
        /// Delegates by name, so an instance that is not the stored object can still remove the
        /// stored entry with that name.
        /// </summary>
        public override bool Remove2(Transform2D a)
        {
            return Remove2(a.Name);
        }
    }
}
