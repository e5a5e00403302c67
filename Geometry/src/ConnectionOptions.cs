/*
 * Holds a named set of connection options: a data source, a discrete filter, a margin, and visible
 * and enabled flags. The constructor fills every option from its type's default. The setters for
 * source, filter and margin reject null, and the source setter also rejects sources that come from
 * a parent or a group. Default builds a new instance under the reserved name.
 */
using System;

namespace Geometry
{
    public sealed class ConnectionOptions : NamedComponent
    {
        private DataSource source;
        private bool isVisible;
        private bool isEnabled;
        private DiscreteFilter filter;
        private Margin margin;
        /// <summary>
        /// isReserved is true only when the name equals, ignoring case, the name Default uses.
        /// </summary>
        public ConnectionOptions(string name) : base(name, TextResources.GetText(1633), true)
        {
            this.isReserved = name.Equals(TextResources.GetText(1453), System.StringComparison.InvariantCultureIgnoreCase);
            this.source = DataSource.Default;
            this.filter = DiscreteFilter.Continuous;
            // Both flags start true, so a new instance is visible and enabled until a caller turns
            // them off.
            this.isVisible = true;
            this.isEnabled = true;
            this.margin = Margin.Default;
        }
        /// <summary>
        /// Each read builds a fresh instance, so changes made to one Default result never show up
        /// in later reads.
        /// </summary>
        public static ConnectionOptions Default
        {
            get
            {
                return new ConnectionOptions(TextResources.GetText(1453));
            }
        }
        public DiscreteFilter Filter
        {
            get
            {
                return this.filter;
            }
            set
            {
                // A null filter throws NullReferenceException, while a null margin throws
                // ArgumentNullException, so a caller that catches only one of these types misses
                // the other.
                if (value == null)
                {
                    throw new System.NullReferenceException(TextResources.GetText(1));
                }
                this.filter = value;
            }
        }
        public DataSource Source
        {
            get
            {
                return this.source;
            }
            set
            {
                if (value == null)
                {
                    throw new System.NullReferenceException(TextResources.GetText(1));
                }
                // A source that comes from a parent or a group throws ArgumentException, and the
                // previous source is kept.
                if (value.IsFromParent || value.IsFromGroup)
                {
                    throw new System.ArgumentException(TextResources.GetText(11395));
                }
                this.source = value;
            }
        }
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                this.isVisible = value;
            }
        }
        /// <summary>
        /// Unlike the object-valued options, both flags accept any value with no checks.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                this.isEnabled = value;
            }
        }
        public Margin Margin
        {
            get
            {
                return this.margin;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(TextResources.GetText(1));
                }
                this.margin = value;
            }
        }
    }
}
