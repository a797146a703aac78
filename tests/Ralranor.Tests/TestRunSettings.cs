using Xunit;

// The app keeps one CoreApp per process (CoreApp.Current, CoreMainActivity.CoreApp), so test
// classes that start it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
