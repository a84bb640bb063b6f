// WinForms under Mono is not safe to drive from several threads: the tests form one collection, run one at a time, all
// on the one thread xunit keeps for them (xunit.runner.json), which so owns every window they open.
[assembly: Xunit.CollectionBehavior(Xunit.CollectionBehavior.CollectionPerAssembly, MaxParallelThreads = 1)]
