// The game keeps its state in statics (AppNet.main, the table store, the engine loop): tests run one at a time,
// in one fixed order (collections and their tests by name), so a run repeats the last one.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: Xunit.TestCollectionOrderer("Tests.ByName", "Tests")]
[assembly: Xunit.TestCaseOrderer("Tests.ByName", "Tests")]

namespace Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using Xunit;
    using Xunit.Abstractions;
    using Xunit.Sdk;

    public class ByName : ITestCollectionOrderer, ITestCaseOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName, System.StringComparer.Ordinal);
        }

        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> cases) where T : ITestCase
        {
            return cases.OrderBy(c => c.DisplayName, System.StringComparer.Ordinal);
        }
    }
}
