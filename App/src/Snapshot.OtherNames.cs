namespace App
{
    // The other names the screens give to Snapshot's members; each forwards to the one in
    // Snapshot.cs.
    internal sealed partial class Snapshot
    {
        // Setting up for a point
        public void Initialize(string name, string description, Point2D position) { Prepare(name, description, position); }
        public void Begin(string name, string description, Point2D position) { Prepare(name, description, position); }
        public void Setup(string name, string description, Point2D position) { Prepare(name, description, position); }

        // Reading the entry
        public void GetValues(ref EntryEventArgs entry) { Fill(ref entry); }
        public void ReadInto(ref EntryEventArgs entry) { Fill(ref entry); }

        // Handing back the stored entry
        public void Complete(EntryEventArgs entry) { Update(entry); }
        public void Commit(EntryEventArgs entry) { Update(entry); }
        public void Apply(EntryEventArgs entry) { Update(entry); }
        public void Remember(EntryEventArgs entry) { Update(entry); }
    }
}
