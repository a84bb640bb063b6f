// WinForms under Mono is not safe to drive from several test threads at once: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
