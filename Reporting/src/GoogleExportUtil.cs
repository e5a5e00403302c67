/*
 * Holds report data in two plain types: Catalog keeps two public lists that start empty, and
 * PageRequest carries an index, a ValueKind, text, a ReportItem and a sub-index that are set once
 * at construction and exposed read-only.
 */
using System;
using System.Collections.Generic;

namespace Reporting {
    public sealed class Catalog {
        public List<ReportDocument> Sections;
        public List<ReportItem> Pages;

        /// <summary>
        /// Both lists are created empty here, so a new Catalog can be added to at once.
        /// </summary>
        public Catalog() {
            this.Sections = new List<ReportDocument>();
            this.Pages = new List<ReportItem>();
        }
    }

    public sealed class PageRequest {
        private int index;
        private ValueKind kind;
        private string text;
        private ReportItem item;
        private int subIndex;

        /// <summary>
        /// Matches the five-argument constructor except that SubIndex is fixed at 0.
        /// </summary>
        public PageRequest(int a, ValueKind b, string c, ReportItem d) {
            this.index = a;
            this.kind = b;
            this.text = c;
            this.item = d;
            this.subIndex = 0;
        }

        public PageRequest(int a, ValueKind b, string c, ReportItem d, int e) {
            this.index = a;
            this.kind = b;
            this.text = c;
            this.item = d;
            this.subIndex = e;
        }

        /// <summary>
        /// Each property has only a getter, so values fixed by a constructor cannot be changed
        /// through this class.
        /// </summary>
        public int Index {
            get { return index; }
        }

        public ValueKind Kind {
            get { return kind; }
        }

        public string Text {
            get { return text; }
        }

        public ReportItem Item {
            get { return item; }
        }

        public int SubIndex {
            get { return subIndex; }
        }
    }
}
