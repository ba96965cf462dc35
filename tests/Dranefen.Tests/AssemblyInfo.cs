using Xunit;

// Many tests run forms and message loops in this one process and answer the dialogs they find open:
// run them one at a time so that none answers another's window.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
