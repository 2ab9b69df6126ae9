using Xunit;

// The parts show WinForms dialogs on the test's thread; tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
