/*
 * End-marker entity that carries a ConnectionOptions reference; the setter rejects null, while the
 * constructor stores whatever it is given.
 */
namespace Geometry
{
    using System;

    internal sealed class SourceReference : NamedEntity
    {
        private ConnectionOptions options;

        public SourceReference(ConnectionOptions options) : base(TextResources.GetText(0x1c4))
        {
            this.options = options;
        }

        public ConnectionOptions Options
        {
            get { return this.options; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(TextResources.GetText(1));
                }
                this.options = value;
            }
        }
    }
}
