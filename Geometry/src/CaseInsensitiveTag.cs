/*
 * Named component whose identity is its name compared without regard to case, using the invariant
 * culture. Equals and GetHashCode agree on that rule, so tags that differ only in case match each
 * other and land on the same hash-set or dictionary key.
 */
using System;

namespace Geometry
{
    public sealed class CaseInsensitiveTag : NamedComponent
    {
        /// <summary>
        /// The tag is marked reserved when its name equals, ignoring case, the name that Default
        /// uses.
        /// </summary>
        public CaseInsensitiveTag(string name) : base(name, TextResources.GetText(1688), true)
        {
            this.isReserved = name.Equals(TextResources.GetText(11386), System.StringComparison.InvariantCultureIgnoreCase);
        }
        internal static CaseInsensitiveTag Default
        {
            get
            {
                return new CaseInsensitiveTag(TextResources.GetText(11386));
            }
        }
        /// <summary>
        /// Compares names ignoring case, so names that differ only in case match.
        /// </summary>
        public bool Matches(CaseInsensitiveTag other)
        {
            return string.Equals(other.Name, this.Name, System.StringComparison.InvariantCultureIgnoreCase);
        }
        public override bool Equals(object obj)
        {
            return obj is CaseInsensitiveTag && this.Matches((CaseInsensitiveTag)obj);
        }
        public override int GetHashCode()
        {
            // The hash must use the same comparer as Matches, so that equal tags always get equal
            // hashes.
            return System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.Name);
        }
    }
}
