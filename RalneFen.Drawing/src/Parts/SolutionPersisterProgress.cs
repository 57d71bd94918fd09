namespace RalneFen.Drawing.Parts
{
    /// <summary>
    /// Stage of a solution being persisted in the model, reported with SolutionPersisterEventArgs.
    /// </summary>
    public enum SolutionPersisterProgress
    {
        Start,
        Element,
        End
    }
}
