namespace Melmedex.ACT.SGRenderer
{
    /// <summary>
    /// A scene that graphics collections draw in: it keeps the entities that can be picked, by
    /// the id of the node drawn for them.
    /// </summary>
    public interface IScene
    {
        void RegisterSelectableEntity(ISelectableEntity entity);

        ISelectableEntity GetSelectableEntityById(ulong id);
    }
}
