// libgdiplus (System.Drawing under Mono) is not safe for text measuring from several threads at once:
// test classes that make controls run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
