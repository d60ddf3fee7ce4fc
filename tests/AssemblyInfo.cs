using Xunit;

// WinForms and the program's static state (TalsaTecSys, working folders) are shared: run tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
