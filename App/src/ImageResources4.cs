/*
 * Exposes bitmap images stored as resources, each through a static read-only property of the
 * partial class ImageResources4. Every getter takes the same two steps: Strings.Get turns a fixed
 * integer key into a resource name, then the class's ResourceManager fetches the object under that
 * name for resourceCulture, and the result is cast to Bitmap. The getters keep no state of their
 * own, so each read repeats both steps, and no getter depends on another having been read first.
 * ResourceManager and resourceCulture are members of this same partial class and must be usable
 * before any getter runs.
 */
namespace App
{
	internal sealed partial class ImageResources4 {
		
		/// <summary>
		/// ImageB01 uses key 46391. The resource name is not written here; it is whatever
		/// Strings.Get returns for that key. To point this property at another resource, change the
		/// key or what Strings.Get yields for it; the body stays the same.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB01 {
			get {
				// resourceCulture is passed on every call, so the image chosen follows the culture
				// value held at the moment of the read, not the value held when the class was
				// first used.
				object obj = ResourceManager.GetObject(Strings.Get(46391), resourceCulture);
				// This is an explicit cast, not "as". If GetObject returns null, the property
				// returns null. If it returns an object of any type other than Bitmap, this line
				// throws InvalidCastException.
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB02 repeats the pattern with key 46418. Across the file the keys rise from 46391 to
		/// 48889, and no two properties share a key, so each property performs a different lookup.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB02 {
			get {
				// The key and the name are resolved on every get. A caller that reads the same
				// property in a loop repeats the Strings.Get and GetObject calls each time. Read
				// it once into a local when the image is needed more than once.
				object obj = ResourceManager.GetObject(Strings.Get(46418), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB03 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46445), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB04 uses key 46472. Like every property here it has only a getter, so callers can
		/// read the image but cannot replace it through the property.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB04 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46472), resourceCulture);
				// The type is written as global::System.Drawing.Bitmap. The global:: prefix makes
				// the name resolve from the root namespace, so a type or namespace called System
				// or Drawing declared under App cannot take its place.
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB05 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46499), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB06 uses key 46526. The step between neighbouring keys is not constant: 27 from
		/// ImageB06 to ImageB07, but 35 from ImageB07 to ImageB08. A new key therefore cannot be
		/// worked out from its neighbours. It has to be one that Strings.Get maps to an existing
		/// image resource name.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB06 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46526), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB07 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46553), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB08 uses key 46588. Its getter shares no variable with the others: obj is a fresh
		/// local on each call.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB08 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46588), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB09 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46623), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB10 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46644), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB11 uses key 46685. The properties are internal static, so any code in the same
		/// assembly can read them without an instance, and code outside the assembly cannot.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB11 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46685), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB12 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46718), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB13 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46745), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB14 uses key 46792. If Strings.Get or GetObject throws for this key, the exception
		/// leaves the getter unchanged, because no property here catches anything.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB14 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46792), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB15 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46825), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB16 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46856), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB17 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46877), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB18 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46918), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB19 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46943), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB20 uses key 46968. Swapping the keys of two properties swaps the images they
		/// return without any other change, since the property name plays no part in the lookup.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB20 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46968), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB21 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(46987), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB22 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47010), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB23 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47035), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB24 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47064), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB25 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47093), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB26 uses key 47126. Two properties given the same key would return the same
		/// resource. The current keys are all distinct, and a new property should keep them that
		/// way.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB26 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47126), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB27 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47153), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB28 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47184), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB29 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47217), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB30 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47254), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB31 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47275), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB32 uses key 47300. The getter has the same shape as the rest, so it behaves the
		/// same on a missing or wrongly typed resource: it returns null or throws at the cast.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB32 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47300), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB33 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47321), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB34 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47346), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB35 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47369), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB36 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47396), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB37 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47427), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB38 uses key 47462. Only the property name and the key differ from its neighbours.
		/// A new image is added by copying one getter and changing just those two.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB38 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47462), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB39 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47491), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB40 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47524), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB41 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47549), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB42 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47578), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB43 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47603), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB44 uses key 47632. The cast type must match what the resource actually holds.
		/// Reading a non-bitmap resource through this pattern fails at run time, not at compile
		/// time.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB44 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47632), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB45 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47665), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB46 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47702), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB47 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47731), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB48 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47764), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB49 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47787), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB50 uses key 47824. From here on the gaps between keys grow larger: 55 to ImageB51
		/// and 45 to ImageB52. This is a further reason not to derive keys by arithmetic.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB50 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47824), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB51 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47879), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB52 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47920), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB53 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47965), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB54 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(47996), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB55 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48041), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB56 uses key 48104. The getter passes resourceCulture unchanged, so a null there
		/// leaves the choice of culture to ResourceManager.GetObject.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB56 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48104), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB57 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48153), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB58 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48206), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB59 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48249), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB60 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48310), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB61 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48357), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB62 uses key 48408. Because the class is sealed, no subclass can add or hide these
		/// properties. Further images belong in a part of this partial class.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB62 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48408), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB63 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48445), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB64 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48484), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB65 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48535), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB66 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48590), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB67 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48633), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB68 uses key 48668. Callers get the cast result directly, so a null check at the
		/// call site is the only guard against a missing resource.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB68 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48668), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB69 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48721), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB70 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48760), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB71 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48803), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ImageB72 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48840), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// ImageB73 uses key 48889, the highest key in the file. A new getter added after it needs
		/// a key that Strings.Get resolves to an image resource name; no ordering of keys is
		/// checked anywhere in this class.
		/// </summary>
		internal static global::System.Drawing.Bitmap ImageB73 {
			get {
				object obj = ResourceManager.GetObject(Strings.Get(48889), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
	}
}
