namespace LSDynaSolverExtension
{
    /// <summary>
    /// Delegate for LS DYNA solver progress bar.
    /// </summary>
    /// <param name="sender">The progress bar source.</param>
    /// <param name="e">The progress event.</param>
    public delegate void ProgressValueChangedEventHandler(object sender, ProgressValueChangeEventArgs e);
}
