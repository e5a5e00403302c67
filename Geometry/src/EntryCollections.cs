/*
 * Keeps named components in name-keyed tables and records, for each name, the entities that depend
 * on it, so that shared entries are added only once and are never dropped while something still
 * uses them. The abstract base holds the two dictionaries and provides lookup, enumeration,
 * dependency copies and bulk removal. Each sealed subclass supplies Attach and Remove2 for one
 * component type. Attach advances the shared handle seed on the context and, for types that refer
 * to other tables, attaches those referenced entries and registers the new item as their
 * dependent. Remove2 refuses entries that are in use and undoes those registrations.
 */
using System;
using System.Collections.Generic;


namespace Geometry
{
	public abstract class NamedEntryCollection<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
		where T : NamedComponent
	{
		/// <summary>
		/// Shared host whose handle seed, name counter, entity registry and sibling tables the
		/// subclasses update during attach and remove.
		/// </summary>
		protected readonly CacheHost Context;
		/// <summary>
		/// Name to component; the first constructor makes it case-insensitive, so "Layer" and
		/// "LAYER" are one key.
		/// </summary>
		protected readonly System.Collections.Generic.Dictionary<string, T> Entries;
		/// <summary>
		/// Name to the entities that reference that entry. Every key in Entries gets a list here on
		/// attach, and a non-empty list blocks removal.
		/// </summary>
		protected readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> Dependencies;
		/// <summary>
		/// Returns a new list holding the dependents, or null when the name is unknown. Changing
		/// the returned list does not affect the stored one.
		/// </summary>
		public System.Collections.Generic.List<NamedEntity> ListDependencies(string name)
		{
			System.Collections.Generic.List<NamedEntity> result;
			System.Collections.Generic.List<NamedEntity> none;
			System.Collections.Generic.List<NamedEntity> copy;

			copy = null;
			if (!Contains(name))
			{
				none = null;
				result = none;
			}
			else
			{
				copy = new System.Collections.Generic.List<NamedEntity>();
				copy.AddRange(Dependencies[name]);
				result = copy;
			}
			return result;
		}

		/// <summary>
		/// Looks up by item.Name, so any instance with the same name gets the stored entry's
		/// dependents.
		/// </summary>
		public System.Collections.Generic.List<NamedEntity> ListDependencies(T item)
		{
			System.Collections.Generic.List<NamedEntity> result;
			System.Collections.Generic.List<NamedEntity> none;
			System.Collections.Generic.List<NamedEntity> copy;

			copy = null;
			if (!Contains(item.Name))
			{
				none = null;
				result = none;
			}
			else
			{
				copy = new System.Collections.Generic.List<NamedEntity>();
				copy.AddRange(Dependencies[item.Name]);
				result = copy;
			}
			return result;
		}

		/// <summary>
		/// Returns the stored instance; callers should keep the result, because an existing entry
		/// with the same name wins over the argument.
		/// </summary>
		public abstract T Attach(T item);
		public bool Contains(string name)
		{
			return Entries.ContainsKey(name);
		}

		/// <summary>
		/// Uses ContainsValue, which scans every value and compares with the default equality of T
		/// rather than by name.
		/// </summary>
		public bool Contains(T item)
		{
			return Entries.ContainsValue(item);
		}

		public abstract bool Remove2(string name);
		public abstract bool Remove2(T item);
		public bool TryGet(string name, out T item)
		{
			return Entries.TryGetValue(name, out item);
		}

		/// <summary>
		/// Tries to remove every entry. Reserved entries and entries that still have dependents
		/// stay, so Count may be non-zero afterwards.
		/// </summary>
		public void RemoveAll()
		{
			bool removed;

			System.Collections.Generic.List<string> keyList;
			int start;

			int zero;
			System.Collections.Generic.List<string> placeholders;

			// Builds an array sized to Count; the empty strings are overwritten by CopyTo below.
			placeholders = new System.Collections.Generic.List<string>();
			int count = Count;
			zero = 0;
			start = zero;
			int end = count;
			for (int i = start; i < end; i++)
			{
				placeholders.Add(string.Empty);
			}
			keyList = placeholders;
			string[] keys = keyList.ToArray();
			// Snapshot the keys first. Remove2 changes Entries, and enumerating Keys directly
			// while removing would invalidate the enumerator.
			Entries.Keys.CopyTo(keys, 0);
			string[] snapshot = keys;
			// Removing one entry can empty another's dependency list, but each key is tried only
			// once, in snapshot order.
			for (int index = 0; index < snapshot.Length; index++)
			{
				string key = snapshot[index];
				removed = Remove2(key);
			}
		}

		/// <summary>
		/// Both tables use the same case-insensitive comparer, so a name found in one is always
		/// found in the other.
		/// </summary>
		internal NamedEntryCollection(CacheHost context)
		{
			System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> dependencies;
			System.Collections.Generic.Dictionary<string, T> entries;

			Context = context;
			entries = new System.Collections.Generic.Dictionary<string, T>(System.StringComparer.InvariantCultureIgnoreCase);
			Entries = entries;
			dependencies = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>(System.StringComparer.InvariantCultureIgnoreCase);
			Dependencies = dependencies;
		}

		/// <summary>
		/// Adopts the given dictionaries as they are, including their comparers, without copying
		/// them.
		/// </summary>
		internal NamedEntryCollection(CacheHost context, System.Collections.Generic.Dictionary<string, T> entries, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> dependencies)
		{
			Context = context;
			Entries = entries;
			Dependencies = dependencies;
		}

		/// <summary>
		/// Enumerates values in the dictionary's own order. Adding or removing entries during
		/// enumeration invalidates it.
		/// </summary>
		public System.Collections.Generic.IEnumerator<T> GetEnumerator()
		{
			System.Collections.Generic.IEnumerator<T> result;
			System.Collections.Generic.Dictionary<string, T>.ValueCollection.Enumerator values;

			values = Entries.Values.GetEnumerator();
			result = (System.Collections.Generic.IEnumerator<T>) values;
			return result;
		}

		/// <summary>
		/// Exposes the live table so sibling collections can add and remove themselves as
		/// dependents of entries here.
		/// </summary>
		internal System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> DependencyTable
		{
			get
			{
				System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> table;

				table = Dependencies;
				return table;
			}
		}

		/// <summary>
		/// Returns default(T), which is null for these reference types, instead of throwing when
		/// the name is absent; every Remove2 relies on this for its missing-entry check.
		/// </summary>
		public T this[string name]
		{
			get
			{
				T found;
				T entry;

				entry = default(T);
				bool exists = Entries.TryGetValue(name, out found);
				if (exists)
				{
					entry = found;
				}
				return entry;
			}
		}

		/// <summary>
		/// A live view: later attaches and removals show through it.
		/// </summary>
		public System.Collections.Generic.ICollection<T> Values
		{
			get
			{
				System.Collections.Generic.ICollection<T> result;
				System.Collections.Generic.Dictionary<string, T>.ValueCollection values;

				values = Entries.Values;
				result = values;
				return result;
			}
		}

		public System.Collections.Generic.ICollection<string> Keys
		{
			get
			{
				System.Collections.Generic.ICollection<string> result;
				System.Collections.Generic.Dictionary<string, T>.KeyCollection keys;

				keys = Entries.Keys;
				result = keys;
				return result;
			}
		}

		public int Count
		{
			get
			{
				return Entries.Count;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			System.Collections.IEnumerator result;
			System.Collections.Generic.Dictionary<string, T>.ValueCollection.Enumerator values;

			values = Entries.Values.GetEnumerator();
			result = (System.Collections.IEnumerator) values;
			return result;
		}
	}

	/// <summary>
	/// Tags with no outgoing references, so attach and remove touch only this collection.
	/// </summary>
	public sealed class SimpleEntryCollection : NamedEntryCollection<CaseInsensitiveTag>
	{
		internal SimpleEntryCollection(CacheHost context) : base(context)
		{
		}

		internal SimpleEntryCollection(CacheHost context, System.Collections.Generic.Dictionary<string, CaseInsensitiveTag> entries, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> dependencies) : base(context, entries, dependencies)
		{
		}

		/// <summary>
		/// Duplicate names return the stored tag; the handle seed is advanced only for new entries.
		/// </summary>
		public override CaseInsensitiveTag Attach(CaseInsensitiveTag item)
		{
			CaseInsensitiveTag existing;
			CaseInsensitiveTag result;
			bool found = Entries.TryGetValue(item.Name, out existing);
			if (!found)
			{
				Context.HandleSeed = item.Advance(Context.HandleSeed);
				Entries.Add(item.Name, item);
				Dependencies.Add(item.Name, new System.Collections.Generic.List<NamedEntity>());
				result = item;
			}
			else
			{
				result = existing;
			}
			return result;
		}

		/// <summary>
		/// Refuses missing, reserved or still-referenced tags; otherwise drops the dependency list
		/// and then the entry.
		/// </summary>
		public override bool Remove2(string name)
		{
			CaseInsensitiveTag entry = this[name];
			if (entry == null)
			{
				return false;
			}
			if (entry.IsReserved)
			{
				return false;
			}
			if (Dependencies[entry.Name].Count != 0)
			{
				return false;
			}
			bool dropped = Dependencies.Remove(entry.Name);
			return Entries.Remove(entry.Name);
		}

		public override bool Remove2(CaseInsensitiveTag item)
		{
			return Remove2(item.Name);
		}
	}

	/// <summary>
	/// Bundles that reference a settings entry and own entities and block definitions, each
	/// definition referring to settings, style and pattern entries.
	/// </summary>
	public sealed class LinkedEntryCollection : NamedEntryCollection<ResourceBundle>
	{
		internal LinkedEntryCollection(CacheHost context) : base(context)
		{
		}

		internal LinkedEntryCollection(CacheHost context, System.Collections.Generic.Dictionary<string, ResourceBundle> entries, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> dependencies) : base(context, entries, dependencies)
		{
		}

		public override ResourceBundle Attach(ResourceBundle item)
		{
			ResourceBundle existing;
			ResourceBundle result;
			bool found = Entries.TryGetValue(item.Name, out existing);
			if (!found)
			{
				Context.HandleSeed = item.Advance(Context.HandleSeed);
				Entries.Add(item.Name, item);
				Dependencies.Add(item.Name, new System.Collections.Generic.List<NamedEntity>());
				// The item's options are replaced by the stored instance from the settings table,
				// and this bundle is recorded as its dependent.
				item.Options = Context.SettingsTable.Attach(item.Options);
				Context.SettingsTable.DependencyTable[item.Options.Name].Add(item);
				using (System.Collections.Generic.List<Entity>.Enumerator entities = item.Entities.GetEnumerator())
				{
					while (entities.MoveNext())
					{
						Entity entity = entities.Current;
						// Every contained entity is also registered with the host.
						bool added = Context.AddEntity(entity, true);
					}
				}
				using (System.Collections.Generic.Dictionary<string, BlockDefinition>.ValueCollection.Enumerator definitions = item.Definitions.Values.GetEnumerator())
				{
					while (definitions.MoveNext())
					{
						BlockDefinition definition = definitions.Current;
						// Each definition is pointed at the canonical settings, style and pattern
						// entries and listed as a dependent of each one. A later Remove2 on those
						// entries will then refuse while the definition exists.
						definition.Settings = Context.SettingsTable.Attach(definition.Settings);
						Context.SettingsTable.DependencyTable[definition.Settings.Name].Add(definition);
						definition.Style = Context.OwnerCache.Attach(definition.Style);
						Context.OwnerCache.DependencyTable[definition.Style.Name].Add(definition);
						definition.Pattern = Context.PatternTable.Attach(definition.Pattern);
						Context.PatternTable.DependencyTable[definition.Pattern.Name].Add(definition);
					}
				}
				result = item;
			}
			else
			{
				result = existing;
			}
			return result;
		}

		/// <summary>
		/// Undoes Attach in order: options dependency, entities, then the three definition links,
		/// and finally this entry. The dictionary lookups throw KeyNotFoundException if a
		/// referenced name is no longer in its table.
		/// </summary>
		public override bool Remove2(string name)
		{
			ResourceBundle entry = this[name];
			if (entry == null)
			{
				return false;
			}
			if (entry.IsReserved)
			{
				return false;
			}
			if (Dependencies[entry.Name].Count != 0)
			{
				return false;
			}
			// List.Remove drops only the first matching occurrence, which matches the single Add
			// made on attach.
			bool unlinked = Context.SettingsTable.DependencyTable[entry.Options.Name].Remove(entry);
			using (System.Collections.Generic.List<Entity>.Enumerator entities = entry.Entities.GetEnumerator())
			{
				while (entities.MoveNext())
				{
					Entity entity = entities.Current;
					bool removed = Context.RemoveEntity(entity, true);
				}
			}
			using (System.Collections.Generic.Dictionary<string, BlockDefinition>.ValueCollection.Enumerator definitions = entry.Definitions.Values.GetEnumerator())
			{
				while (definitions.MoveNext())
				{
					BlockDefinition definition = definitions.Current;
					bool settingsUnlinked = Context.SettingsTable.DependencyTable[definition.Settings.Name].Remove(definition);
					bool styleUnlinked = Context.OwnerCache.DependencyTable[definition.Style.Name].Remove(definition);
					bool patternUnlinked = Context.PatternTable.DependencyTable[definition.Pattern.Name].Remove(definition);
				}
			}
			bool dropped = Dependencies.Remove(entry.Name);
			return Entries.Remove(entry.Name);
		}

		public override bool Remove2(ResourceBundle item)
		{
			return Remove2(item.Name);
		}
	}

	/// <summary>
	/// Rate settings that each refer to one pattern entry through Settings.
	/// </summary>
	public sealed class ParentedEntryCollection : NamedEntryCollection<RateSettings>
	{
		internal ParentedEntryCollection(CacheHost context) : base(context)
		{
		}

		internal ParentedEntryCollection(CacheHost context, System.Collections.Generic.Dictionary<string, RateSettings> entries, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> dependencies) : base(context, entries, dependencies)
		{
		}

		public override RateSettings Attach(RateSettings item)
		{
			RateSettings existing;
			RateSettings result;
			bool found = Entries.TryGetValue(item.Name, out existing);
			if (!found)
			{
				Context.HandleSeed = item.Advance(Context.HandleSeed);
				Entries.Add(item.Name, item);
				Dependencies.Add(item.Name, new System.Collections.Generic.List<NamedEntity>());
				// Swaps in the stored pattern instance and records this item as its dependent,
				// which keeps that pattern from being removed while this item exists.
				item.Settings = Context.PatternTable.Attach(item.Settings);
				Context.PatternTable.DependencyTable[item.Settings.Name].Add(item);
				result = item;
			}
			else
			{
				result = existing;
			}
			return result;
		}

		public override bool Remove2(string name)
		{
			RateSettings entry = this[name];
			if (entry == null)
			{
				return false;
			}
			if (entry.IsReserved)
			{
				return false;
			}
			if (Dependencies[entry.Name].Count != 0)
			{
				return false;
			}
			// Unlinks from the pattern before removal so the pattern's dependency list no longer
			// holds this entry.
			bool unlinked = Context.PatternTable.DependencyTable[entry.Settings.Name].Remove(entry);
			bool dropped = Dependencies.Remove(entry.Name);
			return Entries.Remove(entry.Name);
		}

		public override bool Remove2(RateSettings item)
		{
			return Remove2(item.Name);
		}
	}

	/// <summary>
	/// Formatters; an unnamed one is given a generated name on attach, and its entities are
	/// registered with the host.
	/// </summary>
	public sealed class GeneratedNameCollection : NamedEntryCollection<Formatter>
	{
		internal GeneratedNameCollection(CacheHost context) : base(context)
		{
		}

		internal GeneratedNameCollection(CacheHost context, System.Collections.Generic.Dictionary<string, Formatter> entries, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> dependencies) : base(context, entries, dependencies)
		{
		}

		public override Formatter Attach(Formatter item)
		{
			if (item.IsUnnamed)
			{
				// The counter is incremented before use. For example, with NameCounter at 4 the
				// name becomes resource text 505 followed by "5", and the counter stays at 5 even
				// if that name is already taken and the stored entry is returned.
				item.Name = TextResources.GetText(505) + (Context.NameCounter = Context.NameCounter + 1);
			}
			Formatter existing;
			Formatter result;
			bool found = Entries.TryGetValue(item.Name, out existing);
			if (!found)
			{
				Context.HandleSeed = item.Advance(Context.HandleSeed);
				Entries.Add(item.Name, item);
				Dependencies.Add(item.Name, new System.Collections.Generic.List<NamedEntity>());
				using (System.Collections.Generic.List<Entity>.Enumerator entities = item.Entities.GetEnumerator())
				{
					while (entities.MoveNext())
					{
						Entity entity = entities.Current;
						bool added = Context.AddEntity(entity);
					}
				}
				result = item;
			}
			else
			{
				result = existing;
			}
			return result;
		}

		/// <summary>
		/// Same checks as Remove2 but leaves the formatter's entities registered with the host;
		/// only this collection's tables change.
		/// </summary>
		public bool Discard(string name)
		{
			Formatter entry = this[name];
			if (entry == null)
			{
				return false;
			}
			if (entry.IsReserved)
			{
				return false;
			}
			if (Dependencies[entry.Name].Count != 0)
			{
				return false;
			}
			bool dropped = Dependencies.Remove(entry.Name);
			return Entries.Remove(entry.Name);
		}

		public bool Discard(Formatter item)
		{
			return Discard(item.Name);
		}

		/// <summary>
		/// Unregisters each entity from the host before dropping the formatter.
		/// </summary>
		public override bool Remove2(string name)
		{
			Formatter entry = this[name];
			if (entry == null)
			{
				return false;
			}
			if (entry.IsReserved)
			{
				return false;
			}
			if (Dependencies[entry.Name].Count != 0)
			{
				return false;
			}
			using (System.Collections.Generic.List<Entity>.Enumerator entities = entry.Entities.GetEnumerator())
			{
				while (entities.MoveNext())
				{
					Entity entity = entities.Current;
					bool removed = Context.RemoveEntity(entity);
				}
			}
			bool dropped = Dependencies.Remove(entry.Name);
			return Entries.Remove(entry.Name);
		}

		public override bool Remove2(Formatter item)
		{
			return Remove2(item.Name);
		}
	}

	/// <summary>
	/// Handlers with no outgoing references.
	/// </summary>
	public sealed class PlainEntryCollection : NamedEntryCollection<Handler>
	{
		internal PlainEntryCollection(CacheHost context) : base(context)
		{
		}

		internal PlainEntryCollection(CacheHost context, System.Collections.Generic.Dictionary<string, Handler> entries, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> dependencies) : base(context, entries, dependencies)
		{
		}

		public override Handler Attach(Handler item)
		{
			Handler existing;
			Handler result;
			bool found = Entries.TryGetValue(item.Name, out existing);
			if (!found)
			{
				Context.HandleSeed = item.Advance(Context.HandleSeed);
				Entries.Add(item.Name, item);
				Dependencies.Add(item.Name, new System.Collections.Generic.List<NamedEntity>());
				result = item;
			}
			else
			{
				result = existing;
			}
			return result;
		}

		/// <summary>
		/// Unlike the other collections there is no reserved check here, so only missing names and
		/// entries with dependents are refused.
		/// </summary>
		public override bool Remove2(string name)
		{
			Handler entry = this[name];
			if (entry == null)
			{
				return false;
			}
			if (Dependencies[entry.Name].Count != 0)
			{
				return false;
			}
			bool dropped = Dependencies.Remove(entry.Name);
			return Entries.Remove(entry.Name);
		}

		public override bool Remove2(Handler item)
		{
			return Remove2(item.Name);
		}
	}
}
