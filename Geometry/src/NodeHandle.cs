/*
 * Entity with a required name and a settable ResourceLocator that starts as None; ResourceBundle
 * keeps one as its record and forwards its own Locator to it.
 */
namespace Geometry
{
    using System;

    internal sealed class NodeHandle : NamedEntity
    {
        private readonly string name;
        private ResourceLocator locator;

        public NodeHandle(string name) : base(TextResources.GetText(0x1d1))
        {
            // A null or empty name always throws here, even when the owning bundle skipped its own
            // name check.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(TextResources.GetText(0xb8));
            }
            this.name = name;
            this.locator = ResourceLocator.None;
        }

        public string Name
        {
            get { return this.name; }
        }

        public ResourceLocator Locator
        {
            get { return this.locator; }
            set { this.locator = value; }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
