/*
 * Pairs an integer code with a text value; ToString formats them through string-table entry 490,
 * with the code as argument 0 and the text as argument 1.
 */
namespace Geometry
{
    using System;

    internal struct IndexedLabel
    {
        private readonly int index;
        private readonly string text;

        public IndexedLabel(int index, string text)
        {
            this.index = index;
            this.text = text;
        }

        public int Code
        {
            get { return this.index; }
        }

        public string Value
        {
            get { return this.text; }
        }

        public override string ToString()
        {
            return string.Format(TextResources.GetText(490), this.index, this.text);
        }
    }
}
