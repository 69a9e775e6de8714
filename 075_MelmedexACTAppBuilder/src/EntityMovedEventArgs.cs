namespace Melmedex.ACT.AppBuilder
{
    /// <summary>
    /// Carries an entity that moved to another parent, with the parent it left and the one it
    /// joined.
    /// </summary>
    public class EntityMovedEventArgs : EntityEventArgs
    {
        public IDEEntity OldParent { get; set; }

        public IDEEntity NewParent { get; set; }
    }
}
