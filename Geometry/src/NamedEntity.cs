/*
 * Root of the entity hierarchy; holds a fixed code name and a handle that is assigned when
 * entities are numbered.
 */
namespace Geometry
{
    using System;

    public abstract class NamedEntity
    {
        private readonly string codeName;
        private string handle;

        protected NamedEntity(string codeName)
        {
            this.codeName = codeName;
        }

        public string CodeName
        {
            get { return this.codeName; }
        }

        public string Handle
        {
            get { return this.handle; }
            internal set { this.handle = value; }
        }

        /// <summary>
        /// Sets the handle to entityNumber in lowercase hexadecimal and returns the next free
        /// number; e.g. 26 gives handle "1a" and returns 27.
        /// </summary>
        internal virtual long Advance(long entityNumber)
        {
            this.handle = Convert.ToString(entityNumber, 0x10);
            return (entityNumber + ((long) 1L));
        }

        public override string ToString()
        {
            return this.codeName;
        }
    }
}
